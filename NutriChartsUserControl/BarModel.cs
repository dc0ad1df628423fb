using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace NutriChartsUserControl
{
    /// <summary>
    /// One bar of a <see cref="BarChart"/>. Value and Margin raise PropertyChanged, so the chart
    /// redraws when the diet screen updates a bar in place.
    /// </summary>
    public class BarModel : INotifyPropertyChanged
    {
        private double value;
        private Thickness margin;

        public BarModel(string name, double value, Color color)
        {
            Name = name;
            this.value = value;
            Color = color;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; set; }

        public Color Color { get; set; }

        /// <summary>
        /// Length of the bar, relative to the longest bar of the chart.
        /// </summary>
        public double Value
        {
            get { return value; }
            set { this.value = value; OnPropertyChanged("Value"); }
        }

        /// <summary>
        /// Space around the bar inside its row.
        /// </summary>
        public Thickness Margin
        {
            get { return margin; }
            set { margin = value; OnPropertyChanged("Margin"); }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
