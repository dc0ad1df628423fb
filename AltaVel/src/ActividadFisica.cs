using System;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;
using Fenratix.Data;
using Dominio = Fenratix.Domain;
using Fenratix.Data.Mappers;

namespace AltaVel
{
    /// <summary>
    /// Class representing a ActividadFisica
    /// </summary>
    [XmlRootAttribute("consulta")]
    [Serializable]
    public class ActividadFisica : INotifyPropertyChanged
    {
        # region Campos

        /// <summary>
        /// Repositorio
        /// </summary>
        [XmlIgnore]
        public IDataContext DataContext { get; set; }

        /// <summary>
        /// P치ciente a quien pertenece la cl칤nica
        /// </summary>
        [XmlIgnore]
        public Dominio.Paciente Paciente { get; private set; }

        /// <summary>
        /// La secci칩n a la que pertenece esta consulta, para la aplicaci칩n m칩vil
        /// </summary>
        [XmlElement("s")]
        public string Seccion { get; set; }

        /// <summary>
        /// ID del p치ciente asociado a esta consulta
        /// </summary>
        private int idPaciente;

        /// <summary>
        /// Fecha de la consulta
        /// </summary>
        private DateTime fechaConsulta;

        /// <summary>
        /// Peso en la consulta
        /// </summary>
        private double peso;

        /// <summary>
        /// Actividades m치s frecuentes
        /// </summary>
        private string actividades;

        /// <summary>
        /// Incluido desde v17 - PS28
        /// </summary>
        private string lugarActividades;

        /// <summary>
        /// Tiempo semanal de actividad f칤sica
        /// </summary>
        private int duracionActividades;

        /// <summary>
        /// Frecuencia card칤aca promedio
        /// </summary>
        private int frecuenciaCardiacaPromedio;

        /// <summary>
        /// Frecuencia card칤aca m치xima (de 20 mins)
        /// </summary>
        private int frecuenciaCardiacaMaxima;

        /// <summary>
        /// Tipo de actividad
        /// </summary>
        private int tipoActividad;

        /// <summary>
        /// Row de la BD asociada a este objeto en las BD
        /// </summary>
        private Dominio.ActividadFisica actividadFisicaRow;

        #endregion

        #region Propiedades

        # region Con Notificaciones

        /// <summary>
        /// Obtiene o establece ID p치ciente asociado a esta consulta
        /// </summary>
        [XmlIgnore]
        public int IDpaciente
        {
            get { return idPaciente; }
            set
            {
                idPaciente = value;
                // DataContext must be set before this setter runs, which is why every constructor
                // assigns it first. Paciente is needed by FrecuenciaCardiaca to get the age.
                Paciente = DataContext.GetById<Dominio.Paciente>(idPaciente);

                // Paciente is announced along with IDpaciente because the setter replaces it too.
                OnPropertyChanged("Paciente");
                OnPropertyChanged("IDpaciente");
            }
        }

        /// <summary>
        /// Obtiene o establece fecha de la consulta
        /// </summary>
        [XmlIgnore]
        public DateTime FechaConsulta
        {
            get { return fechaConsulta; }
            set { fechaConsulta = value; OnPropertyChanged("FechaConsulta"); }
        }

        /// <summary>
        /// Esto existe por que el serializador de XML no puede serializar DateTimes con formatos no estandar, y datetime.ToString de .NET no produce el formato que el api move espera.
        /// </summary>
        [XmlElement("fecha")]
        public string fecha
        {
            // Serialized as yyyy-MM-dd. Parsing back uses DateTime.Parse with the current culture
            // and throws FormatException on text it cannot read.
            get { return FechaConsulta.ToString("yyyy-MM-dd"); }
            set { FechaConsulta = DateTime.Parse(value); }
        }

        /// <summary>
        /// Obtiene o establece peso en la consulta
        /// </summary>
        [XmlElement("peso_deporte")]
        public double Peso
        {
            get { return peso; }
            set
            {
                peso = value;
                OnPropertyChanged("Peso");
                // ConsumoCalorico uses Peso, so bindings to it are refreshed as well.
                DependentsChanged("ConsumoCalorico");
            }
        }

        /// <summary>
        /// Obtiene o establece actividades m치s frecuentes
        /// </summary>
        [XmlElement("depordia")]
        public string Actividades
        {
            get { return actividades; }
            set { actividades = value; OnPropertyChanged("Actividades"); }
        }

        /// <summary>
        /// Incluido desde v17 - PS28
        /// </summary>
        [XmlElement("lugar_depor")]
        public string LugarActividades
        {
            get { return lugarActividades; }
            set { lugarActividades = value; OnPropertyChanged("LugarActividades"); DependentsChanged("ConsumoCalorico"); }
        }
        /// <summary>
        /// Obtiene o establece tiempo semanal de actividad f칤sica
        /// </summary>
        [XmlElement("duraciondeportdia")]
        public int DuracionActividades
        {
            get { return duracionActividades; }
            set { duracionActividades = value; OnPropertyChanged("DuracionActividades"); DependentsChanged("ConsumoCalorico"); }
        }

        /// <summary>
        /// Obtiene o establece frecuencia card칤aca promedio
        /// </summary>
        [XmlElement("frecu_promedio")]
        public int FrecuenciaCardiacaPromedio
        {
            get { return frecuenciaCardiacaPromedio; }
            // FrecuenciaCardiaca is derived from this value, so it is refreshed as well.
            set { frecuenciaCardiacaPromedio = value; OnPropertyChanged("FrecuenciaCardiacaPromedio"); DependentsChanged("FrecuenciaCardiaca"); }
        }

        /// <summary>
        /// Obtiene o establece frecuencia card칤aca m치xima (de 20 mins)
        /// </summary>
        [XmlElement("frecu_max")]
        public int FrecuenciaCardiacaMaxima
        {
            get { return frecuenciaCardiacaMaxima; }
            set { frecuenciaCardiacaMaxima = value; OnPropertyChanged("FrecuenciaCardiacaMaxima"); }
        }

        /// <summary>
        /// Obtiene o establece tipo de actividad
        /// </summary>
        [XmlElement("tipo_acti")]
        public int TipoActividad
        {
            get { return tipoActividad; }
            set { tipoActividad = value; OnPropertyChanged("TipoActividad"); DependentsChanged("ConsumoCalorico"); }
        }

        #endregion

        #region Sin Notificaciones

        private ActividadFisica()
        {
            // Parameterless construction still resolves DataContext, so the IDpaciente setter can
            // load the patient.
            DataContext = App.Get<IDataContext>();
        }

        #endregion

        #endregion

        //--------------------------------------

        public Dominio.ActividadFisica GetActividadFisicaRow()
        {
            return actividadFisicaRow;
        }

        /// <summary>
        /// Initializes a new istance of the consulta
        /// </summary>
        public ActividadFisica(int idPaciente, DateTime fechaConsulta)
        {
            DataContext = App.Get<IDataContext>();

            // Looks up the stored row by patient and visit date; if several match, only the first
            // is kept.
            var Q = new Query();
            Q.Criteria.Add(new Criteria("Paciente.ID", idPaciente));
            Q.Criteria.Add(new Criteria("FechaConsulta", fechaConsulta));
            actividadFisicaRow = DataContext.GetByCriteria<Dominio.ActividadFisica>(Q).FirstOrDefault();
            
            // IDpaciente is set first so Paciente is loaded before the other setters raise their
            // notifications.
            IDpaciente = actividadFisicaRow.Paciente.ID;
            FechaConsulta = actividadFisicaRow.FechaConsulta;
            Peso = actividadFisicaRow.Peso;
            Actividades = actividadFisicaRow.Actividades;
            LugarActividades = actividadFisicaRow.LugarActividades;
            DuracionActividades = actividadFisicaRow.DuracionActividades;
            FrecuenciaCardiacaPromedio = actividadFisicaRow.FrecuenciaCardiacaPromedio;
            FrecuenciaCardiacaMaxima = actividadFisicaRow.FrecuenciaCardiacaMaxima;
            TipoActividad = actividadFisicaRow.TipoActividad;
        }

        /// <summary>
        /// Copies the values of an existing row and keeps the row in actividadFisicaRow, so
        /// persistir saves into it.
        /// </summary>
        public ActividadFisica(Dominio.ActividadFisica actividadFisicaRow)
        {
            DataContext = App.Get<IDataContext>();
            this.actividadFisicaRow = actividadFisicaRow;

            IDpaciente = actividadFisicaRow.Paciente.ID;
            FechaConsulta = actividadFisicaRow.FechaConsulta;
            Peso = actividadFisicaRow.Peso;
            Actividades = actividadFisicaRow.Actividades;
            LugarActividades = actividadFisicaRow.LugarActividades;
            DuracionActividades = actividadFisicaRow.DuracionActividades;
            FrecuenciaCardiacaPromedio = actividadFisicaRow.FrecuenciaCardiacaPromedio;
            FrecuenciaCardiacaMaxima = actividadFisicaRow.FrecuenciaCardiacaMaxima;
            TipoActividad = actividadFisicaRow.TipoActividad;
        }

        /// <summary>
        /// Writes the current values into the row held in actividadFisicaRow and saves it. The
        /// patient is not written back, so the row keeps its original patient.
        /// </summary>
        public void persistir()
        {
            actividadFisicaRow.FechaConsulta = FechaConsulta;
            actividadFisicaRow.Peso = Peso;
            actividadFisicaRow.Actividades = Actividades;
            actividadFisicaRow.LugarActividades = LugarActividades;
            actividadFisicaRow.DuracionActividades = DuracionActividades;
            actividadFisicaRow.FrecuenciaCardiacaPromedio = FrecuenciaCardiacaPromedio;
            actividadFisicaRow.FrecuenciaCardiacaMaxima = FrecuenciaCardiacaMaxima;
            // The row stores the type as a byte; the cast keeps only the low 8 bits, so 256
            // becomes 0.
            actividadFisicaRow.TipoActividad = (byte)TipoActividad;
              
            DataContext.Save<Dominio.ActividadFisica>(actividadFisicaRow);
        }

        #region datos calculados desde otras datos del objeto

        /// <summary>
        /// Obtiene o establece consumo cal칩rico
        /// Kcal/d칤a = METs *kg *t/60
        /// </summary>
        public double ConsumoCalorico
        {
            get
            {
                // If weight, duration or type is zero, the result is 0.
                if (Peso == 0 || DuracionActividades == 0 || TipoActividad == 0)
                    return 0;

                // TipoActividad is used as the MET value. Example: 6 METs, 70 kg, 30 min gives 6 *
                // 70 / 60 * 30 = 210 kcal.
                return (double)TipoActividad * Peso / 60d * (double)DuracionActividades;
            }
        }

        /// <summary>
        /// Obtiene o establece frecuencia cardiaca en %
        /// </summary>
        public double FrecuenciaCardiaca
        {
            get
            {
                double edad = AltaVel.Paciente.calculaEdad(Paciente);
                // The maximum heart rate is estimated as 220 minus the age; a 40-year-old gives
                // 180.
                double FCM = 220 - edad;
                // The average is taken as a percentage of that maximum: 126 * 100 / 180 = 70. The
                // numerator is an int product, and dividing by the double FCM keeps the fraction.
                return (FrecuenciaCardiacaPromedio * 100) / FCM;
            }
        }

        #endregion

        #region Auxiliares

        private void DependentsChanged(params string[] dependientes)
        {
            // Raises one notification per name, so one setter can refresh several computed
            // properties.
            foreach (string dependiente in dependientes) OnPropertyChanged(dependiente);
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Nothing is raised while no handler is attached.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
