/*
 * Maps the Alimento food entity onto the Alimentos table: an ID, names, food group and origin,
 * then one column per nutrient value, serving unit and online id.
 */
using Fenratix.Domain;
using FluentNHibernate.Mapping;

namespace Fenratix.Data.Mappers
{
	/// <summary>
	/// DataContextBuilder loads every mapper through this class's assembly, so moving this class to
	/// another assembly changes which mappings are registered.
	/// </summary>
	public class AlimentoMapper : ClassMap<Alimento>
	{
		public AlimentoMapper()
		{
			Table("Alimentos");
			// Unlike the other mappers, which use identity ids, this one uses NHibernate's
			// increment generator: it reads the current maximum ID once and then hands out the
			// following values in memory, so the column need not be an identity column.
			Id(x => x.Id, "ID").GeneratedBy.Increment();
			// Each column name matches its property name exactly, case included (epa, dpa, dha,
			// cafeina), except OnLineId at the end; renaming a property here requires the column
			// argument to stay as it is.
			Map(x => x.NombreOriginal, "NombreOriginal");
			Map(x => x.NombreEspaniol, "NombreEspaniol");
			Map(x => x.GrupoAlimenticio, "GrupoAlimenticio");
			Map(x => x.Origen, "Origen");
			Map(x => x.HidratosCarbono, "HidratosCarbono");
			Map(x => x.Lipidos, "Lipidos");
			Map(x => x.Proteinas, "Proteinas");
			Map(x => x.Agua, "Agua");
			Map(x => x.Ceniza, "Ceniza");
			Map(x => x.Fibra, "Fibra");
			Map(x => x.Azucar, "Azucar");
			Map(x => x.Sucralosa, "Sucralosa");
			Map(x => x.Glucosa, "Glucosa");
			Map(x => x.Fructosa, "Fructosa");
			Map(x => x.Lactosa, "Lactosa");
			Map(x => x.Maltosa, "Maltosa");
			Map(x => x.Galactosa, "Galactosa");
			Map(x => x.Almidon, "Almidon");
			Map(x => x.Calcio, "Calcio");
			Map(x => x.Hierro, "Hierro");
			Map(x => x.Magnesio, "Magnesio");
			Map(x => x.Fosforo, "Fosforo");
			Map(x => x.Potasio, "Potasio");
			Map(x => x.Sodio, "Sodio");
			Map(x => x.Zinc, "Zinc");
			Map(x => x.Cobre, "Cobre");
			Map(x => x.Manganeso, "Manganeso");
			Map(x => x.Fluor, "Fluor");
			Map(x => x.Selenio, "Selenio");
			Map(x => x.VitaminaC, "VitaminaC");
			Map(x => x.B1, "B1");
			Map(x => x.B2, "B2");
			Map(x => x.B3, "B3");
			Map(x => x.B5, "B5");
			Map(x => x.Piridoxina, "Piridoxina");
			// AF is a property of that name on Alimento, mapped to a column named AF.
			Map(x => x.AF, "AF");
			Map(x => x.Folato, "Folato");
			Map(x => x.Colina, "Colina");
			Map(x => x.Betaina, "Betaina");
			Map(x => x.B12, "B12");
			// B12Agregada has its own column alongside B12.
			Map(x => x.B12Agregada, "B12Agregada");
			Map(x => x.EquiRetinol, "EquiRetinol");
			Map(x => x.Retinol, "Retinol");
			Map(x => x.BetaCaroteno, "BetaCaroteno");
			Map(x => x.AlfaCaroteno, "AlfaCaroteno");
			Map(x => x.Criptoxantina, "Criptoxantina");
			Map(x => x.VitaminaA, "VitaminaA");
			Map(x => x.Licopeno, "Licopeno");
			Map(x => x.AlfaTocoferol, "AlfaTocoferol");
			Map(x => x.VitaminaE, "VitaminaE");
			Map(x => x.BetaTocoferol, "BetaTocoferol");
			Map(x => x.GamaTocoferol, "GamaTocoferol");
			Map(x => x.DeltaTocoferol, "DeltaTocoferol");
			Map(x => x.VitaminaD, "VitaminaD");
			Map(x => x.VitaminaK, "VitaminaK");
			Map(x => x.Saturada, "Saturada");
			Map(x => x.Monosaturada, "Monosaturada");
			Map(x => x.Polisaturada, "Polisaturada");
			Map(x => x.epa, "epa");
			Map(x => x.dpa, "dpa");
			Map(x => x.dha, "dha");
			Map(x => x.Colesterol, "Colesterol");
			Map(x => x.Fitosterol, "Fitosterol");
			Map(x => x.Triptofano, "Triptofano");
			Map(x => x.Treonina, "Treonina");
			Map(x => x.Isoleucina, "Isoleucina");
			Map(x => x.Leucina, "Leucina");
			Map(x => x.Lysina, "Lysina");
			Map(x => x.Metionina, "Metionina");
			Map(x => x.Cystina, "Cystina");
			Map(x => x.Fenilalanina, "Fenilalanina");
			Map(x => x.Tyrosina, "Tyrosina");
			Map(x => x.Valina, "Valina");
			Map(x => x.Arginina, "Arginina");
			Map(x => x.Histidina, "Histidina");
			Map(x => x.Alanina, "Alanina");
			Map(x => x.Aspartico, "Aspartico");
			Map(x => x.Glutamico, "Glutamico");
			Map(x => x.Glicina, "Glicina");
			Map(x => x.Prolina, "Prolina");
			Map(x => x.Serina, "Serina");
			Map(x => x.Etanol, "Etanol");
			Map(x => x.cafeina, "cafeina");
			Map(x => x.Teobromina, "Teobromina");
			// The serving fields OtraUnidad and GramosUnidad, and Equivalente, are plain columns
			// on this table, not references to other entities.
			Map(x => x.OtraUnidad, "OtraUnidad");
			Map(x => x.GramosUnidad, "GramosUnidad");
			Map(x => x.Equivalente, "Equivalente");
			// The only mapping whose column name differs from its property: OnLineId is stored in
			// id_online.
			Map(x => x.OnLineId, "id_online");
		}
	}
}
