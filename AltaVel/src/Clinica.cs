/*
 * Bindable form of one clinical-consultation row. Each constructor first takes the shared
 * IDataContext from App.Get, since the IDpaciente setter queries it. The row is then either passed
 * in or fetched by patient and date, and MappClinica copies its fields into properties that raise
 * PropertyChanged. persistir copies the edited values back into the same row object and saves it
 * through the data context.
 */
using System;
using System.Linq;
using Fenratix.Domain;
using Fenratix.Data;
using System.Xml.Serialization;
using System.ComponentModel;

namespace AltaVel
{
    /// <summary>
    /// Wraps one Fenratix.Domain.Clinica row for binding. Only s, fecha, sx, interconsulta, tx, dx
    /// and px go to XML, so the patient and every int field are lost in a round trip.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "consulta")]
    public class Clinica : INotifyPropertyChanged
    {
        [XmlIgnore]
        public IDataContext DataContext { get; set; }
        [XmlIgnore]
        public Fenratix.Domain.Paciente Paciente { get; private set; }
        
        [XmlElement("s")]
        public string Seccion { get; set; }
        
    	#region XMLFields
        /// <summary>
        /// Setting the id also loads the patient from DataContext, so DataContext must be set
        /// first; a null context throws. Notifications are raised for both Paciente and IDpaciente.
        /// </summary>
        [XmlIgnore]
        public int IDpaciente
        {
            set { idPaciente = value; 
                this.Paciente = this.DataContext.GetById<Fenratix.Domain.Paciente>(idPaciente);
                this.OnPropertyChanged("Paciente");
                this.OnPropertyChanged("IDpaciente"); }
            get {
                return idPaciente;
            }
        }
        [XmlIgnore]
        public System.DateTime FechaConsulta { 
            set { fechaConsulta = value; this.OnPropertyChanged("FechaConsulta"); }
            get { return fechaConsulta; }
        }

        /// <summary>
        /// yyyy-MM-dd keeps only the date, so deserializing gives midnight of that day. The setter
        /// goes through FechaConsulta and so raises its change notification.
        /// </summary>
        [XmlElement("fecha")]
        public string fecha
        {
            get
            {
                return this.FechaConsulta.ToString(@"yyyy-MM-dd");
            }
            set
            {
                this.FechaConsulta = DateTime.Parse(value);
            }
        }
        
        [XmlElement("sx")]
        public string SignosGenerales {
            set { signosGenerales = value; this.OnPropertyChanged("SignosGenerales"); }
            get {
                return signosGenerales;
            }
        }
        [XmlElement("interconsulta")]
        public string NotaInterconsulta
        {
            set { notaInterconsulta = value; this.OnPropertyChanged("NotaInterconsulta"); }
            get
            {
                return notaInterconsulta;
            }
        }
        [XmlElement("tx")]
        public string Tratamiento
        {
            set { tratamiento = value; this.OnPropertyChanged("Tratamiento"); }
            get
            {
                return tratamiento;
            }
        }
        [XmlElement("dx")]
        public string Diagnostico {
            set { diagnostico = value; this.OnPropertyChanged("Diagnostico"); }
            get {
                return diagnostico;
            }
        }
        [XmlElement("px")]
        public string Pronostico {
            set { pronostico = value; this.OnPropertyChanged("Pronostico"); }
            get {
                return pronostico;
            }
        }

        [XmlIgnore]
        public int SistemaCardiovascular
        {
            set { sistemaCardiovascular = value; this.OnPropertyChanged("SistemaCardiovascular"); }
            get
            {
                return sistemaCardiovascular;
            }
        }
        [XmlIgnore]
        public int SistemaDigestivo
        {
            set { sistemaDigestivo = value; this.OnPropertyChanged("SistemaDigestivo"); }
            get
            {
                return sistemaDigestivo;
            }
        }
        [XmlIgnore]
        public int SistemaUrinario
        {
            set { sistemaUrinario = value; this.OnPropertyChanged("SistemaUrinario"); }
            get
            {
                return sistemaUrinario;
            }
        }
        [XmlIgnore]
        public int Cabello
        {
            set { cabello = value; this.OnPropertyChanged("Cabello"); }
            get
            {
                return cabello;
            }
        }
        [XmlIgnore]
        public int Ojos
        {
            set { ojos = value; this.OnPropertyChanged("Ojos"); }
            get
            {
                return ojos;
            }
        }
        [XmlIgnore]
        public int Boca
        {
            set { boca = value; this.OnPropertyChanged("Boca"); }
            get
            {
                return boca;
            }
        }
        [XmlIgnore]
        public int PielTacto
        {
            set { pielTacto = value; this.OnPropertyChanged("PielTacto"); }
            get
            {
                return pielTacto;
            }
        }
        [XmlIgnore]
        public int GlandulasMetabolismo
        {
            set { glandulasMetabolismo = value; this.OnPropertyChanged("GlandulasMetabolismo"); }
            get
            {
                return glandulasMetabolismo;
            }
        }
        [XmlIgnore]
        public int Heces
        {
            set { heces = value; this.OnPropertyChanged("Heces"); }
            get
            {
                return heces;
            }
        }
        [XmlIgnore]
        public int IntoleranciasAlimentarias
        {
            set { intoleranciasAlimentarias = value; this.OnPropertyChanged("IntoleranciasAlimentarias"); }
            get
            {
                return intoleranciasAlimentarias;
            }
        }
        [XmlIgnore]
        public int Varios
        {
            set { varios = value; this.OnPropertyChanged("Varios"); }
            get
            {
                return varios;
            }
        }
    	#endregion
    
        /// <summary>
        /// Backing fields. Each setter assigns its field before raising PropertyChanged, so bound
        /// controls read the new value.
        /// </summary>
        private int idPaciente;
        private System.DateTime fechaConsulta;
        private string signosGenerales;

        private string notaInterconsulta;

        private string tratamiento;

        private string diagnostico;

        private string pronostico;

        private int sistemaCardiovascular;

        private int sistemaDigestivo;

        private int sistemaUrinario;

        private int cabello;

        private int ojos;

        private int boca;

        private int pielTacto;

        private int glandulasMetabolismo;

        private int heces;

        private int intoleranciasAlimentarias;

        private int varios;

        /// <summary>
        /// Leaves clinicaRow null, so persistir cannot be used on an instance built this way.
        /// </summary>
        private Clinica() { this.DataContext = App.Get<IDataContext>(); }
        Fenratix.Domain.Clinica clinicaRow;
        /// <summary>
        /// Keeps the given row so that persistir later writes into it. A row whose Paciente is null
        /// makes MappClinica throw.
        /// </summary>
        public Clinica(Fenratix.Domain.Clinica clinicaRow) { this.DataContext = App.Get<IDataContext>(); this.clinicaRow = clinicaRow; this.MappClinica(clinicaRow); }
        public Fenratix.Domain.Clinica GetClinicalRow() {
            return this.clinicaRow;
        }

        /// <summary>
        /// Looks up the row with two Equal criteria and takes the first match. When no row matches,
        /// clinicaRow is null and MappClinica throws a NullReferenceException.
        /// </summary>
        public Clinica(int idPaciente, System.DateTime fechaConsulta){
            this.DataContext = App.Get<IDataContext>();
            Fenratix.Data.Query consulta = new Fenratix.Data.Query();
            consulta.Criteria.Add(new Fenratix.Data.Criteria("Paciente.ID", idPaciente, Fenratix.Data.CriteriaOperator.Equal));
            consulta.Criteria.Add(new Fenratix.Data.Criteria("FechaConsulta", fechaConsulta, Fenratix.Data.CriteriaOperator.Equal)); 
            clinicaRow = this.DataContext.GetByCriteria<Fenratix.Domain.Clinica>(consulta).FirstOrDefault();
            this.MappClinica(clinicaRow);
        }


        /// <summary>
        /// Copies every field from the given row through the setters, raising one PropertyChanged
        /// per property (two for IDpaciente) and running one patient lookup. It does not replace
        /// the stored clinicaRow, so after mapping a different row, persistir still writes to the
        /// original one.
        /// </summary>
        public void MappClinica(Fenratix.Domain.Clinica clinicaRow) {
            this.IDpaciente = clinicaRow.Paciente.ID;
            this.FechaConsulta = clinicaRow.FechaConsulta;
            this.SignosGenerales = clinicaRow.SignosGenerales;
            this.NotaInterconsulta = clinicaRow.NotaInterconsulta;
            this.Tratamiento = clinicaRow.Tratamiento;
            this.Diagnostico = clinicaRow.Diagnostico;
            this.Pronostico = clinicaRow.Pronostico;
            this.SistemaCardiovascular = clinicaRow.SistemaCardiovascular;
            this.SistemaDigestivo = clinicaRow.SistemaDigestivo;
            this.SistemaUrinario = clinicaRow.SistemaUrinario;
            this.Cabello = clinicaRow.Cabello;
            this.Ojos = clinicaRow.Ojos;
            this.Boca = clinicaRow.Boca;
            this.PielTacto = clinicaRow.PielTacto;
            this.GlandulasMetabolismo = clinicaRow.GlandulasMetabolismo;
            this.Heces = clinicaRow.Heces;
            this.IntoleranciasAlimentarias = clinicaRow.IntoleranciasAlimentarias;
            this.Varios = clinicaRow.Varios;
        }

        /// <summary>
        /// Copies the date, text and int fields back, but not the patient, which stays as the row
        /// had it. It needs clinicaRow to have been set by the row or lookup constructor, and Save
        /// goes through the shared context bound in App.
        /// </summary>
        public void persistir(){
            this.clinicaRow.FechaConsulta = this.FechaConsulta;
            this.clinicaRow.SignosGenerales = this.SignosGenerales;
            this.clinicaRow.NotaInterconsulta = this.NotaInterconsulta;
            this.clinicaRow.Tratamiento = this.Tratamiento;
            this.clinicaRow.Diagnostico = this.Diagnostico;
            this.clinicaRow.Pronostico = this.Pronostico;
            this.clinicaRow.SistemaCardiovascular = this.SistemaCardiovascular;
            this.clinicaRow.SistemaDigestivo = this.SistemaDigestivo;
            this.clinicaRow.SistemaUrinario = this.SistemaUrinario;
            this.clinicaRow.Cabello = this.Cabello;
            this.clinicaRow.Ojos =this. Ojos;
            this.clinicaRow.Boca = this.Boca;
            this.clinicaRow.PielTacto = this.PielTacto;
            this.clinicaRow.GlandulasMetabolismo = this.GlandulasMetabolismo;
            this.clinicaRow.Heces = this.Heces;
            this.clinicaRow.IntoleranciasAlimentarias = this.IntoleranciasAlimentarias;
            this.clinicaRow.Varios = this.Varios;

            this.DataContext.Save<Fenratix.Domain.Clinica>(this.clinicaRow);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName) {
            if(this.PropertyChanged != null){
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
