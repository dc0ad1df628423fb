using Fenratix.Data;
using AltaVel.Infrastructure;
using Ookii.Dialogs.Wpf;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;

namespace AltaVel
{
    /// <summary>
    /// Interaction logic for ActividadesFisicas.xaml
    /// </summary>
    public partial class ActividadesFisicas : UserControl, ITreeable
    {
        public IDataContext DataContext { get; set; }

        private ICreatePDF CreatePDFService { get; set; }

        private ActividadFisica actividadFisica;

        public ActividadesFisicas()
        {
            InitializeComponent();
            DataContext = App.Get<IDataContext>();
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

        public void CambiarLlave(int idPaciente, DateTime fechaConsulta)
        {
            // Each change of patient or visit date builds a new record and binds the fields to it.
            actividadFisica = new ActividadFisica(idPaciente, fechaConsulta);
            tablaActividadFisica.DataContext = actividadFisica;
        }

        public bool ActualizarFechaConsulta(DateTime fechaConsulta)
        {
            if (fechaConsulta != actividadFisica.FechaConsulta && QueryHelper.ValidateIfExistAConsultInDateTime<Fenratix.Domain.ActividadFisica>(
                nameof(Fenratix.Domain.ActividadFisica.FechaConsulta),
                fechaConsulta,
                nameof(Fenratix.Domain.ActividadFisica.Paciente) + "." + nameof(Fenratix.Domain.Paciente.ID),
                actividadFisica.IDpaciente)) return false;
            var antFecha = actividadFisica.FechaConsulta;
            actividadFisica.FechaConsulta = fechaConsulta;

            try
            {
                actividadFisica.persistir();
            }
            catch
            {
                // If saving with the new date fails, the in-memory date goes back to the old one
                // so the screen still matches the stored record.
                actividadFisica.FechaConsulta = antFecha;
                return false;
            }

            return true;
        }

        public bool CrearNuevo(Fenratix.Domain.Paciente pacienteRow, DateTime fechaConsulta)
        {
            try
            {
                // Only one physical-activity record per patient and visit date may exist.
                if (QueryHelper.ValidateIfExistAConsultInDateTime<Fenratix.Domain.ActividadFisica>(
                    nameof(Fenratix.Domain.ActividadFisica.FechaConsulta),
                    fechaConsulta,
                    nameof(Fenratix.Domain.ActividadFisica.Paciente) + "." + nameof(Fenratix.Domain.Paciente.ID),
                    pacienteRow.ID)) return false;

                //Crear nueva instancia con la fecha de la consulta
                var newAfRow = new Fenratix.Domain.ActividadFisica();
                newAfRow.Paciente = pacienteRow;
                newAfRow.FechaConsulta = fechaConsulta;
                newAfRow.Actividades = "";
                newAfRow.LugarActividades = "";

                DataContext.Add(newAfRow);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public void Persistir()
        {
            // Saving with no visit loaded does nothing instead of failing.
            if (actividadFisica != null) actividadFisica.persistir();
        }

        public void Borrar()
        {
            // After deletion the field is cleared, so a later export or date change needs
            // CambiarLlave first.
            DataContext.Delete(actividadFisica.GetActividadFisicaRow());
            actividadFisica = null;
        }

        public void SavePDF()
        {
            VistaSaveFileDialog saveDlg = new VistaSaveFileDialog();
            saveDlg.Filter = "Archivos PDF|*.pdf";
            saveDlg.FileName =
                SaveInFormat.CreateName(actividadFisica.Paciente.Nombre,
                actividadFisica.FechaConsulta, "Actividad_Fisica", "") + ".pdf";

            bool? result = saveDlg.ShowDialog();
            if (result == true)
            {
                // The chosen path must end in ".pdf" in any case; anything else is refused with a
                // message.
                if (Path.GetExtension(saveDlg.FileName).ToLower().Equals(".pdf"))
                {
                    try
                    {
                        CreatePDFService.CreateActividadFisicaPDF(saveDlg.FileName, actividadFisica);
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
        /// Same shape as the "deporte" consultations of the whole-record export in Expediente.
        /// </summary>
        public string ExportToJson()
        {
            actividadFisica.Seccion = "deporte";
            var json = JObject.FromObject(
                new
                {
                    tipo = "consulta",
                    seccion = actividadFisica.Seccion,
                    datos = new
                    {
                        fecha = actividadFisica.FechaConsulta.ToString("yyyy-MM-dd"),
                        actividadFisica.Peso,
                        actividadFisica.Actividades,
                        actividadFisica.LugarActividades,
                        actividadFisica.DuracionActividades,
                        actividadFisica.FrecuenciaCardiacaPromedio,
                        actividadFisica.FrecuenciaCardiacaMaxima,
                        actividadFisica.TipoActividad
                    }
                }
            );
            return json.ToString();
        }
    }
}
