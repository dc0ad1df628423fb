using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using Fenratix.Generics;
using System.Windows.Markup;
using Fenratix.Data;
using Fenratix.Domain;
using System.ComponentModel;

namespace AltaVel
{
    //Clase para mostrar la Lista de Alimentos que se tienen en la opción
    //de "Alimentos" del Menú Principal
    // Ventana de WPF en XAML: menu principal/listaalimentos.xaml
    public partial class ListaAlimentos : UserControl
    {
        /// <summary>
        /// This property hides the inherited DataContext and holds the data access object, not a
        /// binding source.
        /// </summary>
        public IDataContext DataContext { get; set; }

        //Definir los eventos que se usarán en la ventana
        public static readonly RoutedEvent NuevoAlimentoClickEvent = EventManager.RegisterRoutedEvent("NuevoAlimentoClick",
                                                                    RoutingStrategy.Bubble,
                                                                    typeof(RoutedEventHandler),
                                                                    typeof(ListaAlimentos));
        public static readonly RoutedEvent SeleccionarAlimentoClickEvent = EventManager.RegisterRoutedEvent("SeleccionarAlimentoClick",
                                                                          RoutingStrategy.Bubble,
                                                                          typeof(RoutedEventHandler),
                                                                          typeof(ListaAlimentos));

        //Definir las fuciones de los eventos
        public event RoutedEventHandler NuevoAlimentoClick
        {
            add { this.AddHandler(NuevoAlimentoClickEvent, value); }
            remove { this.RemoveHandler(NuevoAlimentoClickEvent, value); }
        }

        private void NuevoAlimento_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(NuevoAlimentoClickEvent));
        }

        public event RoutedEventHandler SeleccionarAlimentoClick
        {
            add { this.AddHandler(SeleccionarAlimentoClickEvent, value); }
            remove { this.RemoveHandler(SeleccionarAlimentoClickEvent, value); }
        }

        private void SeleccionarAlimento_Click(object sender, RoutedEventArgs e)
        {
            //Castear el elemento de la lista que corresponde a sender, el cual tiene
            //un tag que contiene el alimento
            AlimentoUsuario alimentoUsuario = (sender as Button).Tag as AlimentoUsuario;
            // The selected AlimentoUsuario travels as the routed event's source, so handlers up
            // the tree read it from e.Source or e.OriginalSource.
            RaiseEvent(new RoutedEventArgs(SeleccionarAlimentoClickEvent, alimentoUsuario));
        }

        //ObservableCollection que almacenara los alimentos del usario que se mostraran en la lista
        ObservableCollection<AlimentoUsuario> alimentosDeUsuario = new ObservableCollection<AlimentoUsuario>();

        public ListaAlimentos()
        {
            // The data object is set before InitializeComponent, so any handler raised while the
            // XAML loads can already use it.
            DataContext = App.Get<IDataContext>();
            InitializeComponent();
        }

        ListCollectionView alimentosListCollectionView;

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            LlenarListaAlimentos();
            // The filter and sort handlers depend on this view; they assume Loaded has already
            // run.
            alimentosListCollectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(alimentosDeUsuario);
            listViewAlimentos.ItemsSource = alimentosListCollectionView;
            // Sorting starts by name ascending, matching the third entry of the order combo.
            listViewAlimentos.Items.SortDescriptions.Add(new SortDescription("Nombre", ListSortDirection.Ascending));
        }

        //Llenar el alimentos del usuario
        public void LlenarListaAlimentos()
        {
            //Limpiar el observableCollection
            alimentosDeUsuario.Clear();
            //Obtener de la tabla alimento sólo los alimentos creados por el usuario
            Query consulta = new Query();
            // Only foods created by the user are listed, the same set the duplicate check in
            // EdicionAlimento searches.
            consulta.Criteria.Add(new Criteria("Origen", "Usuario", CriteriaOperator.Equal));
            IList<Alimento> alimentosDelUsuario = DataContext.GetByCriteria<Alimento>(consulta);

            AlimentoUsuario alimentoUsuario;
            bool listaVacia = true;
            //Por cada alimento en la base de datos se crea un objeto alimentoUsuario y se le agrega al observableCollection
            foreach (Alimento alimento in alimentosDelUsuario)
            {
                // Each entry is rebuilt from its name alone, so two foods with the same name would
                // appear as separate entries built from the same name.
                alimentoUsuario = new AlimentoUsuario(alimento.NombreEspaniol);
                alimentosDeUsuario.Add(alimentoUsuario);
                listaVacia = false;
            }

            // The empty label follows the unfiltered contents; a search that matches nothing does
            // not show it.
            if (listaVacia)
                labelListaVacia.Visibility = Visibility.Visible;
            else
                labelListaVacia.Visibility = Visibility.Collapsed;
        }

        //Función que lleva acabó el filtro de búsqueda cada vez que el texto cambia
        private void textBuscarAlimento_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Spaces and punctuation are stripped from both the search text and the names, so
            // "pan dulce" becomes "PANDULCE" and matches "Pan dulce".
            string buscado = textBuscarAlimento.Text;

            //Remover caracteres extraños
            Regex regexToRemoveExtraChars = new Regex(@"[^\da-zA-ZñÑáéíóúÁÉÍÓÚüÜ]");
            // When everything is stripped, the search text is empty and Contains accepts every
            // item, so the whole list is shown.
            buscado = regexToRemoveExtraChars.Replace(buscado, "");
            buscado = buscado.ToUpper();

            //Función anónima para eliminar los elementos que no son parte de la búsqueda
            alimentosListCollectionView.Filter = alimento => regexToRemoveExtraChars.Replace(((AlimentoUsuario)alimento).Nombre, "").ToUpper().Contains(buscado);

        }

        //Evento que checa si el orden de los elementos cambia en el comboBox y 
        //se la añade la descripción correspondiente a la listview
        private void ComboBoxCambiarOrden(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged can fire while the XAML is still loading, before the list view
            // exists.
            if (listViewAlimentos == null)
                return;

            //id del elemento seleccionado
            int tipoElemento = (sender as ComboBox).SelectedIndex;

            //Remover los ordenadores actuales
            listViewAlimentos.Items.SortDescriptions.Clear();
            switch (tipoElemento)
            {
                // Cases 0 to 3 follow the order of the items in the combo; an index with no
                // matching case leaves the list unsorted.
                case 0:
                    //Ordenar por ids decreciente
                    listViewAlimentos.Items.SortDescriptions.Add(new SortDescription("ID", ListSortDirection.Descending));
                    break;
                case 1:
                    //Ordenar por ids creciente
                    listViewAlimentos.Items.SortDescriptions.Add(new SortDescription("ID", ListSortDirection.Ascending));
                    break;
                case 2:
                    //Ordenar por nombres alfabéticamente
                    listViewAlimentos.Items.SortDescriptions.Add(new SortDescription("Nombre", ListSortDirection.Ascending));
                    break;
                case 3:
                    //Ordenar por nombres alfabéticamente reversado
                    listViewAlimentos.Items.SortDescriptions.Add(new SortDescription("Nombre", ListSortDirection.Descending));
                    break;
            }
        }
    }
}
