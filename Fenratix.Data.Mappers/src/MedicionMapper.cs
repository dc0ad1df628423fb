/*
 * Maps the Medicion entity to the Mediciones table, one row per consultation date, linked to a
 * Paciente through IDpaciente. Most of the columns fall into three groups marked by the prefixes
 * Pliegue, Per and Dia. Each property maps to a column whose name repeats the property name letter
 * for letter. Adding a measurement means adding a property to Medicion, a Map line here and a
 * matching column in the table; without the column, queries fail at run time.
 */
using FluentNHibernate.Mapping;
using Fenratix.Domain;

namespace Fenratix.Data.Mappers
{
    public class MedicionMapper : ClassMap<Medicion>
    {
        public MedicionMapper()
        {
            Table("Mediciones");
            // The identity column generates the key. Saving a Medicion therefore issues its INSERT
            // immediately to read back the new id.
            Id(x => x.Id, "id").GeneratedBy.Identity();
            Map(x => x.FechaConsulta, "FechaConsulta");
            Map(x => x.Estatura, "Estatura");
            Map(x => x.Peso, "Peso");
            Map(x => x.Grasa, "Grasa");
            Map(x => x.ActividadFisica, "ActividadFisica");
            // Column strings keep the property spellings exactly, for example PliegueSupraileaco,
            // so the table must use those same spellings.
            Map(x => x.PliegueBicep, "PliegueBicep");
            Map(x => x.PliegueTricep, "PliegueTricep");
            Map(x => x.PliegueSubescapular, "PliegueSubescapular");
            Map(x => x.PliegueSupraileaco, "PliegueSupraileaco");
            Map(x => x.PliegueIleocrestal, "PliegueIleocrestal");
            Map(x => x.PliegueAbdominal, "PliegueAbdominal");
            Map(x => x.PliegueMuslo, "PliegueMuslo");
            Map(x => x.PlieguePantorrilla, "PlieguePantorrilla");
            Map(x => x.PliegueAxilar, "PliegueAxilar");
            Map(x => x.PlieguePectoral, "PlieguePectoral");
            // The Per group starts here; like the Pliegue group, each name is reused unchanged as
            // the column name.
            Map(x => x.PerMunieca, "PerMunieca");
            Map(x => x.PerCintura, "PerCintura");
            Map(x => x.PerCadera, "PerCadera");
            Map(x => x.PerBrazoRelajado, "PerBrazoRelajado");
            Map(x => x.PerBrazoContraido, "PerBrazoContraido");
            Map(x => x.PerCefalico, "PerCefalico");
            Map(x => x.PerCuello, "PerCuello");
            Map(x => x.PerMesoesternal, "PerMesoesternal");
            Map(x => x.PerUmbilical, "PerUmbilical");
            Map(x => x.PerMuslo, "PerMuslo");
            Map(x => x.PerPantorrilla, "PerPantorrilla");
            Map(x => x.PerTobillo, "PerTobillo");
            Map(x => x.PerAntebrazo, "PerAntebrazo");
            // The Dia group runs through the end of the Map calls.
            Map(x => x.DiaHumero, "DiaHumero");
            Map(x => x.DiaFemur, "DiaFemur");
            Map(x => x.DiaBiacromial, "DiaBiacromial");
            Map(x => x.DiaToraxTransverso, "DiaToraxTransverso");
            Map(x => x.DiaToraxAntero, "DiaToraxAntero");
            Map(x => x.DiaBileocrestal, "DiaBileocrestal");
            Map(x => x.DiaBimaleolar, "DiaBimaleolar");
            Map(x => x.DiaPieLongitud, "DiaPieLongitud");
            Map(x => x.DiaPieTransverso, "DiaPieTransverso");
            Map(x => x.DiaBiestiloideoMunieca, "DiaBiestiloideoMunieca");
            Map(x => x.DiaManoLongitud, "DiaManoLongitud");
            Map(x => x.DiaManoTransverso, "DiaManoTransverso");
            // IDpaciente stores the Paciente key, so several Medicion rows can point to the same
            // patient.
            References(x => x.Paciente).Column("IDpaciente");
        }
    }
}
