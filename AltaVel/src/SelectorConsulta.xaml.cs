/*
 * Builds the list of consultation buttons for one patient and one consultation type, and turns
 * their clicks into three bubbling routed events. Load dispatches on the type to a loader that
 * queries the IDataContext by patient ID and refills the shared listaBotones field; Load then
 * copies that list into panelConsultas and sets the title. Each list starts with a
 * new-consultation button, then has date buttons in ascending date order. For Medicion, Dieta,
 * Recordatorio and SignosVitales it ends with a graphs button. A date button keeps its DateTime in
 * Tag and passes it on when raising SeleccionarConsultaClick.
 */
using Fenratix.Data;
using Fenratix.Domain;

using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;

namespace AltaVel
{
    /// <summary>
    /// Interaction logic for SelectorConsulta.xaml
    /// </summary>
    public partial class SelectorConsulta : UserControl
    {
        /// <summary>
        /// Per-button view data: each Button built below gets one as its DataContext, which
        /// supplies the label text and the icon file path.
        /// </summary>
        private class BotonConsulta
        {
            public string Label { get; set; }

            public TipoBoton Icon { get; set; }

            /// <summary>
            /// Maps the icon kind to a PNG file name under the relative icon folder. For a
            /// TipoBoton outside the three handled cases the name is empty, and the result is the
            /// folder followed by ".png".
            /// </summary>
            public string IconPath
            {
                get
                {
                    string fileName = Icon == TipoBoton.NuevaConsulta ? "document_new"
                                    : Icon == TipoBoton.Consulta ? "document"
                                    : Icon == TipoBoton.Grafica ? "graph"
                                    : "";
                    return this.path + fileName + ".png";
                }
            }

            private string path = "../Resources/Icons/";

            public BotonConsulta(string label, TipoBoton icon)
            {
                this.Label = label;
                this.Icon = icon;
            }
        }

        private enum TipoBoton
        {
            NuevaConsulta,
            Consulta,
            Grafica
        }

        /// <summary>
        /// Bubbling routed events raised by the private click handlers below, so any ancestor
        /// element can handle them through the add/remove accessors declared further down.
        /// </summary>
        public static readonly RoutedEvent SeleccionarConsultaClickEvent = EventManager.RegisterRoutedEvent("SeleccionarConsultaClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ListaPacientes));

        public static readonly RoutedEvent CrearConsultaClickEvent = EventManager.RegisterRoutedEvent("CrearConsultaClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ListaPacientes));

        public static readonly RoutedEvent VerGraficasClickEvent = EventManager.RegisterRoutedEvent("VerGraficasClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ListaPacientes));

        /// <summary>
        /// This property is named DataContext but has type IDataContext, so it hides
        /// FrameworkElement.DataContext. Inside this class, this.DataContext is the data source,
        /// not the WPF binding context.
        /// </summary>
        public IDataContext DataContext { get; set; }

        /// <summary>
        /// Shared buffer that every Load* method clears and refills. Load then copies it into
        /// panelConsultas, so a loader must run before that copy.
        /// </summary>
        private List<Button> listaBotones = new List<Button>();

        public SelectorConsulta()
        {
            InitializeComponent();

            // Resolved once, at construction, from the application's App.Get lookup; every loader
            // queries through it.
            this.DataContext = App.Get<IDataContext>();
        }

        /// <summary>
        /// An unknown type throws before the panel is touched, so the previously shown buttons
        /// stay. The title is set only after the loader returns, so a failing query also leaves the
        /// old title in place.
        /// </summary>
        public void Load(TipoConsulta tipoConsulta, int idPaciente)
        {                      
            switch(tipoConsulta)
            {
                case TipoConsulta.Medicion:
                    this.LoadMediciones(idPaciente);
                    this.titulo.Text = "Consultas de Mediciones";
                    break;

                case TipoConsulta.Dieta:
                    this.LoadDietas(idPaciente);
                    this.titulo.Text = "Consultas de Dietas";
                    break;

                case TipoConsulta.Recordatorio:
                    this.LoadRecordatorios(idPaciente);
                    this.titulo.Text = "Consultas de Recordatorios 24h";
                    break;

                case TipoConsulta.Equivalente:
                    this.LoadEquivalentes(idPaciente);
                    this.titulo.Text = "Consultas de Equivalentes";
                    break;

                case TipoConsulta.Habito:
                    this.LoadHabitos(idPaciente);
                    this.titulo.Text = "Consultas de Hábitos";
                    break;
                case TipoConsulta.SignosVitales:
                    this.LoadSignosVitales(idPaciente);
                    this.titulo.Text = "Consultas de signos vitales";
                    break;
                case TipoConsulta.Clinica:
                    this.LoadClinica(idPaciente);
                    this.titulo.Text = "Consultas de Clínicas";
                    break;
                case TipoConsulta.Laboratorio:
                    this.LoadLaboratorios(idPaciente);
                    this.titulo.Text = "Consultas de Laboratorios";
                    break;
                case TipoConsulta.ActividadFisica:
                    this.LoadActividadesFisicas(idPaciente);
                    this.titulo.Text = "Consultas de Actividades físicas";
                    break;

                default:
                    throw new NotImplementedException("Se trató de cargar consultas para un tipo de consulta que no está implementado.");
            }

            // Clearing first removes the buttons from a previous call, because the loader has
            // replaced them with new Button objects.
            this.panelConsultas.Children.Clear();
            foreach (Button b in this.listaBotones)
            {
                this.panelConsultas.Children.Add(b);
            }
        }

        /// <summary>
        /// One button per Medicion record of the patient, sorted by FechaConsulta, placed between
        /// the new-consultation button and the graphs button. Two records with the same date give
        /// two buttons with the same label.
        /// </summary>
        private void LoadMediciones(int idPaciente)
        {
            listaBotones.Clear();
            listaBotones.Add(NuevaConsultaButtonBuilder());

            var query = new Query();
            var criteria = new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal);

            query.Criteria.Add(criteria);
            var mediciones = this.DataContext.GetByCriteria<Fenratix.Domain.Medicion>(query);

            foreach (var medicion in mediciones.OrderBy(medicion => medicion.FechaConsulta))
            {
                this.listaBotones.Add(this.ConsultaButtonBuilder(medicion.FechaConsulta));
            }

            listaBotones.Add(GraficasButtonBuilder());
        }

        private void LoadDietas(int idPaciente)
        {
            listaBotones.Clear();
            listaBotones.Add(NuevaConsultaButtonBuilder());

            var query = new Query();
            var criteria = new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal);
            // Dietas and recordatorios share the AlimentoDieta entity. This Tipo criterion selects
            // the "Dieta" rows here, and LoadRecordatorios uses "Recordatorio" instead.
            var criteria2 = new Criteria("Tipo", "Dieta", CriteriaOperator.Equal);

            query.Criteria.Add(criteria);
            query.Criteria.Add(criteria2);
            var dietas = this.DataContext.GetByCriteria<AlimentoDieta>(query);

            // Many food rows share one Dia, so rows are grouped by day and each group yields one
            // button. Sorting first keeps the groups in ascending order, since GroupBy keeps keys
            // in the order they first appear. For example, five rows spread over two days produce
            // two date buttons, earliest first.
            var orderedDates = dietas.OrderBy(dieta => dieta.Dia).
                GroupBy(dieta => dieta.Dia, dieta => dieta.Dia);
            foreach (var date in orderedDates)
            {
                listaBotones.Add(this.ConsultaButtonBuilder(date.Key));
            }

            listaBotones.Add(GraficasButtonBuilder());
        }

        private void LoadRecordatorios(int idPaciente)
        {
            listaBotones.Clear();
            listaBotones.Add(NuevaConsultaButtonBuilder());

            var query = new Query();
            var criteria = new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal);
            var criteria2 = new Criteria("Tipo", "Recordatorio", CriteriaOperator.Equal);

            query.Criteria.Add(criteria);
            query.Criteria.Add(criteria2);
            var dietas = this.DataContext.GetByCriteria<AlimentoDieta>(query);

            // Same day grouping as LoadDietas, applied to the "Recordatorio" rows, so each
            // distinct day gets exactly one button.
            var orderedDates = dietas.OrderBy(dieta => dieta.Dia).
                GroupBy(dieta => dieta.Dia, dieta => dieta.Dia);
            foreach (var date in orderedDates)
            {
                listaBotones.Add(this.ConsultaButtonBuilder(date.Key));
            }

            listaBotones.Add(GraficasButtonBuilder());
        }

        /// <summary>
        /// Same per-record pattern as LoadMediciones, but for Equivalente records, and the list
        /// ends without a graphs button.
        /// </summary>
        private void LoadEquivalentes(int idPaciente)
        {
            listaBotones.Clear();
            listaBotones.Add(NuevaConsultaButtonBuilder());

            var query = new Query();
            var criteria = new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal);

            query.Criteria.Add(criteria);
            var equivalentes = this.DataContext.GetByCriteria<Equivalente>(query);

            foreach (var equivalente in equivalentes.OrderBy(equivalente => equivalente.FechaConsulta))
            {
                this.listaBotones.Add(this.ConsultaButtonBuilder(equivalente.FechaConsulta));
            }
        }

        /// <summary>
        /// Habito records, one button per record in FechaConsulta order; no graphs button is
        /// appended.
        /// </summary>
        private void LoadHabitos(int idPaciente)
        {
            listaBotones.Clear();
            listaBotones.Add(NuevaConsultaButtonBuilder());

            var query = new Query();
            var criteria = new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal);

            query.Criteria.Add(criteria);
            var habitos = this.DataContext.GetByCriteria<Fenratix.Domain.Habito>(query);
            foreach (var habito in habitos.OrderBy(habito => habito.FechaConsulta))
            {
                this.listaBotones.Add(this.ConsultaButtonBuilder(habito.FechaConsulta));
            }
        }

        /// <summary>
        /// SignoVital records, one button per record; like mediciones, the list ends with the
        /// graphs button.
        /// </summary>
        private void LoadSignosVitales(int idPaciente)
        {
            listaBotones.Clear();
            listaBotones.Add(NuevaConsultaButtonBuilder());

            var query = new Query();
            var criteria = new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal);

            query.Criteria.Add(criteria);
            var signosVitales = this.DataContext.GetByCriteria<Fenratix.Domain.SignoVital>(query);
            foreach (var signoVital in signosVitales.OrderBy(signoVital => signoVital.FechaConsulta))
            {
                this.listaBotones.Add(this.ConsultaButtonBuilder(signoVital.FechaConsulta));
            }

            listaBotones.Add(GraficasButtonBuilder());
        }

        /// <summary>
        /// Clinica records, one button per record in FechaConsulta order, with no graphs button.
        /// </summary>
        private void LoadClinica(int idPaciente)
        {
            listaBotones.Clear();
            listaBotones.Add(NuevaConsultaButtonBuilder());

            var query = new Query();
            var criteria = new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal);

            query.Criteria.Add(criteria);
            var clinicas = this.DataContext.GetByCriteria<Fenratix.Domain.Clinica>(query);

            foreach (var clinica in clinicas.OrderBy(clinica => clinica.FechaConsulta))
            {
                this.listaBotones.Add(this.ConsultaButtonBuilder(clinica.FechaConsulta));
            }
        }

        /// <summary>
        /// Laboratorio records, following the same pattern as LoadClinica, with no graphs button.
        /// </summary>
        private void LoadLaboratorios(int idPaciente)
        {
            listaBotones.Clear();
            listaBotones.Add(NuevaConsultaButtonBuilder());

            var query = new Query();
            var criteria = new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal);

            query.Criteria.Add(criteria);
            var laboratorios = this.DataContext.GetByCriteria<Fenratix.Domain.Laboratorio>(query);

            foreach (var laboratorio in laboratorios.OrderBy(laboratorio => laboratorio.FechaConsulta))
            {
                this.listaBotones.Add(this.ConsultaButtonBuilder(laboratorio.FechaConsulta));
            }
        }

        /// <summary>
        /// Same as LoadClinica for ActividadFisica records; the patient criterion is only built
        /// inline here.
        /// </summary>
        private void LoadActividadesFisicas(int idPaciente)
        {
            listaBotones.Clear();
            listaBotones.Add(NuevaConsultaButtonBuilder());

            var query = new Query();
            query.Criteria.Add(new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal));
            var actividadesFisicas = this.DataContext.GetByCriteria<Fenratix.Domain.ActividadFisica>(query);

            foreach (var actividadFisica in actividadesFisicas.OrderBy(actividadFisica => actividadFisica.FechaConsulta))
            {
                this.listaBotones.Add(this.ConsultaButtonBuilder(actividadFisica.FechaConsulta));
            }
        }

        /// <summary>
        /// Builds a date button whose label comes from the date and whose Tag holds the full
        /// DateTime for SeleccionarConsulta_Click.
        /// </summary>
        private Button ConsultaButtonBuilder(DateTime fechaConsulta)
        {
            Button button = new Button();

            // In this custom format, "/" is the culture's date separator and MMM is the culture's
            // abbreviated month name. With a one-character separator, "dd/" fills indexes 0 to 2,
            // so index 3 is the first letter of the month, which gets capitalized.
            char[] fecha = fechaConsulta.ToString("dd/MMM/yyyy").ToCharArray();
            fecha[3] = Char.ToUpper(fecha[3]);

            button.DataContext = new BotonConsulta(new string(fecha), TipoBoton.Consulta);
            button.Click += new RoutedEventHandler(this.SeleccionarConsulta_Click);
            // SeleccionarConsulta_Click casts this Tag back to DateTime, so it has to hold a
            // DateTime.
            button.Tag = fechaConsulta;

            return button;
        }

        private Button NuevaConsultaButtonBuilder()
        {
            Button button = new Button();
            // Gets no Tag; its click carries no data beyond the event itself.
            button.DataContext = new BotonConsulta("Nueva consulta", TipoBoton.NuevaConsulta);
            button.Click += new RoutedEventHandler(this.CrearConsulta_Click);

            return button;
        }

        private Button GraficasButtonBuilder()
        {
            Button button = new Button();
            // Like the new-consultation button, it has no Tag, and its click raises
            // VerGraficasClick without a payload.
            button.DataContext = new BotonConsulta("Gráficas de evolución", TipoBoton.Grafica);
            button.Click += new RoutedEventHandler(this.VerGraficas_Click);

            return button;
        }

        /// <summary>
        /// Occurs when a list element is clicked and the user wants to access the consulta of this element
        /// </summary>
        public event RoutedEventHandler SeleccionarConsultaClick
        {
            add { this.AddHandler(SeleccionarConsultaClickEvent, value); }
            remove { this.RemoveHandler(SeleccionarConsultaClickEvent, value); }
        }

        private void SeleccionarConsulta_Click(object sender, RoutedEventArgs e)
        {
            // sender is a button from ConsultaButtonBuilder. The cast throws if this handler is
            // attached to a control whose Tag is not a boxed DateTime.
            DateTime fecha = (DateTime)(sender as Control).Tag;
            // The selected date is passed as the source argument of the RoutedEventArgs, which is
            // how listeners learn which consultation was chosen.
            this.RaiseEvent(new RoutedEventArgs(SeleccionarConsultaClickEvent, fecha));
        }

        /// <summary>
        /// Occurs when the user wants to create a new consulta
        /// </summary>
        public event RoutedEventHandler CrearConsultaClick
        {
            add { this.AddHandler(CrearConsultaClickEvent, value); }
            remove { this.RemoveHandler(CrearConsultaClickEvent, value); }
        }

        private void CrearConsulta_Click(object sender, RoutedEventArgs e)
        {
            // A list holds only one new-consultation button, so no identifying value is passed
            // with the event.
            this.RaiseEvent(new RoutedEventArgs(CrearConsultaClickEvent, null));
        }

        /// <summary>
        /// Occurs when the user wants to visualize the performance graphs for the patient
        /// </summary>
        public event RoutedEventHandler VerGraficasClick
        {
            add { this.AddHandler(VerGraficasClickEvent, value); }
            remove { this.RemoveHandler(VerGraficasClickEvent, value); }
        }

        private void VerGraficas_Click(object sender, RoutedEventArgs e)
        {
            // A list holds at most one graphs button, so this event also carries no date or other
            // value.
            this.RaiseEvent(new RoutedEventArgs(VerGraficasClickEvent, null));
        }
    }
}
