/*
 * Value converter that negates bool values in both directions; in Convert a null source becomes
 * false rather than true, and any non-bool value is returned unchanged.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace AltaVel
{
    public class BoolInverterConverter : IValueConverter 
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool) return !(bool)value;
            else
                if (value == null) return false;
            else return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool) return !(bool)value;
            else return value;
        }
    }
}
