/*
 * Maps the Paciente entity, the record that the Habito, Laboratorio, Medicion and SignoVital
 * mappings reference through their IDpaciente columns. Personal data, history and habit fields map
 * to same-named columns in the Pacientes table. The photo is stored as a binary blob.
 */
using System;
using FluentNHibernate.Mapping;
using Fenratix.Domain;
using NHibernate.Type;

namespace Fenratix.Data.Mappers
{
    public class PacienteMapper : ClassMap<Paciente>
    {
        public PacienteMapper()
        {
            Table("Pacientes");
            // The key property and column are both named ID, in upper case, unlike the lower-case
            // id of the other mappings. The database assigns it on insert.
            Id(x => x.ID, "ID").GeneratedBy.Identity();
            Map(x => x.Nombre, "Nombre");
            Map(x => x.Escolaridad, "Escolaridad");
            Map(x => x.Sexo, "Sexo");
            Map(x => x.FechaDeNacimiento, "FechaDeNacimiento");
            Map(x => x.Estado, "Estado");
            Map(x => x.Ciudad, "Ciudad");
            Map(x => x.Telefono, "Telefono");
            Map(x => x.Email, "Email");
            Map(x => x.Domicilio, "Domicilio");
            Map(x => x.Motivo, "Motivo");
            Map(x => x.Patologias, "Patologias");
            Map(x => x.Estudios, "Estudios");
            Map(x => x.Cirugias, "Cirugias");
            Map(x => x.Alergias, "Alergias");
            Map(x => x.Vacunas, "Vacunas");
            Map(x => x.Antecedentes, "Antecedentes");
            Map(x => x.TipoDeSangre, "TipoDeSangre");
            Map(x => x.ActividadLaboral, "ActividadLaboral");
            Map(x => x.DescripcionLaboral, "DescripcionLaboral");
            Map(x => x.NivelDeEstres, "NivelDeEstres");
            Map(x => x.Vegetariano, "Vegetariano");
            Map(x => x.Deportes, "Deportes");
            Map(x => x.CigarroCantidad, "CigarroCantidad");
            Map(x => x.AlcoholCantidad, "AlcoholCantidad");
            Map(x => x.DrogaCantidad, "DrogaCantidad");
            Map(x => x.CigarroFrecuencia, "CigarroFrecuencia");
            Map(x => x.AlcoholFrecuencia, "AlcoholFrecuencia");
            Map(x => x.DrogaFrecuencia, "DrogaFrecuencia");
            // BinaryBlobType with a length of Int32.MaxValue maps the photo as a large binary blob
            // instead of a bounded binary column. Its parameters are binary SQL types, which
            // ImageSqlServerCeDriver sends as Image.
            Map(x => x.Foto, "Foto").CustomType<BinaryBlobType>().Length(Int32.MaxValue);
        }
    }
}
