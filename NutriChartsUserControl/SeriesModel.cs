using System.Windows.Media;

namespace NutriChartsUserControl
{
    /// <summary>
    /// One line of a <see cref="LineChart"/>: value i is drawn over label i of the chart.
    /// </summary>
    public class SeriesModel
    {
        public SeriesModel(string name, Color color, double[] values)
        {
            Name = name;
            Color = color;
            Values = values;
        }

        public string Name { get; set; }

        public Color Color { get; set; }

        public double[] Values { get; set; }
    }
}
