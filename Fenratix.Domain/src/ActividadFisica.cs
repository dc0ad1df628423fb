/*
 * Holds one physical-activity record for a patient on a consultation date: weight, the activities
 * and where they happen, their duration, average and maximum heart rate, and a Byte activity type.
 * It has no logic.
 */
using System;

namespace Fenratix.Domain
{
    public class ActividadFisica
    {
        public virtual int Id { get; set; }
        public virtual DateTime FechaConsulta { get; set; }
        public virtual double Peso { get; set; }
        public virtual string Actividades { get; set; }
        public virtual string LugarActividades { get; set; }
        public virtual int DuracionActividades { get; set; }
        public virtual int FrecuenciaCardiacaPromedio { get; set; }
        public virtual int FrecuenciaCardiacaMaxima { get; set; }
        public virtual Byte TipoActividad { get; set; }
        public virtual Paciente Paciente { get; set; }
       
    }
}
