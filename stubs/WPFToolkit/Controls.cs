// Stand-in for WPFToolkit (the 2008 WPF Toolkit, namespace Microsoft.Windows.Controls), which
// cannot be had here. WPF 4 has the same controls built in, so each type below only hands on to
// its built-in namesake in System.Windows.Controls; the toolkit's xmlns maps to this namespace, so
// the program's XAML stays as written.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/wpf/2008/toolkit", "Microsoft.Windows.Controls")]

namespace Microsoft.Windows.Controls
{
    /// <summary>
    /// The toolkit's Calendar: the built-in one, with its month view wrapped in a
    /// <see cref="Primitives.CalendarItem"/> (see there why).
    /// </summary>
    public class Calendar : System.Windows.Controls.Calendar
    {
        public Calendar()
        {
            // Same template as the built-in Calendar's, but for the wrapper around the month view.
            var item = new FrameworkElementFactory(typeof(System.Windows.Controls.Primitives.CalendarItem), "PART_CalendarItem");
            item.SetValue(StyleProperty, new TemplateBindingExtension(CalendarItemStyleProperty));
            item.SetValue(BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            item.SetValue(BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
            item.SetValue(BorderThicknessProperty, new TemplateBindingExtension(BorderThicknessProperty));
            var wrapper = new FrameworkElementFactory(typeof(Primitives.CalendarItem));
            wrapper.AppendChild(item);
            var root = new FrameworkElementFactory(typeof(System.Windows.Controls.StackPanel), "PART_Root");
            root.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);
            root.AppendChild(wrapper);
            Template = new System.Windows.Controls.ControlTemplate(typeof(Calendar)) { VisualTree = root };
        }
    }

    /// <summary>The toolkit's DatePicker: the built-in one.</summary>
    public class DatePicker : System.Windows.Controls.DatePicker
    {
    }

    /// <summary>The toolkit's DataGrid: the built-in one.</summary>
    public class DataGrid : System.Windows.Controls.DataGrid
    {
    }

    /// <summary>The toolkit's DataGridTextColumn: the built-in one.</summary>
    public class DataGridTextColumn : System.Windows.Controls.DataGridTextColumn
    {
    }
}

namespace Microsoft.Windows.Controls.Primitives
{
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// The toolkit's CalendarItem, the month view of the <see cref="Calendar"/>, which takes the
    /// mouse capture while a day is pressed; the program's prompts release that capture when they
    /// see it taken by a CalendarItem. The built-in CalendarItem is sealed, so this one cannot hand
    /// on to it by deriving: it wraps it instead (the stand-in Calendar's template puts the built-in
    /// month view inside it), and when the month view takes the capture this wrapper takes it over
    /// for its whole subtree, so the capture ends up held by a CalendarItem as with the toolkit.
    /// </summary>
    public class CalendarItem : Decorator
    {
        protected override void OnGotMouseCapture(MouseEventArgs e)
        {
            base.OnGotMouseCapture(e);
            if (e.OriginalSource is System.Windows.Controls.Primitives.CalendarItem)
            {
                Mouse.Capture(this, CaptureMode.SubTree);
            }
        }
    }
}
