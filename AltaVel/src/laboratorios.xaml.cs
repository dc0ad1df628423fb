/*
 * A WPF user control that edits one laboratory-results record for a patient and consultation date,
 * built the same way as the habits control. CambiarLlave builds the Laboratorio model that the
 * other instance methods use and binds the whole tab control to it. CrearNuevo,
 * ActualizarFechaConsulta, Persistir and Borrar store, move or remove the record, while
 * ExportToXml, SavePDF and ExportToJson write it out as XML, PDF or JSON.
 */
using Fenratix.Data;
using Fenratix.Domain;
using AltaVel.ClasesExpediente;
using AltaVel.Infrastructure;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Xml;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace AltaVel
{
    /// <summary>
    /// Lógica de interacción para laboratorios.xaml
    /// </summary>
    public partial class Laboratorios : UserControl, ITreeable
    {
        #region Variables
        /// <summary>
        /// Current model, which is null until CambiarLlave runs and after Borrar.
        /// ActualizarFechaConsulta, Borrar and the three exports use it without a null check.
        /// </summary>
        private Laboratorio laboratorio;

        /// <summary>
        /// It hides the inherited WPF DataContext, so here it means the data service, and bindings
        /// go through tabControl.DataContext instead.
        /// </summary>
        public Fenratix.Data.IDataContext DataContext { get; set; }

        private ISerializeXMLService SerializeXMLService { get; set; }

        private ICreatePDF CreatePDFService { get; set; }
        
        #endregion

        #region inicializacion y eventos

        public Laboratorios()
        {
            InitializeComponent();
            DataContext = App.Get<Fenratix.Data.IDataContext>();
            this.SerializeXMLService = App.Get<ISerializeXMLService>();
            CreatePDFService = App.Get<ICreatePDF>();
        }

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
            laboratorio = new Laboratorio(idPaciente, fechaConsulta);
            // One binding source on the tab control serves every tab, because WPF passes
            // DataContext down to child elements.
            tabControl.DataContext = laboratorio;
        }

        /// <summary>
        /// Crear un nuevo registro para el paciente en la fecha de la consulta.
        /// </summary>
        public bool CrearNuevo(Fenratix.Domain.Paciente pacienteRow, DateTime fechaConsulta)
        {
            try
            {
                // An existing lab record for this patient on this date makes the method return
                // false, and so does any exception from the check or the insert.
                if (QueryHelper.ValidateIfExistAConsultInDateTime<Fenratix.Domain.Laboratorio>("FechaConsulta", fechaConsulta, "Paciente.ID", pacienteRow.ID)) return false;
                Fenratix.Domain.Laboratorio record = new Fenratix.Domain.Laboratorio();
                record.Paciente = pacienteRow;
                record.FechaConsulta = fechaConsulta;
                // Only the three urine fields are set explicitly to zero; the other results keep
                // whatever defaults the Laboratorio entity gives them. The new row is not loaded
                // into the view, which is left to CambiarLlave.
                record.GlucosaOrina = 0;
                record.Cetona = 0;
                record.Sangre = 0;
                DataContext.Add<Fenratix.Domain.Laboratorio>(record);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Cambiar llave secundaria
        /// </summary>
        public bool ActualizarFechaConsulta(DateTime fechaConsulta)
        {
            // The duplicate check is skipped when the date is unchanged, so saving a record under
            // its own date is allowed. Moving it to a date that already has a lab record for the
            // patient returns false without saving.
            if (fechaConsulta != laboratorio.FechaConsulta && QueryHelper.ValidateIfExistAConsultInDateTime<Fenratix.Domain.Laboratorio>("FechaConsulta", fechaConsulta, "Paciente.ID", laboratorio.IDpaciente)) return false;
            // If the save fails, the model's date is restored and false is returned, so the
            // control keeps the previous date.
            DateTime fechaOriginal = laboratorio.FechaConsulta;
            laboratorio.FechaConsulta = fechaConsulta;
            try
            {
                laboratorio.persistir();
            }
            catch
            {
                laboratorio.FechaConsulta = fechaOriginal;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Guardar en la base de datos los datos ingresados.
        /// </summary>
        public void Persistir()
        {
            // Does nothing when no record is selected.
            if (laboratorio != null)
            {
                laboratorio.persistir();
            }
        }

        /// <summary>
        /// Borrar la consultas asociadas a la llave del paciente y la fecha de la consulta
        /// </summary>
        public void Borrar()
        {

            // The row to delete comes from the model's GetLaboratorioRow. Afterwards laboratorio
            // is null until CambiarLlave runs again.
            DataContext.Delete<Fenratix.Domain.Laboratorio>(laboratorio.GetLaboratorioRow());
            laboratorio = null;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region Exportar / Importar

        /// <summary>
        /// Exportar xml
        /// </summary>
        public void ExportToXml()
        {
            // The section tag "lab" is set before serializing, and ExportToJson uses the same tag.
            laboratorio.Seccion = "lab";
            Consulta<Laboratorio> consult = new Consulta<Laboratorio>();
            consult.Seccion = laboratorio;
            XmlDocument xml = this.SerializeXMLService.CreateXML<Laboratorio>(laboratorio);
            XDocument doc = SaveInFormat.ToXDocument(xml);
            // The XML passes through RemoveEmptyValues here, where the habits export uses
            // RemoveNotCheckQuestions instead.
            XDocument changedDoc = XmlSerializationHelper.RemoveEmptyValues(doc);
            xml = SaveInFormat.ToXmlDocument(changedDoc);

            Ookii.Dialogs.Wpf.VistaSaveFileDialog dialog = new Ookii.Dialogs.Wpf.VistaSaveFileDialog
            {
                DefaultExt = ".xml",
                Filter = "Archivos XML (.xml)|*.xml",
                FileName = SaveInFormat.CreateName(laboratorio.Paciente.Nombre, laboratorio.FechaConsulta, "lab") + ".xml"
            };

            // The nullable result is cast to bool, and the file is written only after the user
            // confirms.
            bool result = (bool)dialog.ShowDialog();

            if (result == true)
            {
                using (StreamWriter save = new StreamWriter(dialog.FileName))
                {
                    save.Write(xml.InnerXml.ToString());
                }
            }
        }

        /// <summary>
        /// Exportar Pdf
        /// </summary>
        public void SavePDF()
        {
            // No DefaultExt is set, so the extension is checked after the dialog closes. Anything
            // other than .pdf, in any letter case, shows the format error.
            Ookii.Dialogs.Wpf.VistaSaveFileDialog dialog = new Ookii.Dialogs.Wpf.VistaSaveFileDialog
            {
                Filter = "Archivos PDF|*.pdf",
                FileName = SaveInFormat.CreateName(laboratorio.Paciente.Nombre, laboratorio.FechaConsulta, "Laboratorio") + ".pdf"
            };

            bool result = (bool)dialog.ShowDialog();

            if (result)
            {
                var extension = System.IO.Path.GetExtension(dialog.FileName);
                if (extension.ToLower().Equals(".pdf"))
                {
                    try
                    {
                        // A locked or inaccessible file raises IOException and gets the specific
                        // message, while other failures get the generic one.
                        CreatePDFService.CreateLaboratorioPDF(dialog.FileName, laboratorio);
                    }
                    catch (IOException)
                    {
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
        /// Exportar Json
        /// </summary>
        public string ExportToJson()
        {
            // Returns indented JSON under consulta.seccion and consulta.data, with the date as
            // yyyy-MM-dd. The urine glucose, ketone and blood entries come from the Parsed
            // properties, not from the GlucosaOrina, Cetona and Sangre fields that CrearNuevo
            // sets.
            laboratorio.Seccion = "lab";
            JObject joResponse = JObject.FromObject(
                new
                {
                    consulta = new
                    {
                        seccion = this.laboratorio.Seccion,
                        data = new
                        {
                            fechaConsulta = laboratorio.FechaConsulta.ToString("yyyy-MM-dd"),
                            sodio = laboratorio.Sodio,
                            acidoUrico = laboratorio.AcidoUrico,
                            potasio = laboratorio.Potasio,
                            cloro = laboratorio.Cloro,
                            bioxido = laboratorio.Bioxido,
                            glucosa = laboratorio.Glucosa,
                            creatinina = laboratorio.Creatinina,
                            albumina = laboratorio.Albumina,
                            calcio = laboratorio.Calcio,
                            fosforo = laboratorio.Fosforo,
                            colesterol = laboratorio.Colesterol,
                            trigliceridos = laboratorio.Trigliceridos,
                            eritrocitos = laboratorio.Eritrocitos,
                            hemoglobina = laboratorio.Hemoglobina,
                            hematocrito = laboratorio.Hematocrito,
                            volumenCM = laboratorio.VolumenCM,
                            hemoglobinaCM = laboratorio.HemoglobinaCM,
                            concentracionHemoglobinaCM = laboratorio.ConcentracionHemoglobinaCM,
                            PH = laboratorio.PH,
                            proteinas = laboratorio.Proteinas,
                            glucosaOrina = laboratorio.GlucosaOrinaParsed,
                            cetona = laboratorio.CetonaParsed,
                            sangre = laboratorio.SangreParsed,
                            bilirrubina = laboratorio.Bilirrubina,
                            nitritos = laboratorio.Nitritos
                        }
                    }
                });
            return joResponse.ToString();
        }
        #endregion
    }
}
