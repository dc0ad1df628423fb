using System.Xml;
using System.Xml.Serialization;

namespace AltaVel
{
    /// <summary>
    /// Turns a value into an XML document; bound in App's container to SerializeXMLService.
    /// </summary>
    public interface ISerializeXMLService
    {
        XmlDocument CreateXML<T>(T itemValue, XmlSerializerNamespaces ns = null);
    }
}
