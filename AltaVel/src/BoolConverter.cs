/*
 * Value converter that passes bool values through unchanged in both directions, turns a null
 * source value into false, and returns any other value as it came in.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace AltaVel
{
    public class BoolConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool) return (bool)value;
            else
                if (value == null) return false;
            else return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool) return (bool)value;
            else return value;
        }
    }
}
