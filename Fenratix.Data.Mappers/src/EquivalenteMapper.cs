/*
 * Maps the Equivalente record onto the Equivalentes table: a consultation date plus one count per
 * food exchange group, linked to its patient by IDpaciente.
 */
using Fenratix.Domain;
using FluentNHibernate.Mapping;

namespace Fenratix.Data.Mappers
{
	public class EquivalenteMapper : ClassMap<Equivalente>
	{
		public EquivalenteMapper()
		{
			Table("Equivalentes");
			Id(x => x.Id, "id").GeneratedBy.Identity();
			Map(x => x.FechaConsulta, "FechaConsulta");
			Map(x => x.Frutas, "Frutas");
			Map(x => x.Verduras, "Verduras");
			Map(x => x.Cereales, "Cereales");
			Map(x => x.CerealesGrasa, "CerealesGrasa");
			Map(x => x.Leguminosas, "Leguminosas");
			// OAMBG, OABG, OAMG and OAAG are mapped as they stand to columns of the same names.
			Map(x => x.OAMBG, "OAMBG");
			Map(x => x.OABG, "OABG");
			Map(x => x.OAMG, "OAMG");
			Map(x => x.OAAG, "OAAG");
			Map(x => x.LecheDescremada, "LecheDescremada");
			Map(x => x.LecheSemidescremada, "LecheSemidescremada");
			Map(x => x.LecheEntera, "LecheEntera");
			Map(x => x.Azucar, "Azucar");
			Map(x => x.Grasa, "Grasa");
			//Relaciones
			References(x => x.Paciente).Column("IDpaciente");
		}
	}
}
