using System;
using System.Windows.Controls;

namespace AltaVel
{
    /// <summary>
    /// A consultation page shown by MenuPrincipal2 for one kind of consultation (TipoConsulta) of
    /// one patient and date.
    /// </summary>
    public interface ITreeable
    {
        Control GetControl();
        void SeleccionarPrimeraPestaña();
        void Persistir();
        void SavePDF();
        void Borrar();
        /// <summary>
        /// Creates the consultation of the patient on that date; false when it cannot be created.
        /// </summary>
        bool CrearNuevo(Fenratix.Domain.Paciente pacienteRow, DateTime fechaConsulta);
        /// <summary>
        /// Loads the consultation of the patient on that date.
        /// </summary>
        void CambiarLlave(int idPaciente, DateTime fechaConsulta);
        /// <summary>
        /// Moves the loaded consultation to another date; false when it cannot be moved.
        /// </summary>
        bool ActualizarFechaConsulta(DateTime fechaConsulta);
        string ExportToJson();
    }
}
