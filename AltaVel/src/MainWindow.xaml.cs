using System.Windows;

namespace AltaVel
{
    /// <summary>
    /// Start-up window (App.xaml StartupUri): hosts the main menu, the export log and the photo
    /// editor overlay that DatosGenerales uses.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            menuPrincipal.MainWindowParent = this;
        }
    }
}
