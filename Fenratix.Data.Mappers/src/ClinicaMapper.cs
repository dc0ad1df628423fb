/*
 * Maps the Clinica consultation record onto the Clinica table: a date, notes on treatment,
 * diagnosis and prognosis, then observations per body system, each in a same-named column.
 */
using Fenratix.Domain;
using FluentNHibernate.Mapping;

namespace Fenratix.Data.Mappers
{
	public class ClinicaMapper : ClassMap<Clinica>
	{
		public ClinicaMapper()
		{
			Table("Clinica");
			// The id comes from an identity column, so a new Clinica has no id until inserted.
			Id(x => x.Id, "id").GeneratedBy.Identity();
			Map(x => x.FechaConsulta, "FechaConsulta");
			Map(x => x.SignosGenerales, "SignosGenerales");
			Map(x => x.NotaInterconsulta, "NotaInterconsulta");
			Map(x => x.Tratamiento, "Tratamiento");
			Map(x => x.Diagnostico, "Diagnostico");
			Map(x => x.Pronostico, "Pronostico");
			Map(x => x.SistemaCardiovascular, "SistemaCardiovascular");
			Map(x => x.SistemaDigestivo, "SistemaDigestivo");
			Map(x => x.SistemaUrinario, "SistemaUrinario");
			Map(x => x.Cabello, "Cabello");
			Map(x => x.Ojos, "Ojos");
			Map(x => x.Boca, "Boca");
			Map(x => x.PielTacto, "PielTacto");
			Map(x => x.GlandulasMetabolismo, "GlandulasMetabolismo");
			Map(x => x.Heces, "Heces");
			Map(x => x.IntoleranciasAlimentarias, "IntoleranciasAlimentarias");
			// Varios is the last free column before the relation; IDpaciente links each
			// consultation to its patient.
			Map(x => x.Varios, "Varios");
			//Relaciones
			References(x => x.Paciente).Column("IDpaciente");
		}
	}
}
