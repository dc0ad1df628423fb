/*
 * A message prompt with a title, body text and an optional button that opens a web address. The
 * host sets the title and text, calls Show, and handles the bubbling Aceptar event, which is
 * raised when the accept button is clicked. Hiding is left to the host.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace AltaVel
{
    /// <summary>
    /// Lógica de interacción para PromptMensaje.xaml
    /// </summary>
    public partial class PromptMensaje : UserControl, IPrompt
    {
        # region Eventos Personalizados

        public static readonly RoutedEvent AceptarEvent = EventManager.RegisterRoutedEvent("Aceptar", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PromptMensaje));
        public event RoutedEventHandler Aceptar
        {
            add { AddHandler(AceptarEvent, value); }
            remove { RemoveHandler(AceptarEvent, value); }
        }

        #endregion
        public PromptMensaje()
        {
            InitializeComponent();
        }

        private void buttonAceptar_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(AceptarEvent));
        }

        public void Show()
        {
            Visibility = System.Windows.Visibility.Visible;
        }

        public void setTituloMensaje(string tituloMensaje)
        {
            titulo.Content=tituloMensaje;
        }

        public void setTextoMensaje(string direccion,string nombreSitio,string mensaje)
        {
            texto.Content = mensaje;
            // Any non-empty address shows the button. An empty one hides it, and Hidden still
            // keeps its layout space.
            if (direccion != "")
            {
                link.Content = direccion;
                // nombreSitio only names the destination in the button text, as "Ir a " followed by it.
                link_btn.Content = "Ir a " + nombreSitio;
                link_btn.Visibility = System.Windows.Visibility.Visible;            	
            }
            else
                link_btn.Visibility = System.Windows.Visibility.Hidden;            	

        }

        public void Hide()
        {
            Visibility = System.Windows.Visibility.Hidden;
        }

        private void PaginaInternet_Click(object sender, RoutedEventArgs e)
        {
            // Process.Start hands the text of link to the shell, which opens it with its default
            // handler, such as a browser for a URL.
            Process.Start(link.Content.ToString());
        }
    }
}
