/*
 * Hosts the form for one patient's vital signs at one consultation date, and exports that record
 * to XML, PDF or JSON. CambiarLlave sets the shared signoVital field and binds the table to it;
 * the date update, delete and export methods read that field, so CambiarLlave must run before
 * them. CrearNuevo instead adds a new domain row through the data context without showing it.
 * SerializeXMLService turns any object into an XmlDocument, which ExportToXml then strips of empty
 * values before saving.
 */
using Fenratix.Data;
using Fenratix.Data.Mappers;
using Fenratix.Domain;
using AltaVel.Infrastructure;
using Ookii.Dialogs.Wpf;
using System;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.IO;
using Newtonsoft.Json.Linq;

namespace AltaVel
{
    /// <summary>
    /// Interaction logic for SignosVitales.xaml
    /// </summary>
    public partial class SignosVitales : UserControl, ITreeable
    {
        /// <summary>
        /// Persistence context resolved from App. It shares its name with WPF's inherited
        /// DataContext, so the binding source is set on tablaSignosVitales instead of on this
        /// control.
        /// </summary>
        public IDataContext DataContext { get; set; }

        private ISerializeXMLService SerializeXMLService { get; set; }
        
        private ICreatePDF CreatePDFService { get; set; }

        /// <summary>
        /// Record being edited: null until CambiarLlave runs and again after Borrar. Persistir is
        /// the only method that checks for null; the others expect a record to be set.
        /// </summary>
        private SignoVital signoVital;

        public SignosVitales()
        {
            // Services are resolved after InitializeComponent, so the named controls exist before
            // any method is called.
            InitializeComponent();
            DataContext = App.Get<IDataContext>();
            SerializeXMLService = App.Get<ISerializeXMLService>();
            CreatePDFService = App.Get<ICreatePDF>();
        }

        public Control GetControl()
        {
            return this;
        }

        public void SeleccionarPrimeraPestaña()
        {
            //No es necesaria porque es solo una pagina
        }

        public void Show()
        {
            this.Visibility = Visibility.Visible;
            this.IsEnabled = true;
        }

        public void CambiarLlave(int idPaciente, DateTime fechaConsulta)
        {
            // Replaces the current record with one keyed by patient and date. Binding the table to
            // it makes the form edit this object directly.
            signoVital = new SignoVital(idPaciente, fechaConsulta);
            tablaSignosVitales.DataContext = signoVital;
        }

        public bool ActualizarFechaConsulta(DateTime fechaConsulta)
        {
            // The duplicate check runs only when the date really changes, so saving the same date
            // never fails on its own record. If another consultation for this patient already
            // exists at the new date, nothing is changed and false is returned.
            if (fechaConsulta != signoVital.FechaConsulta && QueryHelper.ValidateIfExistAConsultInDateTime<Fenratix.Domain.SignoVital>(
                nameof(Fenratix.Domain.SignoVital.FechaConsulta),
                fechaConsulta,
                nameof(Fenratix.Domain.SignoVital.Paciente) + "." + nameof(Fenratix.Domain.Paciente.ID),
                signoVital.IDpaciente)) return false;
            // The old date is kept so a failed save can restore it, leaving the object as it was
            // before the call.
            var antFecha = signoVital.FechaConsulta;
            signoVital.FechaConsulta = fechaConsulta;

            try
            {
                signoVital.persistir();
            }
            catch
            {
                signoVital.FechaConsulta = antFecha;
                return false;
            }

            return true;
        }

        public bool CrearNuevo(Fenratix.Domain.Paciente pacieteRow, DateTime fechaConsulta)
        {
            try
            {
                // Looks up the patient through the Paciente.ID path. Any exception, including one
                // from this query, ends in a false return.
                if (QueryHelper.ValidateIfExistAConsultInDateTime<Fenratix.Domain.SignoVital>(
                    nameof(Fenratix.Domain.SignoVital.FechaConsulta), 
                    fechaConsulta,
                    nameof(Fenratix.Domain.SignoVital.Paciente) + "." + nameof(Fenratix.Domain.Paciente.ID), 
                    pacieteRow.ID)) return false;

                //Crear nueva instancia con la fecha de la consulta
                var newSvRow = new Fenratix.Domain.SignoVital();
                newSvRow.Paciente = pacieteRow;
                newSvRow.FechaConsulta = fechaConsulta;

                // The new row is only added, not bound. CambiarLlave must be called to show it on
                // the form.
                DataContext.Add(newSvRow);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public void Persistir()
        {
            if (signoVital != null) signoVital.persistir();
        }

        public void Borrar()
        {
            // Deletes the stored row behind the record, then drops the reference so a later
            // Persistir does nothing.
            DataContext.Delete(signoVital.GetSignoVitalRow());
            signoVital = null;
                
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public void ExportToXml()
        {
            // Seccion is set before serializing so it appears in the XML output.
            signoVital.Seccion = "vitales";
            XmlDocument xmlDocument = SerializeXMLService.CreateXML(signoVital);

            var xd = xmlDocument.ToXDocument();
            // Round-trips through XDocument only to remove empty values, then converts back for
            // writing.
            XDocument xDocument = XmlSerializationHelper.RemoveEmptyValues(xd);
            xmlDocument = xDocument.ToXmlDocument();

            VistaSaveFileDialog saveFileDialog = new VistaSaveFileDialog();

            saveFileDialog.DefaultExt = ".xml";
            saveFileDialog.Filter = "Archivos XML (.xml)|*.xml";
            saveFileDialog.FileName = signoVital.Seccion + ".xml";
            // The suggested name is built from the patient's name, the consultation date and a
            // fixed label.
            saveFileDialog.FileName = 
                SaveInFormat.CreateName(signoVital.Paciente.Nombre, 
                signoVital.FechaConsulta, "Signos_Vitales", "") + ".xml";

            if (saveFileDialog.ShowDialog() == true)
            {
                // StreamWriter(path) overwrites any existing file with that name.
                using (StreamWriter sw = new StreamWriter(saveFileDialog.FileName))
                {
                    sw.Write(xmlDocument.InnerXml.ToString());
                }
            }
        }

        public void SavePDF()
        {
            VistaSaveFileDialog saveDlg = new VistaSaveFileDialog();
            saveDlg.Filter = "Archivos PDF|*.pdf";
            saveDlg.FileName = 
                SaveInFormat.CreateName(signoVital.Paciente.Nombre, 
                signoVital.FechaConsulta, "Signos_Vitales", "") + ".pdf";

            bool? result = saveDlg.ShowDialog();
            if (result == true)
            {
                // Compares the last four characters case-insensitively, so ".PDF" is accepted. Any
                // other ending shows a message and writes nothing.
                string fileExtension = saveDlg.FileName.Substring(saveDlg.FileName.Length - 4, 4);
                if (fileExtension.ToLower().Equals(".pdf"))
                {
                    try
                    {
                        CreatePDFService.CreateSignosVitalesPDF(saveDlg.FileName, signoVital);
                    }
                    catch (IOException)
                    {
                        MessageBox.Show("Se ha registrado un error a la hora de intentar guardar el documento." +
                            " Asegúrese que no esté siendo ocupado por otro proceso u/o aplicación lo esté usando.", "Error");
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Error inesperado a la hora de guardar el archivo. ", "Error inesperado");
                    }
                }
                else
                {
                    MessageBox.Show("El formato seleccionado es invalido. Formatos validos (PDF)", "Formato Erroneo");
                
                }
        
        }
       }

        /// <summary>
        /// Builds a fixed shape: "consulta" holds "vitales" and a nested "vitales" object holds the
        /// readings.
        /// </summary>
        public string ExportToJson()
        {
            signoVital.Seccion = "vitales";
            var json = JObject.FromObject(
                new
                {
                    consulta = signoVital.Seccion,
                    vitales = new
                    {
                        FechaConsulta = signoVital.FechaConsulta.ToString("yyyy-MM-dd"),
                        presion_sistolica = signoVital.PresionSistolica,
                        presion_diastolica = signoVital.PresionDiastolica,
                        respiraciones = signoVital.Respiraciones,
                        temp_boca = signoVital.TempBoca,
                        temp_Ingle = signoVital.TempIngle,
                        temp_axila = signoVital.TempAxila,
                        temp_recto = signoVital.TempRecto,
                        pulso_carotideo = signoVital.PulsoCarotideo,
                        pulso_radial = signoVital.PulsoRadial,
                        pulso_axilar = signoVital.PulsoAxilar,
                        pulso_branquial = signoVital.PulsoBraquial,
                        pulso_femoral = signoVital.PulsoFemoral,
                        pulso_popliteo = signoVital.PulsoPopliteo,
                        pulso_pedio = signoVital.PulsoPedio,
                        pulso_tibial = signoVital.PulsoTibial                       
                    }
                }
            );
            return json.ToString();
        }
    }

    public class SerializeXMLService : ISerializeXMLService
    {
        public XmlDocument CreateXML<T>(T itemValue, XmlSerializerNamespaces ns = null)
        {
            // Uses the runtime type rather than T, so a derived object serializes with all its
            // members. A null itemValue throws here.
            XmlSerializer x = new XmlSerializer(itemValue.GetType());

            XmlDocument submitDoc = null;
            using (MemoryStream ms = new MemoryStream())
            {
                x.Serialize(ms, itemValue);
                // Rewinds after writing; otherwise the reader would start at the end of the stream
                // and find no content.
                ms.Position = 0;

                var settings = new XmlReaderSettings();
                // Drops indentation whitespace so the document holds only content nodes.
                settings.IgnoreWhitespace = true;
                
                using (var reader = XmlReader.Create(ms, settings))
                {
                    submitDoc = new XmlDocument();
                    // Loads while the stream is still open; the document is fully read before both
                    // usings dispose their resources.
                    submitDoc.Load(reader);
                }            
            }

            return submitDoc;
        }
    }
}
