/*
 * Stores one clinical consultation for a patient: free-text signs, interconsultation note,
 * treatment, diagnosis and prognosis, followed by one integer per body system or symptom area.
 */
using System;


namespace Fenratix.Domain
{
    public class Clinica
    {
            public virtual int Id { get; set; }
            public virtual DateTime FechaConsulta { get; set; } 
            public virtual string SignosGenerales { get; set; }
            public virtual string NotaInterconsulta { get; set; }
            public virtual string Tratamiento { get; set; }
            public virtual string Diagnostico { get; set; }
            public virtual string Pronostico { get; set; }

            /// <summary>
            /// These int fields hold codes whose meaning this class does not define. Because they
            /// are non-nullable, an area that was never recorded reads as 0, which looks the same
            /// as a recorded 0.
            /// </summary>
            public virtual int SistemaCardiovascular { get; set; }
            public virtual int SistemaDigestivo { get; set; }
            public virtual int SistemaUrinario { get; set; }
            public virtual int Cabello { get; set; }
            public virtual int Ojos { get; set; }
            public virtual int Boca { get; set; }
            public virtual int PielTacto { get; set; }
            public virtual int GlandulasMetabolismo { get; set; }
            public virtual int Heces { get; set; }
            public virtual int IntoleranciasAlimentarias { get; set; }
            public virtual int Varios { get; set; }
            /// <summary>
            /// Owning patient reference. It stays null until it is assigned.
            /// </summary>
            public virtual Paciente Paciente { get; set; }
            

    }
   
}
