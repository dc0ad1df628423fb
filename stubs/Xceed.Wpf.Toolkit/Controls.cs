// Stand-in for Xceed.Wpf.Toolkit (Extended WPF Toolkit), which cannot be had here: the numeric
// inputs and the check list the program uses.
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>Numeric input of whole numbers.</summary>
    public class IntegerUpDown : NumericUpDown<int>
    {
        protected override bool TryParse(string text, out int value)
        {
            return int.TryParse(text, out value);
        }

        protected override int Step(int value, int direction)
        {
            return value + direction;
        }
    }

    /// <summary>Numeric input of decimal numbers.</summary>
    public class DoubleUpDown : NumericUpDown<double>
    {
        protected override bool TryParse(string text, out double value)
        {
            return double.TryParse(text, out value);
        }

        protected override double Step(double value, int direction)
        {
            return value + direction;
        }
    }

    /// <summary>
    /// A list of check boxes: the program fills Items with CheckBox elements and reads their
    /// IsChecked, so a ListBox is all it takes.
    /// </summary>
    public class CheckListBox : ListBox
    {
    }
}
