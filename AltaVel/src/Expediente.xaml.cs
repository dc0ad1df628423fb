/*
 * Shows a patient record view whose section buttons raise bubbling routed events for a parent
 * element to handle, and exports every saved consultation of one patient in two formats. The
 * constructor resolves the data context, the XML serializer and the PDF service through App.Get,
 * and the export methods depend on those being set. Both exports query each section with the same
 * Paciente.ID criterion and split food rows into "dieta" and "recordatorio" groups by day.
 * ExportJSon turns each row into a {tipo, seccion, datos} object, wraps them with the patient's
 * personal data in one JSON envelope and posts it through a web-service proxy. ExportToXml
 * serializes each section, strips declarations and namespace attributes, and writes the fragments
 * under one paciente root to a file the user picks, with clinical checkbox bitmasks turned into
 * "ssn" strings in both paths.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Data.SqlClient;
using Microsoft.Win32;
using Fenratix.Data;
using Fenratix.Domain;
using System.Xml.Serialization;
using System.Xml;
using AltaVel.Infrastructure;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Linq;
using iTextSharp.text;
using System.IO.Packaging;
using iTextSharp.text.pdf;
using System.Web.Services;
using Newtonsoft.Json.Linq;
using Ookii.Dialogs.Wpf;
using AltaVel.ClasesExpediente;


namespace AltaVel
{
    /// <summary>
    /// Interaction logic for Expediente.xaml
    /// </summary>
    public partial class Expediente : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Registered once per type because the field is static. Bubble routing means the event
        /// climbs from this control through its ancestors, so any container that attaches a handler
        /// for DatosGeneralesClickEvent gets it without a direct reference to this control. Every
        /// section event below follows the same pattern.
        /// </summary>
        public static readonly RoutedEvent DatosGeneralesClickEvent = EventManager.RegisterRoutedEvent("DatosGeneralesClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Menu));

        /// <summary>
        /// CLR wrapper over the routed event, so XAML and code can subscribe with the ordinary +=
        /// syntax while WPF keeps the handler in the element's routed handler store.
        /// </summary>
        public event RoutedEventHandler DatosGeneralesClick
        {
            add { AddHandler(DatosGeneralesClickEvent, value); }
            remove { RemoveHandler(DatosGeneralesClickEvent, value); }
        }

        /// <summary>
        /// Declared with the same name as FrameworkElement.DataContext but typed as the data
        /// layer's IDataContext, so inside this class DataContext means the query source used by
        /// the exports and not the WPF binding context.
        /// </summary>
        public Fenratix.Data.IDataContext DataContext { get; set; }

        /// <summary>
        /// The InitializeComponent call must run first, because it builds the XAML tree whose
        /// buttons are wired to the *_Click handlers. After it, the three services are pulled from
        /// the application's locator.
        /// </summary>
        public Expediente()
        {
            InitializeComponent();
            // Every GetByCriteria call in ExportJSon and ExportToXml goes through this instance,
            // so a null here would fail only at export time.
            this.DataContext = App.Get<IDataContext>();
            this.SerializeXMLService = App.Get<ISerializeXMLService>();
            CreatePDFService = App.Get<ICreatePDF>();
        }

        internal void SavePDF()
        {
        }

        /// <summary>
        /// Click handler for the general data button. It only re-raises the click as the control's
        /// own routed event and leaves navigation to whichever ancestor listens.
        /// </summary>
        private void DatosGenerales_Click(object sender, RoutedEventArgs e)
        {
             this.RaiseEvent(new RoutedEventArgs(Expediente.DatosGeneralesClickEvent));
        }

        /// <summary>
        /// Same registration pattern as DatosGeneralesClickEvent, for the measurements section.
        /// </summary>
        public static readonly RoutedEvent MedicionesClickEvent = EventManager.RegisterRoutedEvent("MedicionesClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Menu));

        public event RoutedEventHandler MedicionesClick
        {
            add { AddHandler(MedicionesClickEvent, value); }
            remove { RemoveHandler(MedicionesClickEvent, value); }
        }

        /// <summary>
        /// Forwards the button click as MedicionesClickEvent so it bubbles to the listening
        /// container.
        /// </summary>
        private void Mediciones_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(Expediente.MedicionesClickEvent));
        }

        public static readonly RoutedEvent DietasClickEvent = EventManager.RegisterRoutedEvent("DietasClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Menu));

        public event RoutedEventHandler DietasClick
        {
            add { AddHandler(DietasClickEvent, value); }
            remove { RemoveHandler(DietasClickEvent, value); }
        }

        /// <summary>
        /// Forwards the button click as DietasClickEvent, with the same bubbling behaviour as the
        /// other section handlers.
        /// </summary>
        private void Dietas_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(Expediente.DietasClickEvent));
        }

        public static readonly RoutedEvent DiseñoPlatosClickEvent = EventManager.RegisterRoutedEvent("DiseñoPlatosClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Menu));

        public event RoutedEventHandler DiseñoPlatosClick
        {
            add { AddHandler(DiseñoPlatosClickEvent, value); }
            remove { RemoveHandler(DiseñoPlatosClickEvent, value); }
        }

        private void DiseñoPlatos_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(Expediente.DiseñoPlatosClickEvent));
        }

        public static readonly RoutedEvent EquivalentesClickEvent = EventManager.RegisterRoutedEvent("EquivalentesClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Menu));

        public event RoutedEventHandler EquivalentesClick
        {
            add { AddHandler(EquivalentesClickEvent, value); }
            remove { RemoveHandler(EquivalentesClickEvent, value); }
        }

        private void Equivalentes_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(Expediente.EquivalentesClickEvent));
        }

        public static readonly RoutedEvent RecordatoriosClickEvent = EventManager.RegisterRoutedEvent("RecordatoriosClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Menu));

        public event RoutedEventHandler RecordatoriosClick
        {
            add { AddHandler(RecordatoriosClickEvent, value); }
            remove { RemoveHandler(RecordatoriosClickEvent, value); }
        }

        /// <summary>
        /// Forwards the button click as RecordatoriosClickEvent to the listening ancestor.
        /// </summary>
        private void Recordatorios_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(Expediente.RecordatoriosClickEvent));
        }

        public static readonly RoutedEvent HabitosClickEvent = EventManager.RegisterRoutedEvent("HabitosClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Menu));

        public event RoutedEventHandler HabitosClick
        {
            add { AddHandler(HabitosClickEvent, value); }
            remove { RemoveHandler(HabitosClickEvent, value); }
        }

        private void Habitos_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(Expediente.HabitosClickEvent));
        }

        public static readonly RoutedEvent ClinicaClickEvent = EventManager.RegisterRoutedEvent("ClinicaClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Menu));

        public event RoutedEventHandler ClinicaClick
        {
            add { AddHandler(ClinicaClickEvent, value); }
            remove { RemoveHandler(ClinicaClickEvent, value); }
        }

        /// <summary>
        /// Forwards the button click as ClinicaClickEvent to the listening ancestor.
        /// </summary>
        private void Clinica_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(Expediente.ClinicaClickEvent));
        }

        public static readonly RoutedEvent LaboratorioClickEvent = EventManager.RegisterRoutedEvent("LaboratorioClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Menu));

        public event RoutedEventHandler LaboratorioClick
        {
            add { AddHandler(LaboratorioClickEvent, value); }
            remove { RemoveHandler(LaboratorioClickEvent, value); }
        }

        private void Laboratorio_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(Expediente.LaboratorioClickEvent));
        }

        public static readonly RoutedEvent SignosVitalesClickEvent = EventManager.RegisterRoutedEvent("SignosVitalesClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Menu));

        public event RoutedEventHandler SignosVitalesClick
        {
            add { AddHandler(SignosVitalesClickEvent, value); }
            remove { RemoveHandler(SignosVitalesClickEvent, value); }
        }

        private void SignosVitales_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(Expediente.SignosVitalesClickEvent));
        }

        public static readonly RoutedEvent ActividadFisicaClickEvent = EventManager.RegisterRoutedEvent("ActividadFisicaClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Menu));

        public event RoutedEventHandler ActividadFisicaClick
        {
            add { AddHandler(ActividadFisicaClickEvent, value); }
            remove { RemoveHandler(ActividadFisicaClickEvent, value); }
        }

        private void ActividadFisica_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(Expediente.ActividadFisicaClickEvent));
        }

        public static readonly RoutedEvent FotosEvolucionClickEvent = EventManager.RegisterRoutedEvent("FotosEvolucionClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Menu));

        public event RoutedEventHandler FotosEvolucionClick
        {
            add { AddHandler(FotosEvolucionClickEvent, value); }
            remove { RemoveHandler(FotosEvolucionClickEvent, value); }
        }

        /// <summary>
        /// Forwards the button click as FotosEvolucionClickEvent, the last of the twelve section
        /// events this control raises.
        /// </summary>
        private void FotosEvolucion_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(Expediente.FotosEvolucionClickEvent));
        }


        /// <summary>
        /// Produces the XmlDocument for each section object in ExportToXml. It is set in the
        /// constructor and is never null-checked before use.
        /// </summary>
        private ISerializeXMLService SerializeXMLService { get; set; }
        private ICreatePDF CreatePDFService { get; set; }

        /// <summary>
        /// Builds the "ssn" value for one clinical consultation. Each of the eleven clinical
        /// properties is an integer bitmask of ticked checkboxes, and each is decoded and appended
        /// in a fixed category order. For example, if the cardiovascular mask is 6 and its
        /// description list is [A, B, C], the result starts with the node names of A and B, each
        /// followed by "-". ExportToXml repeats this exact sequence inline, so a category added or
        /// reordered here must be changed there too to keep JSON and XML identical.
        /// </summary>
        private string ConstruirSsnClinica(Fenratix.Domain.Clinica ClinicaRow)
        {
            // Wraps the domain row in the view-side Clinica so the properties read below come from
            // the same wrapper type that ExportToXml serializes.
            var clinica = new AltaVel.Clinica(ClinicaRow) { Seccion = "clinica" };

            // One shared builder. BuilClinicalSelectedChecks appends to it and returns the same
            // instance, so the categories concatenate with no separator beyond each item's own
            // trailing "-".
            StringBuilder clinicalSsn = new StringBuilder();
            // getReversetIndex returns the mask's bits least-significant first. That is the order
            // BuilClinicalSelectedChecks expects when it pairs bit i with the i-th description
            // counted from the end.
            var cardioList = getReversetIndex(clinica.SistemaCardiovascular);
            clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, cardioList, Atributos.SituacionesPatologicas.sistemaCardiovascular);
            var diggestList = getReversetIndex(clinica.SistemaDigestivo);
            clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, diggestList, Atributos.SituacionesPatologicas.sistemaDigestivo);
            var hecesList = getReversetIndex(clinica.Heces);
            clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, hecesList, Atributos.SituacionesPatologicas.heces);
            var SistUrinary = getReversetIndex(clinica.SistemaUrinario);
            clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, SistUrinary, Atributos.SituacionesPatologicas.sistemaUrinario);
            var PieTacto = getReversetIndex(clinica.PielTacto);
            clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, PieTacto, Atributos.SituacionesPatologicas.pielTacto);
            var Intoleranciaslimentarias = getReversetIndex(clinica.IntoleranciasAlimentarias);
            clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, Intoleranciaslimentarias, Atributos.SituacionesPatologicas.intoleranciasAlimentarias);
            var GlandulasMetabolismo = getReversetIndex(clinica.GlandulasMetabolismo);
            clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, GlandulasMetabolismo, Atributos.SituacionesPatologicas.glandulasMetabolismo);
            var ojosLists = getReversetIndex(clinica.Ojos);
            clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, ojosLists, Atributos.SituacionesPatologicas.ojos);
            var CabelloList = getReversetIndex(clinica.Cabello);
            clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, CabelloList, Atributos.SituacionesPatologicas.cabello);
            var Bocalist = getReversetIndex(clinica.Boca);
            clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, Bocalist, Atributos.SituacionesPatologicas.boca);
            var VariosList = getReversetIndex(clinica.Varios);
            clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, VariosList, Atributos.SituacionesPatologicas.varios);

            // When every mask is 0, no bit is 1, so the result is an empty string.
            return clinicalSsn.ToString();
        }

        public string ExportJsonMediciones(Paciente pacientSelectedToExport)
        {
            string JsonString = string.Empty;

            try
            {
                var paciente = new Paciente(pacientSelectedToExport.ID);
                // Datos personales del paciente seleccionado
                InfoPaciente persDataInfo = new InfoPaciente();
                persDataInfo.DatosPacient = paciente;
                MapperClass mappObj = new MapperClass();
                StringBuilder dataObject = new StringBuilder();
                Criteria criId = new Criteria("Paciente.ID", paciente.ID, CriteriaOperator.Equal);

                #region Data Mediciones

                var queryMediciones = new Query();
                queryMediciones.Criteria.Add(criId);

                #endregion

            }
            catch(Exception ex)
                   {

                   }

            return JsonString;
        
        }

        /// <summary>
        /// Numbers each entry from nId upward and joins them as "n-entry|" with a trailing bar. For
        /// example, ["a","b"] with nId 3 gives "3-a|4-b|", and an empty list gives "". nId is a
        /// value parameter, so the caller's counter is not advanced. Callers add the list count
        /// themselves.
        /// </summary>
        private string JoinList(List<string> consultasList,int nId = 0)
        {
            string joined = string.Empty;
            foreach (var consulta in consultasList)
            {
                // String concatenation in a loop. Each pass copies the whole string built so far.
                joined = joined + nId + "-" + consulta +"|";
                nId++;
            }
            return joined;
        }

        /// <summary>
        /// Gathers all consultations of one patient, builds one JSON document and sends it with the
        /// given credentials through the web-service proxy. The proxy's reply is returned. Any
        /// exception thrown while querying, building or sending is shown in a message box and
        /// swallowed. In that case the method returns an empty string, unless the failure came
        /// after the reply was assigned.
        /// </summary>
        public string ExportJSon(string usuario, string contraseina, Paciente pacientSelectedToExport)
        {
            string respuesta = string.Empty;

            try
            {

                // Builds a new Paciente from the selected patient's ID rather than using the
                // passed object. All personal fields in the envelope come from this instance.
                var paciente = new Paciente(pacientSelectedToExport.ID);
                // Datos personales del paciente seleccionado
                InfoPaciente persDataInfo = new InfoPaciente();
                persDataInfo.DatosPacient = paciente;
                MapperClass mappObj = new MapperClass();
                StringBuilder dataObject = new StringBuilder();
                // A single criterion instance is added to every section query below, so all of
                // them filter on the same patient ID.
                Criteria criId = new Criteria("Paciente.ID", paciente.ID, CriteriaOperator.Equal);

                #region Data Actividad Fisica

                var queryActividadFisica = new Query();
                queryActividadFisica.Criteria.Add(criId);
                // One query per section. The lists are read only after all queries have run, so a
                // data error in any section aborts the whole export before anything is sent.
                var lista_actividad_fisica = DataContext.GetByCriteria<Fenratix.Domain.ActividadFisica>(queryActividadFisica);

                #endregion

                #region Data Mediciones

                var queryMediciones = new Query();
                queryMediciones.Criteria.Add(criId);
                var lista_mediciones = DataContext.GetByCriteria<Fenratix.Domain.Medicion>(queryMediciones);

                #endregion

                #region Data Habitos

                var queryHabitos = new Query();
                queryHabitos.Criteria.Add(criId);
                var lista_habitos = DataContext.GetByCriteria<Fenratix.Domain.Habito>(queryHabitos);

                #endregion

                #region Data Clinica

                var queryClinica = new Query();
                queryClinica.Criteria.Add(criId);
                var lista_clinica = DataContext.GetByCriteria<Fenratix.Domain.Clinica>(queryClinica);

                #endregion

                #region Data Laboratorio

                var queryLaboratorio = new Query();
                queryLaboratorio.Criteria.Add(criId);
                var lista_laboratorio = DataContext.GetByCriteria<Fenratix.Domain.Laboratorio>(queryLaboratorio);

                #endregion

                #region Data Signos Vitales

                var queryVitales = new Query();
                queryVitales.Criteria.Add(criId);
                var lista_vitales = DataContext.GetByCriteria<Fenratix.Domain.SignoVital>(queryVitales);

                #endregion

                #region Data Equivalentes

                var queryEquivalentes = new Query();
                queryEquivalentes.Criteria.Add(criId);
                var lista_equivalentes = DataContext.GetByCriteria<Equivalente>(queryEquivalentes);

                #endregion

                #region Data Dieta - Recordatorio

                var queryAlimentosDieta = new Query();
                queryAlimentosDieta.Criteria.Add(criId);
                var lista_AlimentoDieta = DataContext.GetByCriteria<AlimentoDieta>(queryAlimentosDieta);

                // Tipo is trimmed and lower-cased before comparison, so " Dieta " also counts.
                // Rows with any other Tipo are in neither list. A row with a null Tipo throws here
                // and ends the export through the catch.
                IList<AlimentoDieta> DietList = lista_AlimentoDieta.Where(x => x.Tipo.ToLower().Trim().Equals("dieta")).ToList();
                IList<AlimentoDieta> RecorList = lista_AlimentoDieta.Where(x => x.Tipo.ToLower().Trim().Equals("recordatorio")).ToList();

                // Groups by the Dia value, so each distinct day becomes one DietaModel. Rows of
                // different times on the same date form separate groups only if Dia carries a time
                // part.
                var dietGrouping = from x in DietList group x by x.Dia;
                var recGrouping = from x in RecorList group x by x.Dia;

                IList<DietaModel> dieta_data_items = new List<DietaModel>();
                IList<DietaModel> recor_data_items = new List<DietaModel>();

                foreach (var grupo in dietGrouping)
                {

                    // The "cat_dietas" label passed here is the one the diet model gets. The JSON
                    // loop below reads only its FechaConsulta and IngestasEnDieta.
                    dieta_data_items.Add(SaveInFormat.BuildDietaModel("cat_dietas", grupo.ToList(), grupo.Key, paciente.ID));
                }

                foreach (var grupo in recGrouping)
                {

                    recor_data_items.Add(SaveInFormat.BuildDietaModel("recordatorio", grupo.ToList(), grupo.Key, paciente.ID));
                }
                #endregion

                #region "JSON"

                // This JObject is replaced in the "Parsear" region. Until then, all section
                // objects are collected in objetos_json.
                JObject json = new JObject();
                // Holds anonymous objects of different shapes. JObject.FromObject serializes each
                // one by its runtime properties, so every section keeps its own field set inside
                // "data".
                List<object> objetos_json = new List<object>();

                #region "Mediciones"

                // Each section block follows the same shape: one object per row, tipo always
                // "consulta", seccion naming the section, and datos starting with the consultation
                // date as yyyy-MM-dd.
                if (lista_mediciones.Count > 0)
                {
                    for (int x = 0; x < lista_mediciones.Count; x++)
                    {
                        var medicion = lista_mediciones[x];

                        // Properties written without a name keep their C# property names as JSON
                        // keys, for example "Estatura" or "PliegueBicep". ActividadFisica is the
                        // only computed value and is sent as the stored value plus 10, so a stored
                        // 2 is sent as 12.
                        var consultaMediciones = new
                        {
                            tipo = "consulta",
                            seccion = "mediciones",
                            datos = new
                            {
                                fecha = medicion.FechaConsulta.ToString("yyyy-MM-dd"), medicion.Estatura, medicion.Peso, medicion.Grasa,
                                ActividadFisica = (medicion.ActividadFisica + 10),
                                medicion.PliegueBicep, medicion.PliegueTricep, medicion.PliegueSubescapular, medicion.PliegueSupraileaco,
                                medicion.PliegueIleocrestal,
                                medicion.PliegueAbdominal, medicion.PliegueMuslo, medicion.PlieguePantorrilla, medicion.PliegueAxilar,
                                medicion.PlieguePectoral,
                                medicion.PerMunieca, medicion.PerCintura, medicion.PerCadera, medicion.PerBrazoRelajado,
                                medicion.PerBrazoContraido,
                                medicion.PerCefalico, medicion.PerCuello, medicion.PerMesoesternal, medicion.PerUmbilical, medicion.PerMuslo,
                                medicion.PerPantorrilla,
                                medicion.PerTobillo, medicion.PerAntebrazo, medicion.DiaHumero, medicion.DiaFemur, medicion.DiaBiacromial,
                                medicion.DiaToraxTransverso,
                                medicion.DiaToraxAntero, medicion.DiaBileocrestal, medicion.DiaBimaleolar, medicion.DiaPieLongitud,
                                medicion.DiaPieTransverso,
                                medicion.DiaBiestiloideoMunieca, medicion.DiaManoLongitud, medicion.DiaManoTransverso
                            }
                        };

                        objetos_json.Add(consultaMediciones);
                    }
                }
                #endregion

                #region "Dieta"

                 // Builds one "dietas" object per day group. Each meal field holds a JoinList
                 // string, and a meal with no foods stays an empty string.
                 if (dieta_data_items.Count > 0)
                 {
                     for (int j = 0; j < dieta_data_items.Count; j++)
                     {
                         string aldespertar = string.Empty, desayuno = string.Empty, mediodia = string.Empty,
                                comida = string.Empty, mediatarde = string.Empty, cena = string.Empty;

                         // The order counter runs across all meals of the same day instead of
                         // restarting per meal. With 2 breakfast foods and 3 lunch foods,
                         // breakfast gets "1-…|2-…|" and lunch continues at 3, 4 and 5, in the
                         // order the meals appear in IngestasEnDieta.
                         int orden = 1;
                         DietaModel dietData = dieta_data_items[j];

                         #region "Mis ingestas"

                         foreach (Ingesta ingesta in dietData.IngestasEnDieta)
                         {
                             // The meal name is trimmed and upper-cased before matching, so
                             // "Desayuno " matches DESAYUNO. A name outside the six cases is
                             // skipped and does not advance the counter. If a meal name appears
                             // twice in one day, the later one replaces the earlier string.
                             switch (ingesta.Nombre.ToUpper().Trim())
                             {
                                 case "ALDESPERTAR":
                                      {
                                          // The join uses the current order as the starting number
                                          // and then advances it by the number of foods, which
                                          // keeps the numbering continuous for the next meal.
                                          aldespertar = JoinList(ingesta.Alimento, orden);
                                          orden += ingesta.Alimento.Count;
                                          break;
                                      }
                                 case "DESAYUNO":
                                     {
                                         desayuno = JoinList(ingesta.Alimento, orden);
                                         orden += ingesta.Alimento.Count;
                                         break;
                                     }
                                 case "MEDIODIA":
                                     {
                                         mediodia = JoinList(ingesta.Alimento, orden);
                                         orden += ingesta.Alimento.Count;
                                         break;
                                     }
                                 case "COMIDA":
                                     {
                                         comida = JoinList(ingesta.Alimento, orden);
                                         orden += ingesta.Alimento.Count;
                                         break;
                                     }
                                 case "MEDIATARDE":
                                     {
                                         mediatarde = JoinList(ingesta.Alimento, orden);
                                         orden += ingesta.Alimento.Count;
                                         break;
                                     }
                                 case "CENA":
                                     {
                                         cena = JoinList(ingesta.Alimento, orden);
                                         orden += ingesta.Alimento.Count;
                                         break;
                                     }

                             }
                         }
                         #endregion

                         #region "Dietas"

                             // The six meal strings sit directly under datos with their variable
                             // names as keys, next to the date of the day group.
                             var consultaDietas = new
                             {
                                 tipo = "consulta",
                                 seccion = "dietas",
                                 datos = new
                                 {
                                     fecha = dietData.FechaConsulta.ToString("yyyy-MM-dd"), aldespertar,
                                     desayuno, mediodia,
                                     comida, mediatarde, cena
                                 }
                             };
                             objetos_json.Add(consultaDietas);

                         #endregion
                     }
                 }
                #endregion

                #region "Equivalentes"

                 // Each equivalence row is mapped twice, once for each of the two properties sent.
                 // Both mappings read the same source row.
                 if (lista_equivalentes.Count > 0)
                 {
                     for (int y = 0; y < lista_equivalentes.Count; y++)
                     {
                         Fenratix.Domain.Equivalente equivalentes = lista_equivalentes[y];

                         var consultaEquivalentes = new
                         {
                             tipo = "consulta",
                             seccion = "equivalentes",
                             datos = new
                             {
                                 fecha = equivalentes.FechaConsulta.ToString("yyyy-MM-dd"),
                                 equivalencias = mappObj.MappEquivalencias(equivalentes).GetEquivalents,
                                 basicos = mappObj.MappEquivalencias(equivalentes).GetBasicos
                             }
                         };

                         objetos_json.Add(consultaEquivalentes);
                     }
                 }

                #endregion

                #region "Recordatorio"

                 // The recall section is built straight from RecorList rows, not from the
                 // DietaModel groups. Each distinct Dia value becomes one "rec24" object.
                 if (RecorList.Count > 0)
                 {
                     foreach (DateTime fechaConsulta in RecorList.Select(recor => recor.Dia).Distinct())
                     {
                         string aldespertar = string.Empty, desayuno = string.Empty, mediodia = string.Empty,
                      comida = string.Empty, mediatarde = string.Empty, cena = string.Empty;

                         // Numbering restarts at 1 for each recall day and then runs across its
                         // meals, as in the diet section.
                         int orden = 1;

                         // Meal names are de-duplicated with exact, case-sensitive comparison
                         // here, while the food filter below compares them upper-cased.
                         foreach (string ingesta in RecorList.Where(recordatorio => recordatorio.Dia == fechaConsulta)
                                                            .Select(recordatorio => recordatorio.Ingesta)
                                                            .Distinct())
                         {
                             #region "Mis Ingestas"

                             // Each entry is encoded as its food's "OnLineId-Gramos" before JoinList
                             // prefixes its order number. Example: "1-17-120|".
                             var elementos = RecorList.Where(recordatorio => recordatorio.Dia == fechaConsulta
                                                                           && recordatorio.Ingesta.ToUpper() == ingesta.ToUpper())
                                                    .Select(recordatorio => recordatorio.Alimento.OnLineId + "-"+recordatorio.Gramos.ToString()).ToList();

                             // The same six meal names as the diet section. Unknown names are
                             // skipped without moving the counter.
                             switch (ingesta.ToUpper().Trim())
                             {
                                 case "ALDESPERTAR":
                                     {
                                         aldespertar = JoinList(elementos, orden);
                                         orden += elementos.Count;
                                         break;
                                     }
                                 case "DESAYUNO":
                                     {
                                         desayuno = JoinList(elementos, orden);
                                         orden += elementos.Count;
                                         break;
                                     }
                                 case "MEDIODIA":
                                     {
                                         mediodia = JoinList(elementos, orden);
                                         orden += elementos.Count;
                                         break;
                                     }
                                 case "COMIDA":
                                     {
                                         comida = JoinList(elementos, orden);
                                         orden += elementos.Count;
                                         break;
                                     }
                                 case "MEDIATARDE":
                                     {
                                         mediatarde = JoinList(elementos, orden);
                                         orden += elementos.Count;
                                         break;
                                     }
                                 case "CENA":
                                     {
                                         cena = JoinList(elementos, orden);
                                         orden += elementos.Count;
                                         break;
                                     }

                             }

                             #endregion
                         }

                         // Fields missing from that day's rows are sent as empty strings, so the
                         // receiver always gets all six meal keys.
                         var consultaRecordatorio = new
                         {
                             tipo = "consulta",
                             seccion = "rec24",
                             datos = new
                             {
                                 fecha = fechaConsulta.ToString("yyyy-MM-dd"), aldespertar, desayuno, mediodia,
                                 comida, mediatarde, cena
                             }
                         };

                         objetos_json.Add(consultaRecordatorio);

                     }

                 }
                 #endregion

                #region "Habitos"
                // Habit frequencies go out under their property names. The ten question answers
                // are sent as integers through Convert.ToInt32.
                if (lista_habitos.Count > 0)
                {
                    foreach (Fenratix.Domain.Habito habito in lista_habitos)
                    {
                        var consultaHabitos = new
                        {
                            tipo = "consulta",
                            seccion = "habitos",
                            datos = new
                            {
                                fecha = habito.FechaConsulta.ToString("yyyy-MM-dd"), habito.FqFrutas,
                                habito.FqVerduras, habito.FqCereales, habito.FqCerealesGrasa,
                                habito.FqLeguminosas, habito.FqOAMBG,
                                habito.FqOABG, habito.FqOAMG, habito.FqOAAG,
                                habito.FqLecheDescremada, habito.FqLecheSemidescremada,
                                habito.FqLecheEntera, habito.FqAzucar, habito.FqGrasa,
                                Pregunta1 = Convert.ToInt32(habito.Pregunta1),
                                Pregunta2 = Convert.ToInt32(habito.Pregunta2), Pregunta3 = Convert.ToInt32(habito.Pregunta3), Pregunta4 = Convert.ToInt32(habito.Pregunta4),
                                Pregunta5 = Convert.ToInt32(habito.Pregunta5), Pregunta6 = Convert.ToInt32(habito.Pregunta6), Pregunta7 = Convert.ToInt32(habito.Pregunta7),
                                Pregunta8 = Convert.ToInt32(habito.Pregunta8), Pregunta9 = Convert.ToInt32(habito.Pregunta9),
                                Pregunta10 = Convert.ToInt32(habito.Pregunta10)
                            }
                        };
                        objetos_json.Add(consultaHabitos);
                    }
                }

                #endregion

                #region "Clinica"
                if (lista_clinica.Count > 0)
                {
                    foreach (Fenratix.Domain.Clinica clinica in lista_clinica)
                    {
                        // ssn carries the ticked clinical checkboxes as the "-"-terminated name
                        // string built by ConstruirSsnClinica. It is empty when nothing is ticked.
                        var consultaClinica = new
                        {
                            tipo = "consulta",
                            seccion = "clinica",
                            datos = new
                            {
                                fecha = clinica.FechaConsulta.ToString("yyyy-MM-dd"),
                                clinica.SignosGenerales, clinica.NotaInterconsulta,
                                clinica.Tratamiento, clinica.Diagnostico, clinica.Pronostico,
                                ssn = ConstruirSsnClinica(clinica)
                            }
                        };

                        objetos_json.Add(consultaClinica);
                    }
                }

                #endregion

                #region "Laboratorio"

                // Laboratory values are copied one to one under their property names, with no
                // conversion.
                if (lista_laboratorio.Count > 0)
                {
                    foreach (Fenratix.Domain.Laboratorio laboratorio in lista_laboratorio)
                    {

                        var consultaLaboratorio = new
                        {
                            tipo = "consulta",
                            seccion = "lab",
                            datos = new
                            {
                                fecha = laboratorio.FechaConsulta.ToString("yyyy-MM-dd"),
                                laboratorio.Sodio, laboratorio.AcidoUrico, laboratorio.Potasio,
                                laboratorio.Cloro, laboratorio.Bioxido,
                                laboratorio.Glucosa, laboratorio.Creatinina, laboratorio.Albumina,
                                laboratorio.Calcio, laboratorio.Fosforo, laboratorio.Colesterol,
                                laboratorio.Trigliceridos, laboratorio.Eritrocitos,
                                laboratorio.Hemoglobina, laboratorio.Hematocrito, laboratorio.VolumenCM,
                                laboratorio.HemoglobinaCM, laboratorio.ConcentracionHemoglobinaCM,
                                laboratorio.PH, laboratorio.Proteinas, laboratorio.GlucosaOrina, laboratorio.Cetona,
                                laboratorio.Sangre, laboratorio.Bilirrubina, laboratorio.Nitritos
                            }
                        };
                        objetos_json.Add(consultaLaboratorio);   

                    }
                }

                #endregion

                #region "Vitales"

                // Vital signs are copied one to one under their property names.
                if (lista_vitales.Count > 0)
                {
                    foreach (Fenratix.Domain.SignoVital vitales in lista_vitales)
                    {
                        var consultaVitales = new
                        {
                            tipo = "consulta",
                            seccion = "vitales",
                            datos = new
                            {
                                fecha = vitales.FechaConsulta.ToString("yyyy-MM-dd"),
                                vitales.PresionSistolica, vitales.PresionDiastolica,
                                vitales.Respiraciones, vitales.TempBoca, vitales.TempIngle,
                                vitales.TempAxila, vitales.TempRecto, vitales.PulsoCarotideo,
                                vitales.PulsoRadial, vitales.PulsoAxilar, vitales.PulsoBraquial,
                                vitales.PulsoFemoral, vitales.PulsoPopliteo, vitales.PulsoPedio,
                                vitales.PulsoTibial
                            }
                        };

                        objetos_json.Add(consultaVitales);
                    }
                }

                #endregion

                #region "Deporte"

                // Physical-activity rows are copied one to one, with the date formatted like the
                // other sections.
                if (lista_actividad_fisica.Count > 0)
                {
                    foreach (Fenratix.Domain.ActividadFisica deporte in lista_actividad_fisica)
                    {
                        var consultaDeporte = new
                        {
                            tipo = "consulta",
                            seccion = "deporte",
                            datos = new
                            {
                                fecha = deporte.FechaConsulta.ToString("yyyy-MM-dd"), deporte.Peso,
                                deporte.Actividades, deporte.LugarActividades, deporte.DuracionActividades,
                                deporte.FrecuenciaCardiacaPromedio, deporte.FrecuenciaCardiacaMaxima, deporte.TipoActividad
                            }
                        };

                        objetos_json.Add(consultaDeporte);
                    }
                }
                #endregion

                #region "Parsear"

                 // The envelope has tipo "exp" and seccion "alta". The alta object holds the
                 // patient's personal data under short keys, and data holds every section object
                 // gathered above, in section order. The three frequency fields are sent as the
                 // stored value minus one, so a stored 1 is sent as 0.
                 json = JObject.FromObject(new
                 {
                     tipo = "exp",
                     seccion = "alta",
                     alta = (
                              new { identicomplet = persDataInfo.DatosPacient.Nombre,
                                     estudios = persDataInfo.DatosPacient.Escolaridad,
                                     sexo = persDataInfo.DatosPacient.SexoParsed,
                                     naci = persDataInfo.DatosPacient.FechaDeNacimiento.ToString("yyyy-MM-dd"),
                                     estado = persDataInfo.DatosPacient.Estado,
                                     ciudad = persDataInfo.DatosPacient.Ciudad,
                                     telefax = persDataInfo.DatosPacient.Telefono,
                                     email = persDataInfo.DatosPacient.Email,
                                     domicilio = persDataInfo.DatosPacient.Domicilio,
                                     motivo = persDataInfo.DatosPacient.Motivo,
                                     patologicos = persDataInfo.DatosPacient.Patologias,
                                     examenes = persDataInfo.DatosPacient.Estudios,
                                     cirugias = persDataInfo.DatosPacient.Cirugias,
                                     alergias = persDataInfo.DatosPacient.Alergias,
                                     vacunas = persDataInfo.DatosPacient.Vacunas,
                                     antecedentes = persDataInfo.DatosPacient.Antecedentes,
                                     sangre = persDataInfo.DatosPacient.TipoDeSangre,
                                     actividad = persDataInfo.DatosPacient.ActividadLaboral,
                                     describ = persDataInfo.DatosPacient.DescripcionLaboral,
                                     estres = persDataInfo.DatosPacient.NivelDeEstres,
                                     vege = persDataInfo.DatosPacient.Vegetariano,
                                     depor = persDataInfo.DatosPacient.Deportes,
                                     ncigarros = persDataInfo.DatosPacient.CigarroCantidad,
                                     nalcohol = persDataInfo.DatosPacient.AlcoholCantidad,
                                     cigarro_frec = persDataInfo.DatosPacient.CigarroFrecuencia - 1,
                                     alcohol_frec = persDataInfo.DatosPacient.AlcoholFrecuencia - 1,
                                     droga = persDataInfo.DatosPacient.DrogaFrecuencia - 1
                                 }
                             ),
                     data = (from valor in objetos_json
                             select valor)
                 });
                #endregion

                #endregion

                #region "PROXY WEB SERVICES"

                // Generated SOAP proxy for the remote service. It is created per call, and its
                // endpoint comes from the proxy's own settings.
                var server = new com.valrania.server();

                // The third argument is always an empty string. The whole JSON document travels as
                // a single string parameter, and the returned value becomes the method's result.
                respuesta = server.saveDatos(usuario, contraseina, string.Empty, json.ToString());
 
                #endregion
            }
            catch (Exception error)
            {
                // Errors from queries, JSON building or the remote call all end here. The user
                // sees only the exception message, and the caller gets the empty or partial
                // respuesta.
                System.Windows.MessageBox.Show(error.Message);
            }

            return respuesta;
        
        }

        /// <summary>
        /// Asks the user for a file name, then serializes every section of the patient's record
        /// into XML fragments. The fragments are concatenated under a single paciente root and
        /// written to that file. Cancelling the dialog does nothing. A name without a .xml ending
        /// shows a message and writes nothing.
        /// </summary>
        public void ExportToXml(Paciente pacientSelectedToExport)
        {
            var paciente = new Paciente(pacientSelectedToExport.ID);
            // Ookii's Vista-style save dialog. ShowDialog returns a nullable bool, which is why it
            // is compared with true.
            var saveFileDialog = new VistaSaveFileDialog();
            saveFileDialog.Filter = "Archivos XML|*.xml|Todos los archivos |*.*";
            // The suggested name comes from the patient's name, the current time and the
            // "Expediente" label, with ".xml" appended.
            saveFileDialog.FileName = SaveInFormat.CreateName(paciente.Nombre, DateTime.Now, "Expediente", "") + ".xml" ;

            if (saveFileDialog.ShowDialog() == true)
            {
                string extFile = saveFileDialog.FileName.Substring(saveFileDialog.FileName.Length - 4, 4);

                if (extFile.ToLower().Equals(".xml"))
                {
                    // Datos personales del paciente seleccionado
                    InfoPaciente persDataInfo = new InfoPaciente();
                    persDataInfo.DatosPacient = paciente;

                    MapperClass mappObj = new MapperClass();

                    StringBuilder dataObject = new StringBuilder();


                    // Same per-patient criterion and section queries as ExportJSon. The two
                    // exports read the same data and differ only in output format.
                    Criteria criId = new Criteria("Paciente.ID", paciente.ID, CriteriaOperator.Equal);

                    #region Data Actividad Fisica

                    var queryActividadFisica = new Query();
                    queryActividadFisica.Criteria.Add(criId);
                    var lista_actividad_fisica = DataContext.GetByCriteria<Fenratix.Domain.ActividadFisica>(queryActividadFisica);

                    #endregion

                    #region Data Mediciones

                    var queryMediciones = new Query();
                    queryMediciones.Criteria.Add(criId);
                    var lista_mediciones = DataContext.GetByCriteria<Fenratix.Domain.Medicion>(queryMediciones);

                    #endregion

                    #region Data Habitos

                    var queryHabitos = new Query();
                    queryHabitos.Criteria.Add(criId);
                    var lista_habitos = DataContext.GetByCriteria<Fenratix.Domain.Habito>(queryHabitos);

                    #endregion

                    #region Data Clinica

                    var queryClinica = new Query();
                    queryClinica.Criteria.Add(criId);
                    var lista_clinica = DataContext.GetByCriteria<Fenratix.Domain.Clinica>(queryClinica);

                    #endregion

                    #region Data Laboratorio

                    var queryLaboratorio = new Query();
                    queryLaboratorio.Criteria.Add(criId);
                    var lista_laboratorio = DataContext.GetByCriteria<Fenratix.Domain.Laboratorio>(queryLaboratorio);

                    #endregion

                    #region Data Signos Vitales

                    var queryVitales = new Query();
                    queryVitales.Criteria.Add(criId);
                    var lista_vitales = DataContext.GetByCriteria<Fenratix.Domain.SignoVital>(queryVitales);

                    #endregion

                    #region Data Equivalentes

                    var queryEquivalentes = new Query();
                    queryEquivalentes.Criteria.Add(criId);
                    var lista_equivalentes = DataContext.GetByCriteria<Fenratix.Domain.Equivalente>(queryEquivalentes);

                    #endregion

                    #region Data Dieta - Recordatorio

                    var queryAlimentosDieta = new Query();
                    queryAlimentosDieta.Criteria.Add(criId);
                    var lista_AlimentoDieta = DataContext.GetByCriteria<Fenratix.Domain.AlimentoDieta>(queryAlimentosDieta);

                    // Same split and per-day grouping as in ExportJSon. Here the DietaModel
                    // objects themselves are serialized, so the "cat_dietas" and "recordatorio"
                    // labels reach the XML.
                    IList<AlimentoDieta> DietList = lista_AlimentoDieta.Where(x => x.Tipo.ToLower().Trim().Equals("dieta")).ToList();
                    IList<AlimentoDieta> RecorList = lista_AlimentoDieta.Where(x => x.Tipo.ToLower().Trim().Equals("recordatorio")).ToList();

                    var dietGrouping = from x in DietList group x by x.Dia;
                    var recGrouping = from x in RecorList group x by x.Dia;

                    IList<DietaModel> dieta_data_items = new List<DietaModel>();
                    IList<DietaModel> recor_data_items = new List<DietaModel>();

                    foreach (var grupo in dietGrouping)
                    {

                        dieta_data_items.Add(SaveInFormat.BuildDietaModel("cat_dietas", grupo.ToList(), grupo.Key, paciente.ID));
                    }

                    foreach (var grupo in recGrouping)
                    {

                        recor_data_items.Add(SaveInFormat.BuildDietaModel("recordatorio", grupo.ToList(), grupo.Key, paciente.ID));
                    }

                    #endregion

                    // An empty-prefix, empty-namespace mapping tells XmlSerializer not to add its
                    // default xmlns:xsi and xmlns:xsd declarations to the root of each fragment.
                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    ns.Add(string.Empty, string.Empty);

                    #region PACIENTE
                    // Sets the section marker on the patient object before serializing, so the
                    // fragment is labelled as the patient section.
                    persDataInfo.DatosPacient.Seccion = "px_novo";
                    var pacientdata = SerializeXMLService.CreateXML(persDataInfo.DatosPacient, ns);
                    // The declaration has to go before InnerXml is appended. Otherwise every
                    // fragment would carry its own "<?xml …?>" inside the paciente root, which a
                    // parser rejects.
                    dataObject.Append(DeleteDeclaration(pacientdata).InnerXml.ToString());

                    #endregion

                    #region DIETAS

                    #region "MyCode"

                    foreach (var dieta in dieta_data_items)
                    {
                        // Diet models are serialized with null namespaces, so any xmlns:xsd and
                        // xmlns:xsi attributes they receive are left to the global Replace before
                        // the file is written.
                        var programDataXml = SerializeXMLService.CreateXML(dieta, null);
                        dataObject.Append(DeleteDeclaration(programDataXml).InnerXml.ToString());
                    }

               

                    foreach (var recordatorio in recor_data_items)
                    {
                        var programDataXml = SerializeXMLService.CreateXML(recordatorio, null);
                        dataObject.Append(DeleteDeclaration(programDataXml).InnerXml.ToString());
                    }
                    #endregion

                    #endregion

                    #region EQUIVALENTES

                    // Equivalences are mapped to the ClasesExpediente shape before serialization
                    // and tagged "equivalentes".
                    foreach (Fenratix.Domain.Equivalente equivalente in lista_equivalentes)
                    {
                        AltaVel.ClasesExpediente.Equivalentes equivalenteMapeado = mappObj.MappEquivalencias(equivalente);
                        equivalenteMapeado.Seccion = "equivalentes";
                        var programDataXml = SerializeXMLService.CreateXML(equivalenteMapeado, ns);
                        // The replaced text must match exactly, including the surrounding spaces
                        // and the d2p1 prefix. Any change in how the serializer writes nil
                        // attributes would leave them in the output.
                        dataObject.Append(DeleteDeclaration(programDataXml).InnerXml.ToString().Replace(
                            " d2p1:nil=\"true\" xmlns:d2p1=\"http://www.w3.org/2001/XMLSchema-instance\" ", "" // ELIMINAMOS ESTA CADENA PORQUE YA LA HARIA EN EL XSL
                            ));
                    }
                    #endregion

                    #region SIGNOS VITALES
                    foreach (Fenratix.Domain.SignoVital vitales in lista_vitales)
                    {
                        // Wraps the domain row in the view type and sets its section marker before
                        // serialization.
                        var vital = new AltaVel.SignoVital(vitales) { Seccion = "vitales" };
                        var programDataXml = SerializeXMLService.CreateXML(vital, ns);
                        // Eliminamos los nodos con valor en null bajo un criterio estricto definido
                        XDocument withoutNil = SaveInFormat.ToXDocument(programDataXml);
                        // Round-trips through XDocument so the helper can drop value-less nodes.
                        // The result is converted back because DeleteDeclaration and the rest of
                        // the pipeline work on XmlDocument.
                        var newXml = XmlSerializationHelper.RemoveEmptyValues(withoutNil);
                        programDataXml = SaveInFormat.ToXmlDocument(newXml);
                        dataObject.Append(DeleteDeclaration(programDataXml).InnerXml.ToString().Replace(
                            " d2p1:nil=\"true\" xmlns:d2p1=\"http://www.w3.org/2001/XMLSchema-instance\" ", "" // ELIMINAMOS ESTA CADENA PORQUE YA LA HARIA EN EL XSL
                            ));
                    }
                    #endregion

                    #region LABORATORIOS
                    foreach (Fenratix.Domain.Laboratorio laboratiorio in lista_laboratorio)
                    {
                        // Wraps the laboratory row and tags it "lab", the same section name the
                        // JSON export uses.
                        var lab = new AltaVel.Laboratorio(laboratiorio) { Seccion = "lab" };
                        var programDataXml = SerializeXMLService.CreateXML(lab, ns);
                        // Eliminamos los nodos con valor en null bajo un criterio estricto definido
                        XDocument withoutNil = SaveInFormat.ToXDocument(programDataXml);
                        var newXml = XmlSerializationHelper.RemoveEmptyValues(withoutNil);
                        programDataXml = SaveInFormat.ToXmlDocument(newXml);
                        // The fragment has gone through the same empty-value cleanup as the vital
                        // signs before being appended.
                        dataObject.Append(DeleteDeclaration(programDataXml).InnerXml.ToString());
                    }
                    #endregion

                    #region CLINICA
                    foreach (Fenratix.Domain.Clinica clinica in lista_clinica)
                    {

                        // Wraps the clinical row so its bitmask properties can be decoded below.
                        var clinicaObj = new AltaVel.Clinica(clinica) { Seccion = "clinica" };

                        var programDataXml = SerializeXMLService.CreateXML(clinicaObj, ns);
                        // Bloque de datos añadido
                        StringBuilder clinicalSsn = new StringBuilder();
                        // Repeats ConstruirSsnClinica step for step, including the category order,
                        // so the XML ssn matches the JSON one.
                        var cardioList = getReversetIndex(clinicaObj.SistemaCardiovascular);
                        clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, cardioList, Atributos.SituacionesPatologicas.sistemaCardiovascular);
                        var diggestList = getReversetIndex(clinicaObj.SistemaDigestivo);
                        clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, diggestList, Atributos.SituacionesPatologicas.sistemaDigestivo);
                        var hecesList = getReversetIndex(clinicaObj.Heces);
                        clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, hecesList, Atributos.SituacionesPatologicas.heces);
                        var SistUrinary = getReversetIndex(clinicaObj.SistemaUrinario);
                        clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, SistUrinary, Atributos.SituacionesPatologicas.sistemaUrinario);
                        var PieTacto = getReversetIndex(clinicaObj.PielTacto);
                        clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, PieTacto, Atributos.SituacionesPatologicas.pielTacto);
                        var Intoleranciaslimentarias = getReversetIndex(clinicaObj.IntoleranciasAlimentarias);
                        clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, Intoleranciaslimentarias, Atributos.SituacionesPatologicas.intoleranciasAlimentarias);
                        var GlandulasMetabolismo = getReversetIndex(clinicaObj.GlandulasMetabolismo);
                        clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, GlandulasMetabolismo, Atributos.SituacionesPatologicas.glandulasMetabolismo);
                        var ojosLists = getReversetIndex(clinicaObj.Ojos);
                        clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, ojosLists, Atributos.SituacionesPatologicas.ojos);
                        var CabelloList = getReversetIndex(clinicaObj.Cabello);
                        clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, CabelloList, Atributos.SituacionesPatologicas.cabello);
                        var Bocalist = getReversetIndex(clinicaObj.Boca);
                        clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, Bocalist, Atributos.SituacionesPatologicas.boca);
                        var VariosList = getReversetIndex(clinicaObj.Varios);
                        clinicalSsn = BuilClinicalSelectedChecks(clinicalSsn, VariosList, Atributos.SituacionesPatologicas.varios);
                        // Must run after serialization, because it inserts the ssn element into
                        // the serialized document, not into the object.
                        programDataXml = AddClinicalCheckBox(programDataXml, clinicalSsn.ToString());

                        dataObject.Append(DeleteDeclaration(programDataXml).InnerXml.ToString().Replace(
                            " d2p1:nil=\"true\" xmlns:d2p1=\"http://www.w3.org/2001/XMLSchema-instance\" ", "" // ELIMINAMOS ESTA CADENA PORQUE YA LA HARIA EN EL XSL
                            ));
                    }
                    #endregion

                    #region HABITOS

                    #region "Habitos"
                    // Habits go through RemoveNotCheckQuestions instead of RemoveEmptyValues, so
                    // their question nodes are pruned by that helper's own rule.
                    foreach (Fenratix.Domain.Habito habitos in lista_habitos)
                    {
                        var habito = new AltaVel.Habito(habitos) { Seccion = "habitos" };
                        var programDataXml = SerializeXMLService.CreateXML(habito, ns);
                         XDocument withoutNil = SaveInFormat.ToXDocument(programDataXml);
                         var newXml = XmlSerializationHelper.RemoveNotCheckQuestions(withoutNil);
                         programDataXml = SaveInFormat.ToXmlDocument(newXml);
                         dataObject.Append(DeleteDeclaration(programDataXml).InnerXml.ToString().Replace(
                             " d2p1:nil=\"true\" xmlns:d2p1=\"http://www.w3.org/2001/XMLSchema-instance\" ", "" // ELIMINAMOS ESTA CADENA PORQUE YA LA HARIA EN EL XSL
                             ));
                    }
                    #endregion

                    #endregion

                    #region DEPORTE
                    // Physical-activity rows are serialized without any node cleanup, only the
                    // nil-string replacement.
                    foreach (Fenratix.Domain.ActividadFisica deporte in lista_actividad_fisica)
                    {
                        var deporteObject = new AltaVel.ActividadFisica(deporte) { Seccion = "deporte" };
                        var programDataXml = SerializeXMLService.CreateXML(deporteObject, ns);
                        dataObject.Append(DeleteDeclaration(programDataXml).InnerXml.ToString().Replace(
                            " d2p1:nil=\"true\" xmlns:d2p1=\"http://www.w3.org/2001/XMLSchema-instance\" ", "" // ELIMINAMOS ESTA CADENA PORQUE YA LA HARIA EN EL XSL
                            ));
                    }
                    #endregion

                    #region MEDICIONES
                    // Measurements are serialized last. Fragment order in the file follows the
                    // order of these blocks: patient, diets, recalls, equivalences, vitals, lab,
                    // clinical, habits, sport, measurements.
                    foreach (Fenratix.Domain.Medicion medicion in lista_mediciones)
                    {
                        var medicionObj = new AltaVel.Medicion(medicion) { Seccion = "mediciones" };
                        var programDataXml = SerializeXMLService.CreateXML(medicionObj, ns);
                        dataObject.Append(DeleteDeclaration(programDataXml).InnerXml.ToString().Replace(
                            " d2p1:nil=\"true\" xmlns:d2p1=\"http://www.w3.org/2001/XMLSchema-instance\" ", "" // ELIMINAMOS ESTA CADENA PORQUE YA LA HARIA EN EL XSL
                            ));
                    }
                    #endregion

                    // Removes the xsd/xsi declaration pair wherever a fragment still carries it in
                    // exactly this order and spacing. The root written next declares both prefixes
                    // once for the whole document.
                    var mydataObject2 = dataObject.ToString().Replace("xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", "");

                    StringBuilder mynewString = new StringBuilder();
                    // The declaration and root are written as literal text with single-quoted
                    // attributes. Nothing here escapes or validates the fragments, so the file is
                    // well-formed only if each fragment is.
                    mynewString.Append("<?xml version='1.0'?><paciente xmlns:xsd='http://www.w3.org/2001/XMLSchema' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance'>");
                    mynewString.Append(mydataObject2);
                    mynewString.Append("</paciente>");

                    // Overwrites any existing file at the chosen path. The using block flushes and
                    // closes the writer even if Write throws.
                    using (var outfile = new System.IO.StreamWriter(saveFileDialog.FileName))
                    {
                        outfile.Write(mynewString.ToString());
                    }
                }
                else
                {
                    // Reached only when the chosen name does not end in .xml.
                    MessageBox.Show("El formato seleccionado es invalido. Formatos validos (PDF y XML)", "Formato Erroneo");
                }
            }
        }

        /// <summary>
        /// Appends the names of the ticked items of one checkbox group to clinicalSnn and returns
        /// that same builder. valuesLists holds bits least-significant first, as getReversetIndex
        /// returns them, and bit i is matched with descriptions[descriptions.Length - 1 - i]. For
        /// example, with descriptions [A, B, C] and bits [0, 1, 1] (mask 6), the reversed list is
        /// [C, B, A], the ticked entries are B and A, and they are appended as "A-B-" after
        /// node-name conversion, which is the original description order.
        /// </summary>
        public StringBuilder BuilClinicalSelectedChecks(StringBuilder clinicalSnn, IList<int> valuesLists, object[] descriptions)
        {
            // Construir el valor de dicho
            IList<string> myStr = new List<string>();

            // Each description is turned into a string with ToString before use, so any object
            // works as long as its ToString gives the item name.
            IList<string> descrStrs = (from descr in descriptions 
                             select descr.ToString()).ToList();

            if (descrStrs != null)
            {
                // Reversing the descriptions makes index 0 match the least-significant bit.
                var reverseDesrip = descrStrs.Reverse().ToList();
                var i = 0;

                // The index advances on every bit, set or not, so each bit keeps its own position.
                foreach (var bit in valuesLists)
                {
                    if (bit == 1)
                    {
                        string itemName = reverseDesrip[i];
                        // Names go through GetXmlNodeName before use, so the ssn holds the
                        // converted names, each followed by "-".
                        myStr.Add(SaveInFormat.GetXmlNodeName(itemName) + "-");
                    }
                    i++;
                }
            }

            // Reversing the collected names restores the description order, since bits were
            // scanned from the last description backwards.
            foreach (var item in myStr.Reverse().ToList())
            {
                clinicalSnn.Append(item);
            }

            // With no set bits, the builder is returned unchanged.
            return clinicalSnn;
        }

        /// <summary>
        /// Appends an ssn element holding the clinical checkbox string inside the first consulta
        /// element of the serialized clinical document. The document must contain a consulta
        /// element, since the result of FirstOrDefault is used without a check. The result is a new
        /// XmlDocument converted back from the XDocument.
        /// </summary>
        public XmlDocument AddClinicalCheckBox(XmlDocument doc, string clinicalSsn)
        {
            XDocument docXml = SaveInFormat.ToXDocument(doc);
            XElement consult = docXml.Descendants("consulta").FirstOrDefault();
            // The element goes after the existing children of consulta, so ssn appears last in
            // that element.
            consult.Add(new XElement("ssn", clinicalSsn));
            return SaveInFormat.ToXmlDocument(docXml);
        }    

        /// <summary>
        /// Removes the XML declaration node from the document's top-level children. It changes the
        /// passed document in place and returns the same instance, so callers can chain InnerXml on
        /// it.
        /// </summary>
        public XmlDocument DeleteDeclaration(XmlDocument doc)
        {

            foreach (XmlNode node in doc)
            {
                if (node.NodeType == XmlNodeType.XmlDeclaration)
                {
                    doc.RemoveChild(node);
                }
            }

            return doc;
        }

        /// <summary>
        /// Splits a non-negative integer into its binary digits and returns them least-significant
        /// first. For example, 6 becomes "110", which is [1, 1, 0] and is returned as [0, 1, 1]. A
        /// value of 0 gives the single item [0]. The list length equals the number of significant
        /// bits, not the number of checkbox descriptions.
        /// </summary>
        public IList<int> getReversetIndex(int val)
        {
            // Convert.ToString with base 2 gives the shortest binary form with no leading zeros,
            // so high unset checkboxes produce no entries at all.
            string binVal = Convert.ToString(val, 2);
            var position = (from c in binVal select c.ToString()).ToList();
            IList<int> myPositions = new List<int>();
            foreach (string pos in position)
            {
                myPositions.Add(int.Parse (pos));
            }
            // Reversing puts the least-significant bit at index 0, the order
            // BuilClinicalSelectedChecks relies on.
            return myPositions.Reverse().ToList();
        }

    
    }
}
