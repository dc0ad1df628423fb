using System.Windows;

namespace AltaVel
{
    /// <summary>
    /// Activation dialog of App.Main: shows the machine id and asks for the activation code.
    /// aceptado tells whether the user accepted; Cancelar or closing leaves it false.
    /// </summary>
    public partial class EdicionMedicion : Window
    {
        public bool aceptado;

        public EdicionMedicion()
        {
            InitializeComponent();
            textBoxIdentificador.Text = App.obtenerHabitos();
            textBoxCodigo.Focus();
        }

        public string getMedicion()
        {
            return textBoxCodigo.Text;
        }

        private void buttonAceptar_Click(object sender, RoutedEventArgs e)
        {
            aceptado = true;
            Close();
        }
    }
}
