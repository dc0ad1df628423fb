/*
 * Turns clicks of the toolbar's buttons into routed events: every button shares Boton_Click, which
 * looks up its ToolButton Tag in eventos and raises the matching event from the toolbar, so it
 * bubbles to the screen that hosts it. ShowTools picks which buttons appear for the current page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AltaVel
{
    /// <summary>
    /// Interaction logic for Toolbar.xaml. One button per ToolButton member; each raises its own
    /// bubbling routed event, named after the member plus "Click", for the host screen.
    /// </summary>
    public partial class Toolbar : UserControl
    {
        /// <summary>
        /// Registration gives the event a name unique for the owner type Toolbar; registering the
        /// same name twice for Toolbar throws, so each ToolButton member has its own name.
        /// </summary>
        public static readonly RoutedEvent AtrasClickEvent = EventManager.RegisterRoutedEvent(
        "AtrasClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Toolbar));

        /// <summary>
        /// The CLR wrapper lets a host attach a handler in XAML or code; AddHandler stores it on
        /// this toolbar, and since the event bubbles, an ancestor can also listen with
        /// AddHandler(Toolbar.AtrasClickEvent, ...).
        /// </summary>
        public event RoutedEventHandler AtrasClick
        {
            add { AddHandler(AtrasClickEvent, value); }
            remove { RemoveHandler(AtrasClickEvent, value); }
        }

        public static readonly RoutedEvent InicioClickEvent = EventManager.RegisterRoutedEvent(
        "InicioClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Toolbar));

        public event RoutedEventHandler InicioClick
        {
            add { AddHandler(InicioClickEvent, value); }
            remove { RemoveHandler(InicioClickEvent, value); }
        }

        /// <summary>
        /// This and the events after it repeat the same pair of a static RoutedEvent field and a
        /// wrapper; a new ToolButton member needs such a pair, an entry in eventos and a button
        /// tagged with it.
        /// </summary>
        public static readonly RoutedEvent NuevoPacienteClickEvent = EventManager.RegisterRoutedEvent(
        "NuevoPacienteClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Toolbar));

        public event RoutedEventHandler NuevoPacienteClick
        {
            add { AddHandler(NuevoPacienteClickEvent, value); }
            remove { RemoveHandler(NuevoPacienteClickEvent, value); }
        }

        public static readonly RoutedEvent NuevaDietaClickEvent = EventManager.RegisterRoutedEvent(
        "NuevaDietaClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Toolbar));

        public event RoutedEventHandler NuevaDietaClick
        {
            add { AddHandler(NuevaDietaClickEvent, value); }
            remove { RemoveHandler(NuevaDietaClickEvent, value); }
        }

        public static readonly RoutedEvent NuevoAlimentoClickEvent = EventManager.RegisterRoutedEvent(
        "NuevoAlimentoClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Toolbar));

        public event RoutedEventHandler NuevoAlimentoClick
        {
            add { AddHandler(NuevoAlimentoClickEvent, value); }
            remove { RemoveHandler(NuevoAlimentoClickEvent, value); }
        }

        public static readonly RoutedEvent ExportarXMLClickEvent = EventManager.RegisterRoutedEvent(
        "ExportarXMLClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Toolbar));

        public event RoutedEventHandler ExportarXMLClick
        {
            add { AddHandler(ExportarXMLClickEvent, value); }
            remove { RemoveHandler(ExportarXMLClickEvent, value); }
        }

        public static readonly RoutedEvent SavePDFClickEvent = EventManager.RegisterRoutedEvent(
        "SavePDFClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Toolbar));

        public event RoutedEventHandler SavePDFClick
        {
            add { AddHandler(SavePDFClickEvent, value); }
            remove { RemoveHandler(SavePDFClickEvent, value); }
        }

        public static readonly RoutedEvent BorrarClickEvent = EventManager.RegisterRoutedEvent(
        "BorrarClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Toolbar));

        public event RoutedEventHandler BorrarClick
        {
            add { AddHandler(BorrarClickEvent, value); }
            remove { RemoveHandler(BorrarClickEvent, value); }
        }

        public static readonly RoutedEvent CambiarFechaClickEvent = EventManager.RegisterRoutedEvent(
        "CambiarFechaClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Toolbar));

        public event RoutedEventHandler CambiarFechaClick
        {
            add { AddHandler(CambiarFechaClickEvent, value); }
            remove { RemoveHandler(CambiarFechaClickEvent, value); }
        }

        /// <summary>
        /// The event each button raises, keyed by the ToolButton held in the button's Tag. Declared
        /// after the events because static fields are initialised in order.
        /// </summary>
        private static readonly Dictionary<ToolButton, RoutedEvent> eventos = new Dictionary<ToolButton, RoutedEvent>
        {
            { ToolButton.Atras, AtrasClickEvent },
            { ToolButton.Inicio, InicioClickEvent },
            { ToolButton.NuevoPaciente, NuevoPacienteClickEvent },
            { ToolButton.NuevaDieta, NuevaDietaClickEvent },
            { ToolButton.NuevoAlimento, NuevoAlimentoClickEvent },
            { ToolButton.ExportarXML, ExportarXMLClickEvent },
            { ToolButton.SavePDF, SavePDFClickEvent },
            { ToolButton.Borrar, BorrarClickEvent },
            { ToolButton.CambiarFecha, CambiarFechaClickEvent }
        };

        public Toolbar()
        {
            InitializeComponent();
        }

        private void Boton_Click(object sender, RoutedEventArgs e)
        {
            // The sender must be a Button whose Tag is a boxed ToolButton that is a key of
            // eventos: a null or text Tag makes the cast throw, and an absent key throws
            // KeyNotFoundException. Raising from this, not from the button, makes the toolbar the
            // event's Source.
            this.RaiseEvent(new RoutedEventArgs(eventos[(ToolButton)((Button)sender).Tag]));
        }

        /// <summary>
        /// Shows exactly the given buttons, in their fixed order; every other button is collapsed.
        /// </summary>
        public void ShowTools(ToolButton[] toolButtons)
        {
            // Only Button children of panelBotones are touched, in their laid-out order whatever
            // the array's order, and each needs a ToolButton Tag. With new[] { ToolButton.Atras,
            // ToolButton.SavePDF } two stay visible and the rest collapse, closing up the gaps; an
            // empty array collapses them all.
            foreach (Button boton in panelBotones.Children.OfType<Button>())
                boton.Visibility = toolButtons.Contains((ToolButton)boton.Tag) ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
