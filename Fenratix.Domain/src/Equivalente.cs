/*
 * Holds one integer count per food group for a patient on a consultation date. The 14 groups match
 * the Fq fields of Habito one for one.
 */
using System;

namespace Fenratix.Domain
{
    public class Equivalente
    {
        public virtual int Id { get; set; }
        public virtual DateTime FechaConsulta { get; set; }
        public virtual int Frutas { get; set; }
        public virtual int Verduras { get; set; }
        public virtual int Cereales { get; set; }
        public virtual int CerealesGrasa { get; set; }
        public virtual int Leguminosas { get; set; }
        /// <summary>
        /// OAMBG through OAAG are kept as written. Adding, removing or renaming a group here puts
        /// Equivalente out of step with the matching Fq field in Habito.
        /// </summary>
        public virtual int OAMBG { get; set; }
        public virtual int OABG { get; set; }
        public virtual int OAMG { get; set; }
        public virtual int OAAG { get; set; }
        public virtual int LecheDescremada { get; set; }
        public virtual int LecheSemidescremada { get; set; }
        public virtual int LecheEntera { get; set; }
        public virtual int Azucar { get; set; }
        public virtual int Grasa { get; set; }
        public virtual Paciente Paciente { get; set; }
        

    }
}
