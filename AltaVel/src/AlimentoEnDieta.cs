using System.ComponentModel;
using Fenratix.Data;
using Fenratix.Domain;

namespace AltaVel
{
    /// <summary>
    /// One food of a meal with its grams. Changing Gramos raises PropertyChanged for Gramos and
    /// for Equivalentes.
    /// </summary>
    public class AlimentoEnDieta : INotifyPropertyChanged
    {
        private float gramos;
        private double equivalente;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The food is read from the catalogue by its id; equivalente is the food's grams per
        /// equivalent (Alimento.Equivalente).
        /// </summary>
        public AlimentoEnDieta(int idAlimento, float gramos, double equivalente)
        {
            this.Alimento = App.Get<IDataContext>().GetById<Alimento>(idAlimento);
            this.gramos = gramos;
            this.equivalente = equivalente;
        }

        public Alimento Alimento { get; private set; }

        public int IDalimento
        {
            get { return Alimento.Id; }
        }

        public float Gramos
        {
            get { return gramos; }
            set
            {
                gramos = value;
                OnPropertyChanged("Gramos");
                OnPropertyChanged("Equivalentes");
            }
        }

        /// <summary>
        /// Number of equivalents in Gramos; 0 when the food has no equivalent.
        /// </summary>
        public double Equivalentes
        {
            get { return equivalente > 0 ? gramos / equivalente : 0; }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
