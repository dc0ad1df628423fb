/*
 * Login prompt that pre-fills the user name and password from UserSinc.GetUserInformation when it
 * is built. On Accept it copies the typed values into NombreUsuario and ContraseinaUsuario and
 * then raises the bubbling Aceptar routed event, so a host can read them in its handler. Cancel
 * raises Cancelar and copies nothing. Show and Hide only switch Visibility, so one instance can be
 * reused.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Fenratix.Generics.Exportacion;
using Fenratix.Generics.User;

namespace AltaVel.GeneralControls
{
    /// <summary>
    /// Interaction logic for PromptUserLogin.xaml
    /// </summary>
    public partial class PromptUserLogin : UserControl, IPrompt
    {
        #region Propiedades

        /// <summary>
        /// Set from the text box only on Accept, so pre-filled text is not here until the user
        /// accepts.
        /// </summary>
        private String nombreUsuario = String.Empty;
        public String NombreUsuario
        {
            set
            {
                this.nombreUsuario = value;
            }
            get
            {
                return this.nombreUsuario;
            }
        }

        /// <summary>
        /// Read from the PasswordBox on Accept, like the user name.
        /// </summary>
        private string contraseinaUsuario = String.Empty;
        public string ContraseinaUsuario
        {
            get
            {
                return contraseinaUsuario;
            }
            set
            {
                contraseinaUsuario = value;
            }
        }

        /// <summary>
        /// Starts as Indefinido; nothing in this class changes it, so the host sets it.
        /// </summary>
        private TiposExportacionEnum tipoExportacion = TiposExportacionEnum.Indefinido;
        public TiposExportacionEnum TiposExportacion
        {
            get
            {
                return tipoExportacion;
            }
            set
            {
                tipoExportacion = value;
            }
        }

        #endregion

        #region Evento - Aceptar

        // Create a custom routed event by first registering a RoutedEventID
        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent AceptarEvent = EventManager.RegisterRoutedEvent("Aceptar", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PromptUserLogin));

        // Provide CLR accessors for the event
        public event RoutedEventHandler Aceptar
        {
            add { AddHandler(AceptarEvent, value); }
            remove { RemoveHandler(AceptarEvent, value); }
        }


        /// <summary>
        /// Both values are copied before the event is raised, so Aceptar handlers see the current
        /// input.
        /// </summary>
        private void btnAceptar_Click(object sender, RoutedEventArgs e)
        {
            this.nombreUsuario = txtNombreUsuario.Text;
            this.contraseinaUsuario = txtContraseina.Password;
            this.RaiseEvent(new RoutedEventArgs(PromptUserLogin.AceptarEvent));
        }

        #endregion

        #region Evento - Cancelar

        // Create a custom routed event by first registering a RoutedEventID
        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent CancelarEvent = EventManager.RegisterRoutedEvent("Cancelar", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PromptUserLogin));

        // Provide CLR accessors for the event
        public event RoutedEventHandler Cancelar
        {
            add { AddHandler(CancelarEvent, value); }
            remove { RemoveHandler(CancelarEvent, value); }
        }


        /// <summary>
        /// The stored name and password keep their earlier values.
        /// </summary>
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(PromptUserLogin.CancelarEvent));
        }

        #endregion

        public PromptUserLogin()
        {
            InitializeComponent();

            // Valido si tengo datos de usuario
            List<string> lstDatosUsuario = UserSinc.GetUserInformation();
            // Entry 0 fills the name and entry 1 the password, and the loop then returns, so later
            // entries are ignored: ["u","p","z"] gives name "u" and password "p". A single entry
            // fills only the name.
            if (lstDatosUsuario.Count > 0)
            {

                for (int i = 0; i < lstDatosUsuario.Count; i++)
                {
                    if (i == 0)
                    {
                        this.txtNombreUsuario.Text = lstDatosUsuario[i];
                    }
                    else
                    {
                        this.txtContraseina.Password = lstDatosUsuario[i];
                        return;
                    }
                }
            }
        }
        
        #region IPrompt Members

        public void Show()
        {
            this.Visibility = Visibility.Visible;
            // Focus sets logical focus and Keyboard.Focus sends typing to the name box; this runs
            // after the control becomes visible.
            this.txtNombreUsuario.Focus();
            Keyboard.Focus(this.txtNombreUsuario);
        }

        public void Hide()
        {
            // Collapsed also removes the control from layout, not just from view.
            this.Visibility = Visibility.Collapsed;
        }

        #endregion
    }
}
