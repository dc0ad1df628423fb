/*
 * Records one set of vital signs for a patient on a consultation date: systolic and diastolic
 * pressure, respirations, temperatures from four sites and pulses from eight sites. Every reading
 * is nullable.
 */
using System;

namespace Fenratix.Domain
{
    public class SignoVital
    {
        public virtual int Id { get; set; }
        public virtual DateTime FechaConsulta { get; set; }
        /// <summary>
        /// Null marks a reading that was not taken. Comparing a null reading with a number using
        /// &lt; or &gt; yields false, so a range check passes silently unless HasValue is tested
        /// first.
        /// </summary>
        public virtual Nullable <Double> PresionSistolica { get; set; }
        public virtual Nullable <Double> PresionDiastolica { get; set; }
        public virtual Nullable <Double> Respiraciones { get; set; }
        public virtual Nullable <Double> TempBoca { get; set; }
        public virtual Nullable <Double> TempIngle { get; set; }
        public virtual Nullable <Double> TempAxila { get; set; }
        public virtual Nullable <Double> TempRecto { get; set; }
        public virtual Nullable <Double> PulsoCarotideo { get; set; }
        public virtual Nullable <Double> PulsoRadial { get; set; }
        public virtual Nullable <Double> PulsoAxilar { get; set; }
        public virtual Nullable <Double> PulsoBraquial { get; set; }
        public virtual Nullable <Double> PulsoFemoral { get; set; }
        public virtual Nullable <Double> PulsoPopliteo { get; set; }
        public virtual Nullable <Double> PulsoPedio { get; set; }
        public virtual Nullable <Double> PulsoTibial { get; set; }

        /// <summary>
        /// Owning patient reference, following the same pattern as the other per-consultation
        /// classes.
        /// </summary>
        public virtual Paciente Paciente { get; set; }
       
    }
}
