/*
 * Records one food eaten by a patient: the day, intake and type labels, the grams as a float, and
 * references to the Alimento and the Paciente.
 */
using System;

namespace Fenratix.Domain
{
    public class AlimentoDieta
    {
        public virtual int Id { get; set; }
        public virtual string Ingesta { get; set; }
        public virtual DateTime Dia { get; set; }
        public virtual string Tipo { get; set; }
        public virtual float Gramos { get; set; }
        public virtual Alimento Alimento { get; set; }
        public virtual Paciente Paciente { get; set; }
    }
}
