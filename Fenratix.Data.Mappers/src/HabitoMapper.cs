/*
 * Tells Fluent NHibernate how to store a Habito row in the Habitos table. Each property maps to a
 * column with the same name, and the row links to its Paciente through the IDpaciente column.
 * Column names are passed as literal strings, so renaming a property leaves its column unchanged
 * as long as the string here stays the same.
 */
using FluentNHibernate.Mapping;
using Fenratix.Domain;

namespace Fenratix.Data.Mappers
{
    public class HabitoMapper : ClassMap<Habito>
    {
        public HabitoMapper()
        {
            Table("Habitos");
            // The key comes from a database identity column, so NHibernate must run the INSERT at
            // save time to learn the id.
            Id(x => x.Id, "id").GeneratedBy.Identity();
            Map(x => x.FechaConsulta, "FechaConsulta");
            Map(x => x.FqFrutas, "FqFrutas");
            Map(x => x.FqVerduras, "FqVerduras");
            Map(x => x.FqCereales, "FqCereales");
            Map(x => x.FqCerealesGrasa, "FqCerealesGrasa");
            Map(x => x.FqLeguminosas, "FqLeguminosas");
            Map(x => x.FqOAMBG, "FqOAMBG");
            Map(x => x.FqOABG, "FqOABG");
            Map(x => x.FqOAMG, "FqOAMG");
            Map(x => x.FqOAAG, "FqOAAG");
            Map(x => x.FqLecheDescremada, "FqLecheDescremada");
            Map(x => x.FqLecheSemidescremada, "FqLecheSemidescremada");
            Map(x => x.FqLecheEntera, "FqLecheEntera");
            Map(x => x.FqAzucar, "FqAzucar");
            Map(x => x.FqGrasa, "FqGrasa");
            Map(x => x.Pregunta1, "Pregunta1");
            Map(x => x.Pregunta2, "Pregunta2");
            Map(x => x.Pregunta3, "Pregunta3");
            Map(x => x.Pregunta4, "Pregunta4");
            Map(x => x.Pregunta5, "Pregunta5");
            Map(x => x.Pregunta6, "Pregunta6");
            Map(x => x.Pregunta7, "Pregunta7");
            Map(x => x.Pregunta8, "Pregunta8");
            Map(x => x.Pregunta9, "Pregunta9");
            Map(x => x.Pregunta10, "Pregunta10");
            // Many-to-one link: IDpaciente holds the owning Paciente's key, and a loaded Habito
            // exposes a Paciente reference rather than the raw number.
            References(x => x.Paciente).Column("IDpaciente");
        }
    }
}
