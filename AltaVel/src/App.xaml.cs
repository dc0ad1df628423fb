/*
 * Starts the program. Main builds the Ninject container with the XML, PDF and data-context
 * services, claims the single-instance slot and handles an uninstall switch. It then loops on a
 * machine-bound licence check before it runs the WPF application. The check compares a
 * 12-character code, derived from a network MAC and a disk property, with a second stored value
 * that the user enters through the EdicionMedicion dialog and that criptex decrypts. Both values
 * live in the shared isolatedStorage store, and each must be exactly 12 characters plus a line
 * break. Any exception that escapes Main ends in a series of message boxes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Management;
using System.Net.NetworkInformation;
using System.Windows;
using Ninject;
using Ninject.Syntax;
using Fenratix.Data;
using Fenratix.Data.Mappers;

namespace AltaVel
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application, ISingleInstanceApp
    {
        /// <summary>
        /// Key handed to SingleInstance&lt;App&gt;.InitializeAsFirstInstance. A process that is not
        /// the first with this key skips the whole body of Main and just returns.
        /// </summary>
        private const string Unique = "Change this to something that uniquely identifies your program.";
        /// <summary>
        /// Set once by ConfigureContainer and read by Get&lt;T&gt;, so it stays null, and Get
        /// throws, until Main has called ConfigureContainer.
        /// </summary>
        public static IKernel container;
        /// <summary>
        /// Decrypts the value stored by generarHabitosCollection before Main compares it with the
        /// machine code.
        /// </summary>
        static EdicionActividadFisica criptex = new EdicionActividadFisica(17);
        /// <summary>
        /// Machine-scoped store for this assembly, so the two licence files are shared by every
        /// user account on the computer rather than kept per user.
        /// </summary>
        static IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetMachineStoreForAssembly();
        static string salt = "SALT_PLACEHOLDER";

        /// <summary>
        /// A static constructor runs before Main, so this default language is in place for every
        /// FrameworkElement the program later creates.
        /// </summary>
        static App()
        {
            // Language of wpf elements will use the language of the current thread" thus we can do localization
            FrameworkElement.LanguageProperty.OverrideMetadata(
            typeof(FrameworkElement),
            new FrameworkPropertyMetadata(System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag)));
        }

        private static void ConfigureContainer()
        {
            // register service
            try
            {
                container = new StandardKernel();
                container.Bind<ISerializeXMLService>().To<SerializeXMLService>();
                container.Bind<ICreatePDF>().To<CreatePDF>();
                // Environment.CurrentDirectory is the process working directory, which is the
                // executable's folder only when the program is launched from there; the database
                // is looked up relative to it.
                string execPath = Environment.CurrentDirectory;
                string connectionString = @"Data Source='" + execPath + "\\FenratixDB2.sdf';Password=DATABASE_PASSWORD_PLACEHOLDER";
                // A missing file is reported here rather than when the session factory first opens
                // it. The exception travels up to Main's outer catch and is shown in message
                // boxes.
                if (File.Exists(execPath + "\\FenratixDB2.sdf") == false)
                {
                    throw new Exception("El archivo database no existe. Path: " + execPath + "\\FenratixDB2.sdf");
                }

                Fenratix.Data.SqlCe.SqlCeContext dataContext = new Fenratix.Data.SqlCe.SqlCeContext(DataContextBuilder.BuildNHibernateSessionFactory(connectionString));
                // Bound as a constant, so every Get<IDataContext> call, including the one in each
                // Clinica wrapper, receives this same SqlCeContext.
                container.Bind<IDataContext>().ToConstant(dataContext);
            }
            catch (Exception ex) {
                throw ex;
            }
        }

        public static T Get<T>()
        {
            return container.Get<T>();
        }
            
        [STAThread]
        public static void Main()
        {
            try
            {
                // The container is built before the single-instance check, so a database problem
                // is reported even by a second instance.
                ConfigureContainer();

                if (SingleInstance<App>.InitializeAsFirstInstance(Unique))
                {

                    string param1 = "";

                    string[] args = System.Environment.GetCommandLineArgs();

                    // Scans every argument, including the program path. An argument of the form
                    // /u=<code>, with the switch matched case-insensitively, launches msiexec with
                    // /x and that code and ends Main without starting the UI or the licence loop.
                    // An argument of exactly /u has no vals[1] and throws into the outer catch.
                    foreach (string a in args)
                    {
                        string[] vals = a.Split('=');
                        if (vals[0].ToLower() == "/u")
                        {
                            param1 = vals[1];
                            string path = Environment.GetFolderPath(Environment.SpecialFolder.System);
                            System.Diagnostics.Process procExec = new System.Diagnostics.Process();
                            procExec.StartInfo.FileName = path + @"\msiexec.exe";
                            procExec.StartInfo.Arguments = " /x " + param1;
                            procExec.Start();
                            return;
                        }
                    }

                    // Each pass rereads both stored values. A missing or malformed machine code is
                    // regenerated and the loop runs again, and a matching pair starts the
                    // application. Otherwise the user is asked for a value, which is stored and
                    // rechecked on the next pass, or the loop ends if the dialog is not accepted.
                    while (true)
                    {
                        string idComputer = obtenerHabitos();
                        string idComputerCollection = obtenerHabitosCollection();
                        if (idComputer == null)
                        {
                            generarHabitos();
                        }
                        else if (idComputerCollection != null && idComputer == criptex.desencriptar(idComputerCollection))
                        {
                            EdicionClinica.encriptar("");
                            string mensaje = EdicionClinica.desencriptar("CQ1WHA7GyDW8Eh/Hph5HzZ1ms62CYWIgTyK11VEHqaU=");
                            // SplashScreen is given the decrypted resource name; Show(true) closes
                            // the splash automatically once the application has loaded.
                            SplashScreen Splash = new SplashScreen(mensaje);
                            Splash.Show(true);
                            try
                            {
                                App app = new App();
                                app.InitializeComponent();
                                app.Run();
                                // Run returns when the application shuts down, and break leaves
                                // the loop so that Cleanup runs.
                                break;
                            }
                            catch (Exception e)
                            {
                                string innerMessage = e.InnerException != null ? "\nINNER EXCEPTION" + e.InnerException.Message : "";
                                string ruta = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                                // Overwrites the log, so only the last crash is kept. If the
                                // Fenratix folder does not exist this throws, and the outer catch
                                // handles it.
                                File.WriteAllText(ruta + "\\Fenratix\\trace.txt", e.Message + innerMessage + "\nSTACKTRACE: " + e.StackTrace);
                                MessageBox.Show("Ha ocurrido un error inesperado. se ha registrado el error en el log de la aplicacion.");
                                break;
                            }
                        }
                        else
                        {
                            EdicionMedicion dlg = new EdicionMedicion();
                            dlg.ShowDialog();
                            // The dialog's value is read even when the dialog was cancelled, but
                            // only an accepted value is written to storage.
                            idComputerCollection = dlg.getMedicion();
                            if (dlg.aceptado)
                            {
                                generarHabitosCollection(idComputerCollection);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    // Releases the single-instance claim. It is reached after a normal exit, a
                    // logged crash or a cancelled dialog.
                    SingleInstance<App>.Cleanup();
                }
                return;
            }
            catch (Exception e)
            {
                // Shows six boxes in a row, one per exception property, and each one needs its own
                // dismissal.
                MessageBox.Show("Ocurrio un error al desplegar la aplicación. Error.: " + e.Source);
                MessageBox.Show("Ocurrio un error al desplegar la aplicación. Error.: " + e.InnerException);
                MessageBox.Show("Ocurrio un error al desplegar la aplicación. Error.: " + e.StackTrace);
                MessageBox.Show("Ocurrio un error al desplegar la aplicación. Error.: " + e.HelpLink);
                MessageBox.Show("Ocurrio un error al desplegar la aplicación. Error.: " + e.TargetSite);
                MessageBox.Show("Ocurrio un error al desplegar la aplicación. Error.: " + e.Message);
            }
        }

        #region Metodos para el chequeo de la licencia
        /*
         * Existe un archivo que contiene un hash de las caracteristicas 
         * de la maquina, y del Mac Address de la placa de red
         * lo siguiente obtiene los datos y el hashmac address y lo encripta 
         * luego compara los registros para ver si son iguales
         * En caso de que el usuario tenga mas de una placa de red (emul de net, vpn o algo asi)
         * se toma la mac que comience con 0 para compararla con el archivo.
         */
        public static void generarHabitos()
        {
            // Fallback used when no interface reports a MAC starting with '0'. Only the first such
            // interface, in enumeration order, is taken.
            string idCompletMAC = "ABCABC234567";
            foreach (NetworkInterface netwInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                // PhysicalAddress.ToString yields hex digits with no separators, so the test looks
                // at the first hex digit. Interfaces without an address give an empty string and
                // are skipped.
                string mac = netwInterface.GetPhysicalAddress().ToString();
                if (mac != null && mac != "" && mac[0] == '0')
                {
                    idCompletMAC = mac;
                    break;
                }
            }

            // Fallback when WMI returns no physical media. If the first object lacks the looked-up
            // property, the value becomes 55555 instead, and only that first object is ever read.
            string hdCarrier = "234567ABCABC";

            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
            String lookingForTag = EdicionClinica.desencriptar("NR45AG9qaj9PslYklZCDBg==");
            foreach (ManagementObject wmi_HD in searcher.Get())
            {
                if (wmi_HD[lookingForTag] == null)
                {
                    hdCarrier = "55555";
                    break;
                }
                hdCarrier = wmi_HD[lookingForTag].ToString();
                break;
            }

            //Encryptamos el identificador usando primero nuestro metodo de encriptación
            //que usa un salt.
            string stringHC = salt + hdCarrier + idCompletMAC;
            // Hashed twice: encodeSHA1's output feeds encodeMD5, whose dashes are then stripped.
            stringHC = EdicionActividadFisica.encodeSHA1(stringHC);
            stringHC = EdicionActividadFisica.encodeMD5(stringHC);
            //Escribimos el identificador ya encriptado en un archivo.
            // Remove - separator
            stringHC = stringHC.Replace("-", "");
            // Get first 12 letters
            stringHC = stringHC.Substring(0, 12);
            // After the first 12 characters are kept, 0 becomes G and 1 becomes H; for example,
            // the prefix 0A1B2C3D4E5F becomes GAHB2C3D4E5F. The length must stay 12 because
            // obtenerHabitos accepts only a 14-character file.
            stringHC = stringHC.Replace('0', 'G');
            stringHC = stringHC.Replace('1', 'H');
            string filename = EdicionClinica.desencriptar("hKZ3CK2Kio3Lcs/qnkP1WA==");
            // FileMode.Create replaces any earlier code. WriteLine adds the two-character Windows
            // line break that makes the file 14 characters long.
            StreamWriter sw = new StreamWriter(new IsolatedStorageFileStream(filename, FileMode.Create, isolatedStorage));

            sw.WriteLine(stringHC);
            sw.Flush();
            sw.Close();
        }

        public static string obtenerHabitos()
        {
            try
            {
                string filename = EdicionClinica.desencriptar("hKZ3CK2Kio3Lcs/qnkP1WA==");
                // OpenOrCreate turns a missing file into an empty one, so the first run reads
                // length 0 and returns null, which makes Main call generarHabitos.
                StreamReader sr = new StreamReader(new IsolatedStorageFileStream(filename, FileMode.OpenOrCreate, isolatedStorage));

                string ret = sr.ReadToEnd();
                sr.Close();
                // Accepts only 12 characters plus the CRLF written by WriteLine; anything else,
                // including a hand-edited file, returns null. Any I/O error also yields null.
                if (ret.Length == 14)
                {
                    ret = ret.Substring(0, 12);
                    return ret;
                }
            }
            catch
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// Stores the value entered in EdicionMedicion as it is. Main later decrypts it with
        /// criptex, and obtenerHabitosCollection returns it only when it is exactly 12 characters
        /// long.
        /// </summary>
        public static void generarHabitosCollection(string nombre)
        {
            string filename = EdicionClinica.desencriptar("FQqIk4UGLAPqZi0foo6/2g==");
            StreamWriter sw = new StreamWriter(new IsolatedStorageFileStream(filename, FileMode.Create, isolatedStorage));

            sw.WriteLine(nombre);
            sw.Flush();
            sw.Close();
        }

        /// <summary>
        /// Follows the same rules as obtenerHabitos for the second file: a 14-character file yields
        /// its first 12 characters, and anything else or any error yields null.
        /// </summary>
        public static string obtenerHabitosCollection()
        {
            try
            {
                string filename = EdicionClinica.desencriptar("FQqIk4UGLAPqZi0foo6/2g==");
                StreamReader sr = new StreamReader(new IsolatedStorageFileStream(filename, FileMode.OpenOrCreate, isolatedStorage));

                string ret = sr.ReadToEnd();
                sr.Close();
                if (ret.Length == 14)
                {
                    ret = ret.Substring(0, 12);
                    return ret;
                }
            }
            catch
            {
                return null;
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Ignores args. It restores a minimized main window, brings it to the front and reports
        /// success.
        /// </summary>
        public bool SignalExternalCommandLineArgs(IList<string> args)
        {
            // bring window to foreground
            if (this.MainWindow.WindowState == WindowState.Minimized)
            {
                this.MainWindow.WindowState = WindowState.Normal;
            }

            this.MainWindow.Activate();

            return true;
        }
    }
}
