/*
 * Serializes as an empty consulta element, since XmlSerializer skips Seccion.
 */
using System;
using System.Xml.Serialization;
using Fenratix.Domain;

namespace AltaVel.ClasesExpediente
{
    [Serializable]
    [XmlRoot(ElementName = "consulta")]
    public class Consulta <T>
    {
        [XmlIgnore]
        public T Seccion { get; set; }

    }
}
