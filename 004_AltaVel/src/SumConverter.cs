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
            // Each value is cast to int, so a null or non-int binding value throws during binding.
            foreach (int val in values)
            {
                total += val;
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
