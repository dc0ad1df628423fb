/*
 * Wraps one stored vital-signs row for editing on screen and for XML export. Either public
 * constructor obtains the row, directly or by looking it up for a patient and consultation date,
 * and then MappSignosVitales copies its patient, date and readings into local properties that
 * raise PropertyChanged. Edits stay in those properties until persistir writes the date and
 * readings back into the same row object and saves it through the data context. The row reference
 * is the state that links construction, mapping and saving. XML serialization goes through the
 * public properties only.
 */
namespace AltaVel
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Windows.Controls;

    using Ninject;
    using Fenratix.Data;
    using Fenratix.Data.Mappers;
    using Fenratix.Domain;
    using System.Xml;
    using System.Web.Services;
    using AltaVel.Properties;

    /// <summary>
    /// Screen-side wrapper around one stored Fenratix.Domain.SignoVital row. Changes stay in this
    /// object until persistir copies them back. The XML form holds only Seccion, fecha and the
    /// readings under short element names.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "consulta")]
    public class SignoVital : INotifyPropertyChanged {
        /// <summary>
        /// Each access resolves the context from the application container rather than caching it,
        /// so every query or save uses whatever the container hands back at that moment.
        /// </summary>
        [XmlIgnore]
        public IDataContext DataContext { get { return App.container.Get<IDataContext>(); } }

        private int idPaciente;

        private DateTime fechaConsulta;

        private double? presionSistolica;

        private double? presionDiastolica;

        private double? respiraciones;

        private double? tempBoca;

        private double? tempIngle;

        private double? tempAxila;

        private double? tempRecto;

        private double? pulsoCarotideo;

        private double? pulsoRadial;

        private double? pulsoAxilar;

        private double? pulsoBraquial;

        private double? pulsoFemoral;

        private double? pulsoPopliteo;

        private double? pulsoPedio;

        private double? pulsoTibial;

        /// <summary>
        /// The stored row that the constructors fill and that persistir writes into and saves;
        /// mapping reads from it and never replaces it.
        /// </summary>
        private Fenratix.Domain.SignoVital signoVitalRow;

        [XmlIgnore]
        public Fenratix.Domain.Paciente Paciente { get; private set; }
        /// <summary>
        /// Seccion is neither read from nor written to the stored row, so it appears only in the
        /// XML.
        /// </summary>
        [XmlElement("s")]
        public String Seccion { get; set; }
        [XmlIgnore]
        public int IDpaciente {
            get {
                return idPaciente;
            }
            // Raises the Paciente notification as well, but the Paciente property itself is only
            // assigned by MappSignosVitales.
            set {
                idPaciente = value;
                OnPropertyChanged("Paciente");
                OnPropertyChanged("IDpaciente");
            }
        }

        [XmlIgnore]
        public DateTime FechaConsulta {
            get {
                return fechaConsulta;
            }
            set {
                fechaConsulta = value;
                OnPropertyChanged("FechaConsulta");
            }
        }

        /// <summary>
        /// XML carries the date as text instead of FechaConsulta, so the time of day is dropped on
        /// output.
        /// </summary>
        [XmlElement("fecha")]
        public String fecha {
            // The pattern gives a four-digit year, then two-digit month and day separated by
            // hyphens, with no time part.
            get { return FechaConsulta.ToString("yyyy-MM-dd"); }
            // DateTime.Parse follows the current culture and throws on null or unparseable text;
            // the parsed value passes through FechaConsulta, so a change notification is raised.
            set { FechaConsulta = DateTime.Parse(value); }
        }

        [XmlElement("pas")]
        public double? PresionSistolica {
            get {
                return presionSistolica;
            }
            set {
                presionSistolica = value;
                OnPropertyChanged("PresionSistolica");
            }
        }

        [XmlElement("pad")]
        public double? PresionDiastolica {
            get {
                return presionDiastolica;
            }
            set {
                presionDiastolica = value;
                OnPropertyChanged("PresionDiastolica");
            }
        }

        [XmlElement("fr")]
        public double? Respiraciones {
            get {
                return respiraciones;
            }
            set {
                respiraciones = value;
                OnPropertyChanged("Respiraciones");
            }
        }

        [XmlElement("t_boca")]
        public double? TempBoca {
            get {
                return tempBoca;
            }
            set {
                tempBoca = value;
                OnPropertyChanged("TempBoca");
            }
        }

        [XmlElement("t_ingle")]
        public double? TempIngle {
            get {
                return tempIngle;
            }
            set {
                tempIngle = value;
                OnPropertyChanged("TempIngle");
            }
        }

        [XmlElement("t_axila")]
        public double? TempAxila {
            get {
                return tempAxila;
            }
            set {
                tempAxila = value;
                OnPropertyChanged("TempAxila");
            }
        }

        [XmlElement("t_recto")]
        public double? TempRecto {
            get {
                return tempRecto;
            }
            set {
                tempRecto = value;
                OnPropertyChanged("TempRecto");
            }
        }

        [XmlElement("p_carotideo")]
        public double? PulsoCarotideo {
            get {
                return pulsoCarotideo;
            }
            set {
                pulsoCarotideo = value;
                OnPropertyChanged("PulsoCarotideo");
            }
        }

        [XmlElement("p_radial")]
        public double? PulsoRadial {
            get {
                return pulsoRadial;
            }
            set {
                pulsoRadial = value;
                OnPropertyChanged("PulsoRadial");
            }
        }

        [XmlElement("p_axilar")]
        public double? PulsoAxilar {
            get {
                return pulsoAxilar;
            }
            set {
                pulsoAxilar = value;
                OnPropertyChanged("PulsoAxilar");
            }
        }

        [XmlElement("p_braquial")]
        public double? PulsoBraquial {
            get {
                return pulsoBraquial;
            }
            set {
                pulsoBraquial = value;
                OnPropertyChanged("PulsoBraquial");
            }
        }

        [XmlElement("p_femoral")]
        public double? PulsoFemoral {
            get {
                return pulsoFemoral;
            }
            set {
                pulsoFemoral = value;
                OnPropertyChanged("PulsoFemoral");
            }
        }

        [XmlElement("p_popliteo")]
        public double? PulsoPopliteo {
            get {
                return pulsoPopliteo;
            }
            set {
                pulsoPopliteo = value;
                OnPropertyChanged("PulsoPopliteo");
            }
        }

        [XmlElement("p_pedio")]
        public double? PulsoPedio {
            get {
                return pulsoPedio;
            }
            set {
                pulsoPedio = value;
                OnPropertyChanged("PulsoPedio");
            }
        }

        [XmlElement("p_tibial_posterior")]
        public double? PulsoTibial {
            get {
                return pulsoTibial;
            }
            set {
                pulsoTibial = value;
                OnPropertyChanged("PulsoTibial");
            }
        }

        /// <summary>
        /// Exposed as a method rather than a property, so XmlSerializer does not emit the row.
        /// </summary>
        public Fenratix.Domain.SignoVital GetSignoVitalRow() {
            return signoVitalRow;
        }

        /// <summary>
        /// Gives XmlSerializer the parameterless constructor it needs; an object built this way
        /// holds no stored row, so GetSignoVitalRow returns null.
        /// </summary>
        private SignoVital() { }

        /// <summary>
        /// Keeps the caller's row object itself, so persistir later writes into and saves that same
        /// instance.
        /// </summary>
        public SignoVital(Fenratix.Domain.SignoVital signoVitalRow) {
            this.signoVitalRow = signoVitalRow;
            MappSignosVitales(signoVitalRow);
        }

        /// <summary>
        /// Looks up the row by patient ID and exact consultation date through the data context.
        /// </summary>
        public SignoVital(int idPaciente, DateTime fechaConsulta) {
            Query consultaQuery = new Query();
            consultaQuery.Criteria.Add(new Criteria("Paciente.ID", idPaciente));
            consultaQuery.Criteria.Add(new Criteria("FechaConsulta", fechaConsulta));
            // When several rows match, only the first one returned is used; when none match, the
            // row is null and the mapping call below reads its Paciente.
            this.signoVitalRow = DataContext.GetByCriteria<Fenratix.Domain.SignoVital>(consultaQuery).FirstOrDefault();

            // Mapping runs only after the lookup because it reads the row that the lookup stores.
            MappSignosVitales(signoVitalRow);
        }

        /// <summary>
        /// Public, so it can also be called again to refresh the properties from a row; each
        /// property setter raises its own PropertyChanged on the way.
        /// </summary>
        public void MappSignosVitales(Fenratix.Domain.SignoVital signoVitalRow) {
            // Assigning IDpaciente raises the Paciente notification before the Paciente property
            // is set on the next line, so a listener reacting to it reads the value from before
            // this call.
            IDpaciente = signoVitalRow.Paciente.ID;
            this.Paciente = signoVitalRow.Paciente;
            FechaConsulta = signoVitalRow.FechaConsulta;

            // Each conditional yields the source value in both branches, so nulls and numbers
            // alike are copied unchanged.
            PresionSistolica = signoVitalRow.PresionSistolica == null ? null : signoVitalRow.PresionSistolica;
            PresionDiastolica = signoVitalRow.PresionDiastolica == null ? null : signoVitalRow.PresionDiastolica;
            Respiraciones = signoVitalRow.Respiraciones == null ? null : signoVitalRow.Respiraciones;
            TempBoca = signoVitalRow.TempBoca == null ? null : signoVitalRow.TempBoca;
            TempIngle = signoVitalRow.TempIngle == null ? null : signoVitalRow.TempIngle;
            TempAxila = signoVitalRow.TempAxila == null ? null : signoVitalRow.TempAxila;
            TempRecto = signoVitalRow.TempRecto == null ? null : signoVitalRow.TempRecto;
            PulsoCarotideo = signoVitalRow.PulsoCarotideo == null ? null : signoVitalRow.PulsoCarotideo;
            PulsoRadial = signoVitalRow.PulsoRadial == null ? null : signoVitalRow.PulsoRadial;
            PulsoAxilar = signoVitalRow.PulsoAxilar == null ? null : signoVitalRow.PulsoAxilar;
            PulsoBraquial = signoVitalRow.PulsoBraquial == null ? null : signoVitalRow.PulsoBraquial;
            PulsoFemoral = signoVitalRow.PulsoFemoral == null ? null : signoVitalRow.PulsoFemoral;
            PulsoPopliteo = signoVitalRow.PulsoPopliteo == null ? null : signoVitalRow.PulsoPopliteo;
            PulsoPedio = signoVitalRow.PulsoPedio == null ? null : signoVitalRow.PulsoPedio;
            PulsoTibial = signoVitalRow.PulsoTibial == null ? null : signoVitalRow.PulsoTibial;
        }

        /// <summary>
        /// Writes back the date and every reading but not the patient or Seccion; the row is only
        /// changed on the object and goes to storage through the Save call.
        /// </summary>
        public void persistir() {
            signoVitalRow.FechaConsulta = FechaConsulta;
            // As in mapping, each conditional passes the value through unchanged, so a cleared
            // reading is stored as null.
            signoVitalRow.PresionSistolica = PresionSistolica == null ? null : PresionSistolica;
            signoVitalRow.PresionDiastolica = PresionDiastolica == null ? null : PresionDiastolica;
            signoVitalRow.Respiraciones = Respiraciones == null ? null : Respiraciones;
            signoVitalRow.TempBoca = TempBoca == null ? null : TempBoca;
            signoVitalRow.TempIngle = TempIngle == null ? null : TempIngle;
            signoVitalRow.TempAxila = TempAxila == null ? null : TempAxila;
            signoVitalRow.TempRecto = TempRecto == null ? null : TempRecto;
            signoVitalRow.PulsoCarotideo = PulsoCarotideo == null ? null : PulsoCarotideo;
            signoVitalRow.PulsoRadial = PulsoRadial == null ? null : PulsoRadial;
            signoVitalRow.PulsoAxilar = PulsoAxilar == null ? null : PulsoAxilar;
            signoVitalRow.PulsoBraquial = PulsoBraquial == null ? null : PulsoBraquial;
            signoVitalRow.PulsoFemoral = PulsoFemoral == null ? null : PulsoFemoral;
            signoVitalRow.PulsoPopliteo = PulsoPopliteo == null ? null : PulsoPopliteo;
            signoVitalRow.PulsoPedio = PulsoPedio == null ? null : PulsoPedio;
            signoVitalRow.PulsoTibial = PulsoTibial == null ? null : PulsoTibial;

            // Saves the same row object that was loaded or passed in.
            DataContext.Save(signoVitalRow);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName) {
            // Copying the delegate first keeps the null check and the call on the same list of
            // subscribers, even if one unsubscribes in between.
            var handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
