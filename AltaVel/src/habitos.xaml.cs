/*
 * A WPF user control that edits one habits record for a patient and consultation date, made of
 * fourteen frequency values and ten yes/no questions. CambiarLlave must run first: it builds the
 * Habito model that the other instance methods read and binds both tables to it, and Borrar clears
 * it again. Creating, moving, saving and deleting the record go through QueryHelper, the Habito
 * model or the injected IDataContext. The export methods write the same model as XML, PDF or JSON.
 * The binding converters turn combo indexes and visible totals into numbers and into one of three
 * colour bands, and FrecuenciaOptions supplies eleven frequency labels.
 */
using Fenratix.Data;
using Fenratix.Domain;
using AltaVel.ClasesExpediente;
using AltaVel.Infrastructure;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Xml;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace AltaVel
{
    /// <summary>
    /// Lógica de interacción para habitos.xaml
    /// </summary>
    public partial class Habitos : UserControl, ITreeable
    {
        #region Variables
        /// <summary>
        /// Current record for the selected patient and date. It is null until CambiarLlave runs and
        /// null again after Borrar, and ActualizarFechaConsulta, Borrar and the three exports use
        /// it without a null check.
        /// </summary>
        private Habito habito;

        /// <summary>
        /// Resolved from App in the constructor. It hides the inherited WPF DataContext, so
        /// DataContext in this class means the data service, and CambiarLlave sets binding sources
        /// on the named child tables instead.
        /// </summary>
        public Fenratix.Data.IDataContext DataContext { get; set; }

        private ISerializeXMLService SerializeXMLService { get; set; }

        private ICreatePDF CreatePDFService { get; set; }

        #endregion
        
        #region inicializacion y eventos
        public Habitos()
        {
            // Services are taken from the App locator before InitializeComponent builds the visual
            // tree.
            DataContext = App.Get<Fenratix.Data.IDataContext>();
            this.SerializeXMLService = App.Get<ISerializeXMLService>();
            CreatePDFService = App.Get<ICreatePDF>();
            InitializeComponent();
        }

        /// <summary>
        /// Returns the control itself for hosts that work through ITreeable.
        /// </summary>
        public Control GetControl()
        {
            return this;
        }

        public void SeleccionarPrimeraPestaña()
        {
            tabControl.SelectedIndex = 0;
        }
        #endregion
        #region Bases de Datos
        /// <summary>
        /// Muestra el control. Enabled y Visibility son iguales a Visible
        /// </summary>
        public void Show()
        {
            this.Visibility = Visibility.Visible;
            this.IsEnabled = true;
        }

        /// <summary>
        /// Cambiar a una nueva llave.
        /// </summary>
        public void CambiarLlave(int idPaciente, DateTime fechaConsulta)
        {
            // Replaces the current model, so edits not yet saved through Persistir are no longer
            // reachable from this control. Both tables bind to the same instance, so edits in
            // either one land on the one object that persistir saves.
            habito = new Habito(idPaciente, fechaConsulta);
            tablaFrecuencia.DataContext = habito;
            tablaCuestionario.DataContext = habito;
        }

        public bool ActualizarFechaConsulta(DateTime fechaConsulta)
        {
            // The duplicate query runs only when the date really changes, because saving under the
            // same date would otherwise find this record itself and be refused. Example: a record
            // kept on its own date skips the query, while a move to a date where this patient
            // already has a habits record returns false without saving.
            if (fechaConsulta != habito.FechaConsulta && QueryHelper.ValidateIfExistAConsultInDateTime<Fenratix.Domain.Habito>("FechaConsulta", fechaConsulta, "Paciente.ID", habito.IDpaciente))
                return false;
            // The old date is kept so that a failed save puts the model's date back to what it was
            // before the call.
            DateTime fechaOriginal = habito.FechaConsulta;
            habito.FechaConsulta = fechaConsulta;
            try
            {
                habito.persistir();
            }
            catch
            {
                habito.FechaConsulta = fechaOriginal;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Crear un nuevo registro para el paciente en la fecha de la consulta.
        /// </summary>
        public bool CrearNuevo(Fenratix.Domain.Paciente pacienteRow, DateTime fechaConsulta)
        {
            // Returns false both when the patient already has a record on that date and when the
            // query or the insert throws, so the caller cannot tell the two cases apart.
            try
            {
                if (QueryHelper.ValidateIfExistAConsultInDateTime<Fenratix.Domain.Habito>("FechaConsulta", fechaConsulta, "Paciente.ID", pacienteRow.ID))
                    return false;
                // A new record starts with every frequency at zero and every question false. Only
                // the stored row is created; habito and the bindings are left untouched, so
                // CambiarLlave is needed to show the new record.
                DataContext.Add<Fenratix.Domain.Habito>(new Fenratix.Domain.Habito()
                {
                    Paciente = pacienteRow,
                    FechaConsulta = fechaConsulta,
                    FqFrutas = 0,
                    FqVerduras = 0,
                    FqCereales = 0,
                    FqCerealesGrasa = 0,
                    FqLeguminosas = 0,
                    FqOAMBG = 0,
                    FqOABG = 0,
                    FqOAMG = 0,
                    FqOAAG = 0,
                    FqLecheDescremada = 0,
                    FqLecheSemidescremada = 0,
                    FqLecheEntera = 0,
                    FqAzucar = 0,
                    FqGrasa = 0,
                    Pregunta1 = false,
                    Pregunta2 = false,
                    Pregunta3 = false,
                    Pregunta4 = false,
                    Pregunta5 = false,
                    Pregunta6 = false,
                    Pregunta7 = false,
                    Pregunta8 = false,
                    Pregunta9 = false,
                    Pregunta10 = false
                });
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Persistir los datos a la base de datos.
        /// </summary>
        public void Persistir()
        {
            // Does nothing when no record is selected.
            if (habito != null)
            {
                habito.persistir();
            }
        }

        /// <summary>
        /// Borrar la consultas asociadas a la llave del paciente y la fecha de la consulta
        /// </summary>
        public void Borrar()
        {
            // Loads the stored row by the model's Id and deletes it, then clears habito. After
            // that Persistir does nothing, and the exports need CambiarLlave to run again first.
            DataContext.Delete<Fenratix.Domain.Habito>(DataContext.GetById<Fenratix.Domain.Habito>(habito.Id));
            habito = null;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region Exportar / Importar

        /// <summary>
        /// Exportar a XML.
        /// </summary>
        public void ExportToXml()
        {
            // The section tag is set on the model before serializing, and ExportToJson sets the
            // same tag.
            habito.Seccion = "habitos";
            XmlDocument xml = this.SerializeXMLService.CreateXML<Habito>(habito);
            XDocument doc = SaveInFormat.ToXDocument(xml);
            // The document is converted to XDocument because the helper works on LINQ to XML, then
            // converted back to XmlDocument so that InnerXml can be written.
            XDocument changedDoc = XmlSerializationHelper.RemoveNotCheckQuestions(doc);
            xml = SaveInFormat.ToXmlDocument(changedDoc);

            // The suggested file name joins the patient's name, the consultation date and the
            // "habitos" label through SaveInFormat.CreateName.
            Ookii.Dialogs.Wpf.VistaSaveFileDialog dialog = new Ookii.Dialogs.Wpf.VistaSaveFileDialog
            {
                DefaultExt = ".xml",
                Filter = "Archivos XML (.xml)|*.xml",
                FileName = SaveInFormat.CreateName(habito.Paciente.Nombre, habito.FechaConsulta, "habitos") + ".xml"
            };

            // The nullable dialog result is cast to bool, and the file is written only when the
            // user confirms.
            bool result = (bool)dialog.ShowDialog();

            if (result == true)
            {
                // StreamWriter creates or overwrites the chosen file and writes UTF-8 by default.
                using (StreamWriter save = new StreamWriter(dialog.FileName))
                {
                    save.Write(xml.InnerXml.ToString());
                }
            }
        }

        /// <summary>
        /// Exportar a formato PDF.
        /// </summary>
        public void SavePDF()
        {
            // Unlike ExportToXml, no DefaultExt is set, so the extension of the chosen name is
            // checked after the dialog closes.
            Ookii.Dialogs.Wpf.VistaSaveFileDialog dialog = new Ookii.Dialogs.Wpf.VistaSaveFileDialog
            {
                Filter = "Archivos PDF|*.pdf",
                FileName = SaveInFormat.CreateName(habito.Paciente.Nombre, habito.FechaConsulta, "Hábitos") + ".pdf"
            };
            bool result = (bool)dialog.ShowDialog();

            if (result)
            {
                var extension = System.IO.Path.GetExtension(dialog.FileName);
                // The check ignores letter case, so "informe.PDF" passes, while "informe.txt"
                // shows the format error and writes nothing.
                if (extension.ToLower().Equals(".pdf"))
                {
                    try
                    {
                        // The interpretation passed to the PDF comes from whichever of the green,
                        // yellow and red panels is visible, tested in that order. If none of them
                        // is visible, both strings stay empty.
                        string state = string.Empty;
                        string description = string.Empty;
                        if (green.Visibility == Visibility.Visible)
                        {
                            state = greenInterpretationTitle.Content.ToString();
                            description = greenInterpretationDescription.Text;
                        }
                        else if (amarillo.Visibility == Visibility.Visible)
                        {
                            state = yellowInterpretationTitle.Content.ToString();
                            description = yellowInterpretationDescription.Text;
                        }
                        else if (rojo.Visibility == Visibility.Visible)
                        {
                            state = rojoInterpretationTitle.Content.ToString();
                            description = rojoInterpretationDescription.Text;
                        }
                        CreatePDFService.CreateHabitosPDF(dialog.FileName, habito, state, description);
                    }
                    catch (IOException)
                    {
                        // IOException is caught first, so a file held by another process gets the
                        // specific message, and any other exception gets the generic one.
                        MessageBox.Show("Se ha registrado un error a la hora de intentar guardar el documento. Asegúrese que no esté siendo ocupado por otro proceso u/o aplicación lo esté usando.", "Error");
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Error inesperado a la hora de guardar el archivo. ",
                                    "Error inesperado");
                    }
                }
                else
                {
                    MessageBox.Show("El formato seleccionado es invalido. Formatos validos (PDF)",
                                    "Formato Erroneo");
                }
            }

        }

        /// <summary>
        /// Exportar a JSON
        /// </summary>
        public string ExportToJson()
        {
            // Returns indented JSON shaped as consulta.seccion and consulta.data, with the date
            // written as four-digit year, two-digit month and two-digit day, separated by hyphens.
            habito.Seccion = "habitos";
            JObject joResponse = JObject.FromObject(
                new
                {
                    consulta = new
                    {
                        seccion = this.habito.Seccion,
                        data = new
                        {
                            fechaConsulta = habito.FechaConsulta.ToString("yyyy-MM-dd"),
                            fqFrutas = habito.FqFrutas,
                            fqVerduras = habito.FqVerduras,
                            fqCereales = habito.FqCereales,
                            fqCerealesGrasa = habito.FqCerealesGrasa,
                            fqLeguminosas = habito.FqLeguminosas,
                            fqOAMBG = habito.FqOAMBG,
                            fqOABG = habito.FqOABG,
                            fqOAMG = habito.FqOAMG,
                            fqOAAG = habito.FqOAAG,
                            fqLecheDescremada = habito.FqLecheDescremada,
                            fqLecheSemidescremada = habito.FqLecheSemidescremada,
                            fqLecheEntera = habito.FqLecheEntera,
                            fqAzucar = habito.FqAzucar,
                            fqGrasa = habito.FqGrasa,
                            pregunta01 = habito.Pregunta01,
                            pregunta02 = habito.Pregunta02,
                            pregunta03 = habito.Pregunta03,
                            pregunta04 = habito.Pregunta04,
                            pregunta05 = habito.Pregunta05,
                            pregunta06 = habito.Pregunta06,
                            pregunta07 = habito.Pregunta07,
                            pregunta08 = habito.Pregunta08,
                            pregunta09 = habito.Pregunta09,
                            pregunta10 = habito.Pregunta10
                        }
                    }
                });
            return joResponse.ToString();
        }
        #endregion

    }

    /// <summary>
    /// Maps a bound index to a one-based number: -1 becomes 1 and any other int n becomes n + 1, so
    /// 3 gives 4 and both -1 and 0 give 1. A value that is not a boxed int throws on the cast and
    /// yields 5.
    /// </summary>
    public class SelectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                int comboIndex = (int)value;
                comboIndex += (comboIndex == -1) ? 2 : 1;
                return comboIndex;
            }
            catch
            {
                return 5;
            }
        }

        /// <summary>
        /// The conversion is one-way only; converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Reads values as pairs of visibility and number, and adds a number only when its paired
    /// visibility is Visible. Example: Visible, "3", Collapsed, "5", Visible, "2" gives 5. The
    /// array needs an even length, and each number's ToString text must be something int.Parse
    /// accepts, otherwise it throws.
    /// </summary>
    public class LabelsTotalConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            int result = 0;
            for (int i = 0, j = values.Length; i < j; i += 2)
            {
                if ((Visibility)values[i] == Visibility.Visible)
                {
                    result += int.Parse(values[i + 1].ToString());
                }
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class ValorVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Inclusive bounds of the range shown as Visible. The base constructor sets them to 0 and
        /// 10, and derived constructors then overwrite them.
        /// </summary>
        protected int min, max;

        public ValorVisibilityConverter()
        {
            min = 0;
            max = 10;
        }

        public object Convert(object value, Type targetType, object parameter,
           System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed int, or the cast throws. Example with the default bounds:
            // 10 gives Visible and 11 gives Collapsed.
            int result = (int)value;

            if (result >= min && result <= max)
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType,
           object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Range 0–2. Together with the 3–6 and 7–21 ranges below, the three ranges are contiguous and
    /// do not overlap. Any int from 0 to 21 therefore makes exactly one of them Visible, while
    /// negative values or values above 21 make none Visible.
    /// </summary>
    public class VerdeConverter : ValorVisibilityConverter
    {
        public VerdeConverter()
        {
            min = 0;
            max = 2;
        }
    }

    /// <summary>
    /// Range 3–6.
    /// </summary>
    public class AmarilloConverter : ValorVisibilityConverter
    {
        public AmarilloConverter()
        {
            min = 3;
            max = 6;
        }
    }

    /// <summary>
    /// Range 7–21.
    /// </summary>
    public class RojoConverter : ValorVisibilityConverter
    {
        public RojoConverter()
        {
            min = 7;
            max = 21;
        }
    }

    /// <summary>
    /// Wraps one frequency label, and ToString returns that label so a list control displays the
    /// text.
    /// </summary>
    public class FrecuenciaOption
    {
        public string option { get; set; }
        public FrecuenciaOption(string option)
        {
            this.option = option;
        }
        public override string ToString()
        {
            return option;
        }
    }

    /// <summary>
    /// Eleven labels ordered from "Nunca" at index 0 to "Diario" at index 10.
    /// </summary>
    public class FrecuenciaOptions : List<FrecuenciaOption>
    {
        public FrecuenciaOptions()
            : base()
        {
            this.Add(new FrecuenciaOption("Nunca"));
            this.Add(new FrecuenciaOption("Mensualmente"));
            this.Add(new FrecuenciaOption("2 veces por mes"));
            this.Add(new FrecuenciaOption("3 veces por mes"));
            this.Add(new FrecuenciaOption("Semanalmente"));
            this.Add(new FrecuenciaOption("2 veces por semana"));
            this.Add(new FrecuenciaOption("3 veces por semana"));
            this.Add(new FrecuenciaOption("4 veces por semana"));
            this.Add(new FrecuenciaOption("5 veces por semana"));
            this.Add(new FrecuenciaOption("6 veces por semana"));
            this.Add(new FrecuenciaOption("Diario"));
        }
    }
}
