/*
 * Builds a grid of spinner controls, one row per food group and six per-meal portion counts each,
 * and links them with WPF multi-bindings through SumConverter that turn those counts into
 * per-group carbohydrate, lipid, protein and calorie figures plus a grand-total row. cargar loads
 * one Equivalente row for a patient and date, then unpacks each group's integer into its six
 * spinners. Persistir packs the spinners back at four bits per meal and saves the row. The loaded
 * row in equivalentesRow and its mapped copy in equivalentes are the shared state. cargar (via
 * CambiarLlave) has to run before saving, date changes or exports, because those read that state.
 */
using AltaVel.Infrastructure;
using Fenratix.Domain;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;
using Fenratix.Data;
using System.Data;
using Xceed.Wpf.Toolkit;
using Microsoft.Win32;
using AltaVel.Properties;
using Ookii.Dialogs.Wpf;
using System.Xml;
using AltaVel.ClasesExpediente;
using Newtonsoft.Json.Linq;

namespace AltaVel
{
    /// <summary>
    /// Interaction logic for CalculadoraEquivalentes.xaml
    /// </summary>
    public partial class CalculadoraEquivalentes : UserControl, ITreeable
    {
        /// <summary>
        /// Row currently shown; set by cargar and cleared by Borrar, and while it is null Persistir
        /// saves nothing.
        /// </summary>
        private Equivalente equivalentesRow;
        private ISerializeXMLService SerializeXMLService { get; set; }

        /// <summary>
        /// This order fixes each meal's grid column (1 to 6) and its nibble in the packed value:
        /// the first meal lands in the highest of the six nibbles.
        /// </summary>
        string[] ingestas = new string[] { "AlDespestar", "Desayuno", "MedioDia", "Comida", "MediaTarde", "Cena" };
        /// <summary>
        /// This order fixes the grid row (1 to 13) and the index into the three multiplier arrays;
        /// each name is also an Equivalente property accessed by reflection and part of every
        /// spinner name.
        /// </summary>
        string[] gruposAlimenticios = new string[] { "Frutas", "Verduras", "Cereales", "CerealesGrasa", "Leguminosas", "OAMBG", "OABG", "OAMG", "LecheDescremada", "LecheSemidescremada", "LecheEntera", "Azucar", "Grasa" };
        public IDataContext DataContext { get; set; }

        private ICreatePDF CreatePDFService { get; set; }

        public Infrastructure.MapperClass Mapper { get; set; }

        /// <summary>
        /// Per-group factors applied to a group's portion count, indexed in the same order as
        /// gruposAlimenticios and filled in generarUpDowns.
        /// </summary>
        public int[] multiplicadoresHdeC { get; set; }
        public int[] multiplicadoresProteinas { get; set; }
        public int[] multiplicadoresLipidos { get; set; }

        public CalculadoraEquivalentes()
        {
            this.InitializeComponent();
            this.DataContext = App.Get<IDataContext>();
            this.SerializeXMLService = App.Get<ISerializeXMLService>();
            this.CreatePDFService = App.Get<ICreatePDF>();

            // Must run after InitializeComponent because it adds children to tablaEquivalentes and
            // registers names that cargar and Persistir later resolve with FindName.
            generarUpDowns();
        }

        public void SeleccionarPrimeraPestaña()
        {
        }

        public void Show()
        {
            this.Visibility = Visibility.Visible;
            this.IsEnabled = true;
        }

        /// <summary>
        /// Hay un hard coding con respecto a similaridad con archivo xaml --ahora no. se genero dinamicamente
        /// si se cambia en uno cambiar en el otro
        /// </summary>
        private void generarUpDowns()
        {
            // Shows at most one decimal and drops a trailing zero, so the integer sums render as
            // plain numbers such as 68.
            string format = "0.#";
            Label totalhdecLabel = new Label() { ContentStringFormat = format, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, FontSize=12 };
            Label totalLipidosLabel = new Label() { ContentStringFormat = format, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, FontSize = 12 };
            Label totalProteinasLabel = new Label() { ContentStringFormat = format, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, FontSize = 12 };
            Label totalCaloriasLabel = new Label() { ContentStringFormat = format, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, FontSize = 12 };

            tablaEquivalentes.Children.Add(totalhdecLabel);
            tablaEquivalentes.Children.Add(totalLipidosLabel);
            tablaEquivalentes.Children.Add(totalProteinasLabel);
            tablaEquivalentes.Children.Add(totalCaloriasLabel);
            // Registering makes the labels reachable by name; RegisterName throws on a duplicate
            // name, so this method can run only once per instance.
            this.RegisterName("totalhdecLabel", totalhdecLabel);
            this.RegisterName("totalLipidosLabel", totalLipidosLabel);
            this.RegisterName("totalProteinasLabel", totalProteinasLabel);
            this.RegisterName("totalCaloriasLabel", totalCaloriasLabel);
            // Row 14 sits under the 13 group rows (1 to 13), and columns 8 to 11 line up with each
            // group's carbohydrate, lipid, protein and calorie labels.
            Grid.SetRow(totalhdecLabel, 14);
            Grid.SetColumn(totalhdecLabel, 8);
            Grid.SetRow(totalLipidosLabel, 14);
            Grid.SetColumn(totalLipidosLabel, 9);
            Grid.SetRow(totalProteinasLabel, 14);
            Grid.SetColumn(totalProteinasLabel, 10);
            Grid.SetRow(totalCaloriasLabel, 14);
            Grid.SetColumn(totalCaloriasLabel, 11);

            //multiplicadores ----: 
            // esto multiplica el valor de cada "grupo alimenticio", para optener el correcto 'aporte a la energia total'
            multiplicadoresHdeC = new int[] { 15, 4, 15, 15, 20, 0, 0, 0, 12, 12, 12, 10, 0 };
            // The three arrays run parallel to gruposAlimenticios with 13 entries each; for
            // example Verduras (index 1) gets 4 for carbohydrates, 2 for proteins and 0 for
            // lipids.
            multiplicadoresProteinas = new int[] { 0, 2, 2, 2, 8, 7, 7, 7, 9, 9, 9, 0, 0 };
            multiplicadoresLipidos = new int[] { 0, 0, 0, 5, 1, 1, 3, 5, 2, 4, 8, 0, 5 };

            // One converter with factor 1 is shared by every plain sum: each group's portion total
            // and the four grand totals.
            SumConverter conv = new SumConverter();
            MultiBinding HdeCTotalMB = new MultiBinding() { Converter = conv };
            MultiBinding LipidosTotalMB = new MultiBinding() { Converter = conv };
            MultiBinding proteinasTotalMB = new MultiBinding() { Converter = conv };
            MultiBinding caloriasTotalMB = new MultiBinding() { Converter = conv };

            // The grand totals read the group labels' Content, which holds the int returned by
            // SumConverter, so they chain off the group results rather than the spinners.
            PropertyPath pathContent = new PropertyPath("Content");

            // Starts at 1 so the group rows sit below row 0, and filaGrupo - 1 indexes the multiplier
            // arrays.
            int filaGrupo = 1; //1 para usar Grid.SetRow = labels
            // Column index for the current group's six spinners, reset to 1 per group so meals
            // fill columns 1 to 6 and column 7 holds the portion total.
            int j = 1;
            MultiBinding CaloriasTotalGroupMB;
            MultiBinding hdecGroupMB;
            MultiBinding lipGroupMB;
            MultiBinding proteinasGroupMB;
            MultiBinding caloriasGroupMB;

            PropertyPath path;
            Label labelTotalGrupo, labelHdeCGrupo, labelLipidosGrupo, labelProteinasGrupo, labelCaloriasGrupo;
            IntegerUpDown upD;
            foreach (string grupo in gruposAlimenticios)
            {
                j=1;
                CaloriasTotalGroupMB = new MultiBinding() { Converter = conv };
                // Each nutrient label sums the six portions and multiplies by the group's factor;
                // Cereales with 3 portions gives 3 × 15 = 45 carbohydrate and 3 × 2 = 6 protein.
                hdecGroupMB = new MultiBinding() { Converter = new SumConverter(multiplicadoresHdeC[filaGrupo - 1]) };
                lipGroupMB=new MultiBinding(){Converter=new SumConverter(multiplicadoresLipidos[filaGrupo-1])};
                proteinasGroupMB=new MultiBinding(){Converter=new SumConverter(multiplicadoresProteinas [filaGrupo-1])};
                // The calorie factor weighs carbohydrate and protein by 4 and lipid by 9: Cereales
                // gives 4×15 + 9×0 + 4×2 = 68 per portion, so 3 portions show 204, and LecheEntera
                // gives 4×12 + 9×8 + 4×9 = 156.
                caloriasGroupMB=new MultiBinding(){Converter = new SumConverter(4 * multiplicadoresHdeC[filaGrupo - 1] + 9 * multiplicadoresLipidos[filaGrupo-1] + 4 * multiplicadoresProteinas[filaGrupo-1])};
                
                labelTotalGrupo = new Label() { ContentStringFormat = format, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, FontSize = 12 };
                // The portion-total label gets a name but is not registered, since no ElementName
                // binding points at it.
                labelTotalGrupo.Name = "labelTotal" + grupo;
                tablaEquivalentes.Children.Add(labelTotalGrupo);
                Grid.SetRow(labelTotalGrupo, filaGrupo);
                Grid.SetColumn(labelTotalGrupo, 7);
                labelHdeCGrupo = new Label() { ContentStringFormat = format, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, FontSize = 12 };
                labelHdeCGrupo.Name = "labelHdeC" + grupo;
                // Registration lets the ElementName bindings added after the meal loop find this
                // label for the grand totals.
                this.RegisterName(labelHdeCGrupo.Name, labelHdeCGrupo);
                tablaEquivalentes.Children.Add(labelHdeCGrupo);
                Grid.SetRow(labelHdeCGrupo, filaGrupo);
                Grid.SetColumn(labelHdeCGrupo, 8);
                labelLipidosGrupo = new Label() { ContentStringFormat = format, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, FontSize = 12 };
                labelLipidosGrupo.Name = "labelLipidos" + grupo;
                this.RegisterName(labelLipidosGrupo.Name, labelLipidosGrupo);
                tablaEquivalentes.Children.Add(labelLipidosGrupo);
                Grid.SetRow(labelLipidosGrupo, filaGrupo);
                Grid.SetColumn(labelLipidosGrupo, 9);
                labelProteinasGrupo = new Label() { ContentStringFormat = format, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, FontSize = 12 };
                labelProteinasGrupo.Name = "labelProteinas" + grupo;
                this.RegisterName(labelProteinasGrupo.Name, labelProteinasGrupo);
                tablaEquivalentes.Children.Add(labelProteinasGrupo);
                Grid.SetRow(labelProteinasGrupo, filaGrupo);
                Grid.SetColumn(labelProteinasGrupo, 10);
                labelCaloriasGrupo = new Label() { ContentStringFormat = format, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, FontSize = 12 };
                labelCaloriasGrupo.Name = "labelCalorias" + grupo;
                this.RegisterName(labelCaloriasGrupo.Name, labelCaloriasGrupo);
                tablaEquivalentes.Children.Add(labelCaloriasGrupo);
                Grid.SetRow(labelCaloriasGrupo, filaGrupo);
                Grid.SetColumn(labelCaloriasGrupo, 11);

                foreach (string t in ingestas)
                {
                    // Capping at 9 keeps each count inside one 4-bit field (0 to 15), which
                    // Persistir relies on when packing six counts into one int.
                    upD = new IntegerUpDown() { Value = 0, Minimum = 0, Maximum = 9 };
                    // A cleared spinner reports null; the handler writes 0 back so the sums and
                    // the (int) casts in Persistir see a number.
                    upD.ValueChanged += new RoutedPropertyChangedEventHandler<object>(ValueChangedAvoidNulls);
                    tablaEquivalentes.Children.Add(upD);
                    upD.Name = "upDown" + grupo + "_" + t;
                    // The name "upDown" + group + "_" + meal is rebuilt in Persistir and cargar
                    // for FindName, so the format must stay identical in all three places.
                    this.RegisterName(upD.Name, upD);
                    Grid.SetRow(upD, filaGrupo);
                    Grid.SetColumn(upD, j);
                    path = new PropertyPath("Value");

                    // The same Binding feeds all five multi-bindings of the group, so one spinner
                    // change refreshes the portion total and all four nutrient labels.
                    Binding b = new Binding() { ElementName = upD.Name, Path = path };
                    CaloriasTotalGroupMB.Bindings.Add(b);
                    hdecGroupMB.Bindings.Add(b);
                    lipGroupMB.Bindings.Add(b);
                    proteinasGroupMB.Bindings.Add(b);
                    caloriasGroupMB.Bindings.Add(b);

                    j++;
                }
                labelTotalGrupo.SetBinding(ContentControl.ContentProperty, CaloriasTotalGroupMB);
                labelHdeCGrupo.SetBinding(ContentControl.ContentProperty, hdecGroupMB);
                labelLipidosGrupo.SetBinding(ContentControl.ContentProperty, lipGroupMB);
                labelProteinasGrupo.SetBinding(ContentControl.ContentProperty, proteinasGroupMB);
                labelCaloriasGrupo.SetBinding(ContentControl.ContentProperty, caloriasGroupMB);

                HdeCTotalMB.Bindings.Add(new System.Windows.Data.Binding() { ElementName = labelHdeCGrupo.Name, Path = pathContent });
                LipidosTotalMB.Bindings.Add(new System.Windows.Data.Binding() { ElementName = labelLipidosGrupo.Name, Path = pathContent });
                proteinasTotalMB.Bindings.Add(new System.Windows.Data.Binding() { ElementName = labelProteinasGrupo.Name, Path = pathContent });
                caloriasTotalMB.Bindings.Add(new System.Windows.Data.Binding() { ElementName = labelCaloriasGrupo.Name, Path = pathContent });
                filaGrupo++;
            }
            // Bound after the loop, once each multi-binding holds one child binding per group, 13
            // in all.
            totalhdecLabel.SetBinding(ContentControl.ContentProperty, HdeCTotalMB);
            totalLipidosLabel.SetBinding(ContentControl.ContentProperty, LipidosTotalMB);
            totalProteinasLabel.SetBinding(ContentControl.ContentProperty, proteinasTotalMB);
            totalCaloriasLabel.SetBinding(ContentControl.ContentProperty, caloriasTotalMB);


        }

        private void ValueChangedAvoidNulls(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Fires when the spinner's text is emptied; setting Value here raises ValueChanged
            // again with 0, which this check lets pass.
            if (e.NewValue == null)
            {
                IntegerUpDown upd = sender as Xceed.Wpf.Toolkit.IntegerUpDown;
                upd.Value = 0;
            }
        } 
        /// <summary>
        /// Switches the control to another patient and date by reloading the grid from the stored
        /// row.
        /// </summary>
        public void CambiarLlave(int idPaciente, DateTime fechaConsulta)
        {
            cargar(idPaciente, fechaConsulta);
        }

        public bool ActualizarFechaConsulta(DateTime fechaConsulta)
        {
            // Refuses only when the date actually differs and the helper finds another
            // consultation of this patient on it; keeping the same date skips the lookup and just
            // saves.
            if (fechaConsulta != this.equivalentesRow.FechaConsulta && QueryHelper.ValidateIfExistAConsultInDateTime<Equivalente>("FechaConsulta", fechaConsulta, "Paciente.ID", this.equivalentesRow.Paciente.ID, false, false))
                return false;
            DateTime fechaOld = this.equivalentesRow.FechaConsulta;
            try
            {
                this.equivalentesRow.FechaConsulta = fechaConsulta;
                // Persistir writes the current spinner values along with the new date, so unsaved
                // grid edits are stored too.
                Persistir();
            }
            catch
            {
                // On any save failure the row gets back the date it had before the call, and the
                // caller receives false.
                this.equivalentesRow.FechaConsulta = fechaOld;
                return false;
            }

            return true;
        }
        public bool CrearNuevo(Fenratix.Domain.Paciente pacienteRow,DateTime fechaConsulta)
        {
            try
            {
                // Returns false both when a consultation already exists on that date and, through
                // the catch, when the lookup or insert throws.
                if (QueryHelper.ValidateIfExistAConsultInDateTime<Equivalente>("FechaConsulta", fechaConsulta, "Paciente.ID", pacienteRow.ID, false, false))
                {
                    return false;//Ya habia una consulta con esta fecha
                    
                }
                else
                {
                    // The new row starts with its counts at zero and is only added to the data
                    // context; it is not loaded here, so equivalentesRow stays as it was.
                    DataContext.Add(new Equivalente { Paciente = pacienteRow, FechaConsulta = fechaConsulta, Frutas = 0, Verduras = 0, Cereales = 0, CerealesGrasa = 0, Leguminosas = 0, OAMBG = 0, OABG = 0, OAMG = 0, OAAG = 0, LecheDescremada = 0, LecheSemidescremada = 0, LecheEntera = 0, Azucar = 0, Grasa = 0 });
                    
                }
            }
            catch
            {
                return false;//hay un error con la consulta
            }
            return true;
        }

        public void Persistir()
        {
            // Nothing is saved while no row is loaded, for example after Borrar.
            if (equivalentesRow != null)
            {
                string cadenaMatematica = "";
                foreach (string grupo in gruposAlimenticios)
                {
                    int valorEmpaquetado = 0;
                    int totalGrupo =0;
                    foreach (string time in ingestas)
                    {
                        string str = "upDown" + grupo + "_" + time;
                        // FindName returns null for an unknown name and the next line would then
                        // fail, so every group and meal pair needs a spinner made by
                        // generarUpDowns.
                        IntegerUpDown iud = (IntegerUpDown)this.FindName(str);

                        totalGrupo += (int)iud.Value;
                        // Packing example: meals 1,0,2,0,0,3 build 0x1, 0x10, 0x102, 0x1020,
                        // 0x10200 and finally 0x102003, so the first meal ends in the highest
                        // nibble.
                        this.bitAdd(ref valorEmpaquetado, (int)iud.Value, 4);
                    }
                    cadenaMatematica += totalGrupo + "|";
                    // The property is looked up by the group's name, so each entry of
                    // gruposAlimenticios must match an int property of Equivalente exactly.
                    equivalentesRow.GetType().GetProperty(grupo).SetValue(equivalentesRow, valorEmpaquetado, null);

                }
                DataContext.Save(equivalentesRow);
            }
        }

        public void Borrar()
        {
            // Clearing the reference leaves later Persistir calls with nothing to save until
            // cargar runs again.
            DataContext.Delete(equivalentesRow);
            equivalentesRow = null;
        }
        public Control GetControl()
        {
            return this;
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }
        //originales y que son bits a meter
        private void bitAdd(ref int original, int nuevo, int bits)
        {//metemos 4 bits es decir 16 veces mas altos los numeros anteriores
            // Shifting by 4 multiplies the earlier value by 16 before adding; a nuevo of 16 or
            // more would spill into the previous field, which the spinner maximum of 9 prevents.
            original = original << bits;
            original = original + nuevo;
        }
        //original es de donde se sustrae. los bits salen en el sentido derecho al izquierdo();
        private int bitSubstract(ref int original, int bits)
        {
            // For bits = 4 the mask is 15 (binary 1111); with original 0x102003 it returns 3 and
            // leaves 0x10200, so repeated calls yield fields from lowest to highest.
            int mascara = (1 << bits)-1;
            int devuelta=original;
            original = original >> bits;
            return mascara & devuelta;
        }
        #region esolaincio
        public Equivalentes equivalentes { get; set; }
        public Paciente pacient { get; set; }
        /// <summary>
        /// A row for this patient and date must exist, because the unpacking loop reads its
        /// properties directly.
        /// </summary>
        public void cargar(int IDpaciente, DateTime fechaConsulta)
        {
            Query equivalentesQuery = new Query();
            equivalentesQuery.Criteria.Add(new Criteria("Paciente.ID", IDpaciente));
            equivalentesQuery.Criteria.Add(new Criteria("FechaConsulta", fechaConsulta));
            DataContext.GetByCriteria<Fenratix.Domain.Habito>(equivalentesQuery);
            // FirstOrDefault takes the first match if several rows share the patient and date, and
            // null if none do.
            equivalentesRow = DataContext.GetByCriteria<Equivalente>(equivalentesQuery).FirstOrDefault();
            Mapper = new Infrastructure.MapperClass();
            // The mapped copy supplies the patient name and date for export file names and is
            // refreshed again before each export.
            equivalentes = Mapper.MappEquivalencias(equivalentesRow);

            int valorEmpaquetado;
            string str;
            foreach (string grupo in gruposAlimenticios)
            {
                valorEmpaquetado = (int)equivalentesRow.GetType().GetProperty(grupo).GetValue(equivalentesRow);
                // Walks meals from last to first because bitSubstract pulls the lowest nibble
                // first, which holds the last meal packed; 0x102003 yields 3,0,0,2,0,1 from Cena
                // back to AlDespestar.
                for(int time=ingestas.Length-1;time>=0;time--)
                {
                    str = "upDown" + grupo + "_" + ingestas[time];
                    IntegerUpDown iud = (IntegerUpDown)this.FindName(str);
                    iud.Value =this.bitSubstract(ref valorEmpaquetado, 4);

                }
            }
        }

        public void ExportToXml()
        {
            var fileDialog = new VistaSaveFileDialog();
            fileDialog.Filter = "Archivos XML|*.xml|Todos los archivos |*.*";
            // Uses equivalentes from the last cargar; the suggested name is built before anything
            // is saved.
            fileDialog.FileName = SaveInFormat.CreateName(this.equivalentes.Paciente.Nombre, equivalentes.FechaConsulta, "Equivalentes") + ".xml";

            //Codigo que guarda en un FileName
            if ((bool)fileDialog.ShowDialog())
            {
                // Saving and remapping before writing makes the file reflect the grid as shown,
                // not the state at load time.
                this.Persistir();         // Persiste los cambios del control actual hacia la base de datos.
                equivalentes = Mapper.MappEquivalencias(equivalentesRow);
                // The last four characters decide the format, compared case-insensitively, so
                // "datos.XML" passes and any other ending only shows a message.
                string FileSaveExtension = fileDialog.FileName.Substring(fileDialog.FileName.Length - 4, 4);
                if (FileSaveExtension.ToLower().Equals(".xml"))
                {
                    equivalentes.Seccion = "equivalentes";
                    // The XML is built from the freshly mapped object with its section set to
                    // "equivalentes".
                    XmlDocument doc = SerializeXMLService.CreateXML<Equivalentes>(equivalentes);
                    using (var o = new System.IO.StreamWriter(fileDialog.FileName))
                    {
                        o.Write(doc.InnerXml.ToString());
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("El formato seleccionado es invalido. Formatos validos (PDF y XML)", "Formato Erroneo", MessageBoxButton.OK);
                }
            }
        }

        public void SavePDF()
        {
            var fileDialog = new VistaSaveFileDialog();
            fileDialog.Filter = "Archivos PDF|*.pdf";
            fileDialog.FileName = SaveInFormat.CreateName(this.equivalentes.Paciente.Nombre, this.equivalentes.FechaConsulta, "Equivalentes") + ".pdf";

            //Codigo que guarda en un FileName
            if ((bool)fileDialog.ShowDialog())
            {
                string FileSaveExtension = fileDialog.FileName.Substring(fileDialog.FileName.Length - 4, 4);
                if (FileSaveExtension.ToLower().Equals(".pdf"))
                {
                    try
                    {
                        // Save and mapping sit inside the try, so a database error also ends in a
                        // message box instead of escaping the dialog handler.
                        this.Persistir();         // Persiste los cambios del control actual hacia la base de datos.
                        equivalentes = Mapper.MappEquivalencias(equivalentesRow);
                        CreatePDFService.CreateEquivalenciasPDF(fileDialog.FileName, equivalentes);

                    }
                    catch (System.IO.IOException e)
                    {
                        foreach (System.Collections.DictionaryEntry pair in e.Data)
                        {

                        }
                        // The IOException branch comes first so a file held by another process
                        // gets its own message; every other exception falls to the next catch.
                        System.Windows.MessageBox.Show("Se ha registrado un error a la hora de intentar guardar el documento. Asegúrese que no esté siendo ocupado por otro proceso u/o aplicación lo esté usando.", "Error", MessageBoxButton.OK);
                    }
                    catch (Exception e)
                    {
                        foreach (System.Collections.DictionaryEntry pair in e.Data)
                        {

                        }
                        System.Windows.MessageBox.Show("Error inesperado a la hora de guardar el archivo. ", "Error inesperado", MessageBoxButton.OK);
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("El formato seleccionado es invalido. Formatos validos (PDF)", "Formato Erroneo", MessageBoxButton.OK);
                }
            }
        }

        public string ExportToJson()
        {
            equivalentes.Seccion = "equivalentes";
            // Persistir runs before mapping so the JSON reflects the current spinner values.
            this.Persistir();
            equivalentes = Mapper.MappEquivalencias(equivalentesRow);
            // Json.NET serializes a Tuple through its Item1, Item2 and Item3 properties, giving
            // {"Item1":"consulta","Item2":"equivalentes","Item3":{...}} with the date formatted as
            // yyyy-MM-dd in the inner Item1.
            JObject m = JObject.FromObject(new Tuple<string, string, Tuple<string, string, string>>("consulta", "equivalentes",
                new Tuple<string, string, string>(
                    equivalentes.FechaConsulta.ToString("yyyy-MM-dd"),
                    equivalentes.Equivalents,
                    equivalentes.GetBasicos
                    )
                )
            );

            return m.ToString();
        }
        #endregion
    }
}
