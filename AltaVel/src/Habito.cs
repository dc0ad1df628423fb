/*
 * Holds one consultation's food-frequency counts and ten yes/no answers so they can be bound in a
 * UI, read from or written to XML, and saved through the data context. A public constructor takes
 * a domain row, or looks one up by patient and date, and MappHabitos copies its values into the
 * properties. Each property setter raises PropertyChanged. persistir copies the edited values back
 * onto the same row and saves it. The private constructor leaves that row unset, so only objects
 * built from a row can be saved.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Fenratix.Data;

namespace AltaVel
{
    /// <summary>
    /// View model for one consultation's eating habits: wraps a Fenratix.Domain.Habito row, raises
    /// PropertyChanged on every setter for binding, and maps to a "consulta" XML element.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "consulta")]
    public class Habito : INotifyPropertyChanged
    {
        #region Variables

        /// <summary>
        /// Backing fields for the bound properties. Setters write here and then notify; the
        /// XML-only Pregunta0N properties read and write the same bool fields as their PreguntaN
        /// partners.
        /// </summary>
        private int _idPaciente;
        private DateTime _fechaConsulta;
        private int _fqFrutas;
        private int _fqVerduras;
        private int _fqCereales;
        private int _fqCerealesGrasa;
        private int _fqLeguminosas;
        private int _fqOAMBG;
        private int _fqOABG;
        private int _fqOAMG;
        private int _fqOAAG;
        private int _fqLecheDescremada;
        private int _fqLecheSemidescremada;
        private int _fqLecheEntera;
        private int _fqAzucar;
        private int _fqGrasa;

        private bool _pregunta1;
        private bool _pregunta2;
        private bool _pregunta3;
        private bool _pregunta4;
        private bool _pregunta5;
        private bool _pregunta6;
        private bool _pregunta7;
        private bool _pregunta8;
        private bool _pregunta9;
        private bool _pregunta10;

        /// <summary>
        /// The domain row this object was built from. It is null after the private constructor and
        /// is the object persistir saves.
        /// </summary>
        private Fenratix.Domain.Habito habitoRow;

        #endregion Variables

        #region Propiedades

        [XmlIgnore]
        public IDataContext DataContext { get; set; }

        /// <summary>
        /// Set only by the IDpaciente setter, which loads it from the data context whenever the
        /// patient id changes.
        /// </summary>
        [XmlIgnore]
        public Fenratix.Domain.Paciente Paciente { get; private set; }

        /// <summary>
        /// Serialized as element "s". Nothing else in this class reads or notifies on it.
        /// </summary>
        [XmlElement("s")]
        public string Seccion { get; set; }

        /// <summary>
        /// Not serialized, so reading XML never triggers the patient lookup below. Assigning it
        /// requires DataContext to be set first; every constructor does that before mapping.
        /// </summary>
        [XmlIgnore]
        public int IDpaciente
        {
            get { return _idPaciente; }
            set
            {
                // The lookup runs on every assignment, even when the id is unchanged. The
                // "Paciente" notification comes before the id notification.
                _idPaciente = value; Paciente = DataContext.GetById<Fenratix.Domain.Paciente>(_idPaciente);
                OnPropertyChanged("Paciente");
                OnPropertyChanged("IDpaciente");
            }
        }

        [XmlIgnore]
        public DateTime FechaConsulta { get { return _fechaConsulta; } set { _fechaConsulta = value; OnPropertyChanged("FechaConsulta"); } }

        /// <summary>
        /// The XML form of FechaConsulta. Writing emits only the date part in yyyy-MM-dd order and
        /// drops any time of day. Reading goes through DateTime.Parse with the current culture and
        /// the FechaConsulta setter, so loading XML raises the FechaConsulta notification.
        /// </summary>
        [XmlElement("fecha")]
        public string fecha
        {
            set { FechaConsulta = DateTime.Parse(value); }
            get { return FechaConsulta.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Each frequency property maps to its own XML element name. These are stored as int but
        /// saved as byte, so values must stay within 0 to 255 to round-trip through the database.
        /// </summary>
        [XmlElement("fruta_frecu")]
        public int FqFrutas { get { return _fqFrutas; } set { _fqFrutas = value; OnPropertyChanged("FqFrutas"); } }

        [XmlElement("verdura_frecu")]
        public int FqVerduras { get { return _fqVerduras; } set { _fqVerduras = value; OnPropertyChanged("FqVerduras"); } }

        [XmlElement("cetu_frecu")]
        public int FqCereales { get { return _fqCereales; } set { _fqCereales = value; OnPropertyChanged("FqCereales"); } }

        [XmlElement("cetug_frecu")]
        public int FqCerealesGrasa { get { return _fqCerealesGrasa; } set { _fqCerealesGrasa = value; OnPropertyChanged("FqCerealesGrasa"); } }

        [XmlElement("leg_frecu")]
        public int FqLeguminosas { get { return _fqLeguminosas; } set { _fqLeguminosas = value; OnPropertyChanged("FqLeguminosas"); } }

        [XmlElement("cmbg_frecu")]
        public int FqOAMBG { get { return _fqOAMBG; } set { _fqOAMBG = value; OnPropertyChanged("FqOAMBG"); } }

        [XmlElement("cbg_frecu")]
        public int FqOABG { get { return _fqOABG; } set { _fqOABG = value; OnPropertyChanged("FqOABG"); } }

        [XmlElement("cmg_frecu")]
        public int FqOAMG { get { return _fqOAMG; } set { _fqOAMG = value; OnPropertyChanged("FqOAMG"); } }

        [XmlElement("cag_frecu")]
        public int FqOAAG { get { return _fqOAAG; } set { _fqOAAG = value; OnPropertyChanged("FqOAAG"); } }

        [XmlElement("led_frecu")]
        public int FqLecheDescremada { get { return _fqLecheDescremada; } set { _fqLecheDescremada = value; OnPropertyChanged("FqLecheDescremada"); } }

        [XmlElement("les_frecu")]
        public int FqLecheSemidescremada { get { return _fqLecheSemidescremada; } set { _fqLecheSemidescremada = value; OnPropertyChanged("FqLecheSemidescremada"); } }

        [XmlElement("lee_frecu")]
        public int FqLecheEntera { get { return _fqLecheEntera; } set { _fqLecheEntera = value; OnPropertyChanged("FqLecheEntera"); } }

        [XmlElement("az_frecu")]
        public int FqAzucar { get { return _fqAzucar; } set { _fqAzucar = value; OnPropertyChanged("FqAzucar"); } }

        [XmlElement("gr_frecu")]
        public int FqGrasa { get { return _fqGrasa; } set { _fqGrasa = value; OnPropertyChanged("FqGrasa"); } }

        /// <summary>
        /// Pregunta01 is the same answer as 1 or 0 for XML, so setting it, as XML reading does, sets
        /// Pregunta1 too. The other nine questions follow the same pattern.
        /// </summary>
        [XmlIgnore]
        public bool Pregunta1 { get { return _pregunta1; } set { _pregunta1 = value; Pregunta01 = value ? 1 : 0; OnPropertyChanged("Pregunta1"); } }

        /// <summary>
        /// Reading XML sets the bool through this property. Only the value 1 gives true; 0, 2 or
        /// any other number gives false. This setter raises no PropertyChanged, so a bound view is
        /// not notified of values loaded from XML.
        /// </summary>
        [XmlElement(ElementName = "pcA1")]
        public int Pregunta01 { get { return _pregunta1 ? 1 : 0; } set { _pregunta1 = value == 1; } }

        /// <summary>
        /// Same pattern as Pregunta1. The assignment to Pregunta02 writes the same field again, so
        /// the answer is stored once in _pregunta2.
        /// </summary>
        [XmlIgnore]
        public bool Pregunta2 { get { return _pregunta2; } set { _pregunta2 = value; Pregunta02 = value ? 1 : 0; OnPropertyChanged("Pregunta2"); } }

        [XmlElement(ElementName = "pcA2")]
        public int Pregunta02 { get { return _pregunta2 ? 1 : 0; } set { _pregunta2 = value == 1; } }

        [XmlIgnore]
        public bool Pregunta3 { get { return _pregunta3; } set { _pregunta3 = value; Pregunta03 = value ? 1 : 0; OnPropertyChanged("Pregunta3"); } }

        [XmlElement("pcA3")]
        public int Pregunta03 { get { return _pregunta3 ? 1 : 0; } set { _pregunta3 = value == 1; } }

        [XmlIgnore]
        public bool Pregunta4 { get { return _pregunta4; } set { _pregunta4 = value; Pregunta04 = value ? 1 : 0; OnPropertyChanged("Pregunta4"); } }

        [XmlElement("pcA4")]
        public int Pregunta04 { get { return _pregunta4 ? 1 : 0; } set { _pregunta4 = value == 1; } }

        [XmlIgnore]
        public bool Pregunta5 { get { return _pregunta5; } set { _pregunta5 = value; Pregunta05 = value ? 1 : 0; OnPropertyChanged("Pregunta5"); } }

        [XmlElement("pcA5")]
        public int Pregunta05 { get { return _pregunta5 ? 1 : 0; } set { _pregunta5 = value == 1; } }

        [XmlIgnore]
        public bool Pregunta6 { get { return _pregunta6; } set { _pregunta6 = value; Pregunta06 = value ? 1 : 0; OnPropertyChanged("Pregunta6"); } }

        [XmlElement("pcA6")]
        public int Pregunta06 { get { return _pregunta6 ? 1 : 0; } set { _pregunta6 = value == 1; } }

        [XmlIgnore]
        public bool Pregunta7 { get { return _pregunta7; } set { _pregunta7 = value; Pregunta07 = value ? 1 : 0; OnPropertyChanged("Pregunta7"); } }

        [XmlElement("pcA7")]
        public int Pregunta07 { get { return _pregunta7 ? 1 : 0; } set { _pregunta7 = value == 1; } }

        [XmlIgnore]
        public bool Pregunta8 { get { return _pregunta8; } set { _pregunta8 = value; Pregunta08 = value ? 1 : 0; OnPropertyChanged("Pregunta8"); } }

        [XmlElement("pcA8")]
        public int Pregunta08 { get { return _pregunta8 ? 1 : 0; } set { _pregunta8 = value == 1; } }

        [XmlIgnore]
        public bool Pregunta9 { get { return _pregunta9; } set { _pregunta9 = value; Pregunta09 = value ? 1 : 0; OnPropertyChanged("Pregunta9"); } }

        [XmlElement("pcA9")]
        public int Pregunta09 { get { return _pregunta9 ? 1 : 0; } set { _pregunta9 = value == 1; } }

        /// <summary>
        /// The tenth question's XML partner is named Pregunta010 and maps to element pcA10.
        /// </summary>
        [XmlIgnore]
        public bool Pregunta10 { get { return _pregunta10; } set { _pregunta10 = value; Pregunta010 = value ? 1 : 0; OnPropertyChanged("Pregunta10"); } }

        [XmlElement("pcA10")]
        public int Pregunta010 { get { return _pregunta10 ? 1 : 0; } set { _pregunta10 = value == 1; } }

        /// <summary>
        /// The domain row's id, copied in by MappHabitos. It is not serialized and is not written
        /// back on save.
        /// </summary>
        [XmlIgnore]
        public int Id { get; set; }
        #endregion Propiedades

        #region Constructores

        /// <summary>
        /// Used only from inside the class, for example by XML deserialization. habitoRow stays
        /// null here, so calling persistir on such an object would dereference null.
        /// </summary>
        private Habito()
        {
            DataContext = App.Get<IDataContext>();
        }

        /// <summary>
        /// The given row is kept as the save target and its values are mapped in. A null row fails
        /// at the first step of MappHabitos.
        /// </summary>
        public Habito(Fenratix.Domain.Habito habitoRow)
        {
            DataContext = App.Get<IDataContext>();
            this.habitoRow = habitoRow;
            MappHabitos(habitoRow);
        }

        /// <summary>
        /// Finds the stored row whose patient id and consultation date both equal the arguments,
        /// with the date compared through an Equal criterion. If several rows match, the first
        /// returned is used. If none match, habitoRow is null and the MappHabitos call below
        /// throws, so a matching row must exist.
        /// </summary>
        public Habito(int idPaciente, DateTime fechaConsulta)
        {
            DataContext = App.Get<IDataContext>();

            var query = new Query();
            query.Criteria.Add(new Fenratix.Data.Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal));
            query.Criteria.Add(new Fenratix.Data.Criteria("FechaConsulta", fechaConsulta, CriteriaOperator.Equal));
            habitoRow = DataContext.GetByCriteria<Fenratix.Domain.Habito>(query).FirstOrDefault();

            MappHabitos(habitoRow);
        }

        #endregion Constructores

        #region Métodos

        /// <summary>
        /// Copies every value from the row through the public setters, so each one raises
        /// PropertyChanged. IDpaciente comes first because its setter also loads Paciente.
        /// Assigning a PreguntaN property also sets its XML Pregunta0N form. The row passed in is
        /// not stored here; persistir still saves the row given to the constructor.
        /// </summary>
        public void MappHabitos(Fenratix.Domain.Habito habitoRow)
        {
            IDpaciente = habitoRow.Paciente.ID;
            Id = habitoRow.Id;
            FechaConsulta = habitoRow.FechaConsulta;
            FqFrutas = habitoRow.FqFrutas;
            FqVerduras = habitoRow.FqVerduras;
            FqCereales = habitoRow.FqCereales;
            FqCerealesGrasa = habitoRow.FqCerealesGrasa;
            FqLeguminosas = habitoRow.FqLeguminosas;
            FqOAMBG = habitoRow.FqOAMBG;
            FqOABG = habitoRow.FqOABG;
            FqOAMG = habitoRow.FqOAMG;
            FqOAAG = habitoRow.FqOAAG;
            FqLecheDescremada = habitoRow.FqLecheDescremada;
            FqLecheSemidescremada = habitoRow.FqLecheSemidescremada;
            FqLecheEntera = habitoRow.FqLecheEntera;
            FqAzucar = habitoRow.FqAzucar;
            FqGrasa = habitoRow.FqGrasa;
            Pregunta1 = habitoRow.Pregunta1;
            Pregunta2 = habitoRow.Pregunta2;
            Pregunta3 = habitoRow.Pregunta3;
            Pregunta4 = habitoRow.Pregunta4;
            Pregunta5 = habitoRow.Pregunta5;
            Pregunta6 = habitoRow.Pregunta6;
            Pregunta7 = habitoRow.Pregunta7;
            Pregunta8 = habitoRow.Pregunta8;
            Pregunta9 = habitoRow.Pregunta9;
            Pregunta10 = habitoRow.Pregunta10;
        }

        /// <summary>
        /// Values must be pushed onto the row before Save, otherwise the database would receive the
        /// row's values from construction time.
        /// </summary>
        public void persistir()
        {
            ReloadValuesBeforeSave();
            DataContext.Save(habitoRow);
        }

        /// <summary>
        /// Writes back only the date, the fourteen frequencies and the ten answers. The patient and
        /// Id are left as the row already has them. The byte casts keep the low eight bits in an
        /// unchecked context, so a frequency of 300 would be stored as 44 and a negative value
        /// would wrap as well, for example -1 becomes 255.
        /// </summary>
        private void ReloadValuesBeforeSave()
        {
            habitoRow.FechaConsulta = FechaConsulta;
            habitoRow.FqAzucar = (byte)FqAzucar;
            habitoRow.FqCerealesGrasa = (byte)FqCerealesGrasa;
            habitoRow.FqFrutas = (byte)FqFrutas;
            habitoRow.FqVerduras = (byte)FqVerduras;
            habitoRow.FqCereales = (byte)FqCereales;
            habitoRow.FqGrasa = (byte)FqGrasa;
            habitoRow.FqLecheDescremada = (byte)FqLecheDescremada;
            habitoRow.FqLecheEntera = (byte)FqLecheEntera;
            habitoRow.FqLecheSemidescremada = (byte)FqLecheSemidescremada;
            habitoRow.FqLeguminosas = (byte)FqLeguminosas;
            habitoRow.FqOAAG = (byte)FqOAAG;
            habitoRow.FqOABG = (byte)FqOABG;
            habitoRow.FqOAMBG = (byte)FqOAMBG;
            habitoRow.FqOAMG = (byte)FqOAMG;
            habitoRow.Pregunta1 = Pregunta1;
            habitoRow.Pregunta2 = Pregunta2;
            habitoRow.Pregunta3 = Pregunta3;
            habitoRow.Pregunta4 = Pregunta4;
            habitoRow.Pregunta5 = Pregunta5;
            habitoRow.Pregunta6 = Pregunta6;
            habitoRow.Pregunta7 = Pregunta7;
            habitoRow.Pregunta8 = Pregunta8;
            habitoRow.Pregunta9 = Pregunta9;
            habitoRow.Pregunta10 = Pregunta10;
        }

        #endregion Métodos

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is subscribed. The name passed in must match the property's
        /// name exactly for bindings to refresh.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
