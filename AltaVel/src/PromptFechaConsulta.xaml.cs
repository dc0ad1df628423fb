/*
 * Calendar prompt that asks for a date for a TipoConsulta section. Show and ShowCambioConsulta
 * record the section, set the title, select and display today in the calendar, show the control
 * and focus the calendar. The Aceptar and Cancelar buttons raise bubbling routed events, and a
 * handler can then read Seccion and FechaSeleccionada before it calls Hide. A GotMouseCapture
 * handler drops mouse capture taken by the calendar's CalendarItem.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AltaVel
{
    /// <summary>
    /// Interaction logic for PromptFechaConsulta.xaml
    /// </summary>
    public partial class PromptFechaConsulta : UserControl
    {
        public static readonly RoutedEvent AceptarEvent = EventManager.RegisterRoutedEvent(
        "Aceptar", RoutingStrategy.Bubble,
        typeof(RoutedEventHandler), typeof(PromptFechaConsulta));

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
        typeof(RoutedEventHandler), typeof(PromptFechaConsulta));

        public event RoutedEventHandler Cancelar
        {
            add { AddHandler(CancelarEvent, value); }
            remove { RemoveHandler(CancelarEvent, value); }
        }
        private void buttonCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(CancelarEvent));
        }

        public DateTime FechaSeleccionada
        {
            // Returns only the date part, with the time at midnight. Reading .Value throws
            // InvalidOperationException when no date is selected; both Show methods select today
            // before the prompt appears.
            get { return calendario.SelectedDate.Value.Date; }
        }

        private void calendario_GotMouseCapture(object sender, MouseEventArgs e)
        {
            // Fixes the unwanted captures done by the calendar
            if (e.OriginalSource is Microsoft.Windows.Controls.Primitives.CalendarItem)
            {
                // Only capture whose original source is a CalendarItem is released; every other
                // capture is left as it is.
                System.Windows.Input.Mouse.Capture(null);
            }
        }

        /// <summary>
        /// Set by both Show methods and kept after Hide, so an Aceptar handler can tell which
        /// section the chosen date belongs to.
        /// </summary>
        public TipoConsulta Seccion { get; set; }
        public String Label { get; set; }

        /// <summary>
        /// Gives the title text for each section, and a \n splits a title over two lines. Show
        /// looks the section up here, so a TipoConsulta value that is not one of these nine keys
        /// throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<TipoConsulta, String> seccionToPrompt = new Dictionary<TipoConsulta, String>
        {
            { TipoConsulta.Medicion, "Crear nueva consulta de:\nMediciones" },
            { TipoConsulta.Dieta, "Crear nueva dieta" },
            { TipoConsulta.Recordatorio, "Crear recordatorio 24 horas" },
            { TipoConsulta.Equivalente, "Crear nueva consulta de:\nDatos de equivalentes" },
            { TipoConsulta.Habito, "Crear nueva consulta de:\nHábitos alimenticios" },
            { TipoConsulta.SignosVitales, "Crear nueva consulta de:\nDatos de signos vitales" },
            { TipoConsulta.Clinica, "Crear nueva consulta de:\nDatos clínicos" },
            { TipoConsulta.Laboratorio, "Crear nueva consulta de:\nDatos de laboratorio" },
            { TipoConsulta.ActividadFisica, "Crear nueva consulta de:\nDatos de actividad física" }
        };


        public PromptFechaConsulta()
        {
            InitializeComponent();
        }

        public void Show(TipoConsulta seccion)
        {
            Seccion = seccion;
            Label = seccionToPrompt[seccion];
            title.Text = Label;
            calendario.SelectedDate = DateTime.Today;
            // SelectedDate sets the default answer, and DisplayDate moves the visible month to it.
            // For example, a calendar last left showing an earlier month reopens on today's month.
            calendario.DisplayDate = DateTime.Today;
            this.Visibility = Visibility.Visible;
            calendario.Focus();
            Keyboard.Focus(calendario);

        }

        public void ShowCambioConsulta(TipoConsulta seccion)
        {
            Seccion = seccion;
            // A fixed title is used and the dictionary is skipped, so any seccion value works
            // here.
            Label = "Cambiar fecha de consulta";
            title.Text = Label;
            calendario.SelectedDate = DateTime.Today;
            calendario.DisplayDate = DateTime.Today;
            this.Visibility = Visibility.Visible;
            calendario.Focus();
            Keyboard.Focus(calendario);

        }

        public void Hide()
        {
            this.Visibility = Visibility.Hidden;
        }
    }
}
