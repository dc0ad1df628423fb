/*
 * Maps the ActividadFisica entity onto the ActividadFisica table through FluentNHibernate, one
 * same-named column per property, with IDpaciente as the foreign key to its patient.
 */
using Fenratix.Domain;
using FluentNHibernate.Mapping;

namespace Fenratix.Data.Mappers
{
	public class ActividadFisicaMapper : ClassMap<ActividadFisica>
	{
		public ActividadFisicaMapper()
		{
			Table("ActividadFisica");
			// The database assigns the id when the row is inserted, so a new record has no id
			// until saved.
			Id(x => x.Id, "id").GeneratedBy.Identity();
			Map(x => x.FechaConsulta, "FechaConsulta");
			Map(x => x.Peso, "Peso");
			Map(x => x.Actividades, "Actividades");
			Map(x => x.LugarActividades, "LugarActividades");
			Map(x => x.DuracionActividades, "DuracionActividades");
			Map(x => x.FrecuenciaCardiacaPromedio, "FrecuenciaCardiacaPromedio");
			Map(x => x.FrecuenciaCardiacaMaxima, "FrecuenciaCardiacaMaxima");
			Map(x => x.TipoActividad, "TipoActividad");
			//Relaciones
			References(x => x.Paciente).Column("IDpaciente");
		}
	}
}
