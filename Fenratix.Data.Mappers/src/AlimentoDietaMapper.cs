/*
 * Maps AlimentoDieta onto the Alimentos_en_dieta table, where each row ties one food (IDalimento)
 * to one patient (IDpaciente) with its intake, day, type and grams.
 */
using Fenratix.Domain;
using FluentNHibernate.Mapping;

namespace Fenratix.Data.Mappers
{
	public class AlimentoDietaMapper : ClassMap<AlimentoDieta>
	{
		public AlimentoDietaMapper()
		{
			Table("Alimentos_en_dieta");
			Id(x => x.Id, "id").GeneratedBy.Identity();
			Map(x => x.Ingesta, "Ingesta");
			Map(x => x.Dia, "Dia");
			Map(x => x.Tipo, "Tipo");
			Map(x => x.Gramos, "Gramos");
			//Relaciones
			References(x => x.Alimento).Column("IDalimento");
			References(x => x.Paciente).Column("IDpaciente");
		}
	}
}
