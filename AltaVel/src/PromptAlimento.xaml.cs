using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AltaVel
{
    /// <summary>
    /// Interaction logic for PromptAlimento.xaml
    /// </summary>
    public partial class PromptAlimento : UserControl, IPrompt
    {
        /// <summary>
        /// Bubbles, so the host screen can handle it on any ancestor element.
        /// </summary>
        public static readonly RoutedEvent AceptarEvent = EventManager.RegisterRoutedEvent(
        "Aceptar", RoutingStrategy.Bubble,
        typeof(RoutedEventHandler), typeof(PromptAlimento));

        public event RoutedEventHandler Aceptar
        {
            add { AddHandler(AceptarEvent, value); }
            remove { RemoveHandler(AceptarEvent, value); }
        }
        /// <summary>
        /// Enter also triggers this because the button is IsDefault. Escape triggers the cancel
        /// handler through IsCancel.
        /// </summary>
        private void buttonAceptar_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(AceptarEvent));
        }

        public static readonly RoutedEvent CancelarEvent = EventManager.RegisterRoutedEvent(
        "Cancelar", RoutingStrategy.Bubble,
        typeof(RoutedEventHandler), typeof(PromptAlimento));

        public event RoutedEventHandler Cancelar
        {
            add { AddHandler(CancelarEvent, value); }
            remove { RemoveHandler(CancelarEvent, value); }
        }
        private void buttonCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(CancelarEvent));
        }

        /// <summary>
        /// The combo offers the same groups as EdicionAlimento; its SelectedValue is the group code.
        /// </summary>
        public PromptAlimento()
        {
            InitializeComponent();
            comboBoxGrupoAlimenticio.ItemsSource = GrupoAlimenticio.listaGruposAlimenticios;
        }

        /// <summary>
        /// Empties the name and the group from the last use, then shows the control before focusing
        /// it, since WPF refuses focus to an element that is not visible.
        /// </summary>
        public void Show()
        {
            textBoxNombre.Text = "";
            comboBoxGrupoAlimenticio.SelectedIndex = -1;
            this.Visibility = Visibility.Visible;
            textBoxNombre.Focus();
            Keyboard.Focus(textBoxNombre);
        }

        public void Hide()
        {
            this.Visibility = Visibility.Hidden;
        }
    }
}
