/*
 * Holds observable data for WPF-style binding: chart points and diet macronutrient totals.
 * DataPoint carries a key, name, numeric value and color string. Totales stores grams of
 * carbohydrates, proteins and lipids and computes calories and each nutrient's share of them on
 * every read. Each gram setter notifies its own property and then, through gramajeCambio, every
 * derived property. A single static instance, totalesDieta, is shared by any code that reads it.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;

namespace AltaVel
{
    public class DataPoint : INotifyPropertyChanged
    {
        /// <summary>
        /// Runs the three-argument constructor first, which sets the default red, then overwrites
        /// Color with the given value.
        /// </summary>
        public DataPoint(string clave, string nombre, double valor, string color):this(clave, nombre, valor)
        {
            this.Color = color;
        }

        public DataPoint(string clave, string nombre, double valor)
        {
            this.Clave = clave;
            this.Nombre = nombre;
            // Writes the field rather than the property, so no PropertyChanged fires during
            // construction.
            this.valor = valor;
            this.Color = "#FFFF0000"; // no se si sabes cuales son los codigos de color, por defecto he puesto el rojo, pero se pueden elegir otros, como el #00FF00
        }

        /// <summary>
        /// Only Valor raises change notification; changing Clave, Nombre or Color later will not
        /// refresh bound views.
        /// </summary>
        public String Clave { get; set; }
        public String Nombre { get; set; }

        private double valor;
        public double Valor
        {
            get { return valor; }
            set { valor = value; OnPropertyChanged("Valor"); }
        }

        public String Color { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class Totales : INotifyPropertyChanged
    {

        public static Totales totalesDieta = new Totales();



        private double carbohidratosGramos;
        public double CarbohidratosGramos
        {
            get { return carbohidratosGramos; }
            set { carbohidratosGramos = value; OnPropertyChanged("CarbohidratosGramos"); gramajeCambio(); }
        }


        private double proteinasGramos;
        public double ProteinasGramos
        {
            get { return proteinasGramos; }
            set { proteinasGramos = value; OnPropertyChanged("ProteinasGramos"); gramajeCambio(); }
        }


        private double lipidosGramos;
        public double LipidosGramos
        {
            get { return lipidosGramos; }
            set { lipidosGramos = value; OnPropertyChanged("LipidosGramos"); gramajeCambio(); }
        }

        public Double TotalCalorias
        {
            // Uses 4 kcal per gram for carbohydrates and proteins and 9 for lipids, e.g. 10 g, 5 g
            // and 2 g give 40 + 20 + 18 = 78.
            get { return carbohidratosGramos * 4 + proteinasGramos * 4 + lipidosGramos * 9; }
        }

        public Double CarbohidratosPorcentaje
        {
            get
            {
                // Returns a fraction from 0 to 1, not a percentage: with the example above, 40 /
                // 78 ≈ 0.513. A zero total returns 0 instead of dividing by zero.
                if (TotalCalorias != 0)
                    return carbohidratosGramos * 4 / TotalCalorias;
            return 0;
            }
        }

        public Double ProteinasPorcentaje
        {
            get
            {
                if (TotalCalorias != 0)
                    return proteinasGramos * 4 / TotalCalorias;
            return 0;
            }
        }

        public Double LipidosPorcentaje
        {
            get
            {
                if (TotalCalorias != 0)
                    return lipidosGramos * 9 / TotalCalorias;
            return 0;
            }
        }

        /// <summary>
        /// The derived properties have no setters, so without these notifications bindings would
        /// keep showing stale totals and shares.
        /// </summary>
        private void gramajeCambio()
        {
            OnPropertyChanged("TotalCalorias");

            OnPropertyChanged("CarbohidratosPorcentaje");
            OnPropertyChanged("ProteinasPorcentaje");
            OnPropertyChanged("LipidosPorcentaje");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


    }

}
