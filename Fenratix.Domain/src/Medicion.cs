/*
 * Holds one body-measurement assessment of a patient on a consultation date: height, weight, fat
 * and an activity code, followed by groups of measurements prefixed Pliegue, Per and Dia.
 */
using System;

namespace Fenratix.Domain
{
    public class Medicion
    {
        public virtual int Id { get; set; }
        public virtual DateTime FechaConsulta { get; set; }
        /// <summary>
        /// All measurements are non-nullable doubles, so a measurement that was not taken reads as
        /// 0.0. Any ratio computed from them gives Infinity or NaN instead of throwing when the
        /// divisor is 0; for example, Peso / (Estatura * Estatura) with Estatura 0 is Infinity.
        /// </summary>
        public virtual double Estatura { get; set; }
        public virtual double Peso { get; set; }
        public virtual double Grasa { get; set; }
        /// <summary>
        /// A Byte code that shares its name with the ActividadFisica class but is not a reference
        /// to it, and this type holds no link between them.
        /// </summary>
        public virtual Byte ActividadFisica { get; set; }
        /// <summary>
        /// The ten Pliegue fields carry no unit, so sums or averages across records only make sense
        /// if every record used the same unit.
        /// </summary>
        public virtual double PliegueBicep { get; set; }
        public virtual double PliegueTricep { get; set; }
        public virtual double PliegueSubescapular { get; set; }
        public virtual double PliegueSupraileaco { get; set; }
        public virtual double PliegueIleocrestal { get; set; }
        public virtual double PliegueAbdominal { get; set; }
        public virtual double PliegueMuslo { get; set; }
        public virtual double PlieguePantorrilla { get; set; }
        public virtual double PliegueAxilar { get; set; }
        public virtual double PlieguePectoral { get; set; }
        public virtual double PerMunieca { get; set; }
        public virtual double PerCintura { get; set; }
        public virtual double PerCadera { get; set; }
        public virtual double PerBrazoRelajado { get; set; }
        public virtual double PerBrazoContraido { get; set; }
        public virtual double PerCefalico { get; set; }
        public virtual double PerCuello { get; set; }
        public virtual double PerMesoesternal { get; set; }
        public virtual double PerUmbilical { get; set; }
        public virtual double PerMuslo { get; set; }
        public virtual double PerPantorrilla { get; set; }
        public virtual double PerTobillo { get; set; }
        public virtual double PerAntebrazo { get; set; }
        public virtual double DiaHumero { get; set; }
        public virtual double DiaFemur { get; set; }
        public virtual double DiaBiacromial { get; set; }
        public virtual double DiaToraxTransverso { get; set; }
        public virtual double DiaToraxAntero { get; set; }
        public virtual double DiaBileocrestal { get; set; }
        public virtual double DiaBimaleolar { get; set; }
        public virtual double DiaPieLongitud { get; set; }
        public virtual double DiaPieTransverso { get; set; }
        public virtual double DiaBiestiloideoMunieca { get; set; }
        public virtual double DiaManoLongitud { get; set; }
        public virtual double DiaManoTransverso { get; set; }
        /// <summary>
        /// Owning patient. Nothing here prevents several Medicion rows from pointing at the same
        /// Paciente, one per consultation.
        /// </summary>
        public virtual Paciente Paciente { get; set; }

        
    }
}
