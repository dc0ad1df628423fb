using System.Reflection;
using System.Windows;

namespace AltaVel
{
    /// <summary>
    /// Product name and version, opened from Ayuda and MenuPrincipal; Aceptar or Esc closes it.
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
            textVersion.Text = "Versión " + Assembly.GetExecutingAssembly().GetName().Version;
        }
    }
}
