/*
 * Static helpers wrap iTextSharp building blocks for PDF output. Strings become ListItem objects
 * that CreateList gathers under one symbol and indent, and strings or key/value pairs become
 * PdfPCell lists that CreateTable lays into a PdfPTable row by row. Nothing is kept between calls;
 * each call returns new objects for the caller to add to a document. Alignment arrives as WPF
 * AlignmentX and is cast to the int that iText expects.
 */
namespace AltaVel.Infrastructure
{
    using System.Collections.Generic;
    using System.Windows.Media;

    using iTextSharp.text;
    using iTextSharp.text.pdf;

    /// <summary>
    /// Clase que permite generar documentos PDF.
    /// </summary>
    public static class PDFDocumentGenerator
    {
        /// <summary>
        /// Su tarea es contruir items de listas de PDF.
        /// </summary>
        /// <param name="itemsDescription">Descripcion del item.</param>
        /// <param name="separation">Separacion.</param>
        /// <returns>Lista de items.</returns>
        public static IList<ListItem> CreateListItem(IList<string> itemsDescription, float separation)
        {
            IList<ListItem> itemsOfList = new List<ListItem>();

            foreach (string item in itemsDescription)
            {
                ListItem listItem = new ListItem(item);
                // SpacingAfter is set on every item, so the gap also follows the last item of the
                // list.
                listItem.SpacingAfter = separation;
                itemsOfList.Add(listItem);
            }

            return itemsOfList;
        }

        /// <summary>
        /// Wraps the items, in the given order, in one iText List with the given symbol text and
        /// left indent; each item keeps the spacing set by CreateListItem.
        /// </summary>
        public static List CreateList(IList<ListItem> itemsOfList, float identationLeft, string symbolOfList)
        {
            List listOfEquivalentes;
            listOfEquivalentes = new List();
            listOfEquivalentes.SetListSymbol(symbolOfList);
            listOfEquivalentes.IndentationLeft = identationLeft;

            foreach (var item in itemsOfList)
            {
                listOfEquivalentes.Items.Add(item);
            }

            return listOfEquivalentes;
        }

        public static IList<PdfPCell> CreateInvidualCell(
            IList<string> cellValues,
            bool borders = true, 
            float padding = 2f, 
            float fontSize = 0)
        {
            IList<PdfPCell> pdfCells = new List<PdfPCell>();

            foreach (string cell in cellValues)
            {
                var color = BaseColor.BLACK;
                var style = Font.NORMAL;
                var cellValue = cell;
                if (cell.Contains("|"))
                {
                    cellValue = cell.Replace("|", "");
                    style = Font.BOLD;
                }

                if (cell.Contains("@"))
                {
                    cellValue = cellValue.Replace("@", "");
                    color = new BaseColor(67, 158, 177);
                }

                // Size 12 is the default; a non-zero fontSize replaces this whole cell below with
                // one built at that size rather than resizing it.
                PdfPCell cellItem = new PdfPCell(new Phrase(cellValue, new Font(Font.FontFamily.HELVETICA, 12, style, color)));

                if (fontSize != 0)
                {
                    cellItem = new PdfPCell(new Phrase(cellValue, new Font(Font.FontFamily.HELVETICA, fontSize, style, color)));
                }

                if (borders == false)
                {
                    // Border 0 removes all four sides of the cell.
                    cellItem.Border = 0;
                }

                cellItem.Padding = padding;
                cellItem.HorizontalAlignment = Element.ALIGN_CENTER;
                pdfCells.Add(cellItem);
            }

            return pdfCells;       
        }  

        /// <summary>
        /// Each entry becomes two cells, key then value. Tables built from this need an even column
        /// count for pairs to stay on one row.
        /// </summary>
        public static IList<PdfPCell> CreateCells(IEnumerable<KeyValuePair<string, string>> cellValues, bool borders = true, float padding = 2f, float fontSize = 0, AlignmentX aligmentKeyX = AlignmentX.Center, AlignmentX aligmentValueX = AlignmentX.Center)
        {
            IList<PdfPCell> pdfCells = new List<PdfPCell>();

            foreach (KeyValuePair<string, string> item in cellValues)
            {
                PdfPCell key = new PdfPCell(new Phrase(item.Key));
                // The cast relies on AlignmentX values Left 0, Center 1 and Right 2 matching
                // iText's ALIGN_LEFT, ALIGN_CENTER and ALIGN_RIGHT.
                key.HorizontalAlignment = (int)aligmentKeyX;
                PdfPCell value = new PdfPCell(new Phrase(item.Value));
                value.HorizontalAlignment = (int)aligmentValueX;

                if (fontSize != 0)
                {
                    // fontSize 0 keeps the Phrase's default font; otherwise both cells use
                    // Helvetica at that size, without the bold or tint markers that
                    // CreateInvidualCell reads.
                    key = new PdfPCell(new Phrase(item.Key, new Font(Font.FontFamily.HELVETICA, fontSize)));
                    value = new PdfPCell(new Phrase(item.Value, new Font(Font.FontFamily.HELVETICA, fontSize)));
                }

                if (borders == false)
                {
                    key.Border = 0;
                    value.Border = 0;
                }

                key.Padding = padding;
                value.Padding = padding;
                // Alignment is assigned again because the fontSize branch builds fresh cells that
                // lack the values set above.
                key.HorizontalAlignment = (int)aligmentKeyX;
                value.HorizontalAlignment = (int)aligmentValueX;
                pdfCells.Add(key);
                pdfCells.Add(value);
            }

            return pdfCells;
        }

        /// <summary>
        /// Creas una tabla para el documento pdf.
        /// </summary>
        /// <param name="columns">Numero de columnas.</param> 
        /// <param name="cells">Toda las celdas que contiene la tabla.</param>
        /// <param name="xAligment">Alineacion en el eje x.</param>
        /// <param name="widthPercen">Porcentaje de ancho que ocupará en la pagina.</param>
        /// <param name="spacingAfter">Espacio despues de la tabla.</param>
        /// <param name="spacingBefore">Espacio antes de la tabla.</param>
        /// <returns>Una tabla resultate.</returns>
        public static PdfPTable CreateTable(int columns, IList<PdfPCell> cells, AlignmentX xAligment, float spacingAfter = 0, float spacingBefore = 0, float widthPercen = 0)
        {
            // Cells fill the table left to right and wrap after every columns cells; e.g. 6 cells
            // in a 4-column table give one full row and two cells on the next.
            PdfPTable table = new PdfPTable(columns);
            table.HorizontalAlignment = (int)xAligment;
            table.SpacingAfter = spacingAfter;
            table.SpacingBefore = spacingBefore;

            // 0 leaves iText's default width in place.
            if (widthPercen != 0)
            {
                table.WidthPercentage = widthPercen;
            }

            foreach (PdfPCell cell in cells)
            {
                table.AddCell(cell);
            }

            return table;
        }
    }
}
