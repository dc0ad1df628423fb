/*
 * Main menu control that switches between panels: the patient, diet and food lists and the grids
 * for editing a user diet or food. Each navigation handler first calls hideControls, which hides
 * every panel and saves the food being edited, then refreshes and shows its target panel. A diet
 * or food picked from a list arrives as a routed event whose OriginalSource is the data item, and
 * that item's name loads the editor. Patient selection is re-raised as the bubbling
 * SeleccionarPacienteClick event for an enclosing element to handle. Help items open web pages or
 * an About dialog owned by the top window.
 */
using System.Windows;
using System.Windows.Controls;
using Fenratix.Domain;
using Fenratix.Data.Mappers;
using System.Diagnostics;

namespace AltaVel {
    /// <summary>
    /// Interaction logic for MenuPrincipal.xaml
    /// </summary>
    public partial class MenuPrincipal : UserControl {
        /// <summary>
        /// Registered as bubbling, so an ancestor of this control can handle patient selection
        /// without holding a reference to it; the selected Paciente travels as the event's Source.
        /// </summary>
        public static readonly RoutedEvent SeleccionarPacienteClickEvent = EventManager.RegisterRoutedEvent(
            "SeleccionarPacienteClick", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(MenuPrincipal));

        /// <summary>
        /// CLR wrapper that lets XAML and code attach handlers with += to the routed event above.
        /// </summary>
        public event RoutedEventHandler SeleccionarPacienteClick {
            add { AddHandler(SeleccionarPacienteClickEvent, value); }
            remove { RemoveHandler(SeleccionarPacienteClickEvent, value); }
        }

        /// <summary>
        /// Re-raises the list's selection as SeleccionarPacienteClick with the item as Source; if
        /// OriginalSource is not a Paciente, the as cast yields null and null is passed as the
        /// source.
        /// </summary>
        private void SeleccionarPaciente_Click(object sender, RoutedEventArgs e) {
            Paciente paciente = e.OriginalSource as Paciente;
            RaiseEvent(new RoutedEventArgs(SeleccionarPacienteClickEvent, paciente));
        }

        public MenuPrincipal() {
            this.InitializeComponent();
            // Subscribed after InitializeComponent because named child controls exist only once
            // the XAML is loaded; keeps the header label in step with the name typed in the food
            // editor.
            edicionAlimento.textBoxNombre.LostFocus += new RoutedEventHandler(textBoxNombreEdicionAlimento_LostFocus);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
			
        }

        /// <summary>
        /// Called first by every navigation handler so that only one panel is visible at a time.
        /// </summary>
        private void hideControls() {
            // Oculta los display panels.
            this.listaPacientes.Visibility = Visibility.Hidden;
            this.listaDietas.Visibility = Visibility.Hidden;
            this.listaAlimentos.Visibility = Visibility.Hidden;
            this.gridDietasUsuario.Visibility = Visibility.Hidden;
            // Saves the food editor's contents on every panel switch, so leaving the food editor
            // by any route persists edits before another food is loaded.
            this.edicionAlimento.PersistirAlimento();
            this.gridAlimentosUsuario.Visibility = Visibility.Hidden;
        }

        #region Botones

        private void buttonPacientes_Click(object sender, RoutedEventArgs e) {
            // Oculta el otro display panel.
            hideControls();
            this.listaPacientes.Visibility = Visibility.Visible;
        }

        private void buttonDietas_Click(object sender, RoutedEventArgs e) {
            hideControls();
            // Saves the diet being edited before the list is refilled, so the list reflects any
            // change to it.
            this.dietasUsuario.PersistirDietaUsuario();
            this.listaDietas.LlenarListaDietas();
            this.listaDietas.Visibility = Visibility.Visible;
        }

        private void buttonAlimentos_Click(object sender, RoutedEventArgs e) {
            hideControls();
            this.listaAlimentos.LlenarListaAlimentos();
            this.listaAlimentos.Visibility = Visibility.Visible;
        }

        #endregion

        #region Regresar a lista

        /// <summary>
        /// Same steps as buttonDietas_Click, except the list is made visible before it is refilled.
        /// </summary>
        private void RegresarAListaDietas_Click(object sender, RoutedEventArgs e) {
            hideControls();
            this.dietasUsuario.PersistirDietaUsuario();
            this.listaDietas.Visibility = Visibility.Visible;
            this.listaDietas.LlenarListaDietas();
            
        }

        private void RegresarAListaAlimentos_Click(object sender, RoutedEventArgs e) {
            hideControls();
            this.edicionAlimento.PersistirAlimento();
            this.listaAlimentos.Visibility = Visibility.Visible;
            this.listaAlimentos.LlenarListaAlimentos();
        }

        #endregion

        #region Pacientes
        private void listaPacientes_NuevoPacienteClick(object sender, RoutedEventArgs e) {
            // The prompt is opened through Show and closed by the cancel handler below, which only
            // hides it.
            this.promptPaciente.Show();
        }

        private void promptPaciente_Cancelar(object sender, RoutedEventArgs e) {
            this.promptPaciente.Visibility = System.Windows.Visibility.Hidden;
        }
        #endregion

        #region Dietas

        private void listaDietas_NuevaDietaClick(object sender, RoutedEventArgs e) {
            this.promptDieta.Show();
        }

        /// <summary>
        /// hideControls saves the open food and hides panels before CambiarDietaUsuario loads the
        /// diet named nombre; for a diet named Lunes the header then reads "Mi dieta: Lunes".
        /// </summary>
        private void mostrarDietaUsuario(string nombre) {
            hideControls();
            this.dietasUsuario.CambiarDietaUsuario(nombre);
            this.gridDietasUsuario.Visibility = Visibility.Visible;
            labelDietaUsuario.Content = "Mi dieta: " + nombre;
        }

        #region Seleccionar Dieta
        /// <summary>
        /// Mostrar la edición de la dieta cuando se está seleccionando la dieta
        /// para verla o modificarla
        /// </summary>
        private void SeleccionarDieta_Click(object sender, RoutedEventArgs e) {

            // The list raises this with the clicked DietaUsuario as OriginalSource; only its
            // Nombre is used to load the diet.
            DietaUsuario dieta = e.OriginalSource as DietaUsuario;
            string nombre = dieta.Nombre;

            mostrarDietaUsuario(nombre);
        }
        #endregion

        private void promptDieta_Cancelar(object sender, RoutedEventArgs e) {
            this.promptDieta.Visibility = System.Windows.Visibility.Hidden;
        }

        private void buttonBorrarDietaUsuario_Click(object sender, RoutedEventArgs e) {
            MessageBoxResult result = MessageBox.Show("Confirmar borrar permanentemente esta dieta de usuario", "Borrar dieta de usuario", MessageBoxButton.YesNo, MessageBoxImage.Warning);
            // Deletion happens only on Yes; No leaves the current diet open.
            if (result == MessageBoxResult.Yes) {
                this.dietasUsuario.Borrar();
                hideControls();
                // The list is refilled after Borrar so the deleted diet no longer appears.
                this.listaDietas.LlenarListaDietas();
                this.listaDietas.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region Alimentos

        private void listaAlimentos_NuevoAlimentoClick(object sender, RoutedEventArgs e) {
            this.promptAlimento.Show();
        }

        /// <summary>
        /// hideControls runs first so the previous food is saved before CambiarAlimento replaces
        /// the editor's contents with the food named nombre.
        /// </summary>
        private void mostrarAlimento(string nombre) {
            hideControls();
            this.gridAlimentosUsuario.Visibility = Visibility.Visible;
            labelAlimentoUsuario.Content = "Mi alimento: " + nombre;
            this.edicionAlimento.CambiarAlimento(nombre);
        }

        #region Seleccionar Alimento
        /// <summary>
        /// Mostrar la edición del alimento cuando se está seleccionando el alimento
        /// para verlo o modificarlo
        /// </summary>
        private void SeleccionarAlimento_Click(object sender, RoutedEventArgs e) {

            // As with diets, the clicked AlimentoUsuario arrives as OriginalSource and its name
            // selects the food to edit.
            AlimentoUsuario alimento = e.OriginalSource as AlimentoUsuario;
            string nombre = alimento.Nombre;
            mostrarAlimento(nombre);

        }
        #endregion

        private void promptAlimento_Cancelar(object sender, RoutedEventArgs e) {
            this.promptAlimento.Visibility = System.Windows.Visibility.Hidden;
        }


        /// <summary>
        /// Evento que se ejecuta cuando el textbox para el nombre de la
        /// edicion de alimento pierde el foco, para hacer update al label
        /// </summary>
        public void textBoxNombreEdicionAlimento_LostFocus(object sender, RoutedEventArgs e) {
            // Uses the same "Mi alimento: " prefix as mostrarAlimento so the header reads the same
            // whether set on selection or after renaming; sender is the editor's name TextBox
            // wired in the constructor.
            labelAlimentoUsuario.Content = "Mi alimento: " + (sender as TextBox).Text;
        }

        private void buttonBorrarAlimentosUsuario_Click(object sender, RoutedEventArgs e) {
            MessageBoxResult result = MessageBox.Show("Confirmar borrar permanentemente este alimento de usuario", "Borrar alimento de usuario", MessageBoxButton.YesNo, MessageBoxImage.Warning);
            if (result == MessageBoxResult.Yes) {
                // The food is removed through the editor, then hideControls hides the editing grid
                // and the refreshed list is shown.
                this.edicionAlimento.Borrar();
                hideControls();
                this.listaAlimentos.LlenarListaAlimentos();
                this.listaAlimentos.Visibility = Visibility.Visible;
            }
        }

        #endregion
        /// <summary>
        /// Walks up the logical tree to find the hosting window so it can own dialogs.
        /// </summary>
        private Window GetTopParent() {
            DependencyObject parent = this.Parent;

            // The first step moves from Parent to its own parent, so Parent itself is never
            // tested; the loop stops at the first ancestor whose direct base class is Window, such
            // as a window class declared as deriving from Window.
            do {
                parent = LogicalTreeHelper.GetParent(parent);
            } while (parent.GetType().BaseType != typeof(Window));

            return parent as Window;

        }
        private void buttonAyuda_Click(object sender, RoutedEventArgs e) {
            // Does nothing if no context menu is attached to the help text block.
            if (textBlockAyuda.ContextMenu != null) {
                textBlockAyuda.ContextMenu.PlacementTarget = textBlockAyuda;
                textBlockAyuda.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.RelativePoint;
                // With RelativePoint placement the menu opens at the rectangle's top-left relative
                // to textBlockAyuda, that is 0 across and 20 down.
                textBlockAyuda.ContextMenu.PlacementRectangle = new Rect(0, 20, 100, 40);
                textBlockAyuda.ContextMenu.IsOpen = true;

            }
        }
        private void FenratixWeb_Click(object sender, RoutedEventArgs e) {
            // Starts a process for the web address so the system opens the page; the other link
            // handlers below work the same way.
            System.Diagnostics.Process.Start("http://www.sitio-producto.example");
        }

        private void ManualUsuario_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.sitio-producto.example/manual");
        }

        private void AcercaDe_Click(object sender, RoutedEventArgs e) {

            About window = new About();
            // The owner keeps the About window tied to the main window; ShowDialog blocks until
            // the About window is closed.
            window.Owner = GetTopParent();
            window.ShowDialog();
        }

        private void buttonVideos_Click(object sender, RoutedEventArgs e) {
            System.Diagnostics.Process.Start("http://www.sitio-producto.example/page/videos");
        }

        private void buttonUniversidad_Click(object sender, RoutedEventArgs e) {
            System.Diagnostics.Process.Start("http://www.escuela-cursos.example/");
        }

        private void buttonExpedienteOnline_Click(object sender, RoutedEventArgs e) {
            System.Diagnostics.Process.Start("http://registro-clinico.example");
        }
    }
}
