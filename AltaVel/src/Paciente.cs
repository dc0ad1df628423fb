/*
 * Wraps one patient row for WPF binding and XML. The int constructor loads a
 * Fenratix.Domain.Paciente through the data context and copies each column into properties whose
 * setters raise PropertyChanged, sometimes for dependent names too. persisir writes the edited
 * values back into that same row and saves it. For XML, the sex and the three frequencies get
 * string companions that their setters fill, and the birth date goes out as a yyyy-MM-dd string.
 * The photo is held as raw bytes: it is decoded into a WPF Image on every read and re-encoded when
 * it is loaded from a bitmap.
 */
namespace AltaVel
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using System.Web.Services;
    using Fenratix.Domain;
    using System.Data.SqlServerCe;
    using System.Linq;
    using Microsoft.Win32;
    using Fenratix.Data;
    using System.Xml.Serialization;
    using System.ComponentModel;

    /// <summary>
    /// Screen-facing view of one Fenratix.Domain.Paciente row. It serializes to a "consulta"
    /// element, and the ints and photo marked XmlIgnore reach the XML only through their string
    /// counterparts.
    /// </summary>
    [Serializable]
    [XmlRoot("consulta")]
    public class Paciente : INotifyPropertyChanged
    {
        /// <summary>
        /// Both constructors fill this from App.Get. The int constructor uses it to load the row,
        /// and persisir uses it to save the row.
        /// </summary>
        [XmlIgnore]
        public IDataContext DataContext { get; set; }

        /// <summary>
        /// The domain row behind this object. Only the int constructor sets it. persisir overwrites
        /// its columns and saves it, and Edad reads its birth date, so both need it to be non-null.
        /// </summary>
        [XmlIgnore]
        public Fenratix.Domain.Paciente pacienteRow;

        /// <summary>
        /// Counts whole years. It takes the difference of calendar years, then subtracts one if
        /// today moved back that many years still falls before the birth date. Example: born 15
        /// June and checked on 1 March, 24 calendar years later. That gives 24. Today minus 24
        /// years is 1 March of the birth year, which is before 15 June, so the result is 23.
        /// </summary>
        public static int calculaEdad(Fenratix.Domain.Paciente paciente)
        {
            var hoy = DateTime.Today;
            var edad = hoy.Year - paciente.FechaDeNacimiento.Year;
            // For a 29 February birth, on 28 February of a non-leap year the shifted date is 28
            // February, which is still before the birth date. So the new year counts from 1 March.
            if (paciente.FechaDeNacimiento > hoy.AddYears(-edad)) edad--;
            return edad;
        }

        /// <summary>
        /// Same rule as the overload above, for callers that have a bare date and no domain row.
        /// </summary>
        public static int calculaEdad(DateTime fechaDeNacimiento)
        {
            var hoy = DateTime.Today;
            var edad = hoy.Year - fechaDeNacimiento.Year;
            if (fechaDeNacimiento > hoy.AddYears(-edad)) edad--;
            return edad;
        }

        #region Propiedades

        /// <summary>
        /// Backing fields for the notifying properties below. The int constructor fills them
        /// through the setters, except ciudad, which it writes directly, so no Ciudad notification
        /// fires at load.
        /// </summary>
        private int id;

        private string nombre;

        private string escolaridad;

        private bool sexo;

        private DateTime fechaDeNacimiento;

        private string estado;

        private string ciudad;

        private string telefono;

        private string email;

        private string domicilio;

        private string motivo;

        private string patologias;

        private string estudios;

        private string cirugias;

        private string alergias;

        private string vacunas;

        private string antecedentes;

        private int tipoDeSangre;

        private string actividadLaboral;

        private string descripcionLaboral;

        private string nivelDeEstres;

        private int vegetariano;

        private string deportes;

        private string cigarroCantidad;

        private string alcoholCantidad;

        private string drogaCantidad;

        private int cigarroFrecuencia;

        private int alcoholFrecuencia;

        private int drogaFrecuencia;

        private byte[] fotoBytes;

        /// <summary>
        /// Excluded from the XML and never copied back by persisir. The row keeps its own ID, and
        /// setting this property does not change the row.
        /// </summary>
        [XmlIgnore]
        public int ID
        {
            get
            {
                return this.id;
            }
            set
            {
                id = value;
                OnPropertyChanged("ID");
            }

        }

        [XmlElement(ElementName = "nombre")]
        public string Nombre
        {
            get
            {
                return this.nombre;
            }
            set
            {
                nombre = value;
                OnPropertyChanged("Nombre");
            }

        }

        /// <summary>
        /// A plain auto-property with no change notification. Neither constructor nor persisir
        /// touches it, so its value lives only in this object and its XML.
        /// </summary>
        [XmlElement(ElementName = "s")]
        public string Seccion { get; set; }

        [XmlElement(ElementName = "escolaridad")]
        public string Escolaridad
        {
            get
            {
                return this.escolaridad;
            }
            set
            {
                escolaridad = value;
                OnPropertyChanged("Escolaridad");
            }

        }

        [XmlIgnore]
        public bool Sexo
        {
            get
            {
                return this.sexo;
            }
            // Keeps SexoParsed in step ("1" for true, "0" for false). It also notifies the two
            // photo placeholder flags, because both depend on Sexo as well as on the photo.
            set
            {
                sexo = value;
                SexoParsed = (Sexo == true) ? "1" : "0" ;
                OnPropertyChanged("Sexo");
                OnPropertyChanged("IsFotoNullAndMale");
                OnPropertyChanged("IsFotoNullAndFemale");
            }

        }

        /// <summary>
        /// Only the Sexo setter fills this. Setting it directly, as XML reading does, leaves Sexo
        /// unchanged.
        /// </summary>
        [XmlElement(ElementName = "sexo")]
        public string SexoParsed { get; set; }

        [XmlIgnore]
        public DateTime FechaDeNacimiento
        {
            get
            {
                return this.fechaDeNacimiento;
            }
            // Also notifies Edad so bindings re-read it. Edad, however, computes from the row's
            // birth date, not from this field.
            set
            {
                fechaDeNacimiento = value;
                OnPropertyChanged("FechaDeNacimiento");
                OnPropertyChanged("Edad");
            }

        }

        /// <summary>
        /// The XML form of the birth date. Writing always uses yyyy-MM-dd. Reading goes through
        /// DateTime.Parse with the current culture, which throws FormatException on text it cannot
        /// read. It then assigns through FechaDeNacimiento, so the same notifications fire.
        /// </summary>
        [XmlElement(ElementName = "fechanac")]
        public string fecha
        {
            set { FechaDeNacimiento = DateTime.Parse(value); }
            get { return FechaDeNacimiento.ToString("yyyy-MM-dd"); }
        }


        /// <summary>
        /// Reads the birth date from pacienteRow rather than from fechaDeNacimiento. A new date set
        /// on this object therefore shows in Edad only after persisir has copied it into the row.
        /// </summary>
        [XmlIgnore]
        public int Edad
        {
            get
            {
                return calculaEdad(pacienteRow);
            }
        }



        [XmlElement(ElementName = "estado")]
        public string Estado
        {
            get
            {
                return this.estado;
            }
            set
            {
                estado = value;
                OnPropertyChanged("Estado");
            }

        }

        [XmlElement(ElementName = "ciudad")]
        public string Ciudad
        {
            get
            {
                return this.ciudad;
            }
            set
            {
                ciudad = value;
                OnPropertyChanged("Ciudad");
            }

        }

        [XmlElement(ElementName = "tel")]
        public string Telefono
        {
            get
            {
                return this.telefono;
            }
            set
            {
                telefono = value;
                OnPropertyChanged("Telefono");
            }

        }

        [XmlElement(ElementName = "email")]
        public string Email
        {
            get
            {
                return this.email;
            }
            set
            {
                email = value;
                OnPropertyChanged("Email");
            }

        }

        [XmlElement(ElementName = "direccion")]
        public string Domicilio
        {
            get
            {
                return this.domicilio;
            }
            set
            {
                domicilio = value;
                OnPropertyChanged("Domicilio");
            }

        }

        [XmlElement(ElementName = "motivo")]
        public string Motivo
        {
            get
            {
                return this.motivo;
            }
            set
            {
                motivo = value;
                OnPropertyChanged("Motivo");
            }

        }

        [XmlElement(ElementName = "dxprevio")]
        public string Patologias
        {
            get
            {
                return this.patologias;
            }
            set
            {
                patologias = value;
                OnPropertyChanged("Patologias");
            }

        }

        [XmlElement(ElementName = "terapeuticaprevia")]
        public string Estudios
        {
            get
            {
                return this.estudios;
            }
            set
            {
                estudios = value;
                OnPropertyChanged("Estudios");
            }

        }

        [XmlElement(ElementName = "cirugias")]
        public string Cirugias
        {
            get
            {
                return this.cirugias;
            }
            set
            {
                cirugias = value;
                OnPropertyChanged("Cirugias");
            }

        }

        [XmlElement(ElementName = "alergias")]
        public string Alergias
        {
            get
            {
                return this.alergias;
            }
            set
            {
                alergias = value;
                OnPropertyChanged("Alergias");
            }

        }

        [XmlElement(ElementName = "vacunas")]
        public string Vacunas
        {
            get
            {
                return this.vacunas;
            }
            set
            {
                vacunas = value;
                OnPropertyChanged("Vacunas");
            }

        }

        [XmlElement(ElementName = "heredofamiliares")]
        public string Antecedentes
        {
            get
            {
                return this.antecedentes;
            }
            set
            {
                antecedentes = value;
                OnPropertyChanged("Antecedentes");
            }

        }

        /// <summary>
        /// Serialized as its plain number. persisir narrows it to byte.
        /// </summary>
        [XmlElement(ElementName = "tiposangre")]
        public int TipoDeSangre
        {
            get
            {
                return this.tipoDeSangre;
            }
            set
            {
                tipoDeSangre = value;
                OnPropertyChanged("TipoDeSangre");
            }

        }

        /// <summary>
        /// A text form computed by ParseValues.GetTypeOfBlood on every read. It has a getter only,
        /// so XmlSerializer leaves it out. No setter raises a notification under this name, so a
        /// binding refreshes only when something makes it read again.
        /// </summary>
        public string TipoSangre
        {
            get
            {
                return ParseValues.GetTypeOfBlood(TipoDeSangre);
            }
        }

        [XmlElement(ElementName = "trabajo")]
        public string ActividadLaboral
        {
            get
            {
                return this.actividadLaboral;
            }
            set
            {
                actividadLaboral = value;
                OnPropertyChanged("ActividadLaboral");
            }

        }

        [XmlElement(ElementName = "actividad_laboral")]
        public string DescripcionLaboral
        {
            get
            {
                return this.descripcionLaboral;
            }
            set
            {
                descripcionLaboral = value;
                OnPropertyChanged("DescripcionLaboral");
            }

        }

        [XmlElement(ElementName = "nivel_estres")]
        public string NivelDeEstres
        {
            get
            {
                return this.nivelDeEstres;
            }
            set
            {
                nivelDeEstres = value;
                OnPropertyChanged("NivelDeEstres");
            }

        }

        /// <summary>
        /// Kept as an int here, but persisir casts it to byte when writing the row.
        /// </summary>
        [XmlElement(ElementName = "vegetariano")]
        public int Vegetariano
        {
            get
            {
                return this.vegetariano;
            }
            set
            {
                vegetariano = value;
                OnPropertyChanged("Vegetariano");
            }

        }

        [XmlElement(ElementName = "depor")]
        public string Deportes
        {
            get
            {
                return this.deportes;
            }
            set
            {
                deportes = value;
                OnPropertyChanged("Deportes");
            }

        }

        [XmlElement(ElementName = "fumacant")]
        public string CigarroCantidad
        {
            get
            {
                return this.cigarroCantidad;
            }
            set
            {
                cigarroCantidad = value;
                OnPropertyChanged("CigarroCantidad");
            }

        }

        [XmlElement(ElementName = "alcoholcant")]
        public string AlcoholCantidad
        {
            get
            {
                return this.alcoholCantidad;
            }
            set
            {
                alcoholCantidad = value;
                OnPropertyChanged("AlcoholCantidad");
            }

        }

        [XmlElement(ElementName = "drogacant")]
        public string DrogaCantidad
        {
            get
            {
                return this.drogaCantidad;
            }
            set
            {
                drogaCantidad = value;
                OnPropertyChanged("DrogaCantidad");
            }

        }

        [XmlIgnore]
        public int CigarroFrecuencia
        {
            get
            {
                return this.cigarroFrecuencia;
            }
            // Also refreshes CigarroFrecuenciaParsed from ParseValues.GetToxicos, and that string
            // is what reaches the XML. The string itself raises no notification.
            set
            {
                cigarroFrecuencia = value;
                CigarroFrecuenciaParsed = ParseValues.GetToxicos(value);
                OnPropertyChanged("CigarroFrecuencia");
            }

        }

        /// <summary>
        /// Written only by the CigarroFrecuencia setter or by XML reading. Reading XML into it does
        /// not update the int.
        /// </summary>
        [XmlElement(ElementName = "fumafrecu")]
        public string CigarroFrecuenciaParsed { get; set; }

        [XmlIgnore]
        public int AlcoholFrecuencia
        {
            get
            {
                return this.alcoholFrecuencia;
            }
            // Same pattern as CigarroFrecuencia: the int is kept and its GetToxicos string goes to
            // the XML under alcoholfrecu.
            set
            {
                alcoholFrecuencia = value;
                AlcoholFrecuenciaParsed = ParseValues.GetToxicos(value);
                OnPropertyChanged("AlcoholFrecuencia");
            }

        }

        [XmlElement(ElementName = "alcoholfrecu")]
        public string AlcoholFrecuenciaParsed { get; set; }

        [XmlIgnore]
        public int DrogaFrecuencia
        {
            get
            {
                return this.drogaFrecuencia;
            }
            // Same pattern again, feeding DrogaFrecuenciaParsed and the drogafrecu element.
            set
            {
                drogaFrecuencia = value;
                DrogaFrecuenciaParsed = ParseValues.GetToxicos(value);
                OnPropertyChanged("DrogaFrecuencia");
            }

        }

        [XmlElement(ElementName = "drogafrecu")]
        public string DrogaFrecuenciaParsed { get; set; }

        /// <summary>
        /// Decodes fotoBytes anew on each read and returns a new Image every time. It returns null
        /// when the bytes are null or empty. BitmapCacheOption.OnLoad reads the whole image before
        /// the using block disposes the stream, and only the first frame is kept.
        /// </summary>
        [XmlIgnore]
        public Image Foto
        {
            get
            {
                if (fotoBytes == null || fotoBytes.Count().Equals(0))
                {
                    return null;
                }
                BitmapSource bitmapImage;
                using (var stream = new MemoryStream(fotoBytes))
                {
                    var bitmapDecoder = BitmapDecoder.Create(
                        stream,
                        BitmapCreateOptions.PreservePixelFormat,
                        BitmapCacheOption.OnLoad);

                    bitmapImage = bitmapDecoder.Frames[0];
                }

                return new Image { Source = bitmapImage };
            }

        }

        [XmlIgnore]
        public byte[] FotoBytes
        {
            get
            {
                return this.fotoBytes;
            }
            // Notifies Foto and both placeholder flags along with FotoBytes, because all three are
            // computed from these bytes.
            set
            {
                fotoBytes = value;
                OnPropertyChanged("FotoBytes");
                OnPropertyChanged("Foto");
                OnPropertyChanged("IsFotoNullAndMale");
                OnPropertyChanged("IsFotoNullAndFemale");
            }

        }

        /// <summary>
        /// True when there is no photo (null or empty) and Sexo is true. The sibling below makes
        /// the same test for false. With no photo exactly one of the two is true, and with a photo
        /// both are false.
        /// </summary>
        public bool IsFotoNullAndMale
        {
            get
            {
                return (fotoBytes == null || fotoBytes.Count() == 0) && Sexo == true;
            }
        }

        public bool IsFotoNullAndFemale
        {
            get
            {
                return (fotoBytes == null || fotoBytes.Count() == 0) && Sexo == false;
            }
        }

        /// <summary>
        /// Encodes the bitmap as a single-frame BMP and stores it through the FotoBytes setter, so
        /// the photo notifications fire. ToArray copies only the bytes the encoder wrote.
        /// </summary>
        public void loadFotoBytesFromBitmap(BitmapSource bitmap)
        {
            using (var stream = new MemoryStream())
            {
                var encoder = new BmpBitmapEncoder
                {
                    Frames = { BitmapFrame.Create(bitmap) }
                };
                encoder.Save(stream);

                FotoBytes = stream.ToArray();
            }
        }


        #endregion

        /// <summary>
        /// Sets only DataContext and leaves pacienteRow null. An object built this way, for example
        /// by XML reading, cannot compute Edad or run persisir until a row is assigned.
        /// </summary>
        private Paciente()
        {
            DataContext = App.Get<IDataContext>();
        }
        /// <summary>
        /// Loads the row by id and copies each column through the setters. As a side effect this
        /// fills SexoParsed and the three frequency strings. ID is taken from the loaded row, not
        /// from the argument.
        /// </summary>
        public Paciente(int id)
        {
            DataContext = App.Get<IDataContext>();
            pacienteRow = DataContext.GetById<Fenratix.Domain.Paciente>(id);
            this.ID = pacienteRow.ID;
            this.Nombre = pacienteRow.Nombre;
            this.Escolaridad = pacienteRow.Escolaridad;
            this.Estado = pacienteRow.Estado;
            this.ciudad = pacienteRow.Ciudad;
            this.Telefono = pacienteRow.Telefono;
            this.Email = pacienteRow.Email;
            this.Domicilio = pacienteRow.Domicilio;
            this.Motivo = pacienteRow.Motivo;
            this.Patologias = pacienteRow.Patologias;
            this.Estudios = pacienteRow.Estudios;
            this.Cirugias = pacienteRow.Cirugias;
            this.Alergias = pacienteRow.Alergias;
            this.Vacunas = pacienteRow.Vacunas;
            this.Antecedentes = pacienteRow.Antecedentes;
            this.TipoDeSangre = pacienteRow.TipoDeSangre;
            this.ActividadLaboral = pacienteRow.ActividadLaboral;
            this.DescripcionLaboral = pacienteRow.DescripcionLaboral;
            this.NivelDeEstres = pacienteRow.NivelDeEstres;
            this.Vegetariano = pacienteRow.Vegetariano;
            this.Deportes = pacienteRow.Deportes;
            this.CigarroCantidad = pacienteRow.CigarroCantidad;
            this.AlcoholCantidad = pacienteRow.AlcoholCantidad;
            this.DrogaCantidad = pacienteRow.DrogaCantidad;
            this.CigarroFrecuencia = pacienteRow.CigarroFrecuencia;
            this.AlcoholFrecuencia = pacienteRow.AlcoholFrecuencia;
            this.DrogaFrecuencia = pacienteRow.DrogaFrecuencia;
            this.Sexo = pacienteRow.Sexo;
            this.FechaDeNacimiento = pacienteRow.FechaDeNacimiento;
            // A null photo in the row leaves fotoBytes at its default of null, so the placeholder
            // flags report no photo.
            if (pacienteRow.Foto != null)
                this.FotoBytes = pacienteRow.Foto;
        }

        /// <summary>
        /// Writes the editable values back into the row loaded by the constructor, then saves it
        /// through DataContext. ID and Seccion are not copied. The row must be non-null, and only
        /// the int constructor guarantees that.
        /// </summary>
        public void persisir()
        {
            pacienteRow.Nombre = Nombre;
            pacienteRow.Escolaridad = Escolaridad;
            pacienteRow.Estado = Estado;
            pacienteRow.Ciudad = Ciudad;
            pacienteRow.Telefono = Telefono;
            pacienteRow.Email = Email;
            pacienteRow.Domicilio = Domicilio;
            pacienteRow.Motivo = Motivo;
            pacienteRow.Patologias = Patologias;
            pacienteRow.Estudios = Estudios;
            pacienteRow.Cirugias = Cirugias;
            pacienteRow.Alergias = Alergias;
            pacienteRow.Vacunas = Vacunas;
            pacienteRow.Antecedentes = Antecedentes;
            // In an unchecked context the byte casts here and below wrap values above 255, so 300
            // would be stored as 44.
            pacienteRow.TipoDeSangre = (byte)TipoDeSangre;
            pacienteRow.ActividadLaboral = ActividadLaboral;
            pacienteRow.DescripcionLaboral = DescripcionLaboral;
            pacienteRow.NivelDeEstres = NivelDeEstres;
            pacienteRow.Vegetariano = (byte)Vegetariano;
            pacienteRow.Deportes = Deportes;
            pacienteRow.CigarroCantidad = CigarroCantidad;
            pacienteRow.AlcoholCantidad = AlcoholCantidad;
            pacienteRow.DrogaCantidad = DrogaCantidad;
            pacienteRow.CigarroFrecuencia = (byte)CigarroFrecuencia;
            pacienteRow.AlcoholFrecuencia = (byte)AlcoholFrecuencia;
            pacienteRow.DrogaFrecuencia = (byte)DrogaFrecuencia;
            pacienteRow.Sexo = Sexo;
            pacienteRow.FechaDeNacimiento = FechaDeNacimiento;
            // The row's photo ends up equal to FotoBytes, null included, so a cleared photo is
            // also cleared in the row.
            if (this.FotoBytes == null)
            {
                pacienteRow.Foto = null;
            }
            else
            {
                pacienteRow.Foto = this.FotoBytes;
            }
            DataContext.Save<Fenratix.Domain.Paciente>(pacienteRow);
        }

        /*
         * Implementa INotifyPropertyChanged
         */
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for one name and does nothing when no handler is attached. That
        /// is the case while the constructor runs, before any binding can subscribe.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Encodes the bitmap as JPEG, unlike the BMP encoding in loadFotoBytesFromBitmap, and
        /// returns the stream's internal buffer.
        /// </summary>
        private byte[] imageToBytes(BitmapSource bitmap)
        {
            using (var stream = new MemoryStream())
            {
                var encoder = new JpegBitmapEncoder
                {
                    Frames = { BitmapFrame.Create(bitmap) }
                };
                encoder.Save(stream);

                return stream.GetBuffer();
            }
        }

    }
}
