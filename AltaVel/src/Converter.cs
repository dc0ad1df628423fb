/*
 * WPF value converters used by bindings: two keep one side of a Thickness and zero the other
 * three, and the multi-value one subtracts the sum of two doubles from a first. All three work one
 * way only, and ConvertBack returns null.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace AltaVel
{
    public class RightMarginConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be a boxed Thickness; any other type throws
            // InvalidCastException in this cast.
            Thickness domainValue = (Thickness)value;
            return new System.Windows.Thickness(0, 0, domainValue.Right, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class BottomMarginConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Thickness domainValue = (Thickness)value;
            return new System.Windows.Thickness(0, 0, 0, domainValue.Bottom);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class PlusMinusMinus : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Needs at least three values, each a boxed double. Example: 300, 20 and 30 give 300 -
            // (20 + 30) = 250.
            return (Double)values[0] - ((Double)values[1] + (Double)values[2]);
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
