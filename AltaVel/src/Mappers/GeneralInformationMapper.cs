/*
 * Copies a patient's general-information fields into a new XML document with a single "alta" root
 * element and one child element per field. Each call reads the current values of
 * GeneralInformation, so changes made to the patient after construction show up in later
 * documents.
 */
using Fenratix.Domain;
using System.Xml.Linq;

namespace AltaVel.Mappers
{
    public class GeneralInformationMapper
    {
        /// <summary>
        /// Must be non-null when GetGeneralInformationMapped runs, because every element reads a
        /// property from it.
        /// </summary>
        public Paciente GeneralInformation { get; set; }

        /// <summary>
        /// The element names are fixed tag names that do not always match the property names, for
        /// example Estudios goes to "terapeuticaprevia". A null property value gives an empty
        /// element rather than a missing one, because XElement ignores null content.
        /// </summary>
        public XDocument GetGeneralInformationMapped()
        {
            var xmlplantilla = new XDocument(
                new XElement("alta",
                new XElement("nombre", GeneralInformation.Nombre),
                new XElement("escolaridad", GeneralInformation.Escolaridad),
                new XElement("fechanac", GeneralInformation.FechaDeNacimiento),
                new XElement("estado", GeneralInformation.Estado),
                new XElement("ciudad", GeneralInformation.Ciudad),
                new XElement("tel", GeneralInformation.Telefono),
                new XElement("email", GeneralInformation.Email),
                new XElement("direccion", GeneralInformation.Domicilio),
                new XElement("motivo", GeneralInformation.Motivo),
                new XElement("dxprevio", GeneralInformation.Patologias),
                new XElement("terapeuticaprevia", GeneralInformation.Estudios),
                new XElement("ciruguas", GeneralInformation.Cirugias),
                new XElement("alergias", GeneralInformation.Alergias),
                new XElement("vacunas", GeneralInformation.Vacunas),
                new XElement("heredofamiliares", GeneralInformation.Antecedentes),
                new XElement("tiposangre", GeneralInformation.TipoDeSangre),
                new XElement("trabajo", GeneralInformation.ActividadLaboral),
                new XElement("actividad_laboral", GeneralInformation.DescripcionLaboral),
                new XElement("nivel_estres", GeneralInformation.NivelDeEstres),
                new XElement("vegetariano", GeneralInformation.Vegetariano),
                new XElement("depor", GeneralInformation.Deportes),
                new XElement("fumacant", GeneralInformation.CigarroCantidad),
                new XElement("alcoholfrecu", GeneralInformation.AlcoholFrecuencia),
                new XElement("drogafrecu", GeneralInformation.DrogaFrecuencia))
            );

            return xmlplantilla;
        }

        /// <summary>
        /// The constructor only stores the patient, and no XML is built until
        /// GetGeneralInformationMapped is called.
        /// </summary>
        public GeneralInformationMapper(Paciente generalInformation)
        {
            GeneralInformation = generalInformation;
        }
    }
}
