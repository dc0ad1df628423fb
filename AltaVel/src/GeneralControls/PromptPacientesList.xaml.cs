/*
 * A pick-a-patient prompt that shows a list of patients in a data grid and lets the user accept
 * one or cancel. DisplayPacientes fills the grid. Accepting with a row selected stores that row's
 * id and then raises a bubbling routed event, so a parent that handles it can read PacienteId
 * right away. Cancel raises its own event. Show and Hide only switch Visibility, so the host
 * decides when the prompt appears.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Fenratix.Domain;
using AltaVel;
using Fenratix.Generics.Entities;

namespace AltaVel.GeneralControls
{
    /// <summary>
    /// Interaction logic for PromptPacientesList.xaml
    /// </summary>
    public partial class PromptPacientesList : UserControl, IPrompt
    {
        # region Eventos Personalizados

        /// <summary>
        /// Bubbling lets any ancestor element subscribe to this event without holding a reference
        /// to the control.
        /// </summary>
        public static readonly RoutedEvent AceptarEvent = EventManager.RegisterRoutedEvent("AceptarSeleccionarUsuario", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PromptPacientesList));
        public event RoutedEventHandler AceptarSeleccionarUsuario        {            add { AddHandler(AceptarEvent, value); }            remove { RemoveHandler(AceptarEvent, value); }        }


        public static readonly RoutedEvent CancelarEvent = EventManager.RegisterRoutedEvent("CancelarSeleccionarPaciente", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PromptPacientesList));
        public event RoutedEventHandler CancelarSeleccionarPaciente        {            add { AddHandler(CancelarEvent, value); }            remove { RemoveHandler(CancelarEvent, value); }        }

        #endregion

        private int pacienteId;

        public PromptPacientesList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pasa una lista de Pacientes buscados a datagrid
        /// </summary>
        /// <param name="pacientesList"></param>
        public void DisplayPacientes(List<Fenratix.Generics.Entities.Paciente> pacientesList)
        {
            try
            {
                // Clearing ItemsSource first makes the grid rebind even when the same list
                // instance is passed again.
                dtgPacientesPorNombre.ItemsSource = null;
                dtgPacientesPorNombre.ItemsSource = pacientesList;
            }
            catch
            {
                MessageBox.Show("Error al desplegar la información de los pacientes.");
            }

        }

        private void btnAceptarSelPaciente_Click(object sender, RoutedEventArgs e)
        {
            // With no row selected, SelectedIndex is -1, so the click does nothing and raises no
            // event.
            if (dtgPacientesPorNombre.SelectedIndex != -1)
            {
                Fenratix.Generics.Entities.Paciente pTemp = dtgPacientesPorNombre.SelectedItem as Fenratix.Generics.Entities.Paciente;
                // The id is stored before the event is raised, so handlers read the new selection.
                pacienteId = Convert.ToInt32(pTemp.id_paciente);
                RaiseEvent(new RoutedEventArgs(AceptarEvent));  
            }           
        }

        /// <summary>
        /// /se lanza evento cancelar y se oculta la pantalla
        /// </summary>
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(CancelarEvent));
        }

        public void Hide()
        {
            Visibility = System.Windows.Visibility.Hidden;
        }

        public void Show()
        {
            Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Stays 0 until the first accepted selection, and keeps the last accepted id after a
        /// cancel.
        /// </summary>
        public int PacienteId
        {
            get { return this.pacienteId; }
        }
    }
}
