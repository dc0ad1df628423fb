using Fenratix.Data;
using Fenratix.Domain;
using System.Collections.Generic;
using System.ComponentModel;

namespace AltaVel
{
    /// <summary>
    /// Read-only summary of a user diet. It has no save method, and its totals are fixed when it is
    /// constructed.
    /// </summary>
    internal class DietaUsuario : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Fuente de datos donde se encuentran los objetos 
        /// </summary>
        public IDataContext DataContext { get; set; }
        public string Nombre
        {
            get { return nombre; }
            set
            {
                nombre = value;
                OnPropertyChanged("Nombre");
            }
        }

        public double Calorias 
        {
            get
            {
                // Uses 4 kcal per gram of carbohydrate and protein and 9 per gram of fat. For
                // example, 50 g, 20 g and 10 g give 200 + 80 + 90 = 370.
                return hidratosDeCarbono * 4 + proteinas * 4 + lipidos * 9;
            }
        }

        public string Distribucion 
        {
            get
            {
                double cal_total = hidratosDeCarbono * 4 + proteinas * 4 + lipidos * 9;
                // These divisions run before the zero check. With cal_total 0, double division
                // yields NaN rather than throwing, and the value is discarded. p_hidratos holds
                // the carbohydrate share.
                double p_hidratos = 100 * hidratosDeCarbono * 4 / cal_total;
                double p_proteinas = 100 * proteinas * 4 / cal_total;
                double p_lipidos = 100 * lipidos * 9 / cal_total;
                if (cal_total == 0)
                    return "sin alimentos";
                string s_format = "0";
                // Each share is rounded on its own, so the three need not add to 100. The 370 kcal
                // example above gives "54% - 22% - 24%".
                return
                    p_hidratos.ToString(s_format) + "%" + " - " +
                    p_proteinas.ToString(s_format) + "%" + " - " +
                    p_lipidos.ToString(s_format) + "%";
            }
        }

        #endregion Properties

        /// <summary>
        /// Crea un nuevo objeto que contiene la información de una dieta de usuario 
        /// </summary>
        /// <param name="nombre">El nombre que sea tiene en la base de datos.</param>
        /// <remarks>
        /// <para>
        /// El objeto <see cref="DietaUsuario"/> contiene en memoria los valores que se pueden consultar.
        /// Los cambios no se actualizan automáticamente en la base de datos. 
        /// </para>
        /// </remarks>
        public DietaUsuario(string nombre)
        {
            this.DataContext = App.Get<IDataContext>();

            this.Nombre = nombre;

            // Se crea una query para obtener los alimentos de la dieta
            Query query = new Query();
            query.Criteria.Add(new Criteria("Nombre", nombre, CriteriaOperator.Equal));

            // Se obtiene el resultado 
            IList<AlimentosEnDietaUsuario> results = DataContext.GetByCriteria<AlimentosEnDietaUsuario>(query);

            // An empty diet leaves all three totals at zero, which Distribucion shows as "sin
            // alimentos".
            this.hidratosDeCarbono = this.proteinas = this.lipidos = 0;

            // Se calculan las suiomas de las calorias medido en la cantidad de hidratos de carbono proteinas y lípidos
            foreach (AlimentosEnDietaUsuario alimentoDeDieta in results)
            {
                // Nutrient values are per 100 g and are scaled by the grams in the diet. For
                // example, 150 g of a food with 20 g of carbohydrate per 100 g adds 30 g.
                this.hidratosDeCarbono += alimentoDeDieta.AlimentoInfo.HidratosCarbono * alimentoDeDieta.Gramos / 100;
                this.proteinas += alimentoDeDieta.AlimentoInfo.Proteinas * alimentoDeDieta.Gramos / 100;
                this.lipidos += alimentoDeDieta.AlimentoInfo.Lipidos * alimentoDeDieta.Gramos / 100;
            }
            this.OnPropertyChanged("Calorias");
            this.OnPropertyChanged("Distribucion");
        }

        /// <summary>
        /// Implementación de la interfaz <c>INotifyPropertyChanged</c>. Para enlazar la interfaz 
        /// gráfica con las propiedades del objeto de usuario.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        // Create the OnPropertyChanged method to raise the event 
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler evHandler = PropertyChanged;
            if (evHandler != null)
            {
                evHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private string nombre;
        private double hidratosDeCarbono, lipidos, proteinas;
    }
}
