/*
 * Edits one user-created food. CambiarAlimento builds an AlimentoUsuario from a name and binds the
 * main grid to it. The name box checks each edit when it loses focus, then saves. textoOriginal is
 * captured when the box gets focus, and the box reverts to it when the new name is empty or
 * already used by another user food. Borrar deletes the food's row through the data context and
 * clears the current food, after which saves do nothing.
 */
using Fenratix.Data;
using Fenratix.Domain;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace AltaVel
{
    public partial class EdicionAlimento : UserControl
    {
        /// <summary>
        /// Holds the data service, not the WPF binding source; bindings reach the form through
        /// gridPrincipal.DataContext instead.
        /// </summary>
        public IDataContext DataContext { get; set; }

        private AlimentoUsuario alimento;

        /// <summary>
        /// The name shown when the box got focus; it is restored whenever a new name is rejected.
        /// </summary>
        string textoOriginal;

        public EdicionAlimento()
        {
            InitializeComponent();
            this.DataContext = App.Get<IDataContext>();
            comboBoxGrupoAlimenticio.ItemsSource = GrupoAlimenticio.listaGruposAlimenticios;
        }

        public void CambiarAlimento(string nombre)
        {
            alimento = new AlimentoUsuario(nombre);
            gridPrincipal.DataContext = this.alimento;
        }

        public void PersistirAlimento()
        {
            if (alimento != null)
                alimento.persistir();
        }

        public void Borrar()
        {
            // Removes the stored row first, then drops the food, so a later PersistirAlimento does
            // nothing.
            DataContext.Delete(alimento.alimentoRow);
            this.alimento = null;
        }

        private void textBoxNombre_GotFocus(object sender, RoutedEventArgs e)
        {
            textoOriginal = textBoxNombre.Text;
        }

        private void textBoxNombre_LostFocus(object sender, RoutedEventArgs e)
        {
            string textoNuevo = textBoxNombre.Text;
            string sError = "";

            Query query = new Query();
            query.Criteria.Add(new Criteria("Origen", "Usuario", CriteriaOperator.Equal));
            query.Criteria.Add(new Criteria("NombreEspaniol", textoNuevo, CriteriaOperator.Equal));
            // Only foods of user origin whose Spanish name equals the new text exactly count as
            // duplicates.
            IList<Alimento> preexistente = DataContext.GetByCriteria<Alimento>(query);

            // The empty check wins. An unchanged name passes even though the query finds the food
            // itself, e.g. keeping "Pan" while "Pan" exists.
            if (textoNuevo == "")
                sError = "Favor de especificar un nombre.";

            else if (textoNuevo != textoOriginal && preexistente.Count > 0)
                sError = "Ya existe un alimento con ese nombre. Favor de usar otro nombre.";

            if (sError != "")
            {
                MessageBox.Show(sError, "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                textBoxNombre.Text = textoOriginal;
            }
            else
            {
                // Nothing is saved when no food is loaded, as after Borrar.
                PersistirAlimento();
            }
        }
    }

    class GrupoAlimenticio
    {
        public GrupoAlimenticio(string display, string value)
        {
            this.Display = display;
            this.Value = value;
        }
        public string Display { get; set; }
        public string Value { get; set; }
        /// <summary>
        /// Display is the text shown in the group combo box; Value is the short code paired with
        /// it.
        /// </summary>
        public static List<GrupoAlimenticio> listaGruposAlimenticios = new List<GrupoAlimenticio>()
        {
             new GrupoAlimenticio(display:"Fruta",value:"FR" ),
             new GrupoAlimenticio(display:"Verdura",value:"VE" ),
             new GrupoAlimenticio(display:"Leguminosa",value:"LEG" ),
             new GrupoAlimenticio(display:"Cereal",value:"CETU" ),
             new GrupoAlimenticio(display:"Grasa",value:"G" ),
             new GrupoAlimenticio(display:"Origen animal",value:"OA" ),
             new GrupoAlimenticio(display:"Azúcar",value:"AZ" ),
             new GrupoAlimenticio(display:"Lácteo",value:"LAC" ),
             new GrupoAlimenticio(display:"Otro",value:"Otro" ),
        };
    }
}
