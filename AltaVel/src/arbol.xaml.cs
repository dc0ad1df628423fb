/*
 * Shows one patient's clinical record as a two-level WPF tree: top-level section folders, each
 * holding an ObservableCollection of child Folder entries built from that patient's records. load
 * queries every section through DataContext and refills the nine section collections in place. It
 * then wraps them with a leading "Datos generales" folder and binds the result to the tree, while
 * loadSeccion refills just one section's collection. Tree selection is re-raised as a Folder-typed
 * routed event, and selectFechaInSeccion selects an entry by section and date in code, which needs
 * load to have run first so that coleccionFolders exists.
 */
using Fenratix.Data;
using Fenratix.Domain;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace AltaVel
{
    /// <summary>
    /// Lógica de interacción para Arbol.xaml
    /// </summary>
    public partial class Arbol : UserControl
    {
        /// <summary>
        /// Query source for every load method; the constructor fills it from App.Get before any
        /// load call can run.
        /// </summary>
        public IDataContext DataContext { get; set; }

        /// <summary>
        /// Registered with bubbling routing, so elements above this control can also handle it;
        /// handlers get the old and new selection typed as Folder.
        /// </summary>
        public static readonly RoutedEvent SelectedItemChangedEvent = EventManager.RegisterRoutedEvent("SelectedItemChanged",
                                                                            RoutingStrategy.Bubble,
                                                                            typeof(RoutedPropertyChangedEventHandler<Folder>),
                                                                            typeof(Arbol));
        public event RoutedPropertyChangedEventHandler<Folder> SelectedItemChanged
        {
            add { AddHandler(SelectedItemChangedEvent, value); }
            remove { RemoveHandler(SelectedItemChangedEvent, value); }
        }

        /// <summary>
        /// Protected virtual so a subclass can intercept or change the arguments before the event
        /// is raised on this control.
        /// </summary>
        protected virtual void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<Folder> args)
        {
            RaiseEvent(args);
        }

        /// <summary>
        /// Adapts the tree's object-typed selection change into the Folder-typed routed event; the
        /// 'as' casts turn any value that is not a Folder, including an empty selection, into null
        /// instead of throwing.
        /// </summary>
        private void tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            RoutedPropertyChangedEventArgs<Folder>
            args = new RoutedPropertyChangedEventArgs<Folder>(e.OldValue as Folder, e.NewValue as Folder, SelectedItemChangedEvent);
            OnSelectedItemChanged(args);
        }

        /// <summary>
        /// Top-level tree items; null until load runs, and selectFechaInSeccion searches it for a
        /// section's parent folder.
        /// </summary>
        private ObservableCollection<Folder> coleccionFolders;

        /// <summary>
        /// One child collection per section. Each instance is created once here and only cleared
        /// and refilled by its load method, so the instance passed to a top-level Folder in load is
        /// the same one that loadSeccion later refills.
        /// </summary>
        private ObservableCollection<Folder> mediciones = new ObservableCollection<Folder>();
        private ObservableCollection<Folder> dietas = new ObservableCollection<Folder>();
        private ObservableCollection<Folder> recordatorios = new ObservableCollection<Folder>();
        private ObservableCollection<Folder> equivalentes = new ObservableCollection<Folder>();
        private ObservableCollection<Folder> habitos = new ObservableCollection<Folder>();
        private ObservableCollection<Folder> signosVitales = new ObservableCollection<Folder>();
        private ObservableCollection<Folder> clinicas = new ObservableCollection<Folder>();
        private ObservableCollection<Folder> laboratorios = new ObservableCollection<Folder>();
        private ObservableCollection<Folder> actividadesFisicas = new ObservableCollection<Folder>();

        public Arbol()
        {

            InitializeComponent();
            this.DataContext = App.Get<IDataContext>();
        }

        /// <summary>
        /// Rebuilds the Mediciones branch: a leading NewDocumentBuilder entry, one DocumentBuilder
        /// entry per Medicion of the patient in ascending FechaConsulta order, then a trailing
        /// GraphDocumentBuilder entry; with no records the branch still holds those two entries.
        /// </summary>
        public void loadMediciones(int idPaciente)
        {
            // Clearing first keeps repeated calls from duplicating entries.
            mediciones.Clear();
            mediciones.Add(Folder.NewDocumentBuilder("Mediciones"));

            Query query = new Query();
            Criteria criteria = new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal);
            query.Criteria.Add(criteria);
            IList<Fenratix.Domain.Medicion> list = DataContext.GetByCriteria<Fenratix.Domain.Medicion>(query);

            foreach (Fenratix.Domain.Medicion medicion in list.OrderBy(medicion => medicion.FechaConsulta))
            {
                mediciones.Add(Folder.DocumentBuilder("Mediciones", medicion.FechaConsulta));
            }

            mediciones.Add(Folder.GraphDocumentBuilder("Mediciones"));
        }

        /// <summary>
        /// Dieta rows share the AlimentoDieta type with Recordatorios; the extra Tipo criterion
        /// separates the two, and the rows are reduced to one entry per distinct Dia.
        /// </summary>
        public void loadDietas(int idPaciente)
        {
            dietas.Clear();
            dietas.Add(Folder.NewDocumentBuilder("Dietas"));

            Query query = new Query();
            Criteria equalCriteria = new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal);
            query.Criteria.Add(equalCriteria);
            query.Criteria.Add(new Criteria("Tipo", "Dieta"));
            IList<AlimentoDieta> list = DataContext.GetByCriteria<AlimentoDieta>(query);

            // Sorting before grouping makes the groups come out in ascending day order, because
            // grouping keeps first-appearance order. Example: rows with Dia 3, 1, 3 sort to 1, 3,
            // 3 and give two groups, day 1 and day 3, so two dated entries.
            IEnumerable<IGrouping<DateTime, DateTime>> groupBy =
                from dieta in list.OrderBy(dieta => dieta.Dia)
                group dieta.Dia by dieta.Dia;

            foreach (IGrouping<DateTime, DateTime> dieta in groupBy)
            {
                dietas.Add(Folder.DocumentBuilder("Dietas", dieta.Key));
            }

            dietas.Add(Folder.GraphDocumentBuilder("Dietas"));
        }

        /// <summary>
        /// Same shape as loadDietas but filtered on the Recordatorio Tipo, so several rows on one
        /// day still give a single entry.
        /// </summary>
        public void loadRecordatorios(int idPaciente)
        {
            recordatorios.Clear();
            recordatorios.Add(Folder.NewDocumentBuilder("Recordatorios"));

            Query query = new Query();
            Criteria equalCriteria = new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal);
            query.Criteria.Add(equalCriteria);
            query.Criteria.Add(new Criteria("Tipo", "Recordatorio"));
            IList<AlimentoDieta> list = DataContext.GetByCriteria<AlimentoDieta>(query);

            IEnumerable<IGrouping<DateTime, DateTime>> groupBy =
                from recordatorio in list.OrderBy(dieta => dieta.Dia)
                group recordatorio.Dia by recordatorio.Dia;

            foreach (IGrouping<DateTime, DateTime> recordatorio in groupBy)
            {
                recordatorios.Add(Folder.DocumentBuilder("Recordatorios", recordatorio.Key));
            }

            recordatorios.Add(Folder.GraphDocumentBuilder("Recordatorios"));
        }

        /// <summary>
        /// Unlike Mediciones, Dietas, Recordatorios and Signos vitales, this branch ends with the
        /// dated entries and gets no GraphDocumentBuilder entry; Habitos, Clinicas, Laboratorios
        /// and Actividades fisicas follow the same pattern.
        /// </summary>
        public void loadEquivalentes(int idPaciente)
        {
            equivalentes.Clear();
            equivalentes.Add(Folder.NewDocumentBuilder("Equivalentes"));

            Query query = new Query();
            Criteria criteria = new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal);
            query.Criteria.Add(criteria);
            IList<Equivalente> list = DataContext.GetByCriteria<Fenratix.Domain.Equivalente>(query);

            foreach (Equivalente equivalente in list.OrderBy(equivalente => equivalente.FechaConsulta))
            {
                equivalentes.Add(Folder.DocumentBuilder("Equivalentes", equivalente.FechaConsulta));
            }

        }

        /// <summary>
        /// Each Habito record gives its own entry with no grouping, so two records with the same
        /// FechaConsulta give two entries with equal dates.
        /// </summary>
        public void loadHabitos(int idPaciente)
        {
            habitos.Clear();
            habitos.Add(Folder.NewDocumentBuilder("Habitos"));

            Query query = new Query();
            Criteria criteria = new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal);
            query.Criteria.Add(criteria);
            IList<Fenratix.Domain.Habito> list = DataContext.GetByCriteria<Fenratix.Domain.Habito>(query);

            foreach (Fenratix.Domain.Habito habito in list.OrderBy(habito => habito.FechaConsulta))
            {
                habitos.Add(Folder.DocumentBuilder("Habitos", habito.FechaConsulta));
            }
        }

        public void loadSignosVitales(int idPaciente)
        {
            signosVitales.Clear();
            signosVitales.Add(Folder.NewDocumentBuilder("Signos vitales"));

            Query query = new Query();
            Criteria criteria = new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal);
            query.Criteria.Add(criteria);
            IList<Fenratix.Domain.SignoVital> list = DataContext.GetByCriteria<Fenratix.Domain.SignoVital>(query);

            foreach (Fenratix.Domain.SignoVital signoVital in list.OrderBy(signoVital => signoVital.FechaConsulta))
            {
                signosVitales.Add(Folder.DocumentBuilder("Signos vitales", signoVital.FechaConsulta));
            }

            signosVitales.Add(Folder.GraphDocumentBuilder("Signos vitales"));
        }

        /// <summary>
        /// Dispatched from loadSeccion under the key Clinicas; it fills the clinicas collection.
        /// </summary>
        public void loadClinica(int idPaciente)
        {
            clinicas.Clear();
            clinicas.Add(Folder.NewDocumentBuilder("Clinicas"));

            Query query = new Query();
            Criteria criteria = new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal);
            query.Criteria.Add(criteria);
            IList<Fenratix.Domain.Clinica> list = DataContext.GetByCriteria<Fenratix.Domain.Clinica>(query);

            foreach (Fenratix.Domain.Clinica clinica in list.OrderBy(clinica => clinica.FechaConsulta))
            {
                clinicas.Add(Folder.DocumentBuilder("Clinicas", clinica.FechaConsulta));
            }
        }

        public void loadLaboratorios(int idPaciente)
        {
            laboratorios.Clear();
            laboratorios.Add(Folder.NewDocumentBuilder("Laboratorios"));

            Query query = new Query();
            Criteria criteria = new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal);
            query.Criteria.Add(criteria);

            IList<Fenratix.Domain.Laboratorio> list = DataContext.GetByCriteria<Fenratix.Domain.Laboratorio>(query);
            foreach (Fenratix.Domain.Laboratorio laboratorio in list.OrderBy(laboratorio => laboratorio.FechaConsulta))
            {
                laboratorios.Add(Folder.DocumentBuilder("Laboratorios", laboratorio.FechaConsulta));
            }
        }

        /// <summary>
        /// Last section filled by load, before the top-level folders are built around the
        /// collections.
        /// </summary>
        public void loadActividadesFisicas(int idPaciente)
        {
            actividadesFisicas.Clear();
            actividadesFisicas.Add(Folder.NewDocumentBuilder("Actividades fisicas"));

            Query query = new Query();
            Criteria criteria = new Criteria("Paciente.ID", idPaciente, CriteriaOperator.Equal);
            query.Criteria.Add(criteria);
            IList<Fenratix.Domain.ActividadFisica> list = DataContext.GetByCriteria<Fenratix.Domain.ActividadFisica>(query);

            foreach (Fenratix.Domain.ActividadFisica actividadFisica in list.OrderBy(actividadFisica => actividadFisica.FechaConsulta))
            {
                actividadesFisicas.Add(Folder.DocumentBuilder("Actividades fisicas", actividadFisica.FechaConsulta));
            }
        }

        /// <summary>
        /// Refreshes a single section by key. Keys are matched exactly and case-sensitively against
        /// the switch labels, which equal the strings each load method passes to the Folder
        /// builders, and any other key throws NotImplementedException. Neither coleccionFolders nor
        /// tree.ItemsSource is touched here.
        /// </summary>
        public void loadSeccion(int idPaciente, string seccion)
        {

            switch (seccion)
            {
                case "Mediciones":
                    loadMediciones(idPaciente);
                    break;
                case "Dietas":
                    loadDietas(idPaciente);
                    break;
                case "Recordatorios":
                    loadRecordatorios(idPaciente);
                    break;
                case "Equivalentes":
                    loadEquivalentes(idPaciente);
                    break;
                case "Habitos":
                    loadHabitos(idPaciente);
                    break;
                case "Clinicas":
                    loadClinica(idPaciente);
                    break;
                case "Signos vitales":
                    loadSignosVitales(idPaciente);
                    break;
                case "Laboratorios":
                    loadLaboratorios(idPaciente);
                    break;
                case "Actividades fisicas":
                    loadActividadesFisicas(idPaciente);
                    break;
                default:
                    throw new NotImplementedException("La carga de la seccion " + seccion + " no está implementada");
            }
        }

        /// <summary>
        /// Full rebuild for one patient: every section is refilled first, so the top-level folders
        /// created next wrap collections that already hold that patient's entries. A new
        /// coleccionFolders is then bound as the tree's ItemsSource, replacing the earlier root
        /// list.
        /// </summary>
        public void load(int idPaciente)
        {
            loadMediciones(idPaciente);

            loadDietas(idPaciente);

            loadRecordatorios(idPaciente);

            loadEquivalentes(idPaciente);

            loadHabitos(idPaciente);

            loadSignosVitales(idPaciente);

            loadClinica(idPaciente);

            loadLaboratorios(idPaciente);

            loadActividadesFisicas(idPaciente);

            // The Datos generales folder uses the six-argument constructor with a default DateTime
            // and null as its last argument, while each section folder receives its child
            // collection.
            coleccionFolders = new ObservableCollection<Folder>()
            {
                new Folder("Datos generales", "user", "Datos generales", "Open", new DateTime(), null),
                new Folder("Mediciones", "Mediciones", mediciones),
                new Folder("Dietas", "Dietas", dietas),
                new Folder("Recordatorios 24h", "Recordatorios", recordatorios),
                new Folder("Equivalentes", "Equivalentes", equivalentes),
                new Folder("Hábitos", "Habitos", habitos),
                new Folder("Signos vitales", "Signos vitales", signosVitales),
                new Folder("Clínica", "Clinicas", clinicas),
                new Folder("Laboratorio", "Laboratorios", laboratorios),
                new Folder("Actividad física", "Actividades fisicas", actividadesFisicas),
            };
            tree.ItemsSource = coleccionFolders;
        }

        /// <summary>
        /// Selects the child entry whose FechaConsulta equals fechaConsulta exactly, time of day
        /// included. The section key picks which collection to search and, through Folder.Seccion,
        /// which top-level folder is the parent; both lookups use First, which throws
        /// InvalidOperationException when nothing matches.
        /// </summary>
        public void selectFechaInSeccion(DateTime fechaConsulta, string seccion)
        {
            ObservableCollection<Folder> coleccion = null;
            switch (seccion)
            {
                case "Mediciones":
                    coleccion = mediciones;
                    break;
                case "Dietas":
                    coleccion = dietas;
                    break;
                case "Recordatorios":
                    coleccion = recordatorios;
                    break;
                case "Equivalentes":
                    coleccion = equivalentes;
                    break;
                case "Habitos":
                    coleccion = habitos;
                    break;
                case "Clinicas":
                    coleccion = clinicas;
                    break;
                case "Signos vitales":
                    coleccion = signosVitales;
                    break;
                case "Laboratorios":
                    coleccion = laboratorios;
                    break;
                case "Actividades fisicas":
                    coleccion = actividadesFisicas;
                    break;
                default:
                    break;
            }

            // With duplicate dates in a section, First returns the earliest-added match, which is
            // the first in ascending FechaConsulta order.
            Folder targetFolder = coleccion.First(folder => folder.FechaConsulta == fechaConsulta);
            Folder parent = coleccionFolders.First(folder => folder.Seccion == seccion);
            SetSelectedItem(ref tree, parent, targetFolder);
        }

        /// <summary>
        /// Finds the parent's generated TreeViewItem, then the child's container inside it, and
        /// calls TreeViewItem's non-public Select(bool) through reflection to select it.
        /// ContainerFromItem returns null while a container has not been generated, for example
        /// when the parent branch has not yet been expanded. The exception that follows is caught
        /// and discarded, so the call then does nothing.
        /// </summary>
        public void SetSelectedItem(ref TreeView control, Object itemParent, Object item)
        {
            try
            {
                TreeViewItem mItem = control.ItemContainerGenerator.ContainerFromItem(itemParent) as TreeViewItem;
                DependencyObject d = mItem.ItemContainerGenerator.ContainerFromItem(item);
                System.Reflection.MethodInfo selectMethod = typeof(TreeViewItem).GetMethod("Select", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                selectMethod.Invoke(d, new object[] { true });
            }
            catch
            {

            }
        }

        private void tree_Selected(object sender, RoutedEventArgs e)
        {

        }

        private void tree_Collapsed(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Re-selects a clicked Folder item even when it is already selected. Setting IsSelected to
        /// false and back to true gives two selection changes, so SelectedItemChanged fires again
        /// with the clicked Folder as the new value. Marking the event handled stops it from
        /// routing any further.
        /// </summary>
        private void MouseLeftButtonUp(object sender, MouseButtonEventArgs args)
        {
            TreeViewItem item = sender as TreeViewItem;
            if (item != null)
            {
                Folder target = item.Header as Folder;
                if (target != null)
                {
                    item.IsSelected = false;
                    item.IsSelected = true;
                    args.Handled = true;
                }
            }
        }
    }
}
