/*
 * Records one set of lab results for a patient on a consultation date. A block of nullable numeric
 * results comes first, followed by a second group that mixes nullable numbers with Byte codes.
 */
using System;

namespace Fenratix.Domain
{
    public class Laboratorio
    {
        public virtual int Id { get; set; }
        public virtual DateTime FechaConsulta { get; set; }
        /// <summary>
        /// Nullable doubles let a test that was not run stay null instead of reading as 0.0.
        /// Arithmetic on them gives null if any operand is null; for example, Urea / Creatinina is
        /// null when either one is missing. Code that needs a number must check HasValue.
        /// </summary>
        public virtual Nullable <Double> Sodio { get; set; }
        public virtual Nullable <Double> Potasio { get; set; }
        public virtual Nullable <Double> Cloro { get; set; }
        public virtual Nullable <Double> Bioxido { get; set; }
        public virtual Nullable <Double> Glucosa { get; set; }
        public virtual Nullable <Double> Creatinina { get; set; }
        public virtual Nullable <Double> Urea { get; set; }
        public virtual Nullable <Double> Albumina { get; set; }
        public virtual Nullable <Double> Calcio { get; set; }
        public virtual Nullable <Double> Fosforo { get; set; }
        public virtual Nullable <Double> Colesterol { get; set; }
        public virtual Nullable <Double> Trigliceridos { get; set; }
        public virtual Nullable <Double> Eritrocitos { get; set; }
        public virtual Nullable <Double> Hemoglobina { get; set; }
        public virtual Nullable <Double> Hematocrito { get; set; }
        public virtual Nullable <Double> VolumenCM { get; set; }
        public virtual Nullable <Double> HemoglobinaCM { get; set; }
        public virtual Nullable <Double> ConcentracionHemoglobinaCM { get; set; }
        
        public virtual Nullable <Double> PH { get; set; }
        public virtual Nullable <Double> Proteinas { get; set; }
        /// <summary>
        /// GlucosaOrina, Cetona and Sangre are non-nullable Bytes. Unlike the neighbouring fields,
        /// a missing result here cannot be told apart from code 0.
        /// </summary>
        public virtual Byte GlucosaOrina { get; set; }
        public virtual Byte Cetona { get; set; }
        public virtual Byte Sangre { get; set; }
        public virtual Nullable <Double> Bilirrubina { get; set; }
        public virtual Nullable <Double> Nitritos { get; set; }
        public virtual Nullable <Double> AcidoUrico { get; set; }
        /// <summary>
        /// Patient reference. The lab row holds no patient details of its own.
        /// </summary>
        public virtual Paciente Paciente { get; set; }
    }
}
