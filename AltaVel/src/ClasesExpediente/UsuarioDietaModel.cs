/*
 * A DietaModel variant for XML output that hides three base members with `new`. This drops both
 * dates from the XML and writes the name as "nombre_dieta".
 */
using System;
using System.Xml.Serialization;
using Fenratix.Domain;

namespace AltaVel.ClasesExpediente
{
    [XmlRoot(ElementName = "consulta")]
    public class UsuarioDietaModel : DietaModel
    {
        /// <summary>
        /// Hides the base date, so this DateTime is not written to XML.
        /// </summary>
        [XmlIgnore]
        public new DateTime FechaConsulta { get; set; }

        [XmlIgnore]
        public new string fecha { get; set; }

        /// <summary>
        /// Because it hides the base nombre, this is a separate value; the copy constructor leaves
        /// it unset.
        /// </summary>
        [XmlElement("nombre_dieta")]
        public new string nombre { get; set; }

        public UsuarioDietaModel() {}

        /// <summary>
        /// Copies the patient id, intakes, patient and section name from the source model. Nothing
        /// else is carried over.
        /// </summary>
        public UsuarioDietaModel(DietaModel model)
        {
            this.IDpaciente = model.IDpaciente;
            // Sets the hiding property, so the base FechaConsulta keeps its default value.
            this.FechaConsulta = DateTime.Now;
            this.IngestasEnDieta = model.IngestasEnDieta;
            this.pacient = model.pacient;
            this.SectionName = model.SectionName;
        }
    }
}
