/*
 * Carries a patient's identifier and name as two read-write strings under the lowercase names
 * id_paciente and nombre. Their backing fields start empty rather than null.
 */
namespace Fenratix.Generics.Entities
{
    public class Paciente
    {
        private string pacienteId = string.Empty;
        private string nombrePaciente = string.Empty;

        public string id_paciente 
        {
            get
            {
                return pacienteId;
            }
            set
            {
                this.pacienteId = value;
            }
        }
        public string nombre 
        {
            get
            {
                return nombrePaciente;
            }
            set
            {
                this.nombrePaciente = value;
            }
        }
    }
}
