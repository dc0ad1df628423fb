namespace AltaVel.Infrastructure
{
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Clase de ayuda para la manipulacion de documentos xml.
    /// </summary>
    public static class XmlSerializationHelper
    {
        /// <summary>
        /// Remove empty values of the xml.
        /// </summary>
        /// <param name="document">Xml document.</param>
        /// <returns>Xml document without empty values.</returns>
        public static XDocument RemoveEmptyValues(XDocument document)
        {
            // Value includes all descendant text, so a parent whose children are all blank is
            // removed along with them. Remove takes a snapshot of the matches before removing
            // anything.
            document.Descendants().Where(e => e.IsEmpty || string.IsNullOrWhiteSpace(e.Value)).Remove();
            return document;
        }

        /// <summary>
        /// Drops elements whose name starts with "pca" in any case and whose text is exactly "0".
        /// Values like "00" or " 0" are kept.
        /// </summary>
        public static XDocument RemoveNotCheckQuestions(XDocument document)
        {
            document.Descendants().Where(e => (e.Name.ToString().ToLower().StartsWith("pca") && e.Value == "0")).Remove();

            return document;
        }
    }
}
