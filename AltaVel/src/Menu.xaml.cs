/*
 * Turns clicks inside a WPF menu control into named bubbling routed events, so an enclosing window
 * can react to menu choices without touching the control's inner elements. Each menu choice
 * follows the same three-part pattern: a static RoutedEvent registered for the Menu type, a CLR
 * event wrapper that adds and removes handlers through that identifier, and a private click
 * handler that raises it. Handlers attached anywhere up the element tree receive the event after
 * it leaves the Menu.
 */
using System.Windows;
using System.Windows.Controls;

namespace AltaVel
{
    public partial class Menu : UserControl
    {
        /// <summary>
        /// Registered in a static initializer, so it runs once per application domain; registering
        /// the same name twice for the Menu owner type throws, which is why the identifier lives in
        /// a static readonly field. Bubble routing carries the event from the Menu up through its
        /// ancestors.
        /// </summary>
        public static readonly RoutedEvent
            MisPacientesClickEvent = EventManager.RegisterRoutedEvent("MisPacientesClick",
                RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (Menu));
        /// <summary>
        /// The wrapper lets XAML attribute syntax and C# += subscribe; it stores no delegate
        /// itself, so handlers added directly through AddHandler with the identifier are called as
        /// well.
        /// </summary>
        public event RoutedEventHandler MisPacientesClick
        {
            add { AddHandler(MisPacientesClickEvent, value); }
            remove { RemoveHandler(MisPacientesClickEvent, value); }
        }
        /// <summary>
        /// Raises a fresh args object instead of forwarding e, so the new event's source is the
        /// Menu, not the inner element that was clicked. e.Handled is left false, so the original
        /// click also keeps bubbling past the Menu to any ancestor listening for it.
        /// </summary>
        private void MisPacientes_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(MisPacientesClickEvent));
        }

        /// <summary>
        /// Same pattern as MisPacientes; adding a menu choice needs all three parts, with the name
        /// string, the field and the wrapper kept consistent, since the wrapper only forwards to
        /// the field it names.
        /// </summary>
        public static readonly RoutedEvent
            MisAlimentosClickEvent = EventManager.RegisterRoutedEvent("MisAlimentosClick",
                RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Menu));
        public event RoutedEventHandler MisAlimentosClick
        {
            add { AddHandler(MisAlimentosClickEvent, value); }
            remove { RemoveHandler(MisAlimentosClickEvent, value); }
        }
        private void MisAlimentos_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(MisAlimentosClickEvent));
        }

        public static readonly RoutedEvent
            CurvasDeCrecimientoClickEvent = EventManager.RegisterRoutedEvent("CurvasDeCrecimientoClick",
                RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (Menu));
        public event RoutedEventHandler CurvasDeCrecimientoClick
        {
            add { AddHandler(CurvasDeCrecimientoClickEvent, value); }
            remove { RemoveHandler(CurvasDeCrecimientoClickEvent, value); }
        }
        private void CurvasDeCrecimiento_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(CurvasDeCrecimientoClickEvent));
        }

        public static readonly RoutedEvent
            MisDietasClickEvent = EventManager.RegisterRoutedEvent("MisDietasClick",
                RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (Menu));
        public event RoutedEventHandler MisDietasClick
        {
            add { AddHandler(MisDietasClickEvent, value); }
            remove { RemoveHandler(MisDietasClickEvent, value); }
        }
        private void MisDietas_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(MisDietasClickEvent));
        }

        public static readonly RoutedEvent
            EquivalentesAutomaticosClickEvent = EventManager.RegisterRoutedEvent("EquivalentesAutomaticosClick",
                RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (Menu));
        public event RoutedEventHandler EquivalentesAutomaticosClick
        {
            add { AddHandler(EquivalentesAutomaticosClickEvent, value); }
            remove { RemoveHandler(EquivalentesAutomaticosClickEvent, value); }
        }
        private void EquivalentesAutomaticos_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(EquivalentesAutomaticosClickEvent));
        }

        public static readonly RoutedEvent
            NuevoPacienteClickEvent = EventManager.RegisterRoutedEvent("NuevoPacienteClick",
                RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (Menu));
        public event RoutedEventHandler NuevoPacienteClick
        {
            add { AddHandler(NuevoPacienteClickEvent, value); }
            remove { RemoveHandler(NuevoPacienteClickEvent, value); }
        }
        private void NuevoPaciente_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(NuevoPacienteClickEvent));
        }

        public static readonly RoutedEvent
            BuscarPacienteClickEvent = EventManager.RegisterRoutedEvent("BuscarPacienteClick",
                RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (Menu));
        public event RoutedEventHandler BuscarPacienteClick
        {
            add { AddHandler(BuscarPacienteClickEvent, value); }
            remove { RemoveHandler(BuscarPacienteClickEvent, value); }
        }
        private void BuscarPaciente_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(BuscarPacienteClickEvent));
        }

        /// <summary>
        /// The handler type is the plain RoutedEventHandler, so listeners get no data beyond the
        /// source; they tell choices apart only by which event they subscribed to.
        /// </summary>
        public static readonly RoutedEvent
            ReportesPoblacionalesClickEvent = EventManager.RegisterRoutedEvent("ReportesPoblacionalesClick",
                RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Menu));
        public event RoutedEventHandler ReportesPoblacionalesClick
        {
            add { AddHandler(ReportesPoblacionalesClickEvent, value); }
            remove { RemoveHandler(ReportesPoblacionalesClickEvent, value); }
        }
        private void ReportesPoblacionales_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(ReportesPoblacionalesClickEvent));
        }

        public static readonly RoutedEvent
            AyudaClickEvent = EventManager.RegisterRoutedEvent("AyudaClick",
                RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Menu));
        public event RoutedEventHandler AyudaClick
        {
            add { AddHandler(AyudaClickEvent, value); }
            remove { RemoveHandler(AyudaClickEvent, value); }
        }
        /// <summary>
        /// Like every handler here, it runs synchronously: RaiseEvent returns only after all
        /// listeners along the route have run.
        /// </summary>
        private void Ayuda_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(AyudaClickEvent));
        }

        public static readonly RoutedEvent
            VideosClickEvent = EventManager.RegisterRoutedEvent("VideosClick",
                RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Menu));
        public event RoutedEventHandler VideosClick
        {
            add { AddHandler(VideosClickEvent, value); }
            remove { RemoveHandler(VideosClickEvent, value); }
        }
        private void Videos_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(VideosClickEvent));
        }

        public static readonly RoutedEvent
            ConfiguracionClickEvent = EventManager.RegisterRoutedEvent("ConfiguracionClick",
                RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (Menu));
        public event RoutedEventHandler ConfiguracionClick
        {
            add { AddHandler(ConfiguracionClickEvent, value); }
            remove { RemoveHandler(ConfiguracionClickEvent, value); }
        }
        private void Configuracion_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(ConfiguracionClickEvent));
        }

        /// <summary>
        /// Raising SalirClick only notifies listeners; nothing in this control closes a window or
        /// shuts down the application.
        /// </summary>
        public static readonly RoutedEvent
            SalirClickEvent = EventManager.RegisterRoutedEvent("SalirClick",
                RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (Menu));
        public event RoutedEventHandler SalirClick
        {
            add { AddHandler(SalirClickEvent, value); }
            remove { RemoveHandler(SalirClickEvent, value); }
        }
        private void Salir_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(SalirClickEvent));
        }

        /// <summary>
        /// InitializeComponent, generated from the partial class's markup, builds the child
        /// elements; until it runs there is nothing inside the Menu to raise any of these events.
        /// </summary>
        public Menu()
        {
            InitializeComponent();
        }
    }
}
