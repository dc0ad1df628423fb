/*
 * Wraps one stored measurement row for a patient as a bindable object. The constructors load a row
 * through an IDataContext and copy each field into nullable properties, and persistir copies
 * non-null values back and saves the row. Read-only properties derive body indices, fat, bone,
 * residual and muscle masses, energy needs and somatotype coordinates from those fields on every
 * read. They return -1 (or positive infinity for the somatotype) when an input is missing and -2
 * for out-of-range cases. Each input setter raises PropertyChanged for itself and for the computed
 * properties that read it, and several mass getters also write into one static pie shared by all
 * instances.
 */
using NHibernate.Util;
using Fenratix.Data;
using Fenratix.Domain;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace AltaVel {
	/// <summary>
	/// Serialized by XmlSerializer under the root element consulta. Only public read-write
	/// properties without XmlIgnore are written, so the computed get-only properties and the
	/// XmlIgnore-marked ones stay out of the XML.
	/// </summary>
	[Serializable, XmlRoot("consulta")]
	public class Medicion : INotifyPropertyChanged {

		/// <summary>
		/// One chart object shared by every Medicion instance. GrasaKilos, RochaKilos, WurchKilos
		/// and MatiegkaKilos write the slices Grasa, Osea, Residual and Muscular as a side effect
		/// of being read, so the slices hold whatever the most recently read instance computed.
		/// </summary>
		public static Pasteles pastelComponentes = new Pasteles("ComponentesCorporales");

		/// <summary>
		/// The domain row this object mirrors. The two public constructors fill it, and persistir
		/// writes into it and saves it, so it must be set before persistir runs; the private
		/// constructor leaves it unset.
		/// </summary>
		private Fenratix.Domain.Medicion medicionRow;

		/// <summary>
		/// True when at least one argument is null; with no arguments it returns false. Every
		/// getter below uses it as its guard before touching any .Value.
		/// </summary>
		private bool someEmpty(params double?[] nums) {
			bool anyEmpty = false;
			foreach (double? n in nums) anyEmpty = anyEmpty || n == null;
			return anyEmpty;
		}

		/// <summary>
		/// Body mass index from Estatura divided by 100 and Peso. Returns -1 when either is missing
		/// and 0 for a zero height, so the division never sees zero. Example: 70 and 170 give 70 /
		/// (1.7 * 1.7) = 24.2.
		/// </summary>
		public double IMC {
			get {
				if (someEmpty(this.Estatura, this.Peso)) {
					// Faltan datos.
					return -1;
				}
				else {
					double estatura = this.Estatura.Value / 100;
					if (estatura == 0) return 0;
					double imc = this.Peso.Value / (estatura * estatura);
					return imc;
				}
			}
		}

		public string IMCDiagnostico {
			get {
				if (someEmpty(this.Estatura, this.Peso)) {
					return "Se necesita el peso\ny la estatura para el\ndiagnóstico";
				}
				else {
					double imc = this.IMC;
					// Cut-offs are tested in ascending order, so each band is half-open: 24.2
					// falls under 25 and reads Normal, while exactly 25 reads Sobrepeso.
					string diag = (imc < 18.5 ? "Bajo peso" : imc < 25 ? "Normal" : imc < 30 ? "Sobrepeso" : imc < 35 ? "Obesidad I" : imc < 40 ? "Obesidad II" : "Obesidad III");
					// Below 102 in Estatura the band result is replaced by a fixed message, even
					// though the index was already computed.
					if (this.Estatura.Value < 102) {
						diag = "Este diagnóstico\nes para estaturas\nmayores a 102 cm\n";
					}
					return diag;
				}
            
			}
		}

		/// <summary>
		/// Needs Estatura and PerMunieca and reads Paciente.Sexo, so Paciente must be set. A
		/// PerMunieca of zero makes the ratio positive infinity, which fails both lower cut-offs
		/// and yields Pequeña.
		/// </summary>
		public string Complexion {
			get {
				if (someEmpty(this.Estatura, this.PerMunieca)) {
					return "Se necesita la estatura y perímetro de muñeca";
				}
				else {
					// Height divided by wrist perimeter. Cut-offs differ by Sexo. Example: 170 /
					// 16 = 10.6 gives "Pequeña" when Sexo is true and "Mediana" when false.
					double ratio = this.Estatura.Value / this.PerMunieca.Value;
					string complexion = "";

					if (this.Paciente.Sexo)
						complexion = ratio < 9.6 ? "Grande" : ratio <= 10.4 ? "Mediana" : "Pequeña";
					else
						complexion = ratio < 10.1 ? "Grande" : ratio <= 11.0 ? "Mediana" : "Pequeña";

					return complexion;
				}
			}
		}

		/// <summary>
		/// Body density from the base-10 log of the sum of four skinfolds, with coefficients chosen
		/// by Sexo. Valid ages are 16 to 68 when Sexo is false and 17 to 72 when true, both
		/// inclusive. Returns -1 for a missing fold and -2 outside the age range. Example: folds
		/// summing 40 with Sexo true at age 30 give log 1.602 and 1.1765 - 0.0744 * 1.602 = 1.0573.
		/// </summary>
		private double Durnin {
			get {
				if (someEmpty(this.PliegueBicep, this.PliegueTricep, this.PliegueSubescapular, this.PliegueSupraileaco))
					return -1;


				bool sexo = this.Paciente.Sexo;
				double log = Math.Log10(this.PliegueBicep.Value + this.PliegueTricep.Value + this.PliegueSubescapular.Value + this.PliegueSupraileaco.Value);
				var edad = AltaVel.Paciente.calculaEdad(this.Paciente);
				double durnin = 0f;

				if (sexo == false && edad >= 16 && edad <= 68) {
					durnin = 1.1567 - (0.0717 * log);
				}
				else if (sexo == true && edad >= 17 && edad <= 72) {
					durnin = 1.1765 - (0.0744 * log);
				}
				else {
					return -2;  //No esta definido en el rango de edades otra ecuacion
				}

				// A fold sum of zero makes Log10 negative infinity and the density positive
				// infinity; that case is mapped to 0 here.
				durnin = double.IsInfinity(durnin) ? 0 : durnin;
				return durnin;
			}
		}

		/// <summary>
		/// Percent fat from Durnin's density; the -1 and -2 codes are passed through before the
		/// division. Example: density 1.0573 gives (4.95 / 1.0573 - 4.5) * 100 = 18.2.
		/// </summary>
		public double Siri {
			get {
				if (someEmpty(this.PliegueBicep, this.PliegueTricep, this.PliegueSubescapular, this.PliegueSupraileaco))
					return -1;
				if (this.Durnin == -2)
					return -2;
				return ((4.95 / Durnin) - 4.5) * 100;
			}
		}

		/// <summary>
		/// Same path as Siri with other constants. Example: density 1.0573 gives (4.57 / 1.0573 -
		/// 4.14) * 100 = 18.2.
		/// </summary>
		public double Brozek {
			get {
				if (someEmpty(this.PliegueBicep, this.PliegueTricep, this.PliegueSubescapular, this.PliegueSupraileaco))
					return -1;
				if (this.Durnin == -2)
					return -2;
				return ((4.57 / Durnin) - 4.14) * 100;
			}
		}

		/// <summary>
		/// Uses the natural log (Math.Log) of the same four-fold sum rather than Durnin's base-10
		/// log, and has no age range, so it never returns -2. Example: a sum of 40 gives ln 40 =
		/// 3.689, then 18.3 when Sexo is true and 24.9 when false.
		/// </summary>
		public double Ledesma {
			get {
				if (someEmpty(this.PliegueBicep, this.PliegueTricep, this.PliegueSubescapular, this.PliegueSupraileaco))
					return -1;

				double protologLedesma = Math.Log(this.PliegueBicep.Value + this.PliegueTricep.Value + this.PliegueSubescapular.Value + this.PliegueSupraileaco.Value);

				if (this.Paciente.Sexo == false)
					return -29.40 + (14.71 * protologLedesma);
				else
					return -36.45 + (14.83 * protologLedesma);
			}
		}

		/// <summary>
		/// Linear in the sum of the triceps, subscapular, suprailiac and abdominal folds; the
		/// biceps fold is not used. Example: a sum of 50 gives 50 * 0.153 + 5.783 = 13.4.
		/// </summary>
		public double Faulkner {
			get {
				if (someEmpty(PliegueTricep, PliegueSubescapular, PliegueSupraileaco, PliegueAbdominal))
					return -1;

				double sumaFaulkner = this.PliegueTricep.Value + this.PliegueSubescapular.Value + this.PliegueSupraileaco.Value + this.PliegueAbdominal.Value;

				return sumaFaulkner * 0.153 + 5.783;
			}
		}

		/// <summary>
		/// Waist over hip. Example: 80 / 100 = 0.8. A PerCadera of zero gives infinity or NaN,
		/// since double division does not throw.
		/// </summary>
		public double IndiceCinturaCadera {
			get {
				if (someEmpty(PerCintura, PerCadera))
					return -1;

				return this.PerCintura.Value / this.PerCadera.Value;
			}
		}

		/// <summary>
		/// The triceps fold is divided by 10, multiplied by pi and subtracted from the relaxed arm
		/// perimeter; the square of that over 4 pi, less 6.5 or 10 by Sexo, is returned. Example:
		/// perimeter 30 and fold 15 give r = 30 - 4.71 = 25.29 and r² / 12.566 = 50.9, so 40.9 when
		/// Sexo is true.
		/// </summary>
		public double AreaMuscularBrazo {
			get {
                
				if (someEmpty(PliegueTricep, PerBrazoRelajado))
					return -1;

				double g = this.PliegueTricep.Value / 10;
				double r = this.PerBrazoRelajado.Value - (Math.PI * g);

				if (this.Paciente.Sexo == false)
					return ((r * r) / (4 * Math.PI)) - 6.5;
				else
					return ((r * r) / (4 * Math.PI)) - 10;
			}
		}

		/// <summary>
		/// Converts Estatura to inches and adds a per-inch increment above 60 inches. Example: 170
		/// gives 66.93 in, so 51.65 + 1.85 * 6.93 = 64.5 when Sexo is true and 60.1 when false.
		/// Below 60 inches the increment turns negative; nothing clamps it.
		/// </summary>
		public double Robinson {
			get {
				if (someEmpty(this.Estatura))
					return -1;

				double pulgadas = this.Estatura.Value / 2.54;

				if (this.Paciente.Sexo == false)
					return 48.67 + (1.65 * (pulgadas - 60));
				else
					return 51.65 + (1.85 * (pulgadas - 60));
			}
		}

		/// <summary>
		/// Ignores Sexo and age. Example: 170 gives 50 + 0.75 * 20 = 65.
		/// </summary>
		public double Metropolitan {
			get {
				if (someEmpty(this.Estatura))
					return -1;

				return 50 + (0.75 * (this.Estatura.Value - 150));
			}
		}

		/// <summary>
		/// Returns -1 with no height and -2 for heights of 150 or less, so the formula only runs
		/// above 150. Example: 170 gives 20 * 2.72 / 2.5 + 47.7 = 69.5 when Sexo is true and 63.7
		/// when false.
		/// </summary>
		public double Hamwi {
			get {
				if (someEmpty(this.Estatura))
					return -1;
				if (this.Estatura <= 150 && this.Estatura != null)
					return -2;

				if (this.Paciente.Sexo == false)
					return ((this.Estatura.Value - 150) * 2.27 / 2.5) + 45.5;
				else
					return ((this.Estatura.Value - 150) * 2.72 / 2.5) + 47.7;
			}
		}

		/// <summary>
		/// Adds an age term from AltaVel.Paciente.calculaEdad, divided by 2.5 when Sexo is false
		/// and by 4 when true. Example: 170 at age 30 gives 170 - 100 - 5 + 2.5 = 67.5 when true
		/// and 69 when false.
		/// </summary>
		public double Lorentz {
			get {
				if (someEmpty(this.Estatura))
					return -1;

				double edad = AltaVel.Paciente.calculaEdad(this.Paciente);

				if (this.Paciente.Sexo == false)
					return this.Estatura.Value - 100 - ((this.Estatura.Value - 150) / 4) + ((edad - 20) / 2.5);
				else
					return this.Estatura.Value - 100 - ((this.Estatura.Value - 150) / 4) + ((edad - 20) / 4);
			}
		}
        
		/// <summary>
		/// Selects the formula GrasaKilos uses; createMediciones sets it to Siri. It is excluded
		/// from the XML, so a deserialized instance keeps it null until it is set.
		/// </summary>
		private string autorGrasa;

		[XmlIgnore]
		public string AutorGrasa {
			get {
				return autorGrasa;
			}
			set {
				autorGrasa = value;
				OnPropertyChanged("AutorGrasa");
				// GrasaKilos and the Matiegka results depend on the chosen formula, so they are
				// re-announced with it.
				DependentsChanged("GrasaKilos", "GrasaPorcentaje", "MatiegkaKilos", "MatiegkaPorcentaje");
			}
		}

		/// <summary>
		/// Needs Peso and all five folds read by the four formulas, even when the chosen one reads
		/// fewer. An AutorGrasa that matches no case, including null, leaves grasa at 0, which is
		/// both returned and written to the pie. Example: Siri 18.2 with 70 kg gives 12.7 kg.
		/// </summary>
		public double GrasaKilos {
			get {
				if (someEmpty(this.Peso, this.PliegueBicep, this.PliegueTricep, this.PliegueSubescapular,
						this.PliegueSupraileaco, this.PliegueAbdominal)) 
                {
					// The Grasa slice is zeroed when inputs are missing so the chart does not keep
					// an earlier value for this component.
					pastelComponentes.update("Grasa", 0);
					return -1;
				}

				double grasa = 0;
				switch (this.AutorGrasa) {
					case "Siri":
						grasa = this.Siri * this.Peso.Value / 100;
						break;
					case "Brozek":
						grasa = this.Brozek * this.Peso.Value / 100;
						break;
					case "Ledesma":
						grasa = this.Ledesma * this.Peso.Value / 100;
						break;
					case "Faulkner":
						grasa = this.Faulkner * this.Peso.Value / 100;
						break;
				}
				pastelComponentes.update("Grasa", grasa);
				return grasa;
			}
		}

		/// <summary>
		/// Reads GrasaKilos, so it also refreshes the Grasa slice. Example: 12.7 kg of 70 kg gives
		/// 18.2.
		/// </summary>
		public double GrasaPorcentaje {
			get {

				if (someEmpty(this.Peso, this.PliegueBicep, this.PliegueTricep, this.PliegueSubescapular, this.PliegueSupraileaco, this.PliegueAbdominal)) {
					return -1;
				}

				return this.GrasaKilos * 100 / this.Peso.Value;
			}
		}

		/// <summary>
		/// Bone mass from height in metres squared times the wrist and femur diameters each divided
		/// by 100, times 400, raised to 0.712 and scaled by 3.020. Example: 170, 5.5 and 9.5 give
		/// 2.89 * 0.055 * 0.095 * 400 = 6.04, then 3.020 * 6.04^0.712 = 10.9. Peso is not needed,
		/// and the result goes to the Osea slice.
		/// </summary>
		public double RochaKilos {
			get {
                if (someEmpty(this.Estatura, this.DiaBiestiloideoMunieca, this.DiaFemur))
                {
                    Medicion.pastelComponentes.update("Osea", 0);
                    return -1;
                }

                double oseaRocha = 3.020 * Math.Pow(this.Estatura.Value / 100 * (this.Estatura.Value / 100) * this.DiaBiestiloideoMunieca.Value / 100 * this.DiaFemur.Value / 100 * 400, 0.712);
                Medicion.pastelComponentes.update("Osea", oseaRocha);
                return oseaRocha;
			}
		}

		/// <summary>
		/// Also requires Peso as the divisor. Example: 10.9 of 70 kg gives 15.5.
		/// </summary>
		public double RochaPorcentaje {
			get {
				if (someEmpty(this.Estatura, this.Peso, this.DiaBiestiloideoMunieca, this.DiaFemur))
					return -1;

				return this.RochaKilos * 100 / this.Peso.Value;
			}
		}

		/// <summary>
		/// Only Peso and Sexo are read; a missing Peso zeroes the Residual slice.
		/// </summary>
		public double WurchKilos {
			get {
				if (someEmpty(this.Peso)) {
					Medicion.pastelComponentes.update("Residual", 0);
					return -1;
				}

				double musculoWurch;
				// A fixed fraction of weight: 20.9 % when Sexo is false, 24.1 % when true.
				// Example: 70 kg with Sexo true gives 16.9 kg.
				if (this.Paciente.Sexo == false) {
					musculoWurch = this.Peso.Value * 20.9 / 100;
				}
				else {
					musculoWurch = this.Peso.Value * 24.1 / 100;
				}

				Medicion.pastelComponentes.update("Residual", musculoWurch);

				return musculoWurch;
			}
		}

		/// <summary>
		/// Since WurchKilos is a fixed share of Peso, this returns 20.9 or 24.1 for any nonzero
		/// Peso; a Peso of 0 gives 0 / 0, which is NaN.
		/// </summary>
		public double WurchPorcentaje {
			get {
				if (someEmpty(this.Peso)) 
					return -1;
				
				return this.WurchKilos * 100 / this.Peso.Value;
			}
		}

		/// <summary>
		/// Needs the union of the inputs of the three other masses, since it subtracts them from
		/// Peso. A non-positive remainder is reported as -2 with the Muscular slice set to 0.
		/// </summary>
		public double MatiegkaKilos {
			get {
                if (someEmpty(this.Estatura, this.Peso, this.DiaBiestiloideoMunieca, this.DiaFemur,
                        this.PliegueBicep, this.PliegueTricep, this.PliegueSubescapular, this.PliegueSupraileaco,
                        this.PliegueAbdominal))
                {
                    Medicion.pastelComponentes.update("Muscular", 0);
                    return -1;
                }

                // Reading GrasaKilos, RochaKilos and WurchKilos here refreshes their three pie
                // slices. A single Matiegka read therefore updates all four components. Example:
                // 70 kg - (12.7 + 10.9 + 16.9) = 29.5 kg.
                double matiegka = this.Peso.Value - (this.GrasaKilos + this.RochaKilos + this.WurchKilos);

				if (matiegka <= 0) {
					Medicion.pastelComponentes.update("Muscular", 0);
					matiegka = -2;
				}
				else
					Medicion.pastelComponentes.update("Muscular", matiegka);

				return matiegka;
			}
		}

		/// <summary>
		/// Reading it runs MatiegkaKilos and so refreshes all four pie slices. Example: 29.5 of 70
		/// kg gives 42.1.
		/// </summary>
		public double MatiegkaPorcentaje {
			get {
				if (someEmpty(this.Estatura, this.Peso, this.DiaBiestiloideoMunieca, 
                        this.DiaFemur, this.PliegueBicep, this.PliegueTricep, 
                        this.PliegueSubescapular, this.PliegueSupraileaco, 
                        this.PliegueAbdominal))
                    return -1;

				return this.MatiegkaKilos * 100 / this.Peso.Value;
			}
		}

		/// <summary>
		/// When Sexo is false only height and weight enter; when true an age term is also
		/// subtracted. Negative results are clamped to 0. Example: 170, 70 and age 30 give 41.4
		/// when true and 33.3 when false.
		/// </summary>
		public double Watson {
			get {
				if (someEmpty(this.Estatura, this.Peso))
					return -1;

				double edad = AltaVel.Paciente.calculaEdad(this.Paciente);
				double wat;

				if (this.Paciente.Sexo == false) //Mujer
					wat = -2.097 + (0.1069 * this.Estatura.Value) + (0.2466 * this.Peso.Value);
				else
					wat = 2.447 - (0.09516 * edad) + (0.1074 * this.Estatura.Value) + (0.3362 * this.Peso.Value);

				wat = wat < 0 ?0:wat;

				return wat;
			}
		}

		/// <summary>
		/// The branch order is reversed from Watson: the first formula runs when Sexo is true.
		/// Example: 170 and 70 give 33.11 + 20.77 - 14.01 = 39.9 when true. Negative results become
		/// 0.
		/// </summary>
		public double HumeMeyers {
			get {
				if (someEmpty(this.Estatura, this.Peso))
					return -1;

				double humey;

				if (this.Paciente.Sexo)
					humey = (0.194786 * this.Estatura.Value) + (0.296785 * this.Peso.Value) - 14.012934;
				else
					humey = (0.344547 * this.Estatura.Value) + (0.183809 * this.Peso.Value) - 35.270121;

				humey = humey < 0 ? 0 : humey;

				return humey;
			}
		}

		/// <summary>
		/// Example: 70, 170 and age 30 give 66 + 959 + 850 - 204 = 1671 when Sexo is true and 655 +
		/// 672 + 306 - 141 = 1492 when false. No clamp is applied.
		/// </summary>
		public double HarrisBasal {
			get {
				if (someEmpty(this.Estatura, this.Peso))
					return -1;

				double edad = AltaVel.Paciente.calculaEdad(this.Paciente);
				double basal;

				if (this.Paciente.Sexo == false)  //Mujer
					basal = 655 + (9.6 * this.Peso.Value) + (1.8 * this.Estatura.Value) - (4.7 * edad);
				else
					basal = 66 + (13.7 * this.Peso.Value) + (5.0 * this.Estatura.Value) - (6.8 * edad);

				return basal;
			}
		}

		/// <summary>
		/// A flat tenth of HarrisBasal, 167.1 for 1671.
		/// </summary>
		public double HarrisTermogenico {
			get {
				if (someEmpty(this.Estatura, this.Peso))
					return -1;

				return this.HarrisBasal * .1;
			}
		}

		/// <summary>
		/// Takes ActividadFisica plus 10 as a percentage of HarrisBasal. Example: ActividadFisica
		/// 20 gives 30 %, so 0.30 * 1671 = 501.3.
		/// </summary>
		public double HarrisFisica {
			get {
				if (someEmpty(this.Estatura, this.Peso))
					return -1;

				double porcentaje = this.ActividadFisica + 10.0;
				return (this.HarrisBasal * porcentaje / 100);
			}
		}

		/// <summary>
		/// Each part repeats the guard and recomputes HarrisBasal. Example: 1671 + 167.1 + 501.3 =
		/// 2339.4.
		/// </summary>
		public double HarrisTotal {
			get {
				if (someEmpty(this.Estatura, this.Peso))
					return -1;

				return this.HarrisBasal + this.HarrisTermogenico + this.HarrisFisica;
			}
		}

		/// <summary>
		/// Picks a weight-only linear formula by age bracket, each upper bound inclusive, from a
		/// table chosen by Sexo. Estatura is checked by the guard but not used. Example: 70 kg with
		/// Sexo true gives 15.3 * 70 + 679 = 1750 at age 30 and 11.6 * 70 + 879 = 1691 at age 31.
		/// </summary>
		public double FAOBasal {
			get {
				if (someEmpty(this.Estatura, this.Peso))
					return -1;

				double egeb;
				double edad = AltaVel.Paciente.calculaEdad(this.Paciente);

				if (this.Paciente.Sexo == true) { //Hombre
					// Brackets are tested in ascending order, so an age of exactly 10 takes the
					// second row, not the third.
					if(edad <= 3) egeb = (60.9 * Peso.Value) - 54;
                    else if(edad <= 10) egeb = (22.7 * Peso.Value) + 495;
                    else if(edad <= 18) egeb = (17.5 * Peso.Value) + 651;
                    else if(edad <= 30) egeb = (15.3 * Peso.Value) + 679;
                    else if(edad <= 60) egeb = (11.6 * Peso.Value) + 879;
                    else egeb = (13.5 * Peso.Value) + 487;
				}
				else {
					if(edad <= 3) egeb = (61 * Peso.Value) - 51;
                    else if(edad <= 10) egeb = (22.5 * Peso.Value) + 499;
                    else if(edad <= 18) egeb = (12.2 * Peso.Value) + 746;
                    else if(edad <= 30) egeb = (14.7 * Peso.Value) + 496;
                    else if(edad <= 60) egeb = (8.7 * Peso.Value) + 829;
                    else egeb = (10.5 * Peso.Value) + 596;

				}

				return egeb;
			}
		}

		/// <summary>
		/// A tenth of FAOBasal, as with Harris.
		/// </summary>
		public double FAOTermogenico {
			get {
				if (someEmpty(this.Estatura, this.Peso))
					return -1;

				return this.FAOBasal * .1;
			}
		}

		/// <summary>
		/// The same ActividadFisica plus 10 percentage as HarrisFisica, applied to FAOBasal.
		/// </summary>
		public double FAOFisica {
			get {
				if (someEmpty(this.Estatura, this.Peso))
					return -1;
				
				double porcentaje = this.ActividadFisica + 10.0;
				return (this.FAOBasal * porcentaje / 100);
			}
		}

		/// <summary>
		/// Example: ActividadFisica 20 and a basal of 1750 give 1750 + 175 + 525 = 2450.
		/// </summary>
		public double FAOTotal {
			get {
				if (someEmpty(this.Estatura, this.Peso))
					return -1;

				return this.FAOBasal + this.FAOTermogenico + this.FAOFisica;
			}
		}

		/// <summary>
		/// A missing input returns positive infinity instead of -1, and the somatotype chain
		/// carries that infinity through. The three-fold sum is scaled by 170.18 over Estatura and
		/// fed to a cubic. Example: folds 10, 12 and 14 at 170.18 give X = 36 and -0.7182 + 5.2236
		/// - 0.8813 + 0.0653 = 3.69.
		/// </summary>
		public double Endomorfia {
			get {
				if (someEmpty(this.Estatura, this.PliegueTricep, this.PliegueSubescapular, this.PliegueSupraileaco))
					return Double.PositiveInfinity;

				double sumaEndomorfia = (this.PliegueTricep.Value + this.PliegueSubescapular.Value + this.PliegueSupraileaco.Value) * 170.18 / this.Estatura.Value;
				double cuadrado = sumaEndomorfia * sumaEndomorfia;
				double cubo = cuadrado * sumaEndomorfia;

				return -0.7182 + (0.1451 * sumaEndomorfia) - (0.00068 * cuadrado) + (0.0000014 * cubo);
			}
		}
		/// <summary>
		/// Subtracts a tenth of each fold from the contracted arm and calf perimeters, then
		/// combines them with the humerus and femur diameters and height. Example: diameters 7 and
		/// 9.5, corrected perimeters 33 and 36, height 170 give 6.01 + 5.71 + 6.20 + 5.80 - 22.27 +
		/// 4.5 = 5.95.
		/// </summary>
		public double Mesomorfia {
			get {
				if (someEmpty(this.Estatura, this.PliegueTricep, this.PlieguePantorrilla, 
						this.PerBrazoContraido, this.PerPantorrilla, this.DiaHumero, this.DiaFemur))
					return Double.PositiveInfinity;
				double ra = this.PerBrazoContraido.Value - (this.PliegueTricep.Value / 10);
				double rp = this.PerPantorrilla.Value - (this.PlieguePantorrilla.Value / 10);

				return (0.858 * this.DiaHumero.Value) + (0.601 * this.DiaFemur.Value) + (0.188 * ra) + (0.161 * rp) - (0.131 * this.Estatura.Value) + 4.5;
			}
		}

		/// <summary>
		/// Uses height over the cube root of weight: from 40.75 up the steeper line applies, above
		/// 38.25 the shallower one, otherwise a fixed 0.1. Example: 170 and 70 give 170 / 4.121 =
		/// 41.25, so 0.732 * 41.25 - 28.58 = 1.61.
		/// </summary>
		public double Ectomorfia {
			get {
				if (someEmpty(this.Estatura, this.Peso))
					return Double.PositiveInfinity;
				
				var howlong = this.Estatura.Value / Math.Pow(this.Peso.Value, 1.0 / 3);
				if (howlong >= 40.75)
					return (0.732 * howlong) - 28.58;
				else if (howlong > 38.25)
					return (0.463 * howlong) - 17.63;
				else 
					return 0.1;
			}
		}

		/// <summary>
		/// Guards on the union of Endomorfia's and Ectomorfia's inputs. Example: 1.61 - 3.69 =
		/// -2.08.
		/// </summary>
		public double SomatocartaX {
			get {
				if (someEmpty(this.Estatura, this.Peso, this.PliegueTricep, this.PliegueSubescapular, this.PliegueSupraileaco))
					return Double.PositiveInfinity;

				return (this.Ectomorfia - this.Endomorfia);
			}
		}

		/// <summary>
		/// Guards on the union of all three components' inputs. Example: 2 * 5.95 - (3.69 + 1.61) =
		/// 6.60.
		/// </summary>
		public double SomatocartaY {
			get {
				if (someEmpty(this.Estatura, this.Peso, this.PliegueTricep, this.PliegueSubescapular, 
						this.PliegueSupraileaco, this.PlieguePantorrilla, this.PerBrazoContraido, 
						this.PerPantorrilla, this.DiaHumero, this.DiaFemur))
					return Double.PositiveInfinity;

				return (2 * this.Mesomorfia) - (this.Endomorfia + Ectomorfia);
			}
		}

		/// <summary>
		/// Scales X by 35 into a drawing offset; an infinite X stays infinite.
		/// </summary>
		public double SomatocartaTranslateX {
			get {
				return this.SomatocartaX * 35;
			}
		}

		/// <summary>
		/// Scales by 40.42 / 2 and flips the sign, so a Y of 6.60 becomes -133.4.
		/// </summary>
		public double SomatocartaTranslateY {
			get {
				return -this.SomatocartaY * 40.42 / 2;
			}
		}

		/// <summary>
		/// The setter mirrors value + 10 into ActividadFisicaXML, which is what the XML carries
		/// under af. Setting ActividadFisicaXML directly, as deserialization does, leaves this
		/// field unchanged.
		/// </summary>
		private int actividadFisica;
		[XmlIgnore]
		public int ActividadFisica {
			get {
				return actividadFisica;
			}
			set {
				actividadFisica = value;
        ActividadFisicaXML = value + 10;
				OnPropertyChanged("ActividadFisica");
				DependentsChanged("HarrisBasal", "HarrisTermogenico", "HarrisFisica", "HarrisTotal",
						"FAOBasal", "FAOTermogenico", "FAOFisica", "FAOTotal");
			}
		}

		[XmlElement("af")]
		public int ActividadFisicaXML {
			get;
			set;
		}


		#region Implementacion de INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The handler is copied to a local before the null test so a subscriber removed between
		/// the test and the call cannot leave a null delegate to invoke.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName) {
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Raises one event per name in the given order; each name must match a property exactly
		/// for a binding to refresh.
		/// </summary>
		private void DependentsChanged(params string[] dependientes) {
			foreach (var d in dependientes)
				OnPropertyChanged(d);
		}
		#endregion Implementacion de INotifyPropertyChanged

		#region Propiedades del dominio

		#region Propiedades no Persistentes

        /// <summary>
        /// Filled from App.Get in every constructor; the query constructor and persistir use it.
        /// </summary>
        [XmlIgnore]
        public IDataContext DataContext {get; set;}


		/// <summary>
		/// Only createMediciones assigns it. Most formulas read Paciente.Sexo and several pass
		/// Paciente to calculaEdad, so those getters need it set.
		/// </summary>
		[XmlIgnore]
		public Fenratix.Domain.Paciente Paciente {
			get;
			private set;
		}

		/// <summary>
		/// Carried only in the XML as s; createMediciones and persistir do not touch it.
		/// </summary>
		[XmlElement("s")]
		public string Seccion {
			get;
			set;
		}


		#endregion

		#region Propiedades persistentes
		private int idPaciente;

		/// <summary>
		/// The setter also announces Paciente, though only the id changes; persistir does not write
		/// the id back.
		/// </summary>
		[XmlIgnore]
		public int IDpaciente {
			get {
				return idPaciente;
			}
			set {
				idPaciente = value;
				OnPropertyChanged("Paciente");
				OnPropertyChanged("IDpaciente");
			}
		}

		private DateTime fechaConsulta;
		[XmlIgnore]
		public DateTime FechaConsulta {
			get {
				return fechaConsulta;
			}
			set {
				fechaConsulta = value;
				OnPropertyChanged("FechaConsulta");
			}
		}
		/// <summary>
		/// XML form of FechaConsulta: written as yyyy-MM-dd, which drops the time of day, and read
		/// back through DateTime.Parse, which follows the current culture and throws on an
		/// unparsable string.
		/// </summary>
		[XmlElement("fecha")]
		public string fecha {
			get {
				return this.FechaConsulta.ToString("yyyy-MM-dd");
			}
			set {
				this.FechaConsulta = DateTime.Parse(value);
			}
		}


		private double? estatura;
		[XmlElement("estatura")]
		public double? Estatura {
			get {
				return estatura;
			}
			// Announces every computed property that reads Estatura; a new formula reading it
			// needs its name added to this list to refresh bound views.
			set {
				estatura = value;
				OnPropertyChanged("Estatura");
				DependentsChanged("IMC", "IMCDiagnostico", "Complexion", "Robinson", "Metropolitan", "Hamwi", "Lorentz",
					"Watson", "HumeMeyers",
					"HarrisBasal", "HarrisTermogenico", "HarrisFisica", "HarrisTotal",
					"FAOBasal", "FAOTermogenico", "FAOFisica", "FAOTotal",
					"RochaKilos", "RochaPorcentaje", "MatiegkaKilos", "MatiegkaPorcentaje",
					"Endomorfia", "Mesomorfia", "Ectomorfia", "SomatocartaX", "SomatocartaY", "SomatocartaTranslateX", "SomatocartaTranslateY");
			}
		}

		private double? peso;
		[XmlElement("peso")]
		public double? Peso {
			get {
				return peso;
			}
			// Same pattern as Estatura; the list covers the weight-based formulas and the masses
			// whose pie slices depend on weight.
			set {
				peso = value;
				OnPropertyChanged("Peso");
				DependentsChanged("IMC", "IMCDiagnostico",
					"Watson", "HumeMeyers",
					"HarrisBasal", "HarrisTermogenico", "HarrisFisica", "HarrisTotal",
					"FAOBasal", "FAOTermogenico", "FAOFisica", "FAOTotal",
					"RochaKilos", "RochaPorcentaje", "WurchKilos", "WurchPorcentaje",
					"GrasaKilos", "GrasaPorcentaje", "MatiegkaKilos", "MatiegkaPorcentaje",
					"Ectomorfia",
					"SomatocartaX", "SomatocartaY", "SomatocartaTranslateX", "SomatocartaTranslateY");
			}
		}

		/// <summary>
		/// Copied from and to the row only; the computed fat properties do not read it, so no
		/// dependents are raised.
		/// </summary>
		private double? grasa;
		[XmlElement("grasa")]
		public double? Grasa {
			get {
				return grasa;
			}
			set {
				grasa = value;
				OnPropertyChanged("Grasa");
			}
		}


		private double? pliegueBicep;
		[XmlElement("pb")]
		public double? PliegueBicep {
			get {
				return pliegueBicep;
			}
			set {
				pliegueBicep = value;
				OnPropertyChanged("PliegueBicep");
				DependentsChanged("Siri", "Brozek", "Ledesma", "GrasaKilos", "GrasaPorcentaje", "MatiegkaKilos", "MatiegkaPorcentaje");
			}
		}

		private double? pliegueTricep;
		[XmlElement("pt")]
		public double? PliegueTricep {
			get {
				return pliegueTricep;
			}
			set {
				pliegueTricep = value;
				OnPropertyChanged("PliegueTricep");
				DependentsChanged("Siri", "Brozek", "Ledesma", "Faulkner", "AreaMuscularBrazo",
					"GrasaKilos", "GrasaPorcentaje", "MatiegkaKilos", "MatiegkaPorcentaje",
					"Endomorfia", "Mesomorfia",
					"SomatocartaX", "SomatocartaY", "SomatocartaTranslateX", "SomatocartaTranslateY");
			}
		}

		private double? pliegueSubescapular;
		[XmlElement("psubes")]
		public double? PliegueSubescapular {
			get {
				return pliegueSubescapular;
			}
			set {
				pliegueSubescapular = value;
				OnPropertyChanged("PliegueSubescapular");
				DependentsChanged("Siri", "Brozek", "Ledesma", "Faulkner", "GrasaKilos", "GrasaPorcentaje", "MatiegkaKilos", "MatiegkaPorcentaje",
					"Endomorfia",
					"SomatocartaX", "SomatocartaY", "SomatocartaTranslateX", "SomatocartaTranslateY");
			}
		}

		private double? pliegueSupraileaco;
		[XmlElement("psuprail")]
		public double? PliegueSupraileaco {
			get {
				return pliegueSupraileaco;
			}
			set {
				pliegueSupraileaco = value;
				OnPropertyChanged("PliegueSupraileaco");
				DependentsChanged("Siri", "Brozek", "Ledesma", "Faulkner", "GrasaKilos", "GrasaPorcentaje",
					"MatiegkaKilos", "MatiegkaPorcentaje",
					"Endomorfia", "SomatocartaX", "SomatocartaY", "SomatocartaTranslateX", "SomatocartaTranslateY");
			}
		}

		/// <summary>
		/// Stored and persisted only; no formula here reads it, so the setter announces just
		/// itself.
		/// </summary>
		private double? pliegueIleocrestal;
		[XmlElement("pileocrestal")]
		public double? PliegueIleocrestal {
			get {
				return pliegueIleocrestal;
			}
			set {
				pliegueIleocrestal = value;
				OnPropertyChanged("PliegueIleocrestal");
			}
		}

		private double? pliegueAbdominal;
		[XmlElement("pabdominal")]
		public double? PliegueAbdominal {
			get {
				return pliegueAbdominal;
			}
			set {
				pliegueAbdominal = value;
				OnPropertyChanged("PliegueAbdominal");
				DependentsChanged("Faulkner", "GrasaKilos", "GrasaPorcentaje", "MatiegkaKilos", "MatiegkaPorcentaje");
			}
		}

		private double? pliegueMuslo;
		[XmlElement("pmuslo")]
		public double? PliegueMuslo {
			get {
				return pliegueMuslo;
			}
			set {
				pliegueMuslo = value;
				OnPropertyChanged("PliegueMuslo");
			}
		}

		private double? plieguePantorrilla;
		[XmlElement("ppantorrilla")]
		public double? PlieguePantorrilla {
			get {
				return plieguePantorrilla;
			}
			set {
				plieguePantorrilla = value;
				OnPropertyChanged("PlieguePantorrilla");
				DependentsChanged("Mesomorfia", "SomatocartaX", "SomatocartaY", "SomatocartaTranslateX", "SomatocartaTranslateY");
			}
		}

		private double? pliegueAxilar;
		[XmlElement("paxilar")]
		public double? PliegueAxilar {
			get {
				return pliegueAxilar;
			}
			set {
				pliegueAxilar = value;
				OnPropertyChanged("PliegueAxilar");
			}
		}

		private double? plieguePectoral;
		[XmlElement("ppecho")]
		public double? PlieguePectoral {
			get {
				return plieguePectoral;
			}
			set {
				plieguePectoral = value;
				OnPropertyChanged("PlieguePectoral");
			}
		}

		/// <summary>
		/// Only Complexion reads the wrist perimeter.
		/// </summary>
		private double? perMunieca;
		[XmlElement("muneca")]
		public double? PerMunieca {
			get {
				return perMunieca;
			}
			set {
				perMunieca = value;
				OnPropertyChanged("PerMunieca");
				DependentsChanged("Complexion");
			}
		}

		/// <summary>
		/// Waist and hip each refresh only IndiceCinturaCadera.
		/// </summary>
		private double? perCintura;
		[XmlElement("cintura")]
		public double? PerCintura {
			get {
				return perCintura;
			}
			set {
				perCintura = value;
				OnPropertyChanged("PerCintura");
				DependentsChanged("IndiceCinturaCadera");
			}
		}

		private double? perCadera;
		[XmlElement("cadera")]
		public double? PerCadera {
			get {
				return perCadera;
			}
			set {
				perCadera = value;
				OnPropertyChanged("PerCadera");
				DependentsChanged("IndiceCinturaCadera");
			}
		}

		private double? perBrazoRelajado;
		[XmlElement("diabr")]
		public double? PerBrazoRelajado {
			get {
				return perBrazoRelajado;
			}
			set {
				perBrazoRelajado = value;
				OnPropertyChanged("PerBrazoRelajado");
				DependentsChanged("AreaMuscularBrazo", "Mesomorfia", "SomatocartaX", "SomatocartaY", "SomatocartaTranslateX", "SomatocartaTranslateY");
			}
		}

		private double? perBrazoContraido;
		[XmlElement("diabrcontra")]
		public double? PerBrazoContraido {
			get {
				return perBrazoContraido;
			}
			set {
				perBrazoContraido = value;
				OnPropertyChanged("PerBrazoContraido");
				DependentsChanged("Mesomorfia", "SomatocartaY", "SomatocartaTranslateY");
			}
		}

		private double? perCefalico;
		[XmlElement("dcefalico")]
		public double? PerCefalico {
			get {
				return perCefalico;
			}
			set {
				perCefalico = value;
				OnPropertyChanged("PerCefalico");
			}
		}

		private double? perCuello;
		[XmlElement("dcuello")]
		public double? PerCuello {
			get {
				return perCuello;
			}
			set {
				perCuello = value;
				OnPropertyChanged("PerCuello");
			}
		}

		private double? perMesoesternal;
		[XmlElement("mesoesternal")]
		public double? PerMesoesternal {
			get {
				return perMesoesternal;
			}
			set {
				perMesoesternal = value;
				OnPropertyChanged("PerMesoesternal");
			}
		}

		private double? perUmbilical;
		[XmlElement("dumbilical")]
		public double? PerUmbilical {
			get {
				return perUmbilical;
			}
			set {
				perUmbilical = value;
				OnPropertyChanged("PerUmbilical");
			}
		}

		private double? perMuslo;
		[XmlElement("muslo")]
		public double? PerMuslo {
			get {
				return perMuslo;
			}
			set {
				perMuslo = value;
				OnPropertyChanged("PerMuslo");
			}
		}

		private double? perPantorrilla;
		[XmlElement("dpierna")]
		public double? PerPantorrilla {
			get {
				return perPantorrilla;
			}
			set {
				perPantorrilla = value;
				OnPropertyChanged("PerPantorrilla");
				DependentsChanged("Mesomorfia", "SomatocartaX", "SomatocartaY", "SomatocartaTranslateX", "SomatocartaTranslateY");
			}
		}

		private double? perTobillo;
		[XmlElement("dtobillo")]
		public double? PerTobillo {
			get {
				return perTobillo;
			}
			set {
				perTobillo = value;
				OnPropertyChanged("PerTobillo");
			}
		}

		private double? perAntebrazo;
		[XmlElement("dantebrazo")]
		public double? PerAntebrazo {
			get {
				return perAntebrazo;
			}
			set {
				perAntebrazo = value;
				OnPropertyChanged("PerAntebrazo");
			}
		}

		/// <summary>
		/// Only Mesomorfia and the somatotype chain read the humerus diameter.
		/// </summary>
		private double? diaHumero;
		[XmlElement("humero")]
		public double? DiaHumero {
			get {
				return diaHumero;
			}
			set {
				diaHumero = value;
				OnPropertyChanged("DiaHumero");
				DependentsChanged("Mesomorfia", "SomatocartaX", "SomatocartaY", "SomatocartaTranslateX", "SomatocartaTranslateY");
			}
		}

		/// <summary>
		/// Feeds both RochaKilos, and through it Matiegka, and Mesomorfia, so both groups are
		/// announced.
		/// </summary>
		private double? diaFemur;
		[XmlElement("femur")]
		public double? DiaFemur {
			get {
				return diaFemur;
			}
			set {
				diaFemur = value;
				OnPropertyChanged("DiaFemur");
				DependentsChanged("RochaKilos", "RochaPorcentaje", "MatiegkaKilos", "MatiegkaPorcentaje", "Mesomorfia", "SomatocartaX", "SomatocartaY", "SomatocartaTranslateX", "SomatocartaTranslateY");
			}
		}

		private double? diaBiacromial;
		[XmlElement("biacromial")]
		public double? DiaBiacromial {
			get {
				return diaBiacromial;
			}
			set {
				diaBiacromial = value;
				OnPropertyChanged("DiaBiacromial");
			}
		}

		private double? diaToraxTransverso;
		[XmlElement("ttorax")]
		public double? DiaToraxTransverso {
			get {
				return diaToraxTransverso;
			}
			set {
				diaToraxTransverso = value;
				OnPropertyChanged("DiaToraxTransverso");
			}
		}

		private double? diaToraxAntero;
		[XmlElement("aptorax")]
		public double? DiaToraxAntero {
			get {
				return diaToraxAntero;
			}
			set {
				diaToraxAntero = value;
				OnPropertyChanged("DiaToraxAntero");
			}
		}

		private double? diaBileocrestal;
		[XmlElement("bileocrestal")]
		public double? DiaBileocrestal {
			get {
				return diaBileocrestal;
			}
			set {
				diaBileocrestal = value;
				OnPropertyChanged("DiaBileocrestal");
			}
		}

		private double? diaBimaleolar;
		[XmlElement("bimaleolar")]
		public double? DiaBimaleolar {
			get {
				return diaBimaleolar;
			}
			set {
				diaBimaleolar = value;
				OnPropertyChanged("DiaBimaleolar");
			}
		}

		private double? diaPieLongitud;
		[XmlElement("lonpie")]
		public double? DiaPieLongitud {
			get {
				return diaPieLongitud;
			}
			set {
				diaPieLongitud = value;
				OnPropertyChanged("DiaPieLongitud");
			}
		}

		private double? diaPieTransverso;
		[XmlElement("transpie")]
		public double? DiaPieTransverso {
			get {
				return diaPieTransverso;
			}
			set {
				diaPieTransverso = value;
				OnPropertyChanged("DiaPieTransverso");
			}
		}

		/// <summary>
		/// Feeds RochaKilos and, through it, MatiegkaKilos.
		/// </summary>
		private double? diaBiestiloideoMunieca;
		[XmlElement("biestimuneca")]
		public double? DiaBiestiloideoMunieca {
			get {
				return diaBiestiloideoMunieca;
			}
			set {
				diaBiestiloideoMunieca = value;
				OnPropertyChanged("DiaBiestiloideoMunieca");
				DependentsChanged("RochaKilos", "RochaPorcentaje", "MatiegkaKilos", "MatiegkaPorcentaje");
			}
		}

		private double? diaManoLongitud;
		[XmlElement("longmano")]
		public double? DiaManoLongitud {
			get {
				return diaManoLongitud;
			}
			set {
				diaManoLongitud = value;
				OnPropertyChanged("DiaManoLongitud");
			}
		}

		private double? diaManoTransverso;
		[XmlElement("transmano")]
		public double? DiaManoTransverso {
			get {
				return diaManoTransverso;
			}
			set {
				diaManoTransverso = value;
				OnPropertyChanged("DiaManoTransverso");
			}
		}


		#endregion Propiedades persistentes

		#endregion Propiedades del dominio

		#region Metodos constructores

		/// <summary>
		/// Sets only DataContext, leaving medicionRow and Paciente unset.
		/// </summary>
		private Medicion() {
			DataContext = App.Get<IDataContext>();
		}

		/// <summary>
		/// Wraps a given row and copies its fields in; the row must not be null and must carry a
		/// Paciente.
		/// </summary>
		public Medicion(Fenratix.Domain.Medicion medicionRow) {
			DataContext = App.Get<IDataContext>();
			this.medicionRow = medicionRow;
			createMediciones(medicionRow);
		}

		/// <summary>
		/// Loads the first row whose Paciente.ID and FechaConsulta equal the arguments. When none
		/// matches, FirstOrDefault yields null and createMediciones dereferences it, so callers
		/// must pass an existing pair.
		/// </summary>
		public Medicion(int idPaciente, DateTime fechaConsulta) {
			DataContext = App.Get<IDataContext>();
			Query q = new Query();
			q.Criteria.Add(new Criteria("Paciente.ID", idPaciente));
			q.Criteria.Add(new Criteria("FechaConsulta", fechaConsulta));
			medicionRow = DataContext.GetByCriteria<Fenratix.Domain.Medicion>(q).FirstOrDefault();
            
            createMediciones(medicionRow);
		}
		#endregion Metodos constructores

		/// <summary>
		/// Copies every field through the public setters, so each assignment raises its change
		/// events. Paciente is assigned before the measurements because a handler reacting to their
		/// events may re-read getters that use Paciente.Sexo or the age. AutorGrasa is set to Siri
		/// last, re-announcing the fat and Matiegka results once all inputs are in place.
		/// </summary>
		public void createMediciones(Fenratix.Domain.Medicion medicionRow) {
			IDpaciente = medicionRow.Paciente.ID;
			Paciente = medicionRow.Paciente;
			FechaConsulta = medicionRow.FechaConsulta;

			Estatura = medicionRow.Estatura;
			Peso = medicionRow.Peso;
			Grasa = medicionRow.Grasa;
			ActividadFisica = medicionRow.ActividadFisica;

			PliegueBicep = medicionRow.PliegueBicep;
			PliegueTricep = medicionRow.PliegueTricep;
			PliegueSubescapular = medicionRow.PliegueSubescapular;
			PliegueSupraileaco = medicionRow.PliegueSupraileaco;
			PliegueIleocrestal = medicionRow.PliegueIleocrestal;
			PliegueAbdominal = medicionRow.PliegueAbdominal;
			PliegueMuslo = medicionRow.PliegueMuslo;
			PlieguePantorrilla = medicionRow.PlieguePantorrilla;
			PliegueAxilar = medicionRow.PliegueAxilar;
			PlieguePectoral = medicionRow.PlieguePectoral;

			PerMunieca = medicionRow.PerMunieca;
			PerCintura = medicionRow.PerCintura;
			PerCadera = medicionRow.PerCadera;
			PerBrazoRelajado = medicionRow.PerBrazoRelajado;
			PerBrazoContraido = medicionRow.PerBrazoContraido;
			PerCefalico = medicionRow.PerCefalico;
			PerCuello = medicionRow.PerCuello;
			PerMesoesternal = medicionRow.PerMesoesternal;
			PerUmbilical = medicionRow.PerUmbilical;
			PerMuslo = medicionRow.PerMuslo;
			PerPantorrilla = medicionRow.PerPantorrilla;
			PerTobillo = medicionRow.PerTobillo;
			PerAntebrazo = medicionRow.PerAntebrazo;

			DiaHumero = medicionRow.DiaHumero;
			DiaFemur = medicionRow.DiaFemur;
			DiaBiacromial = medicionRow.DiaBiacromial;
			DiaToraxTransverso = medicionRow.DiaToraxTransverso;
			DiaToraxAntero = medicionRow.DiaToraxAntero;
			DiaBileocrestal = medicionRow.DiaBileocrestal;
			DiaBimaleolar = medicionRow.DiaBimaleolar;
			DiaPieLongitud = medicionRow.DiaPieLongitud;
			DiaPieTransverso = medicionRow.DiaPieTransverso;
			DiaBiestiloideoMunieca = medicionRow.DiaBiestiloideoMunieca;
			DiaManoLongitud = medicionRow.DiaManoLongitud;
			DiaManoTransverso = medicionRow.DiaManoTransverso;
			this.AutorGrasa = "Siri";
		}


		/// <summary>
		/// Guarda la medicion en la base de datos
		/// </summary>
		public void persistir() {
			// FechaConsulta and ActividadFisica are copied unconditionally; every nullable value
			// is copied only when present, so a measurement cleared to null keeps the row's
			// earlier value.
			medicionRow.FechaConsulta = this.FechaConsulta;
			if (Estatura != null) medicionRow.Estatura = Estatura.Value;
			if(Peso != null) medicionRow.Peso = Peso.Value;
			if(Grasa != null) medicionRow.Grasa = Grasa.Value;
			// In the default unchecked context the cast keeps only the low 8 bits, so 300 would be
			// stored as 44.
			medicionRow.ActividadFisica = (byte)this.ActividadFisica;
			if(PliegueBicep != null) medicionRow.PliegueBicep = PliegueBicep.Value;
			if(PliegueTricep != null) medicionRow.PliegueTricep = PliegueTricep.Value;
			if(PliegueSubescapular != null) medicionRow.PliegueSubescapular = PliegueSubescapular.Value;
			if(PliegueSupraileaco != null) medicionRow.PliegueSupraileaco = PliegueSupraileaco.Value;
			if(PliegueIleocrestal != null) medicionRow.PliegueIleocrestal = PliegueIleocrestal.Value;
			if(PliegueAbdominal != null) medicionRow.PliegueAbdominal = PliegueAbdominal.Value;
			if(PliegueMuslo != null) medicionRow.PliegueMuslo = PliegueMuslo.Value;
			if(PlieguePantorrilla != null) medicionRow.PlieguePantorrilla = PlieguePantorrilla.Value;
			if(PliegueAxilar != null) medicionRow.PliegueAxilar = PliegueAxilar.Value;
			if(PlieguePectoral != null) medicionRow.PlieguePectoral = PlieguePectoral.Value;
			if(PerMunieca != null) medicionRow.PerMunieca = PerMunieca.Value;
			if(PerCintura != null) medicionRow.PerCintura = PerCintura.Value;
			if(PerCadera != null) medicionRow.PerCadera = PerCadera.Value;
			if(PerBrazoRelajado != null) medicionRow.PerBrazoRelajado = PerBrazoRelajado.Value;
			if(PerBrazoContraido != null) medicionRow.PerBrazoContraido = PerBrazoContraido.Value;
			if(PerCefalico != null) medicionRow.PerCefalico = PerCefalico.Value;
			if(PerCuello != null) medicionRow.PerCuello = PerCuello.Value;
			if(PerMesoesternal != null) medicionRow.PerMesoesternal = PerMesoesternal.Value;
			if(PerUmbilical != null) medicionRow.PerUmbilical = PerUmbilical.Value;
			if(PerMuslo != null) medicionRow.PerMuslo = PerMuslo.Value;
			if(PerPantorrilla != null) medicionRow.PerPantorrilla = PerPantorrilla.Value;
			if(PerTobillo != null) medicionRow.PerTobillo = PerTobillo.Value;
			if(PerAntebrazo != null) medicionRow.PerAntebrazo = PerAntebrazo.Value;
			if(DiaHumero != null) medicionRow.DiaHumero = DiaHumero.Value;
			if(DiaFemur != null) medicionRow.DiaFemur = DiaFemur.Value;
			if(DiaBiacromial != null) medicionRow.DiaBiacromial = DiaBiacromial.Value;
			if(DiaToraxTransverso != null) medicionRow.DiaToraxTransverso = DiaToraxTransverso.Value;
			if(DiaToraxAntero != null) medicionRow.DiaToraxAntero = DiaToraxAntero.Value;
			if(DiaBileocrestal != null) medicionRow.DiaBileocrestal = DiaBileocrestal.Value;
			if(DiaBimaleolar != null) medicionRow.DiaBimaleolar = DiaBimaleolar.Value;
			if(DiaPieLongitud != null) medicionRow.DiaPieLongitud = DiaPieLongitud.Value;
			if(DiaPieTransverso != null) medicionRow.DiaPieTransverso = DiaPieTransverso.Value;
			if(DiaBiestiloideoMunieca != null) medicionRow.DiaBiestiloideoMunieca = DiaBiestiloideoMunieca.Value;
			if(DiaManoLongitud != null) medicionRow.DiaManoLongitud = DiaManoLongitud.Value;
			if(DiaManoTransverso != null) medicionRow.DiaManoTransverso = DiaManoTransverso.Value;

			// Saves the same row object the constructor loaded or was given.
			DataContext.Save(medicionRow);
		}

	}
}
