/*
 * Shows and auto-saves a patient's general data. CambiarLlave loads a Paciente and binds it to the
 * tab control. Focus, date, sex and photo events save it at once and refresh the patient header in
 * the main window. The mainWindow property must be set before those handlers run, because they
 * reach the header and the photo editor through it. The control can also delete the patient and
 * export the record as PDF, XML or JSON.
 */
using Microsoft.Windows.Controls;
using Newtonsoft.Json;
using Fenratix.Data;
using Fenratix.Domain;
using Fenratix.Generics;
using Newtonsoft.Json.Linq;
using System;
using System.Xml;
using AltaVel.ClasesExpediente;
using AltaVel.Infrastructure;
using Ookii.Dialogs.Wpf;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Runtime.ExceptionServices;

namespace AltaVel
{
    /// <summary>
    /// Lógica de interacción para DatosGenerales.xaml
    /// </summary>
    
    public partial class DatosGenerales : UserControl
    {
        /// <summary>
        /// Owning window, set through mainWindow; every handler that refreshes the header or uses
        /// the photo editor needs it.
        /// </summary>
        private MainWindow main = null;
        private Paciente paciente;
        private ISerializeXMLService SerializeXMLService { get; set; }
        public IDataContext DataContext { get; set; }
        private ICreatePDF CreatePDFService { get; set; }

        public DatosGenerales()
        {
            InitializeComponent();

            DataContext = App.Get<IDataContext>();
            SerializeXMLService = App.Get<ISerializeXMLService>();
            CreatePDFService = App.Get<ICreatePDF>();
        }

        /// <summary>
        /// Setting the window also subscribes to the photo editor's Aceptar and Cancelar events;
        /// each assignment adds another subscription, so assigning twice runs the handlers twice.
        /// </summary>
        public MainWindow mainWindow
        {
            set
            {
                main = value;
                main.edicionFoto.Aceptar += new RoutedEventHandler(edicionFoto_Aceptar);
                main.edicionFoto.Cancelar += new RoutedEventHandler(edicionFoto_Cancelar);
            }
            get {
                return main;
            }
        }

        /// <summary>
        /// Loads the patient with this id and makes it the binding source for all tabs.
        /// </summary>
        public void CambiarLlave(int idPaciente)
        {
            this.paciente = new Paciente(idPaciente);
            tabControl.DataContext = paciente;
        }

        public void Persistir()
        {
            if (paciente != null)
                paciente.persisir();
        }

        /// <summary>
        /// Saves and refreshes the header before collapsing; with no loaded patient the control
        /// stays visible.
        /// </summary>
        public void hide()
        {
            if (paciente != null)
            {
                paciente.persisir();
                actualizarHeader();
                this.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Rebinds the header grid to the same patient so it shows the values just saved.
        /// </summary>
        private void actualizarHeader()
        {
            main.menuPrincipal.gridInfoPaciente.DataContext = paciente;
        }

        #region AutoGuardado
        /// <summary>
        /// Auto-save handlers: each edit is saved immediately and the header updated, so there is
        /// no separate save step.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            paciente.persisir();
            actualizarHeader();
        }

        private void DatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            paciente.persisir();
            actualizarHeader();
        }

        private void sexoChanged(object sender, RoutedEventArgs e)
        {
            paciente.persisir();
            actualizarHeader();
        }

        private void buttonFoto_Click(object sender, RoutedEventArgs e)
        {
            main.edicionFoto.show();
        }

        private void edicionFoto_Cancelar(object sender, RoutedEventArgs e)
        {
            main.edicionFoto.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Copies the edited bitmap into the patient's photo bytes before saving, then closes the
        /// editor.
        /// </summary>
        private void edicionFoto_Aceptar(object sender, RoutedEventArgs e)
        {
            paciente.loadFotoBytesFromBitmap(main.edicionFoto.cbitmap);
            main.edicionFoto.Visibility = Visibility.Collapsed;
            paciente.persisir();
            actualizarHeader();
        }

        /// <summary>
        /// Deletes the patient row and clears the loaded patient, then calls the main menu's back
        /// handler twice and reloads the patient list.
        /// </summary>
        private void buttonBorrarPaciente_Click(object sender, RoutedEventArgs e)
        {
            DataContext.Delete(paciente.pacienteRow);
            paciente = null;
            main.menuPrincipal.ToolbarAtras_Click(sender, e);
            main.menuPrincipal.ToolbarAtras_Click(sender, e);
            main.menuPrincipal.ReloadPacientsList();
        }
        #endregion

        /// <summary>
        /// The suggested file name uses the current time rather than a consultation date; errors
        /// are reported by message box as in the other PDF export.
        /// </summary>
        public void SavePDF()
        {
            
            VistaSaveFileDialog saveDialog = new VistaSaveFileDialog();
            saveDialog.Filter = "Archivos PDF|*.pdf";
            saveDialog.FileName = SaveInFormat.CreateName(paciente.Nombre, DateTime.Now, "Datos_Generales", "")+ ".pdf";

            if ((bool)saveDialog.ShowDialog())
            {
                // Only the last four characters of the chosen name are checked,
                // case-insensitively, against ".pdf".
                string extension = saveDialog.FileName.Substring(saveDialog.FileName.Length - 4, 4);
                
                if (extension.ToLower().Equals(".pdf"))
                {
                    try
                    {
                        CreatePDFService.CreateDatosGeneralesPDF(saveDialog.FileName, paciente);
                    }
                    catch (System.IO.IOException)
                    {
                        System.Windows.MessageBox.Show("Se ha registrado un error a la hora de intentar guardar el documento. Asegúrese que no esté siendo ocupado por otro proceso u/o aplicación lo esté usando.", "Error");
                    }
                    catch (Exception)
                    {
                        System.Windows.MessageBox.Show("Error inesperado a la hora de guardar el archivo. ", "Error inesperado");
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("El formato seleccionado es invalido. Formatos validos (PDF)", "Formato Erroneo");
                }
                
            }

        }

        /// <summary>
        /// Serializes the patient with section "px_novo" and writes it to the chosen file;
        /// cancelling the dialog writes nothing.
        /// </summary>
        public void ExportToXml()
        {
            paciente.Seccion = "px_novo";
            XmlDocument xmlDocument = this.SerializeXMLService.CreateXML(this.paciente);

            //EXPORTA XML
            VistaSaveFileDialog saveDialog = new VistaSaveFileDialog();

            saveDialog.DefaultExt = ".xml";
            saveDialog.Filter = "Archivos XML (.xml)|*.xml";
            saveDialog.FileName = SaveInFormat.CreateName(paciente.Nombre, DateTime.Now, "Datos_Generales","")+".xml";

            if ((bool)saveDialog.ShowDialog())
            {
                using (var writer = new StreamWriter(saveDialog.FileName))
                {
                    writer.Write(xmlDocument.InnerXml.ToString());
                }
            }
        }

        /// <summary>
        /// Returns the patient as a JSON string without writing a file.
        /// </summary>
        public string ExportJson()
        {
            paciente.Seccion = "px_novo";
            // The JSON "seccion" is fixed to "alta", not the "px_novo" just set. Birth date is
            // written year-month-day, and each frequency is one less than stored, so an
            // AlcoholFrecuencia of 3 is exported as 2.
            return JObject.FromObject(new
            {
                tipo = "exp",
                seccion = "alta",
                paciente = new
                {
                    nombre = paciente.Nombre,
                    escolaridad = paciente.Escolaridad,
                    sexo = paciente.SexoParsed,
                    nacimiento = paciente.FechaDeNacimiento.ToString("yyyy-MM-dd"),
                    estado = paciente.Estado,
                    ciudad = paciente.Ciudad,
                    telefono = paciente.Telefono,
                    correo = paciente.Email,
                    domicilio = paciente.Domicilio,
                    motivo = paciente.Motivo,
                    patologias = paciente.Patologias,
                    estudios = paciente.Estudios,
                    cirugias = paciente.Cirugias,
                    alergias = paciente.Alergias,
                    vacunas = paciente.Vacunas,
                    antecedentes = paciente.Antecedentes,
                    sangre = paciente.TipoDeSangre,
                    actividad = paciente.ActividadLaboral,
                    desc = paciente.DescripcionLaboral,
                    estres = paciente.NivelDeEstres,
                    vegetariano = paciente.Vegetariano,
                    deportes = paciente.Deportes,
                    cigarros = paciente.CigarroCantidad,
                    alcohol = paciente.AlcoholCantidad,
                    drogas = paciente.DrogaCantidad,
                    cigarroF = paciente.CigarroFrecuencia-1,
                    alcoholF = paciente.AlcoholFrecuencia-1,
                    drogaF = paciente.DrogaFrecuencia-1
                }
            }
            ).ToString();
        }



    }
}
