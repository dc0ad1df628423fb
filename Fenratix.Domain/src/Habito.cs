/*
 * Captures a patient's eating habits at one consultation. It stores a Byte frequency code for each
 * of the 14 food groups that Equivalente also counts, plus ten yes/no answers.
 */
using System;

namespace Fenratix.Domain
{
    public class Habito
    {
        public virtual int Id { get; set; }
        public virtual DateTime FechaConsulta { get; set; }
        /// <summary>
        /// Each Fq field is a Byte, so values are limited to 0 to 255 and an unset field reads as
        /// 0. This class does not define the scale.
        /// </summary>
        public virtual Byte FqFrutas { get; set; }
        public virtual Byte FqVerduras { get; set; }
        public virtual Byte FqCereales { get; set; }
        public virtual Byte FqCerealesGrasa { get; set; }
        public virtual Byte FqLeguminosas { get; set; }
        public virtual Byte FqOAMBG { get; set; }
        public virtual Byte FqOABG { get; set; }
        public virtual Byte FqOAMG { get; set; }
        public virtual Byte FqOAAG { get; set; }
        public virtual Byte FqLecheDescremada { get; set; }
        public virtual Byte FqLecheSemidescremada { get; set; }
        public virtual Byte FqLecheEntera { get; set; }
        public virtual Byte FqAzucar { get; set; }
        public virtual Byte FqGrasa { get; set; }
        /// <summary>
        /// Pregunta1 to Pregunta10 are plain bools, and their question text is not held here. An
        /// unanswered question reads as false, which is the same as an explicit no.
        /// </summary>
        public virtual bool Pregunta1 { get; set; }
        public virtual bool Pregunta2 { get; set; }
        public virtual bool Pregunta3 { get; set; }
        public virtual bool Pregunta4 { get; set; }
        public virtual bool Pregunta5 { get; set; }
        public virtual bool Pregunta6 { get; set; }
        public virtual bool Pregunta7 { get; set; }
        public virtual bool Pregunta8 { get; set; }
        public virtual bool Pregunta9 { get; set; }
        public virtual bool Pregunta10 { get; set; }
        public virtual Paciente Paciente { get; set; }
   
    }
}
