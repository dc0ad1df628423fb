/*
 * Holds one consultation's lab values for a patient so a screen can bind to them and they can be
 * written out as XML. An instance is built either from a row already loaded or by looking the row
 * up by patient and consultation date through the data context. MappLaboratorio then copies every
 * value into the bindable properties, and each property raises PropertyChanged. Edits stay in
 * these properties until persistir copies them back onto the same wrapped row and saves it. The
 * three urine picker values keep an integer for the row and a parsed string for XML, and their
 * setters update both together.
 */
using Fenratix.Data;
using Fenratix.Domain;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace AltaVel
{
    /// <summary>
    /// View model for one consultation's lab results. It wraps a stored
    /// Fenratix.Domain.Laboratorio row, raises PropertyChanged for the screen, writes the row back
    /// in persistir, and serializes to XML under a "consulta" root.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "consulta")]
    public class Laboratorio : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Resolved through App.Get on every read rather than stored. The lookup constructor and
        /// persistir therefore use whatever IDataContext the application supplies at that moment.
        /// XmlIgnore keeps the serializer away from it.
        /// </summary>
        [XmlIgnore]
        public IDataContext DataContext
        {
            get { return App.Get<IDataContext>(); }
        }

        /// <summary>
        /// Set only by MappLaboratorio from the wrapped row. The private setter stops callers from
        /// pointing it at another patient, and persistir does not write it back.
        /// </summary>
        [XmlIgnore]
        public Fenratix.Domain.Paciente Paciente { get; private set; }

        /// <summary>
        /// Copied from the row's Id during mapping and left out of XML. persistir does not copy it
        /// back, so the row keeps its own key.
        /// </summary>
        [XmlIgnore]
        public int Id { get; set; }


        /// <summary>
        /// Written as element "s", but neither MappLaboratorio nor persistir touches it. It holds
        /// only what callers or the deserializer put in it.
        /// </summary>
        [XmlElement("s")]
        public string Seccion { get; set; }

        private int idPaciente;
        [XmlIgnore]
        public int IDpaciente
        {
            get { return idPaciente; }
            set
            {
                idPaciente = value;
                // Also raises "Paciente" because that property comes from the same patient. A view
                // bound to Paciente refreshes when the id changes, even though Paciente itself
                // raises no notice.
                OnPropertyChanged("Paciente");
                OnPropertyChanged("IDpaciente");
            }
        }

        [XmlIgnore]
        private DateTime fechaConsulta;
        [XmlIgnore]
        public DateTime FechaConsulta
        {
            get { return fechaConsulta; }
            set
            {
                fechaConsulta = value;
                OnPropertyChanged("FechaConsulta");
            }
        }

        /// <summary>
        /// XML form of FechaConsulta. Reading writes only year, month and day, and writing parses
        /// the text back through FechaConsulta's setter. A round trip through XML therefore drops
        /// the time of day and raises FechaConsulta's change notice.
        /// </summary>
        [XmlElement("fecha")]
        public string fecha
        {
            get { return FechaConsulta.ToString("yyyy-MM-dd"); }
            // DateTime.Parse reads the text with the current culture and throws on text it cannot
            // read, which stops deserialization with an exception.
            set { FechaConsulta = DateTime.Parse(value); }
        }

        /// <summary>
        /// Each nullable result follows this pattern: a backing field, an XML element name, and a
        /// setter that raises PropertyChanged with the property's own name. Null means no value was
        /// recorded, and persistir keeps it as null in the row.
        /// </summary>
        private double? sodio;
        [XmlElement("nalab")]
        public double? Sodio
        {
            get { return sodio; }
            set
            {
                sodio = value;
                OnPropertyChanged("Sodio");
            }
        }





        private double? acidoUrico;
        [XmlElement("ac_urico")]
        public double? AcidoUrico
        {
            get { return acidoUrico; }
            set
            {
                acidoUrico = value;
                OnPropertyChanged("AcidoUrico");
            }
        }










        private double? potasio;
        [XmlElement("klab")]
        public double? Potasio
        {
            get { return potasio; }
            set
            {
                potasio = value;
                OnPropertyChanged("Potasio");
            }
        }

        private double? cloro;
        [XmlElement("cllab")]
        public double? Cloro
        {
            get { return cloro; }
            set
            {
                cloro = value;
                OnPropertyChanged("Cloro");
            }
        }

        private double? bioxido;
        [XmlElement("hco3")]
        public double? Bioxido
        {
            get { return bioxido; }
            set
            {
                bioxido = value;
                OnPropertyChanged("Bioxido");
            }
        }

        private double? glucosa;
        [XmlElement("glucosa")]
        public double? Glucosa
        {
            get { return glucosa; }
            set
            {
                glucosa = value;
                OnPropertyChanged("Glucosa");
            }
        }


        private double? creatinina;
        [XmlElement("creatinina")]
        public double? Creatinina
        {
            get { return creatinina; }
            set
            {
                creatinina = value;
                OnPropertyChanged("Creatinina");
            }
        }

        private double? urea;
        [XmlElement("BUN")]
        public double? Urea
        {
            get { return urea; }
            set
            {
                urea = value;
                OnPropertyChanged("Urea");
            }
        }

        private double? albumina;
        [XmlElement("albumina")]
        public double? Albumina
        {
            get { return albumina; }
            set
            {
                albumina = value;
                OnPropertyChanged("Albumina");
            }
        }

        private double? calcio;
        [XmlElement("calciolab")]
        public double? Calcio
        {
            get { return calcio; }
            set
            {
                calcio = value;
                OnPropertyChanged("Calcio");
            }
        }

        private double? fosforo;
        [XmlElement("fosforolab")]
        public double? Fosforo
        {
            get { return fosforo; }
            set
            {
                fosforo = value;
                OnPropertyChanged("Fosforo");
            }
        }

        private double? colesterol;
        [XmlElement("colesterollab")]
        public double? Colesterol
        {
            get { return colesterol; }
            set
            {
                colesterol = value;
                OnPropertyChanged("Colesterol");
            }
        }

        private double? trigliceridos;
        [XmlElement("trigliceridolab")]
        public double? Trigliceridos
        {
            get { return trigliceridos; }
            set
            {
                trigliceridos = value;
                OnPropertyChanged("Trigliceridos");
            }
        }

        private double? eritrocitos;
        [XmlElement("eritrocitos")]
        public double? Eritrocitos
        {
            get { return eritrocitos; }
            set
            {
                eritrocitos = value;
                OnPropertyChanged("Eritrocitos");
            }
        }

        private double? hemoglobina;
        [XmlElement("chemoglobina")]
        public double? Hemoglobina
        {
            get { return hemoglobina; }
            set
            {
                hemoglobina = value;
                OnPropertyChanged("Hemoglobina");
            }
        }

        private double? hematocrito;
        [XmlElement("hematocrito")]
        public double? Hematocrito
        {
            get { return hematocrito; }
            set
            {
                hematocrito = value;
                OnPropertyChanged("Hematocrito");
            }
        }

        private double? volumenCM;
        [XmlElement("vcm")]
        public double? VolumenCM
        {
            get { return volumenCM; }
            set
            {
                volumenCM = value;
                OnPropertyChanged("VolumenCM");
            }
        }

        private double? hemoglobinaCM;
        [XmlElement("hemocorpumed")]
        public double? HemoglobinaCM
        {
            get { return hemoglobinaCM; }
            set
            {
                hemoglobinaCM = value;
                OnPropertyChanged("HemoglobinaCM");
            }
        }

        private double? concentracionHemoglobinaCM;
        [XmlElement("conhemocorpumed")]
        public double? ConcentracionHemoglobinaCM
        {
            get { return concentracionHemoglobinaCM; }
            set
            {
                concentracionHemoglobinaCM = value;
                OnPropertyChanged("ConcentracionHemoglobinaCM");
            }
        }

        private double? pH;
        [XmlElement("phorina")]
        public double? PH
        {
            get { return pH; }
            set
            {
                pH = value;
                OnPropertyChanged("PH");
            }
        }

        private double? proteinas;
        [XmlElement("protorina")]
        public double? Proteinas
        {
            get { return proteinas; }
            set
            {
                proteinas = value;
                OnPropertyChanged("Proteinas");
            }
        }

        /// <summary>
        /// The picker selection as an integer. The setter also refreshes GlucosaOrinaParsed through
        /// ParsePickerValue, so the XML text follows each value assigned here.
        /// </summary>
        private int glucosaOrina;
        [XmlIgnore]
        public int GlucosaOrina
        {
            get { return glucosaOrina; }
            set
            {
                glucosaOrina = value;
                // The text is rebuilt before the notice is raised, so a handler that reads
                // GlucosaOrinaParsed already sees the matching string.
                this.GlucosaOrinaParsed = ParseValues.ParsePickerValue(value);
                OnPropertyChanged("GlucosaOrina");
            }
        }
        /// <summary>
        /// Only this string goes to XML. Deserializing sets the string alone and leaves
        /// GlucosaOrina unchanged, and persistir saves the integer, not this text.
        /// </summary>
        [XmlElement("glucosaorina")]
        public string GlucosaOrinaParsed { get; set; }

        /// <summary>
        /// Same integer-and-text pair as GlucosaOrina, with the text written as element "cetonas".
        /// </summary>
        private int cetona;
        [XmlIgnore]
        public int Cetona
        {
            get { return cetona; }
            set
            {
                cetona = value;
                this.CetonaParsed = ParseValues.ParsePickerValue(value);
                OnPropertyChanged("Cetona");
            }
        }
        [XmlElement("cetonas")]
        public string CetonaParsed { get; set; }

        /// <summary>
        /// Same pair again. The integer goes to the row as a byte, and the parsed text goes to
        /// element "sangreorina".
        /// </summary>
        private int sangre;
        [XmlIgnore]
        public int Sangre
        {
            get { return sangre; }
            set
            {
                sangre = value;
                this.SangreParsed = ParseValues.ParsePickerValue(value);
                OnPropertyChanged("Sangre");
            }
        }
        [XmlElement("sangreorina")]
        public string SangreParsed { get; set; }


        private double? bilirrubina;
        [XmlElement("bilirrubinaorina")]
        public double? Bilirrubina
        {
            get { return bilirrubina; }
            set
            {
                bilirrubina = value;
                OnPropertyChanged("Bilirrubina");
            }
        }

        private double? nitritos;
        [XmlElement("nitritos")]
        public double? Nitritos
        {
            get { return nitritos; }
            set
            {
                nitritos = value;
                OnPropertyChanged("Nitritos");
            }
        }

        /// <summary>
        /// The stored row this object wraps. persistir writes into it and saves it, and
        /// GetLaboratorioRow hands out this same instance.
        /// </summary>
        private Fenratix.Domain.Laboratorio laboratorioRow;

        // private constructors
        private Laboratorio()
        {
        }

        /// <summary>
        /// Wraps a row that is already loaded and fills the properties from it. The row must be
        /// non-null and must carry a Paciente, because mapping reads Paciente.ID.
        /// </summary>
        public Laboratorio(Fenratix.Domain.Laboratorio laboratorioRow)
        {
            this.laboratorioRow = laboratorioRow;
            this.MappLaboratorio(laboratorioRow);
        }

        /// <summary>
        /// Returns the wrapped instance itself, not a copy. Changes a caller makes to it are
        /// overwritten by the values persistir copies in, or saved along with them.
        /// </summary>
        public Fenratix.Domain.Laboratorio GetLaboratorioRow()
        {
            return laboratorioRow;
        }

        /// <summary>
        /// Finds the stored row for a patient and a consultation moment through the data context,
        /// then maps it as the other constructor does.
        /// </summary>
        public Laboratorio(int idPaciente, DateTime fechaConsulta)
        {
            Query query = new Query();
            // Both criteria must match. The date is compared with Equal, so a time of day that
            // differs from the stored value finds no row.
            query.Criteria.Add(new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal));
            query.Criteria.Add(new Criteria("FechaConsulta", fechaConsulta, CriteriaOperator.Equal));

            // FirstOrDefault takes the first row when several match and yields null when none do.
            // A null row then fails at MappLaboratorio's first read of Paciente.
            this.laboratorioRow = DataContext.GetByCriteria<Fenratix.Domain.Laboratorio>(query).FirstOrDefault();

            this.MappLaboratorio(laboratorioRow);
        }



        /// <summary>
        /// Copies every value of the given row into the bindable properties, each raising its
        /// notice. The parameter shadows the field, so mapping a different row refreshes the
        /// properties while persistir still writes to the row held in the field.
        /// </summary>
        public void MappLaboratorio(Fenratix.Domain.Laboratorio laboratorioRow)
        {
            // Paciente is assigned first, so the "Paciente" notice raised by IDpaciente finds
            // the new patient. Id and Paciente raise no change notification of their own.
            this.Paciente = laboratorioRow.Paciente;
            this.IDpaciente = laboratorioRow.Paciente.ID;
            this.Id = laboratorioRow.Id;
            this.FechaConsulta = laboratorioRow.FechaConsulta;

            this.Sodio = laboratorioRow.Sodio;
            this.Potasio = laboratorioRow.Potasio;
            this.Cloro = laboratorioRow.Cloro;
            this.Bioxido = laboratorioRow.Bioxido;
            this.Glucosa = laboratorioRow.Glucosa;
            this.Creatinina = laboratorioRow.Creatinina;
            this.Urea = laboratorioRow.Urea;
            this.Albumina = laboratorioRow.Albumina;
            this.Calcio = laboratorioRow.Calcio;
            this.Fosforo = laboratorioRow.Fosforo;
            this.Colesterol = laboratorioRow.Colesterol;
            this.Trigliceridos = laboratorioRow.Trigliceridos;
            this.Eritrocitos = laboratorioRow.Eritrocitos;
            this.Hemoglobina = laboratorioRow.Hemoglobina;
            this.Hematocrito = laboratorioRow.Hematocrito;
            this.VolumenCM = laboratorioRow.VolumenCM;
            this.HemoglobinaCM = laboratorioRow.HemoglobinaCM;
            this.ConcentracionHemoglobinaCM = laboratorioRow.ConcentracionHemoglobinaCM;
            this.PH = laboratorioRow.PH;
            this.Proteinas = laboratorioRow.Proteinas;
            this.AcidoUrico = laboratorioRow.AcidoUrico;
            // The urine picker values go through the integer setters, which also rebuild their XML
            // strings.
            this.GlucosaOrina = laboratorioRow.GlucosaOrina;
            this.Cetona = laboratorioRow.Cetona;
            this.Sangre = laboratorioRow.Sangre;
            this.Bilirrubina = laboratorioRow.Bilirrubina;
            this.Nitritos = laboratorioRow.Nitritos;
        }

        private Boolean itsNull(double? value)
        {
            if (!value.HasValue)
                return true;

            return false;
        }

        /// <summary>
        /// Copies the edited values onto the wrapped row and saves it. The patient, Id and Seccion
        /// are not copied. A reading left empty is written as null and clears whatever the row
        /// held; for example, a Sodio cleared on screen saves the row with no Sodio.
        /// </summary>
        public void persistir()
        {


            // Copied as held, time of day included. After an XML round trip the time is midnight,
            // and that time is what gets saved.
            laboratorioRow.FechaConsulta = FechaConsulta;

            if (Sodio.HasValue)
            {
                laboratorioRow.Sodio = Convert.ToDouble(Sodio);
            }
            else
            {
                laboratorioRow.Sodio = null;
            }


            if (Potasio.HasValue)
            {
                laboratorioRow.Potasio = Convert.ToDouble(Potasio);
            }
            else
            {
                laboratorioRow.Potasio = null;
            }


            if (Cloro.HasValue)
            {
                laboratorioRow.Cloro = Convert.ToDouble(Cloro);
            }
            else
            {
                laboratorioRow.Cloro = null;
            }


            if (Bioxido.HasValue)
            {
                laboratorioRow.Bioxido = Convert.ToDouble(Bioxido);
            }
            else
            {
                laboratorioRow.Bioxido = null;
            }


            if (Glucosa.HasValue)
            {
                laboratorioRow.Glucosa = Convert.ToDouble(Glucosa);
            }
            else
            {
                laboratorioRow.Glucosa = null;
            }


            if (Creatinina.HasValue)
            {
                laboratorioRow.Creatinina = Convert.ToDouble(Creatinina);
            }
            else
            {
                laboratorioRow.Creatinina = null;
            }


            if (Urea.HasValue)
            {
                laboratorioRow.Urea = Convert.ToDouble(Urea);
            }
            else
            {
                laboratorioRow.Urea = null;
            }


            if (Albumina.HasValue)
            {
                laboratorioRow.Albumina = Convert.ToDouble(Albumina);
            }
            else
            {
                laboratorioRow.Albumina = null;
            }


            if (Calcio.HasValue)
            {
                laboratorioRow.Calcio = Convert.ToDouble(Calcio);
            }
            else
            {
                laboratorioRow.Calcio = null;
            }


            if (Fosforo.HasValue)
            {
                laboratorioRow.Fosforo = Convert.ToDouble(Fosforo);
            }
            else
            {
                laboratorioRow.Fosforo = null;
            }


            if (Colesterol.HasValue)
            {
                laboratorioRow.Colesterol = Convert.ToDouble(Colesterol);
            }
            else
            {
                laboratorioRow.Colesterol = null;
            }


            if (Trigliceridos.HasValue)
            {
                laboratorioRow.Trigliceridos = Convert.ToDouble(Trigliceridos);
            }
            else
            {
                laboratorioRow.Trigliceridos = null;
            }

            
            if (Eritrocitos.HasValue)
            {
                laboratorioRow.Eritrocitos = Convert.ToDouble(Eritrocitos);
            }
            else
            {
                laboratorioRow.Eritrocitos = null;
            }


            if (Hemoglobina.HasValue)
            {
                laboratorioRow.Hemoglobina = Convert.ToDouble(Hemoglobina);
            }
            else
            {
                laboratorioRow.Hemoglobina = null;
            }


            if (Hematocrito.HasValue)
            {
                laboratorioRow.Hematocrito = Convert.ToDouble(Hematocrito);
            }
            else
            {
                laboratorioRow.Hematocrito = null;
            }


            if (VolumenCM.HasValue)
            {
                laboratorioRow.VolumenCM = Convert.ToDouble(VolumenCM);
            }
            else
            {
                laboratorioRow.VolumenCM = null;
            }


            if (HemoglobinaCM.HasValue)
            {
                laboratorioRow.HemoglobinaCM = Convert.ToDouble(HemoglobinaCM);
            }
            else
            {
                laboratorioRow.HemoglobinaCM = null;
            }


            if (ConcentracionHemoglobinaCM.HasValue)
            {
                laboratorioRow.ConcentracionHemoglobinaCM = Convert.ToDouble(ConcentracionHemoglobinaCM);
            }
            else
            {
                laboratorioRow.ConcentracionHemoglobinaCM = null;
            }


            if (PH.HasValue)
            {
                laboratorioRow.PH = Convert.ToDouble(PH);
            }
            else
            {
                laboratorioRow.PH = null;
            }


            if (Proteinas.HasValue)
            {
                laboratorioRow.Proteinas = Convert.ToDouble(Proteinas);
            }
            else
            {
                laboratorioRow.Proteinas = null;
            }


            // The cast keeps only the low eight bits in the default unchecked context, so picker
            // values must stay within 0 to 255. A value of 256 would be stored as 0, and 300 as
            // 44.
            laboratorioRow.GlucosaOrina = (byte)GlucosaOrina;

            laboratorioRow.Cetona = (byte)Cetona;

            laboratorioRow.Sangre = (byte)Sangre;

            if (Bilirrubina.HasValue)
            {
                laboratorioRow.Bilirrubina = Convert.ToDouble(Bilirrubina);
            }
            else
            {
                laboratorioRow.Bilirrubina = null;
            }

            if (AcidoUrico.HasValue)
            {
                laboratorioRow.AcidoUrico = Convert.ToDouble(AcidoUrico);
            }
            else
            {
                laboratorioRow.AcidoUrico = null;
            }

            if (Nitritos.HasValue)
            {
                laboratorioRow.Nitritos = Convert.ToDouble(Nitritos);
            }
            else
            {
                laboratorioRow.Nitritos = null;
            }


            // Save runs once, after all values are on the row. If Save throws, the in-memory row
            // still keeps every value copied above.
            DataContext.Save(laboratorioRow);


        }





        /// <summary>
        /// Raised by the property setters with the property's name, so listeners such as data
        /// bindings can reread just that value.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached. It is virtual so a derived class can add work
        /// around each notice.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }




    }
}
