/*
 * Describes one food and its composition as plain data: names, a food group and origin, one double
 * per macronutrient, sugar, mineral, vitamin, fatty acid, amino acid and stimulant, and then an
 * alternative unit with its gram weight. The class has no methods, so it enforces no unit, basis
 * or range, and callers must agree on them. Every member is virtual, so a subclass or runtime
 * proxy can override any of them.
 */
using System;

namespace Fenratix.Domain
{
    public class Alimento
    {
        /// <summary>
        /// Primary identifier. A second identifier, OnLineId, sits at the end of the class, and
        /// nothing here ties the two together.
        /// </summary>
        public virtual int Id { get; set; }
        public virtual string NombreOriginal { get; set; }
        public virtual string NombreEspaniol { get; set; }
        public virtual string GrupoAlimenticio { get; set; }
        public virtual string Origen { get; set; }
        /// <summary>
        /// Every nutrient from here on is a non-nullable double. A value that was never measured
        /// defaults to 0.0 and cannot be told apart from a real zero.
        /// </summary>
        public virtual double HidratosCarbono { get; set; }
        public virtual double Lipidos { get; set; }
        public virtual double Proteinas { get; set; }
        public virtual double Agua { get; set; }
        public virtual double Ceniza { get; set; }
        public virtual double Fibra { get; set; }
        public virtual double Azucar { get; set; }
        public virtual double Sucralosa { get; set; }
        public virtual double Glucosa { get; set; }
        public virtual double Fructosa { get; set; }
        public virtual double Lactosa { get; set; }
        public virtual double Maltosa { get; set; }
        public virtual double Galactosa { get; set; }
        public virtual double Almidon { get; set; }
        public virtual double Calcio { get; set; }
        public virtual double Hierro { get; set; }
        public virtual double Magnesio { get; set; }
        public virtual double Fosforo { get; set; }
        public virtual double Potasio { get; set; }
        public virtual double Sodio { get; set; }
        public virtual double Zinc { get; set; }
        public virtual double Cobre { get; set; }
        public virtual double Manganeso { get; set; }
        public virtual double Fluor { get; set; }
        public virtual double Selenio { get; set; }
        public virtual double VitaminaC { get; set; }
        public virtual double B1 { get; set; }
        public virtual double B2 { get; set; }
        public virtual double B3 { get; set; }
        public virtual double B5 { get; set; }
        public virtual double Piridoxina { get; set; }
        public virtual double AF { get; set; }
        public virtual double Folato { get; set; }
        public virtual double Colina { get; set; }
        public virtual double Betaina { get; set; }
        public virtual double B12 { get; set; }
        public virtual double B12Agregada { get; set; }
        public virtual double EquiRetinol { get; set; }
        public virtual double Retinol { get; set; }
        public virtual double BetaCaroteno { get; set; }
        public virtual double AlfaCaroteno { get; set; }
        public virtual double Criptoxantina { get; set; }
        public virtual double VitaminaA { get; set; }
        public virtual double Licopeno { get; set; }
        public virtual double AlfaTocoferol { get; set; }
        public virtual double VitaminaE { get; set; }
        public virtual double BetaTocoferol { get; set; }
        public virtual double GamaTocoferol { get; set; }
        public virtual double DeltaTocoferol { get; set; }
        public virtual double VitaminaD { get; set; }
        public virtual double VitaminaK { get; set; }
        public virtual double Saturada { get; set; }
        public virtual double Monosaturada { get; set; }
        public virtual double Polisaturada { get; set; }
        /// <summary>
        /// Lower-case names such as epa, dpa, dha and cafeina stay as written. Renaming them
        /// changes the names that reflection or serialization sees.
        /// </summary>
        public virtual double epa { get; set; }
        public virtual double dpa { get; set; }
        public virtual double dha { get; set; }
        public virtual double Colesterol { get; set; }
        public virtual double Fitosterol { get; set; }
        public virtual double Triptofano { get; set; }
        public virtual double Treonina { get; set; }
        public virtual double Isoleucina { get; set; }
        public virtual double Leucina { get; set; }
        public virtual double Lysina { get; set; }
        public virtual double Metionina { get; set; }
        public virtual double Cystina { get; set; }
        public virtual double Fenilalanina { get; set; }
        public virtual double Tyrosina { get; set; }
        public virtual double Valina { get; set; }
        public virtual double Arginina { get; set; }
        public virtual double Histidina { get; set; }
        public virtual double Alanina { get; set; }
        public virtual double Aspartico { get; set; }
        public virtual double Glutamico { get; set; }
        public virtual double Glicina { get; set; }
        public virtual double Prolina { get; set; }
        public virtual double Serina { get; set; }
        public virtual double Etanol { get; set; }
        public virtual double cafeina { get; set; }
        public virtual double Teobromina { get; set; }
        /// <summary>
        /// Free-text unit label. Nothing in the class links it to GramosUnidad, so keeping the pair
        /// consistent falls to callers.
        /// </summary>
        public virtual string OtraUnidad { get; set; }
        /// <summary>
        /// Unlike the nutrients, this is nullable, and null means no unit weight is stored. Reading
        /// .Value while it is null throws InvalidOperationException, so check HasValue before
        /// converting: for example, 2 units at 30 grams each gives 60 grams.
        /// </summary>
        public virtual Nullable<double> GramosUnidad { get; set; }
        /// <summary>
        /// Follows the same null rule as GramosUnidad. It shares its name with the Equivalente
        /// class but holds a plain number, not a reference to that type.
        /// </summary>
        public virtual Nullable<double> Equivalente { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as 0.
        /// </summary>
        public virtual int OnLineId { get; set; }
    }
}
