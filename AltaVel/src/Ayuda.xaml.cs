/*
 * Help panel whose buttons open the product web pages through the shell's default handler or show
 * the About dialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace AltaVel
{
    /// <summary>
    /// Interaction logic for Ayuda.xaml
    /// </summary>
    public partial class Ayuda : UserControl
    {
        public Ayuda()
        {
            InitializeComponent();
        }

        private void PaginaInternet_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("http://www.producto.example");
        }

        private void ManualDeUsuario_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("http://www.producto.example/manual");
        }

        private void FenratixOnline_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("http://www.registro-online.example");
        }

        private void AcercaDe_Click(object sender, RoutedEventArgs e)
        {
            // Owner is the window that hosts this control, so the modal About dialog stays above
            // it.
            About ventana = new About();
            ventana.Owner = Window.GetWindow(this);
            ventana.ShowDialog();
        }

    }
}
