using System.ComponentModel;
using System.Windows.Media;

namespace NutriChartsUserControl
{
    /// <summary>
    /// One slice of a <see cref="PieChart"/>, sized by its share of the total of all slices.
    /// Value raises PropertyChanged, so the chart redraws when a slice is updated in place.
    /// </summary>
    public class PieModel : INotifyPropertyChanged
    {
        private double value;

        public PieModel(double value, Brush brush)
        {
            this.value = value;
            Brush = brush;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Brush Brush { get; set; }

        public double Value
        {
            get { return value; }
            set { this.value = value; OnPropertyChanged("Value"); }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
