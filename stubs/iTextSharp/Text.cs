// Stand-in for iTextSharp 5 (namespace iTextSharp.text), which is not served here. The served
// iTextSharp.LGPLv2.Core (referenced under the extern alias lgpl, as its names are the same) has
// the same API but for Font.FontFamily and BaseColor.BLACK, so each type below only hands on to
// its LGPLv2.Core namesake, adding those two, and the program's PDF code stays as written.
extern alias lgpl;

namespace iTextSharp.text
{
    /// <summary>
    /// The document the reports are written to. iTextSharp 5 lets a page size set right after Open
    /// (then NewPage) apply to the still empty first page, as the equivalents report does to get a
    /// landscape page; LGPLv2.Core lays the first page out at Open already, which would put that
    /// report's text off the page. So Open is handed on only at the first call that needs it.
    /// </summary>
    public class Document : lgpl::iTextSharp.text.Document
    {
        private bool openPending;

        public Document()
        {
        }

        public Document(lgpl::iTextSharp.text.Rectangle pageSize) : base(pageSize)
        {
        }

        public override void Open()
        {
            openPending = true;
        }

        public override bool Add(lgpl::iTextSharp.text.IElement element)
        {
            OpenPending();
            return base.Add(element);
        }

        public override bool NewPage()
        {
            OpenPending();
            return base.NewPage();
        }

        public override void Close()
        {
            OpenPending();
            base.Close();
        }

        private void OpenPending()
        {
            if (openPending)
            {
                openPending = false;
                base.Open();
            }
        }
    }

    /// <summary>The page sizes.</summary>
    public static class PageSize
    {
        public static readonly lgpl::iTextSharp.text.Rectangle A4 = lgpl::iTextSharp.text.PageSize.A4;
    }

    /// <summary>The alignment constants (ALIGN_LEFT, ALIGN_CENTER, ALIGN_RIGHT).</summary>
    public abstract class Element : lgpl::iTextSharp.text.Element
    {
    }

    /// <summary>A colour; BLACK as in iTextSharp 5.</summary>
    public class BaseColor : lgpl::iTextSharp.text.BaseColor
    {
        public static readonly BaseColor BLACK = new BaseColor(0, 0, 0);

        public BaseColor(int red, int green, int blue) : base(red, green, blue)
        {
        }
    }

    /// <summary>A font, chosen by the iTextSharp 5 FontFamily enum.</summary>
    public class Font : lgpl::iTextSharp.text.Font
    {
        /// <summary>The standard font families (iTextSharp 5 enum; LGPLv2.Core has int constants).</summary>
        public enum FontFamily
        {
            HELVETICA = lgpl::iTextSharp.text.Font.HELVETICA,
            TIMES_ROMAN = lgpl::iTextSharp.text.Font.TIMES_ROMAN
        }

        public Font(FontFamily family, float size) : base((int)family, size)
        {
        }

        public Font(FontFamily family, float size, int style) : base((int)family, size, style)
        {
        }

        public Font(FontFamily family, float size, int style, BaseColor color) : base((int)family, size, style, color)
        {
        }
    }

    /// <summary>A piece of text in one font.</summary>
    public class Chunk : lgpl::iTextSharp.text.Chunk
    {
        public Chunk(string content, lgpl::iTextSharp.text.Font font) : base(content, font)
        {
        }
    }

    /// <summary>A phrase of text.</summary>
    public class Phrase : lgpl::iTextSharp.text.Phrase
    {
        public Phrase(string str) : base(str)
        {
        }

        public Phrase(string str, lgpl::iTextSharp.text.Font font) : base(str, font)
        {
        }
    }

    /// <summary>A paragraph.</summary>
    public class Paragraph : lgpl::iTextSharp.text.Paragraph
    {
        public Paragraph(lgpl::iTextSharp.text.Chunk chunk) : base(chunk)
        {
        }
    }

    /// <summary>A list of items with a symbol.</summary>
    public class List : lgpl::iTextSharp.text.List
    {
    }

    /// <summary>An item of a <see cref="List"/>.</summary>
    public class ListItem : lgpl::iTextSharp.text.ListItem
    {
        public ListItem(string str) : base(str)
        {
        }
    }
}
