using Fenratix.Data;
using Fenratix.Domain;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace AltaVel
{
    /// <summary>
    /// Proporciona una vista de los datos de usuario de un <see cref="Alimento"/> y 
    /// permite modificarlos.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Los objetos <see cref="AlimentoUsuario"/> implementan la interfaz <c>INotifyPropertyChanged</c> incluyendo 
    /// un evento <see cref="PropertyChanged"/>, y su clase está preparada para ser útil en 
    /// el dialogo "alimentosDeUsuarioVentana". 
    /// </para>
    /// </remarks>
    public class AlimentoUsuario : INotifyPropertyChanged // Para llamar al evento de cambio de propiedad
    {
        /// <summary>
        /// Each field below mirrors one column of alimentoRow. The constructor copies them in and
        /// persistir copies them back, so a new nutrient needs a field, a property and a line in
        /// both places.
        /// </summary>
        private int id;
        private string nombre;
        private string grupoAlimenticio;
        private double hidratosCarbono;
        private double lipidos;
        private double proteinas;
        private double agua;
        private double fibra;
        private double calcio;
        private double hierro;
        private double magnesio;
        private double fosforo;
        private double potasio;
        private double sodio;
        private double zinc;
        private double manganeso;
        private double fluor;
        private double selenio;
        private double vitaminaA;
        private double b1;
        private double b2;
        private double b3;
        private double b5;
        private double piridoxina;
        private double aF;
        private double b12;
        private double vitaminaC;
        /// <summary>
        /// This is the row loaded by the constructor. persistir writes onto this same instance, so
        /// it must remain the object the constructor obtained.
        /// </summary>
        public Alimento alimentoRow;

        #region Properties

        /// <summary>
        /// Fuente de datos donde se encuentran los objetos 
        /// </summary>
        public IDataContext DataContext { get; set; }
        public int ID
        {
            get { return id; }
            set
            {
                id = value;
                OnPropertyChanged("ID");
            }
        }

        public string Nombre
        {
            get { return nombre; }
            set
            {
                nombre = value;
                OnPropertyChanged("Nombre");
            }
        }

        public string GrupoAlimenticio
        {
            get { return grupoAlimenticio; }
            set
            {
                grupoAlimenticio = value;
                OnPropertyChanged("GrupoAlimenticio");
                // GrupoAlimenticioDisplay is derived from this field, so its change is raised here
                // as well.
                OnPropertyChanged("GrupoAlimenticioDisplay");
            }
        }
        
        public double HidratosCarbono
        {
            get { return hidratosCarbono; }
            set
            {
                hidratosCarbono = value;
                OnPropertyChanged("HidratosCarbono");
                OnPropertyChanged("Macronutrientes");
            }
        }
        
        public double Lipidos
        {
            get { return lipidos; }
            set
            {
                lipidos = value;
                OnPropertyChanged("Lipidos");
                OnPropertyChanged("Macronutrientes");
            }
        }

        public double Proteinas
        {
            get { return proteinas; }
            set
            {
                proteinas = value;
                OnPropertyChanged("Proteinas");
                OnPropertyChanged("Macronutrientes");
            }
        }
        
        public double Agua
        {
            get { return agua; }
            set
            {
                agua = value;
                OnPropertyChanged("Agua");
            }
        }

        public double Fibra
        {
            get { return fibra; }
            set
            {
                fibra = value;
                OnPropertyChanged("Fibra");
            }
        }

        public double Calcio
        {
            get { return calcio; }
            set
            {
                calcio = value;
                OnPropertyChanged("Calcio");
            }
        }

        public double Hierro
        {
            get { return hierro; }
            set
            {
                hierro = value;
                OnPropertyChanged("Hierro");
            }
        }

        public double Magnesio
        {
            get { return magnesio; }
            set
            {
                magnesio = value;
                OnPropertyChanged("Magnesio");
            }
        }

        public double Fosforo
        {
            get { return fosforo; }
            set
            {
                fosforo = value;
                OnPropertyChanged("Fosforo");
            }
        }

        public double Potasio
        {
            get { return potasio; }
            set
            {
                potasio = value;
                OnPropertyChanged("Potasio");
            }
        }

        public double Sodio
        {
            get { return sodio; }
            set
            {
                sodio = value;
                OnPropertyChanged("Sodio");
            }
        }

        public double Zinc
        {
            get { return zinc; }
            set
            {
                zinc = value;
                OnPropertyChanged("Zinc");
            }
        }

        public double Manganeso
        {
            get { return manganeso; }
            set
            {
                manganeso = value;
                OnPropertyChanged("Manganeso");
            }
        }

        public double Fluor
        {
            get { return fluor; }
            set
            {
                fluor = value;
                OnPropertyChanged("Fluor");
            }
        }

        public double Selenio
        {
            get { return selenio; }
            set
            {
                selenio = value;
                OnPropertyChanged("Selenio");
            }
        }

        public double VitaminaA
        {
            get { return vitaminaA; }
            set
            {
                vitaminaA = value;
                OnPropertyChanged("VitaminaA");
            }
        }

        public double B1
        {
            get { return b1; }
            set
            {
                b1 = value;
                OnPropertyChanged("B1");
            }
        }

        public double B2
        {
            get { return b2; }
            set
            {
                b2 = value;
                OnPropertyChanged("B2");
            }
        }

        public double B3
        {
            get { return b3; }
            set
            {
                b3 = value;
                OnPropertyChanged("B3");
            }
        }

        public double B5
        {
            get { return b5; }
            set
            {
                b5 = value;
                OnPropertyChanged("B5");
            }
        }

        public double Piridoxina
        {
            get { return piridoxina; }
            set
            {
                piridoxina = value;
                OnPropertyChanged("Piridoxina");
            }
        }

        public double AF
        {
            get { return aF; }
            set
            {
                aF = value;
                OnPropertyChanged("AF");
            }
        }

        public double B12
        {
            get { return b12; }
            set
            {
                b12 = value;
                OnPropertyChanged("B12");
            }
        }

        public double VitaminaC
        {
            get { return vitaminaC; }
            set
            {
                vitaminaC = value;
                OnPropertyChanged("VitaminaC");
            }
        }

        /// <summary>
        /// Maps the stored group code to its label. Codes must match exactly, including case. Any
        /// other code, or null, shows "?".
        /// </summary>
        public string GrupoAlimenticioDisplay
        {
            get
            {
                switch (grupoAlimenticio)
                {
                    case "FR":
                        return "Fruta";
                    case "VE":
                        return "Verdura";
                    case "LEG":
                        return "Leguminosa";
                    case "CETU":
                        return "Cereal";
                    case "G":
                        return "Grasa";
                    case "OA":
                        return "Origen animal";
                    case "AZ":
                        return "Azúcar";
                    case "LAC":
                        return "Lácteo";
                    case "Otro":
                        return "Otro";
                    default: return "?";
                }
            }
        }

        /// <summary>
        /// Each value is rounded to whole grams, in carbohydrate-protein-fat order rather than
        /// field order. For example, 12.4, 3.6 and 0.2 give "12-4-0".
        /// </summary>
        public string Macronutrientes
        {
            get
            {
                string s_format = "0";
                return hidratosCarbono.ToString(s_format) + "-" + proteinas.ToString(s_format) + "-" + lipidos.ToString(s_format);
            }
        }

        #endregion Properties

        /// <summary>
        /// Crea un nuevo objeto que contiene la información de un alimento de usuario.
        /// </summary>
        /// <param name="nombre">El nombre que sea tiene del alimento en la base de datos.</param>
        /// <exception cref="System.Exception">El alimento descrito por <paramref name="nombre"/> no se encuentra en la base de datos.</exception>
        /// <remarks>
        /// <para>
        /// El objeto <see cref="AlimentoUsuario"/> contiene en memoria los valores que se pueden consultar y modificar.
        /// Los cambios no se actualizan automáticamente en la base de datos. Esto es así para mantener la 
        /// coherencia entre todos las entradas de la base de datos que utilizen el mismo alimento.
        /// </para>
        /// <para>
        /// Para persistir los cambios en la base de datos utilizar la función <see cref="persistir"/>.
        /// </para>
        /// </remarks>
        public AlimentoUsuario(string nombre)
        {
            this.DataContext = App.Get<IDataContext>();

            this.Nombre = nombre;

            // Se crea una query para obtener la fila del alimento
            Query query = new Query();
            // Only user-defined foods are searched. persistir writes Origen back as "Usuario" so
            // that a saved row still matches this filter.
            query.Criteria.Add(new Criteria("Origen", "Usuario", CriteriaOperator.Equal));
            // Matching is by NombreEspaniol, which persistir overwrites with Nombre. After a
            // rename, the food is found under its new name.
            query.Criteria.Add(new Criteria("NombreEspaniol", nombre, CriteriaOperator.Equal));

            // Se obtiene el resultado y se guarda el primero de los resultados obtenidos.
            // Se deberían haber obtenido uno y sólo un alimentoRow
            IList<Alimento> results = DataContext.GetByCriteria<Alimento>(query);
            // First throws on an empty result. The catch turns that, and any other failure of
            // First, into the exception documented above. With several matches, the first one is
            // kept and the rest are ignored.
            try
            {
                this.alimentoRow = results.First();
            }
            catch { throw new System.Exception("Alimento de usuario no encontrado"); }

            // Copiar todos las propiedades
            this.ID = alimentoRow.Id;
            this.GrupoAlimenticio = alimentoRow.GrupoAlimenticio;
            this.HidratosCarbono = alimentoRow.HidratosCarbono;
            this.Proteinas = alimentoRow.Proteinas;
            this.Lipidos = alimentoRow.Lipidos;
            this.Agua = alimentoRow.Agua;
            this.Fibra = alimentoRow.Fibra;
            this.Calcio = alimentoRow.Calcio;
            this.Hierro = alimentoRow.Hierro;
            this.Magnesio = alimentoRow.Magnesio;
            this.Fosforo = alimentoRow.Fosforo;
            this.Potasio = alimentoRow.Potasio;
            this.Sodio = alimentoRow.Sodio;
            this.Zinc = alimentoRow.Zinc;
            this.Manganeso = alimentoRow.Manganeso;
            this.Fluor = alimentoRow.Fluor;
            this.Selenio = alimentoRow.Selenio;
            this.VitaminaA = alimentoRow.VitaminaA;
            this.B1 = alimentoRow.B1;
            this.B2 = alimentoRow.B2;
            this.B3 = alimentoRow.B3;
            this.B5 = alimentoRow.B5;
            this.Piridoxina = alimentoRow.Piridoxina;
            this.AF = alimentoRow.AF;
            this.B12 = alimentoRow.B12;
            this.VitaminaC = alimentoRow.VitaminaC;
            // Raised once, after all three macronutrients it is built from have been copied.
            this.OnPropertyChanged("Macronutrientes");
        }

        /// <summary>
        /// Persiste los datos que contiene el objeto en memoria en la base de datos. Es aquí donde
        /// se aplican los cambios.
        /// </summary>
        public void persistir()
        {
            // Establecer los valores que pueden haber cambiado
            this.alimentoRow.NombreOriginal = Nombre;
            // Both name columns take the same edited name. ID is never written back, so the row
            // keeps the identity it was loaded with.
            this.alimentoRow.NombreEspaniol = Nombre;
            this.alimentoRow.GrupoAlimenticio = GrupoAlimenticio;

            // Written on every save so the row stays visible to the constructor's Origen filter.
            this.alimentoRow.Origen = "Usuario";

            this.alimentoRow.HidratosCarbono = HidratosCarbono;
            this.alimentoRow.Lipidos = Lipidos;
            this.alimentoRow.Proteinas = Proteinas;
            this.alimentoRow.Agua = Agua;
            this.alimentoRow.Fibra = Fibra;
            this.alimentoRow.Calcio = Calcio;
            this.alimentoRow.Hierro = Hierro;
            this.alimentoRow.Magnesio = Magnesio;
            this.alimentoRow.Fosforo = Fosforo;
            this.alimentoRow.Potasio = Potasio;
            this.alimentoRow.Sodio = Sodio;
            this.alimentoRow.Zinc = Zinc;
            this.alimentoRow.Manganeso = Manganeso;
            this.alimentoRow.Fluor = Fluor;
            this.alimentoRow.Selenio = Selenio;
            this.alimentoRow.VitaminaA = VitaminaA;
            this.alimentoRow.B1 = B1;
            this.alimentoRow.B2 = B2;
            this.alimentoRow.B3 = B3;
            this.alimentoRow.B5 = B5;
            this.alimentoRow.Piridoxina = Piridoxina;
            this.alimentoRow.AF = AF;
            this.alimentoRow.B12 = B12;
            this.alimentoRow.VitaminaC = VitaminaC;

            // Persistir cambios
            DataContext.Save(this.alimentoRow);
        }

        /// <summary>
        /// Implementación de la interfaz <c>INotifyPropertyChanged</c>. Para enlazar la interfaz 
        /// gráfica con las propiedades del objeto de usuario.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        // Create the OnPropertyChanged method to raise the event 
        private void OnPropertyChanged(string propertyName)
        {
            // Copied to a local so that a handler removed between the null check and the call
            // cannot leave a null delegate to invoke.
            PropertyChangedEventHandler evHandler = PropertyChanged;
            if (evHandler != null)
            {
                evHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
