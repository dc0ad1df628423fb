/*
 * Maps the SignoVital entity to the SignosVitales table: one row of vital-sign readings for a
 * consultation date, linked to its Paciente through IDpaciente. Each property maps to a column of
 * the same name.
 */
using FluentNHibernate.Mapping;
using Fenratix.Domain;

namespace Fenratix.Data.Mappers
{
    public class SignoVitalMapper : ClassMap<SignoVital>
    {
        public SignoVitalMapper()
        {
            Table ("SignosVitales");
            // The database identity column supplies the key when the row is inserted.
            Id(x => x.Id, "id").GeneratedBy.Identity();
            Map(x => x.FechaConsulta, "FechaConsulta");
            Map(x => x.PresionSistolica, "PresionSistolica");
            Map(x => x.PresionDiastolica, "PresionDiastolica");
            Map(x => x.Respiraciones, "Respiraciones");
            Map(x => x.TempBoca, "TempBoca");
            Map(x => x.TempIngle, "TempIngle");
            Map(x => x.TempAxila, "TempAxila");
            Map(x => x.TempRecto, "TempRecto");
            Map(x => x.PulsoCarotideo, "PulsoCarotideo");
            Map(x => x.PulsoRadial, "PulsoRadial");
            Map(x => x.PulsoAxilar, "PulsoAxilar");
            Map(x => x.PulsoBraquial, "PulsoBraquial");
            Map(x => x.PulsoFemoral, "PulsoFemoral");
            Map(x => x.PulsoPopliteo, "PulsoPopliteo");
            Map(x => x.PulsoPedio, "PulsoPedio");
            Map(x => x.PulsoTibial, "PulsoTibial");
            // Many-to-one reference: many SignoVital rows can share one Paciente through the
            // IDpaciente foreign key.
            References(x => x.Paciente).Column("IDpaciente");
        }
    }
}
