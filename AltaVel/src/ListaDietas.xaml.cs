using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using Fenratix.Generics;
using System.Windows.Markup;
using Fenratix.Data;
using Fenratix.Domain;
using System.ComponentModel;

namespace AltaVel
{
    public partial class ListaDietas : UserControl
    {
        /// <summary>
        /// This property hides the inherited DataContext and holds the data access object, not a
        /// binding source.
        /// </summary>
        public IDataContext DataContext { get; set; }

        //Definir los eventos que se usarán en la ventana
        public static readonly RoutedEvent NuevaDietaClickEvent = EventManager.RegisterRoutedEvent("NuevaDietaClick",
                                                                    RoutingStrategy.Bubble,
                                                                    typeof(RoutedEventHandler),
                                                                    typeof(ListaDietas));
        public static readonly RoutedEvent SeleccionarDietaClickEvent = EventManager.RegisterRoutedEvent("SeleccionarDietaClick",
                                                                          RoutingStrategy.Bubble,
                                                                          typeof(RoutedEventHandler),
                                                                          typeof(ListaDietas));

        //Definir las fuciones de los eventos
        public event RoutedEventHandler NuevaDietaClick
        {
            add { this.AddHandler(NuevaDietaClickEvent, value); }
            remove { this.RemoveHandler(NuevaDietaClickEvent, value); }
        }

        private void NuevaDieta_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(NuevaDietaClickEvent));
        }

        public event RoutedEventHandler SeleccionarDietaClick
        {
            add { this.AddHandler(SeleccionarDietaClickEvent, value); }
            remove { this.RemoveHandler(SeleccionarDietaClickEvent, value); }
        }

        private void SeleccionarDieta_Click(object sender, RoutedEventArgs e)
        {
            //Castear el elemento de la lista que corresponde a sender, el cual tiene
            //un tag que contiene la dieta
            DietaUsuario dietaUsuario = (sender as Button).Tag as DietaUsuario;
            // The selected DietaUsuario is carried as the event source for handlers up the tree.
            this.RaiseEvent(new RoutedEventArgs(SeleccionarDietaClickEvent, dietaUsuario));
        }

        //ObservableCollection que almacenara las dietas del usario que se mostraran en la lista
        private ObservableCollection<DietaUsuario> dietasDeUsuario = new ObservableCollection<DietaUsuario>();

        public ListaDietas()
        {
            // The data object is set before InitializeComponent so that handlers raised during
            // load can use it.
            DataContext = App.Get<IDataContext>();
            InitializeComponent();
        }

        ListCollectionView dietasListCollectionView;

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            LlenarListaDietas();
            // The search and sort handlers depend on this view, which exists only once Loaded has
            // run.
            dietasListCollectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(dietasDeUsuario);
            listViewDietas.ItemsSource = dietasListCollectionView;
            listViewDietas.Items.SortDescriptions.Add(new SortDescription("Nombre", ListSortDirection.Ascending));
        }

        //Llenar el observablecollection con los nombres de las dietas del usuario
        public void LlenarListaDietas()
        {
            //Limpiar el observableCollection
            dietasDeUsuario.Clear();


            //Obtener los nombres de las dietas
            IList<AlimentosEnDietaUsuario> alimentosDeDietasDeUsuario = DataContext.GetAll<AlimentosEnDietaUsuario>();
            //Remover nombres repetidos de las dietas para obtener solo los nombres de las dietas como tal
            var dietasSinRepetidos = alimentosDeDietasDeUsuario.GroupBy(dieta => (dieta.Nombre), (dieta) => dieta.Nombre);

            // Diets are not stored as rows of their own; each row pairs a diet name with a food,
            // so grouping by Nombre gives one entry per diet. For example, rows (A,x), (A,y),
            // (B,z) produce the diets A and B.
            DietaUsuario dietaUsuario;
            bool listaVacia = true;
            //Por cada dieta se crea un objeto dietaUsuario y se le agrega al observableCollection
            foreach (var dieta in dietasSinRepetidos)
            {
                // Only the name is used to build the diet; the grouped rows themselves are not
                // used.
                dietaUsuario = new DietaUsuario(dieta.Key);
                dietasDeUsuario.Add(dietaUsuario);
                listaVacia = false;
            }
            
            // The label follows the unfiltered result; a search with no matches leaves it hidden.
            if (listaVacia)
                labelListaVacia.Visibility = Visibility.Visible;
            else
                labelListaVacia.Visibility = Visibility.Collapsed;
        }

        //Función que lleva acabó el filtro de búsqueda cada vez que el texto cambia
        private void textBuscarDieta_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Characters other than letters and digits are removed from the search and the names
            // before matching, so a search that contains spaces matches names that contain them.
            string buscado = textBuscarDieta.Text;

            //Remover caracteres extraños
            Regex regexToRemoveExtraChars = new Regex(@"[^\da-zA-ZñÑáéíóúÁÉÍÓÚüÜ]");
            // If nothing is left after stripping, the filter accepts every diet.
            buscado = regexToRemoveExtraChars.Replace(buscado, "");
            buscado = buscado.ToUpper();

            //Función anónima para eliminar los elementos que no son parte de la búsqueda
            dietasListCollectionView.Filter = dieta => regexToRemoveExtraChars.Replace(((DietaUsuario)dieta).Nombre, "").ToUpper().Contains(buscado);

        }

        //Evento que checa si el orden de los elementos cambia en el comboBox y 
        //se la añade la descripción correspondiente a la listview
        private void ComboBoxCambiarOrden(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged can fire during XAML loading, before the list view has been
            // created.
            if (listViewDietas == null)
                return;

            //id del elemento seleccionado
            int tipoElemento = (sender as ComboBox).SelectedIndex;

            //Remover los ordenadores actuales
            listViewDietas.Items.SortDescriptions.Clear();
            // Index 0 matches the ascending name order set in Loaded; any other index leaves the
            // list unsorted.
            switch (tipoElemento)
            {
                case 0:
                    //Ordenar por alfabeto
                    listViewDietas.Items.SortDescriptions.Add(new SortDescription("Nombre", ListSortDirection.Ascending));
                    break;
                case 1:
                    //Ordenar reverso al alfabeto
                    listViewDietas.Items.SortDescriptions.Add(new SortDescription("Nombre", ListSortDirection.Descending));
                    break;
            }
        }
    }
}
