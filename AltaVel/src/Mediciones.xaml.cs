/*
 * Edits one patient's body-measurement record (a Medicion) for a single consultation date and
 * shows two animated readouts from it: an arrow that slides along the body-mass-index scale and a
 * needle that rotates on the body-fat gauge. CambiarLlave loads the record and binds it to the tab
 * control. The storyboards it animates are built in UserControl_Loaded, so Loaded must have run
 * before CambiarLlave or either refresh method is called. Edits are stored through the record's
 * own persistir call, while creation and deletion go through the injected IDataContext. The same
 * record can be exported as JSON text, an XML file or a PDF file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections;

using Fenratix.Domain;
using Fenratix.Data;
using Ninject;
using Ookii.Dialogs.Wpf;
using AltaVel.Infrastructure;
using Newtonsoft.Json.Linq;

namespace AltaVel
{
    public partial class Mediciones : UserControl, ITreeable
    {
        //Animacion de medidorIMC
        private Storyboard storyboardIMC;
        /// <summary>
        /// Keyframe animation on the arrow's vertical offset. imcFrame1 holds the start position
        /// and imcFrame2 the end, and ActualizarIMC rewrites both before each run.
        /// </summary>
        private DoubleAnimationUsingKeyFrames animacionIMC;
        private SplineDoubleKeyFrame imcFrame1;
        private SplineDoubleKeyFrame imcFrame2;
        private double imc;
        /// <summary>
        /// Last index shown, used as the start frame so the arrow moves from where it was rather
        /// than from zero.
        /// </summary>
        private double imcPasado = 0;
        //Animacion de gaugeGrasa
        private Storyboard storyboardGrasa;
        /// <summary>
        /// Needle rotation animation. agujaFrame1 is the start angle and agujaFrame2 the end angle,
        /// both rewritten by ActualizarGrasa.
        /// </summary>
        private DoubleAnimationUsingKeyFrames animacionAguja;
        private SplineDoubleKeyFrame agujaFrame1;
        private SplineDoubleKeyFrame agujaFrame2;
        //Para la grasa
        private double porcentajeGrasa;
        /// <summary>
        /// Last fat percentage drawn, so the next run starts the needle at its previous angle.
        /// </summary>
        private double porcentajeGrasaPasado = 0;

        /// <summary>
        /// Holds two derived figures and raises PropertyChanged when either is set, so bindings to
        /// them refresh.
        /// </summary>
        public class CalculosBasicos : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// One shared instance created with the type, so every binding that uses it sees the
            /// same values.
            /// </summary>
            public static CalculosBasicos instance = new CalculosBasicos();

            private double indiceCinturaCadera;
            public double IndiceCinturaCadera
            {
                get { return indiceCinturaCadera; }
                // The notification is raised on every assignment, even when the value does not
                // change.
                set { indiceCinturaCadera = value; OnPropertyChanged("IndiceCinturaCadera");}
            }

            private double areaMuscularBrazo;
            public double AreaMuscularBrazo
            {
                get { return areaMuscularBrazo; }
                set { areaMuscularBrazo = value; OnPropertyChanged("AreaMuscularBrazo");}
            }

            //Implementacion del PropertyChanged
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
            protected virtual void OnPropertyChanged(string propertyName)
            {
                 // With no subscribers the event is null and nothing is raised.
                 if(PropertyChanged!=null)
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Builds the XmlDocument that ExportToXml writes to disk.
        /// </summary>
        private ISerializeXMLService SerializeXMLService
        {
            get;
            set;
        }

        /// <summary>
        /// Record being edited. It stays null until CambiarLlave runs and is set back to null by
        /// Borrar; only Persistir checks it before use.
        /// </summary>
        private Medicion medicion;

        /// <summary>
        /// This property hides the inherited FrameworkElement.DataContext, so assigning it here
        /// does not change WPF binding; the binding source is set on tabControl in CambiarLlave.
        /// </summary>
        public IDataContext DataContext { get; set;}

        private ICreatePDF CreatePDFService
        {
            get;
            set;
        }

        public Mediciones()
        {
            this.InitializeComponent();

            // Services are resolved from the application's container once, when the control is
            // constructed.
            this.DataContext = App.Get<IDataContext>();
            
            SerializeXMLService = App.Get<ISerializeXMLService>();
            CreatePDFService = App.Get<ICreatePDF>();
        }

        #region ITreeable Members

        public System.Windows.Controls.Control GetControl()
        {
            return this;
        }

        #endregion

        /// <summary>
        /// Returns the view to the first tab, for example when another record is opened.
        /// </summary>
        public void SeleccionarPrimeraPestaña() {
            this.tabControl.SelectedIndex = 0;
        }
        
        public void Show() {
            this.Visibility = Visibility.Visible;
            this.IsEnabled = true;
        }

        #region MuestraComponentesCorporales

        /// <summary>
        /// Maps the index to a vertical offset of -8 units per point, capped so values beyond -400
        /// stop at -405. Example: an index of 22 gives -176, and 55 gives -440, which is capped to
        /// -405. The move runs from the previous index to the new one.
        /// </summary>
        private void ActualizarIMC(object sender, RoutedEventArgs e){
            this.imc = medicion.IMC;
            double value2 = -this.imcPasado * 8;
            double value = -this.imc * 8;
            value2 = value2 < -400 ? -405 : value2;
            value = value < -400 ? -405 : value;
            this.imcFrame1.Value = value2;
            this.imcFrame2.Value = value;
            // Begin with this control as the name scope lets the animation find the element named
            // in UserControl_Loaded; true makes the storyboard controllable.
            this.storyboardIMC.Begin(this, true);
            // && binds tighter than ||, so the small label style applies when a height below 102
            // is entered, or when height or weight is missing.
            if(this.upDownEstatura.Value != null && this.upDownEstatura.Value < 102 || (this.medicion.Estatura == null || this.medicion.Peso == null))
            {
                this.labelIMCdiagnostico.FontSize = 10;
                this.labelIMCdiagnostico.Margin = new Thickness(10, 40, 0, 0);
            }
            else
            {
                this.labelIMCdiagnostico.FontSize = 16;
                this.labelIMCdiagnostico.Margin = new Thickness(10, 0, 0, 0);
            }
            // Saved only after the animation starts, so this run still used the old value as its
            // start.
            this.imcPasado = this.imc;
        }

        /// <summary>
        /// The first checked radio, in the order Siri, Brozek, Ledesma, Faulkner, picks the
        /// formula; with none checked the percentage is 0.
        /// </summary>
        private void ActualizarGrasa(object sender, RoutedPropertyChangedEventArgs<object> e){
            this.porcentajeGrasa = (radioSiri.IsChecked.Value ? medicion.Siri : (radioBrozek.IsChecked.Value ? medicion.Brozek : (radioLedesma.IsChecked.Value ? medicion.Ledesma : (radioFaulkner.IsChecked.Value ? medicion.Faulkner : 0.0))));
            // Results that are NaN, infinite, or outside 0–100 are shown as 0, so bad inputs do
            // not spin the needle.
            this.porcentajeGrasa = (double.IsNaN(this.porcentajeGrasa) || double.IsInfinity(this.porcentajeGrasa) || this.porcentajeGrasa < 0.0 || this.porcentajeGrasa > 100.0) ? 0.0 : this.porcentajeGrasa;
            // Uses 3 degrees per percent, capped at 181 past 180. Example: 25% gives 75 degrees,
            // while 70% gives 210, shown as 181.
            double value2 = this.porcentajeGrasaPasado * 3.0;
            double value = this.porcentajeGrasa * 3.0;
            value2 = (value2 < 0.0) ? -1.0 : ((value2 > 180.0) ? 181.0 : value2);
            value = (value < 0.0) ? -1.0 : ((value > 180.0) ? 181.0 : value);
            this.agujaFrame1.Value = value2;
            this.agujaFrame2.Value = value;
            this.storyboardGrasa.Begin(this, true);
            this.porcentajeGrasaPasado = this.porcentajeGrasa;
        }

        //Funcion generica para disparar el refresh de la gauge y sacar el primer calculo al llavear.
        private void radioChanged(object sender, RoutedEventArgs e)
        {
            // Radio Checked events can fire while the XAML is still loading, before
            // UserControl_Loaded has built the keyframes; the check skips the refresh until then.
            if (agujaFrame1 != null && this.agujaFrame2 != null)
            {
                this.ActualizarGrasa(null, null);
            }
        }

        private void radioCalculosChanged(object sender, RoutedEventArgs e)
        {
            // Checked events can fire while later radios are still being created, so the author is
            // stored only once all four exist.
            if (this.radioSiriCalculos != null && this.radioBrozekCalculos != null && this.radioLedesmaCalculos != null && this.radioFaulknerCalculos != null)
            {
                // Stores the chosen formula's name on the record, using the same Siri, Brozek,
                // Ledesma, Faulkner order as the gauge.
                this.medicion.AutorGrasa = (this.radioSiriCalculos.IsChecked.Value ? "Siri" : (this.radioBrozekCalculos.IsChecked.Value ? "Brozek" : (this.radioLedesmaCalculos.IsChecked.Value ? "Ledesma" : (this.radioFaulknerCalculos.IsChecked.Value ? "Faulkner" : "LOL"))));
            }
        }

        #endregion

        /// <summary>
        /// Replaces the current record with one built for this patient and date, defaults its fat
        /// formula to Siri, binds it, and refreshes the index arrow. The arrow refresh needs the
        /// storyboard from UserControl_Loaded.
        /// </summary>
        public void CambiarLlave(int IDpaciente, DateTime fechaConsulta)
        {
            this.medicion = new Medicion(IDpaciente,fechaConsulta);
            this.medicion.AutorGrasa = "Siri";
            this.tabControl.DataContext = this.medicion;
            this.ActualizarIMC(null, null);
        }

        /// <summary>
        /// Returns false, changing nothing, when another measurement of the patient stands on the
        /// new date. Returns false too if saving the new date fails; the old date is then restored,
        /// so the record on screen keeps matching what is stored.
        /// </summary>
        public bool ActualizarFechaConsulta(DateTime fechaConsulta) {
            // The duplicate check runs only when the date really changes, so saving with the same
            // date never fails because the record matches itself.
            if (fechaConsulta != this.medicion.FechaConsulta && QueryHelper.ValidateIfExistAConsultInDateTime<Fenratix.Domain.Medicion>("FechaConsulta", fechaConsulta, "Paciente.ID", this.medicion.IDpaciente, false, false))
                return false;
            // Kept so the date can be put back if saving fails.
            DateTime fechaPasada = this.medicion.FechaConsulta;
            this.medicion.FechaConsulta = fechaConsulta;
            try
            {
                this.medicion.persistir();
            }
            catch
            {
                this.medicion.FechaConsulta = fechaPasada;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds a stored record for the patient with activity 0. It returns false if one already
        /// exists on that date or if any step throws. The record being edited is left as it was.
        /// </summary>
        public bool CrearNuevo(Fenratix.Domain.Paciente pacienteRow, DateTime fechaConsulta)
        {
            try
            {
                //Valida si ya existe una consulta en la base de datos con los mismos parametros.
                if (QueryHelper.ValidateIfExistAConsultInDateTime<Fenratix.Domain.Medicion>("FechaConsulta", fechaConsulta, "Paciente.ID", pacienteRow.ID, false, false))
                    return false;
                Fenratix.Domain.Medicion nuevaMedicionRow = new Fenratix.Domain.Medicion();
                nuevaMedicionRow.Paciente = pacienteRow;
                nuevaMedicionRow.FechaConsulta = fechaConsulta;
                nuevaMedicionRow.ActividadFisica = 0;
                this.DataContext.Add(nuevaMedicionRow);
            }
            catch
            {
                return false;
            }
            return true;
        }

        #region Pliegues, Circunferencias y Diametros

        //Control de la logica para saber si se visualizan autores de grasa o imagenes para la toma adecuada de los datos.
        public void seleccionPliegues_Check(object sender, RoutedEventArgs e)
        {
            // Both elements may still be null while the XAML is loading.
            if (this.gridAutoresGrasa != null && this.imagePliegues != null)
            {
                if (this.radioSeleccionGrasa.IsChecked.Value)
                {
                    this.gridAutoresGrasa.Visibility = Visibility.Visible;
                    this.imagePliegues.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.gridAutoresGrasa.Visibility = Visibility.Hidden;
                    this.imagePliegues.Visibility = Visibility.Visible;
                }
            }
        }

        //Cambia la imagen al obtener el foco un pliegue
        public void Pliegue_Focus(object sender, RoutedEventArgs e)
        {
            // The focused input's Tag names the illustration. Example: a Tag of "bicep" loads
            // pliegue-bicep.jpg from the application's resources.
            string filter = (sender as Xceed.Wpf.Toolkit.DoubleUpDown).Tag as string;
            string path = String.Format("pack://application:,,,/AltaVel;component/Resources/Ilustraciones/pliegue-{0}.jpg", filter);
            this.imagePliegues.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(path));
        }

        public void Perimetro_Focus(object sender, RoutedEventArgs e)
        {
            // Same Tag-to-image scheme, for circumference inputs and the perimetro- images.
            string filter = (sender as Xceed.Wpf.Toolkit.DoubleUpDown).Tag as string;
            string path = String.Format("pack://application:,,,/AltaVel;component/Resources/Ilustraciones/perimetro-{0}.jpg", filter);
            this.imagePerimetros.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(path));
        }

        public void Diametro_Focus(object sender, RoutedEventArgs e)
        {
            // Same Tag-to-image scheme, for diameter inputs and the diametro- images.
            string filter = (sender as Xceed.Wpf.Toolkit.DoubleUpDown).Tag as string;
            string path = String.Format("pack://application:,,,/AltaVel;component/Resources/Ilustraciones/diametro-{0}.jpg", filter);
            this.imageDiametros.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(path));
        }

        #endregion

        #region Persistencia de datos

        //Estas funciones ejecutan la persistencia.-------------------
        public void Persistir()
        {
            // Does nothing when no record is loaded, for example after Borrar.
            if(this.medicion != null)
                this.medicion.persistir();
        }

        public void Borrar()
        {
            // Matches every stored measurement with this patient and date, and all matches are
            // deleted, not just the first.
            Query query = new Query();
            query.Criteria.Add(
                new Criteria("Paciente.ID", this.medicion.Paciente.ID, CriteriaOperator.Equal)
                );

            query.Criteria.Add(
                new Criteria("FechaConsulta", this.medicion.FechaConsulta, CriteriaOperator.Equal)
                );

            IList<Fenratix.Domain.Medicion> mediciones = DataContext.GetByCriteria<Fenratix.Domain.Medicion>(query);

            foreach (Fenratix.Domain.Medicion medicion in mediciones)
            {
                DataContext.Delete(medicion);
            }

            // Clears the current record; a new CambiarLlave is needed before anything else that
            // reads it.
            this.medicion = null;
        }

        #endregion

        #region TabControl y UserControl loaded

        public void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The pie chart reads a static collection on Medicion, shared by every instance of
            // this control.
            pieChart.Items.Clear();
            pieChart.ItemsSource = Medicion.pastelComponentes;
            /*Animaciones con codigo*/
            //Animacion IMC
            this.storyboardIMC = new Storyboard();
            this.animacionIMC = new DoubleAnimationUsingKeyFrames();
            // The spline gives ease-in and ease-out, and each move takes 1.2 seconds; the same
            // easing is reused for the fat needle.
            KeySpline easingIMC = new KeySpline(0.5, 0.0, 0.5, 1.0);
            this.imcFrame1 = new SplineDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.0)), easingIMC);
            this.imcFrame2 = new SplineDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1.2)), easingIMC);
            this.animacionIMC.KeyFrames.Add(this.imcFrame1);
            this.animacionIMC.KeyFrames.Add(this.imcFrame2);
            this.storyboardIMC.Children.Add(this.animacionIMC);
            // The target is found by name in the scope passed to Begin, so the XAML must define an
            // element named translateFlecha.
            Storyboard.SetTargetName(this.animacionIMC, "translateFlecha");
            Storyboard.SetTargetProperty(this.animacionIMC, new PropertyPath(System.Windows.Media.TranslateTransform.YProperty));
            //Animacion gaugeGrasa
            this.storyboardGrasa = new Storyboard();
            this.animacionAguja = new DoubleAnimationUsingKeyFrames();
            this.agujaFrame1 = new SplineDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.0)), easingIMC);
            this.agujaFrame2 = new SplineDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1.2)), easingIMC);
            this.animacionAguja.KeyFrames.Add(this.agujaFrame1);
            this.animacionAguja.KeyFrames.Add(this.agujaFrame2);
            this.storyboardGrasa.Children.Add(this.animacionAguja);
            // Animates the Angle of the rotation named rotateAguja, which must exist in the XAML.
            Storyboard.SetTargetName(this.animacionAguja, "rotateAguja");
            Storyboard.SetTargetProperty(this.animacionAguja, new PropertyPath(System.Windows.Media.RotateTransform.AngleProperty));
        }

        //Cambia la imagen al abrir el tabitem
        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Sets all three illustrations back to their default images on each selection change;
            // SelectionChanged also bubbles up from selectors inside the tabs.
            string path = String.Format("pack://application:,,,/AltaVel;component/Resources/Ilustraciones/pliegue-{0}.jpg", "bicep");
            this.imagePliegues.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(path));

            path = String.Format("pack://application:,,,/AltaVel;component/Resources/Ilustraciones/perimetro-{0}.jpg", "muñeca");
            this.imagePerimetros.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(path));

            path = String.Format("pack://application:,,,/AltaVel;component/Resources/Ilustraciones/diametro-{0}.jpg", "humero");
            this.imageDiametros.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(path));
        }

        #endregion

        #region Exportar

        //Crea el JSON con los datos de la consulta de mediciones
        public string ExportToJson()
        {
            // Sets the record's section before building the JSON. Nullable measurements are
            // written as null. The actividad value is the stored activity plus 10, and the date
            // uses the yyyy-MM-dd format.
            this.medicion.Seccion = "mediciones";
            
            //Serialización
            JObject jsonMedic = JObject.FromObject(new
            {
                consulta = "mediciones",
                datos = new
                {
                    fecha = this.medicion.FechaConsulta.ToString("yyyy-MM-dd"),
                    estatura = this.medicion.Estatura,
                    peso = this.medicion.Peso,
                    grasa = this.medicion.Grasa,
                    actividad = this.medicion.ActividadFisica+10,
                    pliegueBicep = this.medicion.PliegueBicep,
                    pliegueTricep = this.medicion.PliegueTricep,
                    pliegueSubescapular  = this.medicion.PliegueSubescapular ,
                    pliegueSupraileaco = this.medicion.PliegueSupraileaco,
                    pliegueIleocrestal = this.medicion.PliegueIleocrestal,
                    pliegueAbdominal = this.medicion.PliegueAbdominal,
                    pliegueMuslo = this.medicion.PliegueMuslo,
                    plieguePantorrilla = this.medicion.PlieguePantorrilla,
                    pliegueAxilar = this.medicion.PliegueAxilar,
                    plieguePectoral = this.medicion.PlieguePectoral,
                    perMunieca = this.medicion.PerMunieca,
                    perCintura = this.medicion.PerCintura,
                    perCadera = this.medicion.PerCadera,
                    perBrazoRelajado = this.medicion.PerBrazoRelajado,
                    perBrazoContraido = this.medicion.PerBrazoContraido,
                    perCefalico = this.medicion.PerCefalico,
                    perCuello = this.medicion.PerCuello,
                    perMesoesternal = this.medicion.PerMesoesternal,
                    perUmbilical = this.medicion.PerUmbilical,
                    perMuslo = this.medicion.PerMuslo,
                    perPantorrilla = this.medicion.PerPantorrilla,
                    perTobillo = this.medicion.PerTobillo,
                    perAntebrazo = this.medicion.PerAntebrazo,
                    diaHumero = this.medicion.DiaHumero,
                    diaFemur = this.medicion.DiaFemur,
                    diaBiacromial = this.medicion.DiaBiacromial,
                    diaToraxTransverso = this.medicion.DiaToraxTransverso,
                    diaToraxAntero = this.medicion.DiaToraxAntero,
                    diaBileocrestal = this.medicion.DiaBileocrestal,
                    diaBimaleolar = this.medicion.DiaBimaleolar,
                    diaPieLongitud = this.medicion.DiaPieLongitud,
                    diaPieTransverso = this.medicion.DiaPieTransverso,
                    diaBiestiloideoMunieca = this.medicion.DiaBiestiloideoMunieca,
                    diaManoLongitud = this.medicion.DiaManoLongitud,
                    diaManoTransverso = this.medicion.DiaManoTransverso
                }
            });
            
            // JObject.ToString gives indented JSON text.
            return jsonMedic.ToString();
        }

        /// <summary>
        /// Builds the XML before the save dialog opens, so the document is created even if the user
        /// cancels.
        /// </summary>
        public void ExportToXml()
        {
            this.medicion.Seccion = "mediciones";
            System.Xml.XmlDocument document = this.SerializeXMLService.CreateXML(this.medicion,null);
            
            VistaSaveFileDialog dialog = new VistaSaveFileDialog();

            dialog.DefaultExt = ".xml";
            dialog.Filter = "Archivos XML (.xml)|*.xml";
            // The suggested file name comes from the patient's name, the consultation date and the
            // section label.
            dialog.FileName = SaveInFormat.CreateName(this.medicion.Paciente.Nombre,this.medicion.FechaConsulta,"mediciones", String.Empty)+".xml";
            // ShowDialog returns a nullable bool; the cast treats a closed or cancelled dialog as
            // false.
            if ((bool)dialog.ShowDialog())
            {
                // Only names ending in .xml, in any letter case, are written; other endings show a
                // format message instead.
                string formato = dialog.FileName.Substring(dialog.FileName.Length - 4,4);
                if(formato.ToLower().Equals(".xml")){
                    try{
                        // Creates the file or overwrites an existing one. The writer is disposed
                        // even if Write throws.
                        using (StreamWriter writer = new StreamWriter(dialog.FileName.ToString())){
                            writer.Write(document.InnerXml.ToString());
                        }
                    }
                    catch (IOException)
                    {
                        // An IOException, for example a file locked by another program, gets a
                        // specific message; any other error gets a generic one.
                        System.Windows.MessageBox.Show("Se ha registrado un error a la hora de intentar guardar el documento. Asegúrese que no esté siendo ocupado por otro proceso u/o aplicación lo esté usando.", "Error");
                    }
                    catch (Exception ee)
                    {
                        System.Collections.IDictionary dictionary = ee.Data;

                        foreach (DictionaryEntry element in dictionary)
                        {
                            Object key = element.Key;
                            Object value = element.Value;
                        }
                        System.Windows.MessageBox.Show("Error inesperado a la hora de guardar el archivo. ", "Error inesperado");
                    }
                }
                else{
                    System.Windows.MessageBox.Show("El formato seleccionado es invalido. Formatos validos (XML)", "Formato Erroneo");
                }
            }
        }

        /// <summary>
        /// Same dialog and extension check as ExportToXml, but the PDF service does the writing.
        /// </summary>
        public void SavePDF()
        {
            
            VistaSaveFileDialog dialog = new VistaSaveFileDialog();
            
            dialog.Filter = "Archivos PDF|*.pdf";
            dialog.FileName = SaveInFormat.CreateName(this.medicion.Paciente.Nombre, this.medicion.FechaConsulta, "Medicion", String.Empty) + ".pdf";
            // A cancelled dialog leaves everything unchanged.
            if ((bool)dialog.ShowDialog())
            {
                string formato = dialog.FileName.Substring(dialog.FileName.Length - 4, 4);
                if (formato.ToLower().Equals(".pdf"))
                {
                    try
                    {
                        // Passes the activity combo's displayed text rather than the stored
                        // number, so the PDF shows the label the user sees.
                        this.CreatePDFService.CreateMedicionesPDF(dialog.FileName,this.medicion,this.ActividadFisicaCombo.Text);
                    }
                    catch (IOException e)
                    {
                        System.Collections.IDictionary dictionary = e.Data;

                        foreach (DictionaryEntry element in dictionary)
                        {
                            Object key = element.Key;
                            Object value = element.Value;
                        }
                        // An IOException shows the file-in-use message; the following catch
                        // handles every other failure with a generic message.
                        System.Windows.MessageBox.Show("Se ha registrado un error a la hora de intentar guardar el documento. Asegúrese que no esté siendo ocupado por otro proceso u/o aplicación lo esté usando.", "Error");
                    }
                    catch (Exception ee)
                    {
                        System.Collections.IDictionary dictionary = ee.Data;

                        foreach (DictionaryEntry element in dictionary)
                        {
                            Object key = element.Key;
                            Object value = element.Value;
                        }
                        System.Windows.MessageBox.Show("Error inesperado a la hora de guardar el archivo. ", "Error inesperado");
                    }
                }
                else{
                    System.Windows.MessageBox.Show("El formato seleccionado es invalido. Formatos validos (PDF)", "Formato Erroneo");
                }
            }
        }
            #endregion
    }
}
