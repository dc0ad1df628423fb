/*
 * Maps the Laboratorio entity to the Laboratorio table. Every lab value is a plain column whose
 * name matches its property, and each row belongs to one Paciente through IDpaciente. Here the
 * table name is singular, unlike Habitos or Mediciones, so it must match the schema exactly as
 * written.
 */
using FluentNHibernate.Mapping;
using Fenratix.Domain;

namespace Fenratix.Data.Mappers
{
    public class LaboratorioMapper : ClassMap<Laboratorio>
    {
        public LaboratorioMapper()
        {
            Table("Laboratorio");
            // The identity key is assigned by the database on insert. A new Laboratorio therefore
            // has no usable id until it is saved.
            Id(x => x.Id, "id").GeneratedBy.Identity();
            Map(x => x.FechaConsulta, "FechaConsulta");
            Map(x => x.Sodio, "Sodio");
            Map(x => x.Potasio, "Potasio");
            Map(x => x.Cloro, "Cloro");
            Map(x => x.Bioxido, "Bioxido");
            Map(x => x.Glucosa, "Glucosa");
            Map(x => x.Creatinina, "Creatinina");
            Map(x => x.Urea, "Urea");
            Map(x => x.Albumina, "Albumina");
            Map(x => x.Calcio, "Calcio");
            Map(x => x.Fosforo, "Fosforo");
            Map(x => x.Colesterol, "Colesterol");
            Map(x => x.Trigliceridos, "Trigliceridos");
            Map(x => x.Eritrocitos, "Eritrocitos");
            Map(x => x.Hemoglobina, "Hemoglobina");
            Map(x => x.HemoglobinaCM, "HemoglobinaCM");
            Map(x => x.Hematocrito, "Hematocrito");
            Map(x => x.VolumenCM, "VolumenCM");
            Map(x => x.ConcentracionHemoglobinaCM, "ConcentracionHemoglobinaCM");
            Map(x => x.PH, "PH");
            Map(x => x.Proteinas, "Proteinas");
            // GlucosaOrina has its own column, separate from Glucosa, so both values are stored
            // side by side in one row.
            Map(x => x.GlucosaOrina, "GlucosaOrina");
            Map(x => x.Cetona, "Cetona");
            Map(x => x.Sangre, "Sangre");
            Map(x => x.Bilirrubina, "Bilirrubina");
            Map(x => x.Nitritos, "Nitritos");
            Map(x => x.AcidoUrico, "AcidoUrico");
            // IDpaciente is the foreign key to the Pacientes table's ID column.
            References(x => x.Paciente).Column("IDpaciente");
        }
    }
}
