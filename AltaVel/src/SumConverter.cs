using System;
using System.Windows.Data;

namespace AltaVel
{
    /// classes for "always increseable" aplications
    public class SumConverter : System.Windows.Data.IMultiValueConverter
    {
        /// <summary>
        /// Applied to the sum once, so the result is (sum of values) * multiplicador; the default 1
        /// gives a plain sum.
        /// </summary>
        int multiplicador = 1;
        public SumConverter()
        {
            multiplicador = 1;
        }
        public SumConverter(int multiplicador)
        {
            this.multiplicador = multiplicador;
        }
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int total = 0;
            // A null or unset binding value, such as a source not yet resolved, adds nothing.
            foreach (object val in values)
            {
                if (val is int)
                    total += (int)val;
            }
            total *= multiplicador;
            return total;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
