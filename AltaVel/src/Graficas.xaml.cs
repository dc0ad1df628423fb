/*
 * Turns a patient's stored consultations into a line chart and a data grid, and lets the user pick
 * which measured property the chart shows. CambiarGraficas loads one kind of record (measurements,
 * diets or recalls, or vital signs) for a patient and sorts it by date. It fills the grid and
 * charts a default property. It then feeds the matching Graficable list to the combo box. The
 * selection handler rebuilds the series from the lists that CambiarGraficas stored, so
 * CambiarGraficas must run first. Each Get*Series method reads the chosen property by reflection,
 * one point per record.
 */
using Microsoft.Windows.Controls;
using Fenratix.Data;
using Fenratix.Domain;
using Ookii.Dialogs.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AltaVel
{
    /// <summary>
    /// Lógica de interacción para Graficas.xaml
    /// </summary>

    public partial class Graficas : UserControl
    {
        public Graficas()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These hold the rows loaded by the last CambiarGraficas call, so the combo handler can
        /// rebuild series without querying again; each stays null until its kind of consultation
        /// has been loaded.
        /// </summary>
        private List<Medicion> mediciones;
        private List<SignoVital> signosVitales;
        private List<Dieta> dietas;
        /// <summary>
        /// Remembers which kind of records is on screen, so the selection handler calls the
        /// matching series builder.
        /// </summary>
        private TipoConsulta m_tipoConsulta;

        /// <summary>
        /// Used for every single-series chart; only the macronutrient chart uses its own fixed
        /// colors.
        /// </summary>
        private Color defaultLineColor = Color.FromRgb(0, 200, 117);

        /// <summary>
        /// Builds one series named after the property, with one point per measurement in list
        /// order. The property must exist on the runtime type of the first element and hold a
        /// double or a null double; a null value is plotted as 0. For example, IMC values 22.5,
        /// null, 23.1 give the points 22.5, 0, 23.1.
        /// </summary>
        public List<NutriChartsUserControl.SeriesModel> GetMedicionesSeries(List<Medicion> mediciones, string property)
        {
            // With no records there is nothing to chart, so callers hand null to the chart's
            // ItemsSource.
            if (mediciones.Count == 0)
            {
                return null;
            }

            // The property is looked up once on the first element's type and reused for every
            // element.
            Type type = mediciones[0].GetType();
            var info = type.GetProperty(property);

            var lista = new List<double>();

            foreach (var medicion in mediciones)
            {
                object value = info.GetValue(medicion);
                if (value == null)
                {
                    lista.Add(0);
                }
                else
                {
                    // This unboxing cast only succeeds when the boxed value is exactly a double.
                    double doubleValue = (double)value;
                    lista.Add(doubleValue);
                }
            }

            var series = new List<NutriChartsUserControl.SeriesModel>()
            {
                new NutriChartsUserControl.SeriesModel(property, defaultLineColor, lista.ToArray()),
            };

            return series;
        }

        /// <summary>
        /// Works the same way as GetMedicionesSeries, over vital-sign records: one point per
        /// record, and a null value is plotted as 0.
        /// </summary>
        public List<NutriChartsUserControl.SeriesModel> GetSignosVitalesSeries(List<SignoVital> signosVitales, string property)
        {
            if (signosVitales.Count == 0)
            {
                return null;
            }

            Type type = signosVitales[0].GetType();
            var info = type.GetProperty(property);
            

            var lista = new List<double>();

            foreach (var signoVital in signosVitales)
            {
                object value = info.GetValue(signoVital);
                if (value == null)
                {
                    lista.Add(0);
                }
                else
                {
                    double doubleValue = (double)value;
                    lista.Add(doubleValue);
                }
            }

            var series = new List<NutriChartsUserControl.SeriesModel>()
            {
                new NutriChartsUserControl.SeriesModel(property, defaultLineColor, lista.ToArray()),
            };

            return series;
        }

        /// <summary>
        /// Handles "Distribucion" apart from the other properties: it splits each diet's
        /// three-element DistribucionArray into three series, so the chart shows three lines. Any
        /// other property gets the same single-series reflection path as the other builders.
        /// </summary>
        public List<NutriChartsUserControl.SeriesModel> GetDietasSeries(List<Dieta> dietas, string property)
        {
            if (dietas.Count == 0)
            {
                return null;
            }

            if (property == "Distribucion")
            {
                var hdecList = new List<double>();
                var prot     = new List<double>();
                var lip      = new List<double>();

                foreach (var dieta in dietas)
                {
                    // Index 0 feeds the "HdeC" series, index 1 feeds "Proteinas" and index 2 feeds
                    // "Lipidos", so each DistribucionArray needs at least three entries.
                    hdecList.Add(dieta.DistribucionArray[0]);
                    prot.Add(dieta.DistribucionArray[1]);
                    lip.Add(dieta.DistribucionArray[2]);
                }

                var seriesMacronutrientes = new List<NutriChartsUserControl.SeriesModel>()
                {
                    new NutriChartsUserControl.SeriesModel("HdeC", Colors.Green, hdecList.ToArray()),
                    new NutriChartsUserControl.SeriesModel("Proteinas", Colors.Red, prot.ToArray()),
                    new NutriChartsUserControl.SeriesModel("Lipidos", Colors.Orange, lip.ToArray()),
                };
                return seriesMacronutrientes;
            }

            Type type = dietas[0].GetType();
            var info = type.GetProperty(property);

            var lista = new List<double>();

            foreach (var dieta in dietas)
            {
                object value = info.GetValue(dieta);
                if (value == null)
                {
                    lista.Add(0);
                }
                else
                {
                    double doubleValue = (double)value;
                    lista.Add(doubleValue);
                }
            }

            var series = new List<NutriChartsUserControl.SeriesModel>()
            {
                new NutriChartsUserControl.SeriesModel(property, defaultLineColor, lista.ToArray()),
            };

            return series;
        }
        /// <summary>
        /// Loads the patient's records for the given consultation type and sets the grid source,
        /// the chart labels and the default series. It then fills the combo box and rebuilds the
        /// grid columns from the matching Graficable list. The chart labels and the data points
        /// line up by position, since both come from the same ordered loop.
        /// </summary>
        public void CambiarGraficas(int idPaciente, TipoConsulta tipoConsulta)
        {
            #region Medicion

            List<Graficable> graficables = null;

            // Stored before the switch because comboSeleccionGrafica_SelectionChanged reads it to
            // choose the series builder.
            m_tipoConsulta = tipoConsulta;

            switch (tipoConsulta)
            {
                case TipoConsulta.Medicion:

                    Fenratix.Data.Query queryMedicion = new Fenratix.Data.Query();
                    queryMedicion.Criteria.Add(new Criteria("Paciente.ID", idPaciente));

                    // Sorting by FechaConsulta keeps the x-axis labels, the grid rows and the data
                    // points in date order.
                    var medicionesPaciente = App.Get<IDataContext>().GetByCriteria<Fenratix.Domain.Medicion>(queryMedicion).OrderBy(medicion => medicion.FechaConsulta);
                    mediciones = new List<Medicion>();

                    var llaves = new List<string>();

                    foreach (var medicion in medicionesPaciente)
                    {
                        // Each row is built anew from the patient id and the consultation date,
                        // not taken from the query results directly.
                        mediciones.Add(new Medicion(idPaciente, medicion.FechaConsulta));
                        // The label format shows the day, the abbreviated month and the four-digit
                        // year, and the grid's date column uses the same format.
                        llaves.Add(medicion.FechaConsulta.ToString("dd/MMM/yyyy"));
                    }

                    graficables = Graficable.listaMediciones;

                    #region Datagrid
                    datagridInfo.ItemsSource = mediciones;
                    #endregion

                    #region LineChart

                    // IMC matches the first entry of listaMediciones, which is the entry the combo
                    // selects below.
                    var series = GetMedicionesSeries(mediciones, "IMC");

                    lineChart.Labels     = llaves.ToArray();
                    lineChart.ItemsSource = series;

                    #endregion

                    break;

                #endregion

                #region Dieta
                case TipoConsulta.Dieta:
                case TipoConsulta.Recordatorio:

                    // Diets and recalls are stored as the same entity, and its Tipo field tells
                    // them apart.
                    var tipoDieta = tipoConsulta == TipoConsulta.Dieta ? "Dieta" : "Recordatorio";

                    Fenratix.Data.Query queryDieta = new Fenratix.Data.Query();
                    queryDieta.Criteria.Add(new Criteria("Paciente.ID", idPaciente));
                    queryDieta.Criteria.Add(new Criteria("Tipo", tipoDieta));

                    // Grouping by Dia turns the individual food rows into one key per distinct
                    // day. Each key then becomes one Dieta and one chart label.
                    var dieta = App.Get<IDataContext>()
                        .GetByCriteria<Fenratix.Domain.AlimentoDieta>(queryDieta)
                        .OrderBy(alimento => alimento.Dia)
                        .GroupBy(alimento => alimento.Dia, alimento => alimento.Dia);
                    dietas = new List<Dieta>();

                    var llavesS = new List<string>();

                    foreach (var sesion in dieta)
                    {
                        dietas.Add(new Dieta(idPaciente, sesion.Key));
                        llavesS.Add(sesion.Key.ToString("dd/MMM/yyyy"));
                    }

                    graficables = Graficable.listaDietas;

                    #region Datagrid
                    datagridInfo.ItemsSource = dietas;
                    #endregion

                    #region LineChart

                    // Calorias is the first entry of listaDietas, so the chart agrees with the
                    // combo's initial selection.
                    var serie = GetDietasSeries(dietas, "Calorias");

                    lineChart.Labels      = llavesS.ToArray();
                    lineChart.ItemsSource = serie;

                    #endregion

                    break;
                #endregion

                #region SignoVital
                case TipoConsulta.SignosVitales:

                    Fenratix.Data.Query querySignoVital = new Fenratix.Data.Query();
                    querySignoVital.Criteria.Add(new Criteria("Paciente.ID", idPaciente));

                    var signosVitalesPaciente = App.Get<IDataContext>().GetByCriteria<Fenratix.Domain.SignoVital>(querySignoVital).OrderBy(signoVital => signoVital.FechaConsulta);
                    signosVitales = new List<SignoVital>();

                    var llavesSignos = new List<string>();

                    foreach (var signoVital in signosVitalesPaciente)
                    {
                        signosVitales.Add(new SignoVital(idPaciente, signoVital.FechaConsulta));
                        llavesSignos.Add(signoVital.FechaConsulta.ToString("dd/MMM/yyyy"));
                    }

                    graficables = Graficable.listaSignosVitales;

                    #region Datagrid
                    datagridInfo.ItemsSource = signosVitales;
                    #endregion

                    #region LineChart

                    // PresionSistolica is the first entry of listaSignosVitales, so the chart
                    // agrees with the combo's initial selection.
                    var serieSigno = GetSignosVitalesSeries(signosVitales, "PresionSistolica");

                    lineChart.Labels      = llavesSignos.ToArray();
                    lineChart.ItemsSource = serieSigno;

                    #endregion

                    break;
                    #endregion

            }

            // Refresh is called after Redraw2 so the dispatcher processes the pending layout and
            // rendering before this method goes on.
            lineChart.Redraw2();
            Refresh(lineChart);

            // Setting the source and then selecting index 0 sets the chart title through the
            // selection handler. It also redraws the chart with the property already charted
            // above.
            comboSeleccionGrafica.ItemsSource = graficables;
            comboSeleccionGrafica.SelectedIndex = 0;

            #region Datagrid columns
            // Columns are rebuilt on every call because each consultation type binds different
            // properties. The fixed date column comes first, then one column per Graficable, bound
            // by its Propiedad with that entry's format and width.
            datagridInfo.Columns.Clear();
            datagridInfo.Columns.Add(
                new Microsoft.Windows.Controls.DataGridTextColumn()
                {
                    Header = "Fecha de consulta",
                    Binding = new System.Windows.Data.Binding("FechaConsulta")
                    {
                        StringFormat = "dd/MMM/yyyy"
                    },
                    Width = 120
                }
            );
            foreach (var graficable in graficables)
            {
                datagridInfo.Columns.Add(
                    new Microsoft.Windows.Controls.DataGridTextColumn()
                    {
                        Header = graficable.Header,
                        Binding = new System.Windows.Data.Binding(graficable.Propiedad)
                        {
                            StringFormat = graficable.StringFormat
                        },
                        Width = graficable.Width
                    }
                );
            }
            #endregion
        }

        /// <summary>
        /// Redraws the chart for the newly selected Graficable and updates the title above it.
        /// </summary>
        private void comboSeleccionGrafica_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The event can fire with nothing added, for example when the selection is cleared,
            // and then there is nothing to draw.
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            Graficable graficable = e.AddedItems[0] as Graficable;

            // Distribucion exists only in listaDietas, so it goes straight to the diet builder
            // without checking the consultation type.
            if (graficable.Propiedad == "Distribucion")
            {
                var series = GetDietasSeries(dietas, graficable.Propiedad);
                lineChart.ItemsSource = series;
                lineChart.Redraw2();
                Refresh(lineChart);
            }
            else
            {
                List<NutriChartsUserControl.SeriesModel> series = null;
                switch (m_tipoConsulta)
                {
                    case TipoConsulta.Medicion:

                        series = GetMedicionesSeries(mediciones, graficable.Propiedad);

                        break;
                    case TipoConsulta.Dieta:
                    case TipoConsulta.Recordatorio:

                        series = GetDietasSeries(dietas, graficable.Propiedad);

                        break;
                    case TipoConsulta.SignosVitales:

                        series = GetSignosVitalesSeries(signosVitales, graficable.Propiedad);

                        break;
                }

                lineChart.ItemsSource = series;

                lineChart.Redraw2();
                Refresh(lineChart);
            }

            // The title is built in lower case. For example, prefix "Pliegue" and header
            // "Bicipital (mm)" give "Evolución de pliegue bicipital (mm)", and an entry without a
            // prefix gives "Evolución de " plus its header.
            var pre = graficable.Prefijo == null ? "" : graficable.Prefijo.ToLower() + " ";
            labelTituloGrafica.Content = "Evolución de " + pre + graficable.Header.ToLower();
        }

        /// <summary>
        /// Runs an empty delegate synchronously at ApplicationIdle priority. The call only returns
        /// after the dispatcher has processed queued work of higher priority, such as layout and
        /// rendering, so the element is drawn before the caller continues.
        /// </summary>
        public static void Refresh(DependencyObject obj)
        {
            obj.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new NoArgDelegate(() => { }));
        }
        private delegate void NoArgDelegate();

        public class Dummy
        {
            public string FechaConsulta
            {
                get
                {
                    return "1/1/2000";
                }
            }

            public double PresionSistolica
            {
                get
                {
                    return 1;
                }
            }
        }
    }

    /// <summary>
    /// Describes one chartable property. Propiedad is both the reflection name used by the series
    /// builders and the grid binding path. Header names the grid column and the combo entry.
    /// StringFormat formats the grid cells, and Width sets the column width. Prefijo is an optional
    /// group word placed before the header in the combo and in the chart title.
    /// </summary>
    public class Graficable
    {
        public Graficable(string propiedad, string header, string stringFormat, double width)
        {
            Propiedad = propiedad;
            Header = header;
            StringFormat = stringFormat;
            Width = width;
        }

        /// <summary>
        /// Sets the same four fields as the shorter constructor, then adds the group prefix.
        /// </summary>
        public Graficable(string propiedad, string header, string stringFormat, string prefijo, double width) : this(propiedad, header, stringFormat, width)
        {
            Prefijo = prefijo;
        }

        public string Propiedad { get; set; }
        public string Header { get; set; }
        public string StringFormat { get; set; }
        public double Width { get; set; }
        /// <summary>
        /// Null means the entry has no group word, and both DisplayCombo and the chart title then
        /// use Header alone.
        /// </summary>
        public string Prefijo { get; set; }
        /// <summary>
        /// With a prefix, the header's first letter is lowercased after it: "Presión" + "Sistólica
        /// (mmHg)" gives "Presión sistólica (mmHg)"; without one, the header is shown as is.
        /// </summary>
        public string DisplayCombo
        {
            get
            {
                var pre = Prefijo == null ? "" : Prefijo + " ";
                var primeraletra = Prefijo == null ? Header : Header.Substring(0, 1).ToLower() + Header.Substring(1);
                return pre + primeraletra;
            }
        }

        // mediciones
        public static List<Graficable> listaMediciones = new List<Graficable>()
        {
            new Graficable("IMC", "IMC", "F1", 60),
            new Graficable("Estatura", "Estatura (cm)", "F0", 90),
            new Graficable("Peso", "Peso (kg)", "F0", 65),
            new Graficable("Grasa", "Grasa (%)", "F0", 65),
            new Graficable("PliegueBicep", "Bicipital (mm)", "F0", "Pliegue", 90),
            new Graficable("PliegueTricep", "Tricipital (mm)", "F0", "Pliegue", 95),
            new Graficable("PliegueSubescapular", "Subescapular (mm)", "F0", "Pliegue", 120),
            new Graficable("PliegueSupraileaco", "Supraileaco (mm)", "F0", "Pliegue", 110),
            new Graficable("PliegueAbdominal", "Abdominal (mm)", "F0", "Pliegue", 107),
            new Graficable("PlieguePantorrilla", "Pantorrilla (mm)", "F0", "Pliegue", 105),
            new Graficable("PliegueIleocrestal", "Ileocrestal (mm)", "F0", "Pliegue", 105),
            new Graficable("PerCintura", "Cintura (cm)", "F0", "Perímetro", 80),
            new Graficable("PerCadera", "Cadera (cm)", "F0", "Perímetro", 80),
            new Graficable("PerBrazoRelajado", "Brazo relajado (cm)", "F0", "Perímetro", 120),
            new Graficable("PerBrazoContraido", "Brazo contraído (cm)", "F0", "Perímetro", 130),
            new Graficable("PerMuslo", "Muslo (cm)", "F0", "Perímetro", 80),
            new Graficable("PerPantorrilla", "Pantorrilla (cm)", "F0", "Perímetro", 100),
            new Graficable("PerAntebrazo", "Antebrazo (cm)", "F0", "Perímetro", 93),
        };

        // dietas
        public static List<Graficable> listaDietas = new List<Graficable>()
        {
            new Graficable("Calorias", "Calorías", "F0", 80),
            new Graficable("Distribucion", "Macronutrientes", "F0", 230),
        };

        // signos vitales
        public static List<Graficable> listaSignosVitales = new List<Graficable>()
        {
            new Graficable("PresionSistolica", "Sistólica (mmHg)", "F0", "Presión", 110),
            new Graficable("PresionDiastolica", "Diastólica (mmHg)", "F0", "Presión", 115),
            new Graficable("PulsoCarotideo", "Carotideo (lpm)", "F0", "Pulso", 100),
            new Graficable("PulsoAxilar", "Axilar (lpm)", "F0", "Pulso", 80),
            new Graficable("PulsoBraquial", "Braquial (lpm)", "F0", "Pulso", 90),
            new Graficable("PulsoRadial", "Radial (lpm)", "F0", "Pulso", 80),
            new Graficable("PulsoFemoral", "Femoral (lpm)", "F0", "Pulso", 90),
            new Graficable("PulsoPopliteo", "Popliteo (lpm)", "F0", "Pulso", 95),
            new Graficable("PulsoPedio", "Pedio (lpm)", "F0", "Pulso", 80),
            new Graficable("PulsoTibial", "Tibial posterior (lpm)", "F0", "Pulso", 130),
            new Graficable("TempBoca", "Boca (°C)", "F0", "Temperatura", 80),
            new Graficable("TempAxila", "Axila (°C)", "F0", "Temperatura", 80),
            new Graficable("TempIngle", "Ingle (°C)", "F0", "Temperatura", 80),
            new Graficable("TempRecto", "Recto (°C)", "F0", "Temperatura", 80),
            new Graficable("Respiraciones", "Frecuencia respiratoria (rpm)", "F0", 170),
        };
    }
}
