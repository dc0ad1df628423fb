/*
 * Window code-behind: the encrypt button writes the Base64 result of encriptar on original into
 * encriptado, and the decrypt button passes encriptado's current text to desencriptar and shows
 * the result in devuelto.
 */
using System.Windows;
using System.Windows.Controls;
using Fenratix.Domain;
using Fenratix.Data;

namespace AltaVel
{
    /// <summary>
    /// Lógica de interacción para EdicionClinica.xaml
    /// </summary>
    public partial class EdicionClinica : Window
    {
        public EdicionClinica()
        {
            InitializeComponent();
        }
        
        private void buttonEncriptar_Click(object sender, RoutedEventArgs e)
        {
            encriptado.Text = encriptar(original.Text);
        }

        private void buttonDesencriptar_Click(object sender, RoutedEventArgs e)
        {
            devuelto.Text = desencriptar(encriptado.Text);
        }
    }
}
