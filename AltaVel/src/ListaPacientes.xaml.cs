/*
 * Shows the patients loaded from the data context in a list view, where the user can filter them
 * by name, change the sort order and pick a patient. Loading or reloading fetches every patient,
 * sets it as the list's items source and sorts by descending ID. Each keystroke in the search box
 * fetches all patients again and replaces the items source with a name-filtered sequence; sort
 * descriptions live on the list's item collection, so the chosen order carries over. Clicking a
 * patient's button raises a bubbling routed event that carries that patient.
 */
using Fenratix.Domain;
using Fenratix.Data;
using Fenratix.Generics;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System;
using System.Text.RegularExpressions;
using NHibernate.Linq;

namespace AltaVel
{
	public partial class ListaPacientes : UserControl, INotifyPropertyChanged
	{
        BindingListCollectionView pacientesListCollectionView;

        /// <summary>
        /// Bubbling routing lets any ancestor element handle the selection without a direct
        /// reference to this control.
        /// </summary>
        public static readonly RoutedEvent SeleccionarPacienteClickEvent = EventManager.RegisterRoutedEvent(
            "SeleccionarPacienteClick", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(ListaPacientes));

        public event RoutedEventHandler SeleccionarPacienteClick
        {
            add { AddHandler(SeleccionarPacienteClickEvent, value); }
            remove { RemoveHandler(SeleccionarPacienteClickEvent, value); }
        }

        private void SeleccionarPaciente_Click(object sender, RoutedEventArgs e)
        {
            // The button's Tag holds the patient for that row; it becomes the Source of the raised
            // event args.
            Fenratix.Domain.Paciente paciente = (sender as Button).Tag as Fenratix.Domain.Paciente;
            RaiseEvent(new RoutedEventArgs(ListaPacientes.SeleccionarPacienteClickEvent, paciente));
        }

        public ListaPacientes()
		{
            this.InitializeComponent();
        }

        public void ReloadPacientes()
        {
            IList<Fenratix.Domain.Paciente> pacientes = App.Get<IDataContext>().GetAll<Fenratix.Domain.Paciente>();
            BindingList<Fenratix.Domain.Paciente> list = new BindingList<Fenratix.Domain.Paciente>(pacientes);

            // The view is built over a BindingList copy, but the list view is bound to the
            // original list below.
            pacientesListCollectionView = new BindingListCollectionView(list);

            listViewPacientes.ItemsSource = pacientes;

            // Decide la ordenación por defecto de los pacientes
            listViewPacientes.Items.SortDescriptions.Add(new SortDescription("ID", ListSortDirection.Descending));


            // Points the label at the displayed item collection, so its bindings read whatever the
            // list is currently showing.
            labelListaVacia.DataContext = listViewPacientes.Items;
        }

        /// <summary>
        /// Does the same work as ReloadPacientes when the control is loaded.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            IList<Fenratix.Domain.Paciente> pacientes = App.Get<IDataContext>().GetAll<Fenratix.Domain.Paciente>();
            BindingList<Fenratix.Domain.Paciente> list = new BindingList<Fenratix.Domain.Paciente>(pacientes);

            pacientesListCollectionView = new BindingListCollectionView(list);

            listViewPacientes.ItemsSource = pacientes;

            // Decide la ordenación por defecto de los pacientes
            listViewPacientes.Items.SortDescriptions.Add(new SortDescription("ID", ListSortDirection.Descending));

         



            labelListaVacia.DataContext = listViewPacientes.Items;
        }

        private void textBuscarPaciente_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only the first two space-separated words are used. A double space gives an empty
            // second word, so "Ana  María" searches just "Ana".
            string[] nombres = textBuscarPaciente.Text.Split(' ');

            string nombre = "";
            string segundoNombre = "";


            nombre = nombres[0];

            if (nombres.Count()>1){
            segundoNombre = nombres[1];
            }
            // Strips everything except digits, ASCII letters and Spanish accented letters and ü
            // from each word. For example, "Jo-sé Pé.rez López" becomes "José Pérez", and the
            // third word is dropped.
            Regex rgx = new Regex("[^\\da-zA-ZñÑáéíóúÁÉÍÓÚüÜ]");

            nombre = rgx.Replace(nombre, "");

            segundoNombre = rgx.Replace(segundoNombre, "");

            if(!string.IsNullOrEmpty(segundoNombre)){

                nombre = nombre + " " + segundoNombre;
            }

            IList<Fenratix.Domain.Paciente> pacientes = App.Get<IDataContext>().GetAll<Fenratix.Domain.Paciente>();
            // Case-insensitive substring match on Nombre. An empty search string matches every
            // patient. The query is lazy and runs when the list view enumerates it.
            IEnumerable<Fenratix.Domain.Paciente> pacientesBuscados = pacientes.Where(x => x.Nombre.ToLower().Contains(nombre.ToLower()));



            listViewPacientes.ItemsSource = pacientesBuscados;


            // Raises a change notification named after the list control.
            this.OnPropertyChanged("listViewPacientes");

           
        }

        /// <summary>
        /// Filter predicate that accepts every item.
        /// </summary>
        private bool AceptarTodos(object x)
        {
            
                return true;
        }

        private void ComboBoxCambiarOrden(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged can fire during InitializeComponent, before the list view field is
            // assigned.
            if (listViewPacientes == null) // La vista no ha sido todavía inicializada
                return;

            int index = (sender as ComboBox).SelectedIndex;

            // Clearing first keeps exactly one sort key. An index of -1 or one above 3 leaves the
            // list unsorted.
            listViewPacientes.Items.SortDescriptions.Clear();

            switch (index)
            {
                // Fecha Nuevos
                case 0:
                    listViewPacientes.Items.SortDescriptions.Add(new SortDescription("ID", ListSortDirection.Descending));
                    break;

                // Fecha Antiguos
                case 1:
                    listViewPacientes.Items.SortDescriptions.Add(new SortDescription("ID", ListSortDirection.Ascending));
                    break;

                // Alfabéticamente Ascendente
                case 2:
                    listViewPacientes.Items.SortDescriptions.Add(new SortDescription("Nombre", ListSortDirection.Ascending));
                    break;

                // Alfabéticamente Descendente
                case 3:
                    listViewPacientes.Items.SortDescriptions.Add(new SortDescription("Nombre", ListSortDirection.Descending));
                    break;

                default:
                    break;
            }
        }

        #region Notificación de Cambios en propiedades 
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion



       
    }
}
