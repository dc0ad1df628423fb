/*
 * Gathers everything recorded for one patient under a "paciente" XML root. It holds the patient
 * record plus lists of measurements, food equivalents, diets, reminders, habits, clinical and lab
 * data, vital signs and physical activity. Because each list uses XmlElement, its items appear as
 * repeated sibling elements with no wrapper element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Fenratix.Data;
using Fenratix.Domain;

namespace AltaVel.ClasesExpediente
{
    [XmlRoot("paciente")]
    public class InfoPaciente
    {
        /// <summary>
        /// The patient record is written under the name "consulta".
        /// </summary>
        [XmlElement("consulta")]
        public Paciente DatosPacient { get; set; }       
        [XmlElement("mediciones")]
        public List<Medicion> Mediciones { get; set; }
        [XmlElement("equivalentes")]
        public List<Equivalentes> Equivalentes { get; set; }
        [XmlElement("dietas")]
        public List<DietaModel> Dietas { get; set; }
        /// <summary>
        /// Uses the same DietaModel type as Dietas; only the element name "recordatorios" tells the
        /// two apart in XML.
        /// </summary>
        [XmlElement("recordatorios")]
        public List<DietaModel> Recordatorios { get; set; }
        [XmlElement("habitos")]
        public List<Habito> Habitos { get; set; }
        [XmlElement("clinicas")]
        public List<Clinica> Clinicas { get; set; }
        [XmlElement("laboratorios")]
        public List<Laboratorio> Laboratorios { get; set; }
        [XmlElement("vitales")]
        public List<SignoVital> SignoVitales { get; set; }
        [XmlElement("fisicas")]
        public List<ActividadFisica> ActividadesFisicas { get; set; }

        /// <summary>
        /// Starts every list empty, so an expediente with no records serializes no elements instead
        /// of leaving null lists.
        /// </summary>
        public InfoPaciente()
        {
            Mediciones = new List<Medicion>();
            Equivalentes = new List<Equivalentes>();
            Dietas = new List<DietaModel>();
            Recordatorios = new List<DietaModel>();
            Habitos = new List<Habito>();
            Clinicas = new List<Clinica>();
            Laboratorios = new List<Laboratorio>();
            SignoVitales = new List<SignoVital>();
            ActividadesFisicas = new List<ActividadFisica>();
        }
    }
}
