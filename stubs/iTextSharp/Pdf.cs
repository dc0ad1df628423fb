// Stand-in for iTextSharp 5 (namespace iTextSharp.text.pdf), which is not served here: the writer
// and table types the program uses, handing on to their iTextSharp.LGPLv2.Core namesakes
// (referenced under the extern alias lgpl, as its names are the same).
extern alias lgpl;

using System.IO;

namespace iTextSharp.text.pdf
{
    /// <summary>Writes a document as PDF to a stream.</summary>
    public static class PdfWriter
    {
        public static lgpl::iTextSharp.text.pdf.PdfWriter GetInstance(lgpl::iTextSharp.text.Document document, Stream os)
        {
            return lgpl::iTextSharp.text.pdf.PdfWriter.GetInstance(document, os);
        }
    }

    /// <summary>A table.</summary>
    public class PdfPTable : lgpl::iTextSharp.text.pdf.PdfPTable
    {
        public PdfPTable(int numColumns) : base(numColumns)
        {
        }
    }

    /// <summary>A cell of a <see cref="PdfPTable"/>.</summary>
    public class PdfPCell : lgpl::iTextSharp.text.pdf.PdfPCell
    {
        public PdfPCell(lgpl::iTextSharp.text.Phrase phrase) : base(phrase)
        {
        }
    }
}
