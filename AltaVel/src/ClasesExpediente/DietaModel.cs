/*
 * Diet consultation serialized as a consulta element. SectionName is written as s, the date as
 * fecha and each Ingesta as an ingesta element, whose Alimento strings CreateAlimentos builds from
 * its Alimentos list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Fenratix.Domain;

namespace AltaVel.ClasesExpediente
{
    [Serializable]
    [XmlRoot(ElementName = "consulta")]
    public class DietaModel
    {
        [XmlElement("s")]
        public string SectionName { get; set; }
        [XmlIgnore]
        public int IDpaciente { get; set; }
        [XmlIgnore]
        public Fenratix.Domain.Paciente pacient { get; set; }
        [XmlIgnore]
        public System.DateTime FechaConsulta { get; set; }
        /// <summary>
        /// Only the date part is written, so a round trip resets FechaConsulta to midnight;
        /// DateTime.Parse reads the value back.
        /// </summary>
        [XmlElement("fecha")]
        public string fecha
        {
            get
            {
                return this.FechaConsulta.ToString(@"yyyy-MM-dd");
            }
            set
            {
                this.FechaConsulta = DateTime.Parse(value);
            }
        }

        [XmlElement("ingesta")]
        public List<Ingesta> IngestasEnDieta { get; set; }

        public DietaModel()
        {
            IngestasEnDieta = new List<Ingesta>();
        }
    }

    [Serializable]
    [XmlRoot(ElementName = "Dieta")]
    public class Ingesta
    {
        public string Nombre { get; set; }

        [XmlIgnore]
        public List<AlimentoEnDieta> Alimentos { get; set; }

        [XmlElement("alimento")]
        public List<String> Alimento { get; set; }

        /// <summary>
        /// Appends one OnLineId-Gramos string per food; for example, id 42 with 150 grams gives
        /// 42-150. It never clears Alimento, so a second call duplicates the entries.
        /// </summary>
        public void CreateAlimentos(){
            foreach (var a in this.Alimentos)
            {
                this.Alimento.Add(a.Alimento.OnLineId + "-" + a.Gramos);
            }
        }
        public Ingesta()
        {
            Alimento = new List<string>();
            Alimentos = new List<AlimentoEnDieta>();
        }

    }
}
