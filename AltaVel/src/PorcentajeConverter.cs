/*
 * Computes a group's share of a nutrient total: the first bound int is the group's contribution,
 * the second the total, and the result is contribution × multiplicador ÷ total as a double. The
 * base factor is 1, and the subclasses use 4, 9 and 4, the same factors the calorie labels apply.
 */
using System;
using System.Windows.Data;

namespace AltaVel
{
    public class PorcentajeConverter : System.Windows.Data.IMultiValueConverter
    {
        /// <summary>
        /// numero que multiplica con el pedazo sobre el total para obtener el porcentaje
        /// 100 * aporte en proteinas del grupo /total de proteinas
        /// </summary>
        protected double multiplicador;

        public PorcentajeConverter()
        {
            multiplicador = 1.0;
        }
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                double aporte = (int)values[0];
                double total = (int)values[1];
                // A zero total yields "-" instead of a division by zero; with factor 4, 30 over
                // 600 gives 0.2.
                if (total == 0)
                {
                    return "-";
                }
                return (aporte * multiplicador / total);
            }
            catch
            {
                // Returns 0 when a value is missing or not a boxed int, since the casts then
                // throw.
                return 0;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
    public class HdeCPorcentajeConverter : PorcentajeConverter
    {
        public HdeCPorcentajeConverter() : base()
        {
            base.multiplicador = 4.0;
        }

    }
    public class LipidosPorcentajeConverter : PorcentajeConverter
    {
        public LipidosPorcentajeConverter()
            : base()
        {
            base.multiplicador = 9.0;
        }

    }
    public class ProteinasPorcentajeConverter : PorcentajeConverter
    {
        public ProteinasPorcentajeConverter()
            : base()
        {
            base.multiplicador = 4.0;
        }
    }
}
