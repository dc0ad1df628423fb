/*
 * Search prompt: Show empties the search box, makes the control visible and puts keyboard focus in
 * the box. The Aceptar and Cancelar buttons raise bubbling routed events, which an ancestor
 * handles before it calls Hide.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AltaVel
{
    /// <summary>
    /// Interaction logic for PromptBuscar.xaml
    /// </summary>
    public partial class PromptBuscar : UserControl, IPrompt
    {
        /// <summary>
        /// Owned by PromptBuscar, so it is a separate event from the other prompts' Aceptar events
        /// despite the shared name; handlers must be attached with this field.
        /// </summary>
        public static readonly RoutedEvent AceptarEvent = EventManager.RegisterRoutedEvent(
        "Aceptar", RoutingStrategy.Bubble,
        typeof(RoutedEventHandler), typeof(PromptBuscar));

        public event RoutedEventHandler Aceptar
        {
            add { AddHandler(AceptarEvent, value); }
            remove { RemoveHandler(AceptarEvent, value); }
        }
        private void buttonAceptar_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(AceptarEvent));
        }

        public static readonly RoutedEvent CancelarEvent = EventManager.RegisterRoutedEvent(
        "Cancelar", RoutingStrategy.Bubble,
        typeof(RoutedEventHandler), typeof(PromptBuscar));

        public event RoutedEventHandler Cancelar
        {
            add { AddHandler(CancelarEvent, value); }
            remove { RemoveHandler(CancelarEvent, value); }
        }
        private void buttonCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(CancelarEvent));
        }

        public PromptBuscar()
        {
            InitializeComponent();
        }

        public void Show()
        {
            textBoxBusqueda.Text = "";
            this.Visibility = Visibility.Visible;
            // Focus is set only after the control is made visible, since a hidden element cannot
            // take focus.
            textBoxBusqueda.Focus();
            Keyboard.Focus(textBoxBusqueda);

        }

        public void Hide()
        {
            // Hidden keeps the control's layout space, and the typed text stays in the box until
            // the next Show clears it.
            this.Visibility = Visibility.Hidden;
        }


    }
}
