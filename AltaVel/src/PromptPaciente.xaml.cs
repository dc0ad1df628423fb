/*
 * Prompt with a name box, a radio choice and a calendar: Show resets the name box, checks
 * radioFemenino and selects today in the calendar, then shows the control and focuses the name
 * box. The Aceptar and Cancelar buttons raise bubbling routed events for an ancestor to handle.
 * The GotMouseCapture handler releases mouse capture when the calendar's CalendarItem takes it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Windows.Controls.Primitives;
namespace AltaVel
{
    /// <summary>
    /// Interaction logic for PromptPaciente.xaml
    /// </summary>
    public partial class PromptPaciente : UserControl, IPrompt
    {
        public static readonly RoutedEvent AceptarEvent = EventManager.RegisterRoutedEvent(
        "Aceptar", RoutingStrategy.Bubble,
        typeof(RoutedEventHandler), typeof(PromptPaciente));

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
        typeof(RoutedEventHandler), typeof(PromptPaciente));

        public event RoutedEventHandler Cancelar
        {
            add { AddHandler(CancelarEvent, value); }
            remove { RemoveHandler(CancelarEvent, value); }
        }
        private void buttonCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(CancelarEvent));
        }
        
        private void calendario_GotMouseCapture(object sender, MouseEventArgs e)
        {
            // Fixes the unwanted captures done by the calendar
            if (e.OriginalSource is CalendarItem)
            {
                // Passing null releases mouse capture from whichever element holds it.
                System.Windows.Input.Mouse.Capture(null);
            }
        }

        public PromptPaciente()
        {
            InitializeComponent();
        }

        public void Show()
        {
            // These three defaults are reset on each Show, so the name, radio choice and date from
            // a previous entry don't carry over.
            textBoxNombre.Text = "";
            radioFemenino.IsChecked = true;
            calendario.SelectedDate = DateTime.Today;
            this.Visibility = Visibility.Visible;
            textBoxNombre.Focus();
            Keyboard.Focus(textBoxNombre);

        }

        public void Hide()
        {
            // Hidden rather than Collapsed, so the control keeps its place in the layout while it
            // is not shown.
            this.Visibility = Visibility.Hidden;
        }
    }
}
