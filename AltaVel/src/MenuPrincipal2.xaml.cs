/*
 * Runs the application's main screen. A single user control holds every page and a set of modal
 * prompts, and it switches between them by changing their Visibility. Each GoTo* method draws a
 * page through GoTo, and the handlers then record that page in ActualPage. The ActualPage setter
 * pushes the page being left onto previousPages, so the Back button can pop it and draw it again.
 * Leaving a page through Back or Home first calls GuardarPaginaActual to save that page's editor.
 * Each prompt disables contenidoPrincipal until it is hidden, and its Aceptar handler validates
 * the input, writes through IDataContext or the server web-service proxy, and then moves to the
 * new item.
 */
namespace AltaVel
{
  using System;
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Documents;
  using NutriChartsUserControl;
  using Fenratix.Domain;
  using Fenratix.Data;

  using Fenratix.Generics;

  using Newtonsoft.Json;
  using Fenratix.Generics.Exportacion;
  using AltaVel.com.valrania;
  using Fenratix.Generics.Entities;
  using AltaVel.GeneralControls;
  using Fenratix.Generics.Helper;
  using Fenratix.Generics.User;

  public partial class MenuPrincipal2 : UserControl
  {
    /// <summary>
    /// Backing field for MainWindowParent. AgregarResume adds export replies to this window's
    /// stpResultados panel; while the field is null, that call fails inside its own catch and
    /// nothing is logged.
    /// </summary>
    private MainWindow mainWindow;
    public MainWindow MainWindowParent
    {
      get { return mainWindow; }
      set { mainWindow = value; }
    }

    /// <summary>
    /// This property shares its name with WPF's FrameworkElement.DataContext and hides it on this
    /// class, so every query and save below goes to the IDataContext. The
    /// gridInfoPaciente.DataContext used further down is still the grid's WPF binding property.
    /// </summary>
    public IDataContext DataContext { get; set; }

    /// <summary>
    /// Holds the ID of the patient whose record is open. Selecting or creating a patient sets it,
    /// and general data, consultations, charts and new-consultation creation read it.
    /// </summary>
    private int IDpacienteActual = 1;

    /// <summary>
    /// Lists the pages tracked for the Back history and used to decide what Save, Export, PDF and
    /// Delete act on. Dummy is a marker value: when _actualPage holds it, the ActualPage setter
    /// pushes nothing.
    /// </summary>
    private enum Page
    {
      Dummy,
      Menu,
      ListaPacientes,
      CrearPaciente,
      ListaAlimentos,
      ListaDietas,
      Expediente,
      DatosGenerales,
      SelectorConsulta,
      Consulta,
      Graficas,
      Alimento,
      DietaUsuario,
      Ayuda
    }
    /// <summary>
    /// History of the pages that were left, with the most recent on top. GoToInicio empties it, and
    /// ToolbarAtras_Click pops it.
    /// </summary>
    private Stack<Page> previousPages = new Stack<Page>();
    /// <summary>
    /// GoToInicio and the Back handler write this field directly instead of going through the
    /// setter, so those moves do not add a history entry.
    /// </summary>
    private Page _actualPage = Page.Menu;

    /// <summary>
    /// Section chosen most recently, set by ShowSelector and GoToConsulta. Back to the selector,
    /// charts, new-consultation creation and date changes all use it.
    /// </summary>
    private TipoConsulta tipoConsultaActual;

    /// <summary>
    /// Gets the data context once from App; every query and Add in this control uses that one
    /// instance.
    /// </summary>
    public MenuPrincipal2()
    {
      InitializeComponent();
      DataContext = App.Get<IDataContext>();
    }

    /// <summary>
    /// The chained assignment gives Collapsed to every content panel and to the prompts listed, so
    /// only the control that GoTo shows next is visible. Prompts are hidden here, but
    /// contenidoPrincipal.IsEnabled is left unchanged.
    /// </summary>
    private void HideMainContent()
    {
      menu.Visibility =
        listaPacientes.Visibility =
        listaAlimentos.Visibility =
        listaDietas.Visibility =
        expediente.Visibility =
        datosGenerales.Visibility =
        selectorConsulta.Visibility =
        mediciones.Visibility =
        dietaGramaje.Visibility =
        recordatorios24h.Visibility =
        equivalentes.Visibility =
        habitos.Visibility =
        signosVitales.Visibility =
        clinicas.Visibility =
        laboratorios.Visibility =
        actividadesFisicas.Visibility =
        graficas.Visibility =
        edicionAlimento.Visibility =
        dietaUsuario.Visibility =
        ayuda.Visibility =

        promptPaciente.Visibility =
        promptBuscar.Visibility =
        PromptMensaje.Visibility =
        promptAlimento.Visibility =
        promptDieta.Visibility =
        promptFechaConsulta.Visibility =
        promptCambiarFechaConsulta.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Used for pages with no consultation date. Clearing the date label here is why GoToConsulta
    /// must set the title again after GoTo.
    /// </summary>
    private void SetTitulo(string titulo)
    {
      labelTitulo.Text = titulo;
      labelFechaConsulta.Text = "";
    }

    private void SetTitulo(string titulo, DateTime fechaConsulta)
    {
      labelTitulo.Text = titulo;
      // The "MMM" part is the current culture's abbreviated month name, so the label follows the
      // system's language.
      labelFechaConsulta.Text = fechaConsulta.ToString("dd/MMM/yyyy");
    }

    /// <summary>
    /// The setter records the page being left before it switches. For example, Menu, then
    /// ListaPacientes, then Expediente leaves previousPages holding Menu with ListaPacientes on
    /// top, and _actualPage as Expediente.
    /// </summary>
    private Page ActualPage
    {
      get
      {
        return _actualPage;
      }
      set
      {
        // Skipping Dummy keeps the marker set by GoToInicio out of the history.
        if (_actualPage != Page.Dummy)
        {
          previousPages.Push(_actualPage);
        }
        _actualPage = value;
      }
    }

    /// <summary>
    /// Saves the editor of the page being left, choosing it by ActualPage, and refreshes the list
    /// the user may return to. Pages not named in the switch have nothing to save.
    /// </summary>
    private void GuardarPaginaActual()
    {
      switch (ActualPage)
      {
        case Page.DatosGenerales:
          datosGenerales.Persistir();
          break;
        case Page.Consulta:
          ControlConsultaActual.Persistir();
          // Reloads the selector for the same section and patient, so the consultation list
          // reflects what was just saved when Back returns to it.
          selectorConsulta.Load(tipoConsultaActual, IDpacienteActual);
          break;
        case Page.DietaUsuario:
          dietaUsuario.PersistirDietaUsuario();
          listaDietas.LlenarListaDietas(); // recargar lista de dietas por si hubo cambio de nombre
          break;
        case Page.Alimento:
          edicionAlimento.PersistirAlimento();
          // Fills the food list again so the edited food shows its saved values when the user goes
          // back to it.
          listaAlimentos.LlenarListaAlimentos();
          break;
      }
    }

    /// <summary>
    /// Builds a AltaVel.Paciente view-model from the domain patient's ID. That view-model
    /// becomes PacientSelected and the data context of the header panel.
    /// </summary>
    private void ShowExpediente(Fenratix.Domain.Paciente paciente)
    {
      Paciente pacientActivo = new AltaVel.Paciente(paciente.ID);
      PacientSelected = pacientActivo;
      gridInfoPaciente.DataContext = pacientActivo;
      GoToExpediente();
      
      // This is set after GoToExpediente has drawn the page, so the page that was showing before,
      // usually the patient list, is pushed for Back.
      ActualPage = Page.Expediente;
    }
    /// <summary>
    /// View-model of the open patient. The full-record export and the consultation export read it,
    /// the latter for the patient's Nombre.
    /// </summary>
    public Paciente PacientSelected
    {
      get;
      set;
    }

    #region Data Navigation
    /// <summary>
    /// The order matters: after the stack is cleared and _actualPage is set to Dummy, assigning
    /// Menu pushes nothing. The history therefore ends empty, with Menu as the current page.
    /// </summary>
    private void GoToInicio()
    {
      GoTo("Inicio", false, menu, false, toolsInicio);
      previousPages.Clear();
      _actualPage = Page.Dummy;
      ActualPage = Page.Menu;
    }

    private void GoToListaPacientes()
    {
      // Reloads the patients and clears the search box, so text from an earlier search does not
      // stay in the box when the list is shown.
      ReloadPacientsList();
      this.listaPacientes.textBuscarPaciente.Text = "";
      GoTo("Pacientes", true, listaPacientes, false, toolsListaPacientes);
    }

    private void GoToListaDietas()
    {
      GoTo("Dieta", true, listaDietas, false, toolsListaDietas);
    }

    private void GoToListaAlimentos()
    {
      GoTo("Alimentos", true, listaAlimentos, false, toolsListaAlimentos);
    }

    private void GoToExpediente()
    {
      GoTo("Expediente", true, expediente, true, toolsExpediente);
    }

    /// <summary>
    /// The title comes from Dictionaries.TipoConsultaString; a section missing from that dictionary
    /// makes the indexer throw KeyNotFoundException.
    /// </summary>
    private void GoToSelectorConsulta(TipoConsulta tipoConsulta)
    {
      string titulo = Dictionaries.TipoConsultaString[tipoConsulta];
      GoTo(titulo, true, selectorConsulta, true, toolsSelector);
    }


    private void GoToDatosGenerales()
    {
      GoTo("Datos generales", true, datosGenerales, true, toolsDatosGenerales);
    }

    private void GoToGraficas(TipoConsulta tipoConsulta)
    {
      string titulo = string.Format("Gráficas de {0}", Dictionaries.TipoConsultaString[tipoConsulta]);
      GoTo(titulo, true, graficas, true, toolsGraficas);
    }

    private void GoToAyuda()
    {
      GoTo("Ayuda", true, ayuda, false, toolsAyuda);
    }

    private void GoToAlimento(string nombre)
    {
      // Loads the food into the editor before GoTo makes it visible. The title repeats the same
      // name.
      edicionAlimento.CambiarAlimento(nombre);
      GoTo("Alimento: "+nombre, true, edicionAlimento, false, toolsAlimento);
    }

    private void GoToDietaUsuario(string nombre)
    {
      // Loads the named diet into its editor before GoTo shows it.
      dietaUsuario.CambiarDietaUsuario(nombre);
      GoTo("Dieta: " + nombre, true, dietaUsuario, false, toolsDietas);
    }

    /// <summary>
    /// Draws one page in a fixed order: toolbar and logo state, title (which clears the date), hide
    /// all content, show the chosen control, show or hide the patient header, then the page's tool
    /// buttons. It does not touch ActualPage or the history.
    /// </summary>
    private void GoTo(string titulo, bool showToolbar, Control controlToShow, bool showInfoPaciente, ToolButton[] toolButtons)
    {
      if(showToolbar)
      {
        ShowToolbar();
      }
      else
      {
        HideToolbar();
      }
      //pagina actual
      SetTitulo(titulo);
      // Runs before the chosen control is made visible, because HideMainContent collapses that
      // control too.
      HideMainContent();
      controlToShow.Visibility = Visibility.Visible;
      if (showInfoPaciente)
      {
        gridInfoPaciente.Visibility = Visibility.Visible;
      }
      else
      {
        gridInfoPaciente.Visibility = Visibility.Collapsed;
      }
      toolbar.ShowTools(toolButtons);
    }

    /// <summary>
    /// The section control shown by the last GoToConsulta. Save, PDF, delete, date change and
    /// consultation export all act on it.
    /// </summary>
    public ITreeable ControlConsultaActual
    {
      get;
      private set;
    }

    /// <summary>
    /// Sets the section and its control, then draws the page. The section must already be in
    /// seccionToControl, which UserControl_Loaded fills.
    /// </summary>
    private void GoToConsulta(TipoConsulta tipoConsulta, DateTime fechaConsulta)
    {
      tipoConsultaActual = tipoConsulta;
      ControlConsultaActual = seccionToControl[tipoConsulta];
      Control controlConsulta = ControlConsultaActual.GetControl();
      // The section's control always opens on its first tab, whichever tab was open before.
      ControlConsultaActual.SeleccionarPrimeraPestaña();
      string textoPestaña = Dictionaries.TipoConsultaString[tipoConsulta];
      GoTo(textoPestaña, true, controlConsulta, true, toolsConsulta);
      // GoTo has just cleared the date label, so the title is set again with the consultation
      // date.
      SetTitulo(textoPestaña, fechaConsulta);
    }

    #endregion
    #region Handlers
    /// <summary>
    /// Each navigation handler draws the page first and then assigns ActualPage, whose setter
    /// pushes the page being left.
    /// </summary>
    private void MisPacientes_Click(object sender, RoutedEventArgs e)
    {
      GoToListaPacientes();
      ActualPage = Page.ListaPacientes;
    }

    private void NuevoPaciente_Click(object sender, RoutedEventArgs e)
    {
      GoToListaPacientes();
      ActualPage = Page.ListaPacientes;
      // The patient list is drawn first so the new-patient prompt opens over it.
      ShowPrompt(promptPaciente);
    }

    private void BuscarPaciente_Click(object sender, RoutedEventArgs e)
    {
      GoToListaPacientes();
      ActualPage = Page.ListaPacientes;
      contenidoPrincipal.IsEnabled = false;
      ShowPrompt(promptBuscar);
    }

    private void MisAlimentos_Click(object sender, RoutedEventArgs e)
    {
     
      // The list is filled before GoTo shows it.
      this.listaAlimentos.LlenarListaAlimentos();
      GoToListaAlimentos();
      ActualPage = Page.ListaAlimentos;
    }

    private void CurvasDeCrecimiento_Click(object sender, RoutedEventArgs e)
    {
      // Sections not offered here open the shared PromptMensaje notice instead of a page.
      ShowSeccionNoDisponible();
    }

    private void MisDietas_Click(object sender, RoutedEventArgs e)
    {
    
      this.listaDietas.LlenarListaDietas();
      GoToListaDietas();
      ActualPage = Page.ListaDietas;
    }

    private void EquivalentesAutomaticos_Click(object sender, RoutedEventArgs e)
    {
      ShowSeccionNoDisponible();
    }

    private void ReportesPoblacionales_Click(object sender, RoutedEventArgs e)
    {
      ShowSeccionNoDisponible();
    }

    private void Ayuda_Click(object sender, RoutedEventArgs e)
    {
      GoToAyuda();
      ActualPage = Page.Ayuda;
    }

    private void Videos_Click(object sender, RoutedEventArgs e)
    {
      // Process.Start is given a web address, which opens it with the system's default handler.
      System.Diagnostics.Process.Start("http://www.product-site.example/page/software_de_nutricion_videos");
    }

    private void Salir_Click(object sender, RoutedEventArgs e)
    {
      // Closes whichever window hosts this control, which ends the main screen.
      Window hostingWindow = Window.GetWindow(this);
      hostingWindow.Close();
    }

    private void ToolbarInicio_Click(object sender, RoutedEventArgs e)
    {
      // GoToInicio then drops the whole Back history.
      GuardarPaginaActual(); // No hay validación de datos, se está asumiendo que siempre se puede persistir
      GoToInicio();
    }

    /// <summary>
    /// Requires at least one entry in previousPages, because Stack.Pop throws
    /// InvalidOperationException on an empty stack. Delete also calls this handler to return after
    /// removing an item.
    /// </summary>
    public void ToolbarAtras_Click(object sender, RoutedEventArgs e)
    {
      // Turns the main content back on in case Back is pressed while a prompt has disabled it.
      if (!contenidoPrincipal.IsEnabled)
      {
        contenidoPrincipal.IsEnabled = true;
      }
      // Saves the page being left while ActualPage still names it, before the pop changes it.
      GuardarPaginaActual();
      Page paginaAnterior = previousPages.Pop();
      // The field is written directly, so going back does not push a new history entry.
      this._actualPage = paginaAnterior;
      // Only the pages listed here are drawn again. Any other popped page takes the default
      // branch, which changes only _actualPage and leaves the screen as it is.
      switch (paginaAnterior)
      {
        case Page.Menu:
          GoToInicio();
          break;
        case Page.ListaPacientes:
          GoToListaPacientes();
          break;
        case Page.ListaAlimentos:
          GoToListaAlimentos();
          break;
        case Page.ListaDietas:
          GoToListaDietas();
          break;
        case Page.Expediente:
          GoToExpediente();
          break;
        case Page.SelectorConsulta:
          GoToSelectorConsulta(tipoConsultaActual);
          break;
        default:
          // No se hace nada
          break;
      }
    }

    private void ToolbarPacientes_Click(object sender, RoutedEventArgs e)
    {
      GoToListaPacientes();
      ActualPage = Page.ListaPacientes;
    }

    private void ToolbarNuevoPaciente_Click(object sender, RoutedEventArgs e)
    {
      // Hides the search prompt first, so that only the new-patient prompt is shown and
      // contenidoPrincipal ends up disabled by ShowPrompt.
      HidePrompt(promptBuscar);
      ShowPrompt(promptPaciente);
    }

    private void ToolbarNuevoAlimento_Click(object sender, RoutedEventArgs e)
    {
      ShowPrompt(promptAlimento);
    }

    private void ToobarNuevaDieta_Click(object sender, RoutedEventArgs e)
    {
      ShowPrompt(promptDieta);
    }

    /// <summary>
    /// Tool buttons passed to toolbar.ShowTools for each page. The home page gets none and also
    /// hides the toolbar in GoTo. Only the arrays that hold SavePDF, Borrar, CambiarFecha or
    /// ExportarXML lead to the handlers below.
    /// </summary>
    ToolButton[] toolsInicio = new ToolButton[] { };
    ToolButton[] toolsListaPacientes = new ToolButton[] { ToolButton.Atras, ToolButton.NuevoPaciente };
    ToolButton[] toolsListaDietas = new ToolButton[] { ToolButton.Atras, ToolButton.NuevaDieta };
    ToolButton[] toolsListaAlimentos = new ToolButton[] { ToolButton.Atras, ToolButton.NuevoAlimento };
    ToolButton[] toolsExpediente = new ToolButton[] { ToolButton.Atras, ToolButton.Inicio, ToolButton.ExportarXML };
    ToolButton[] toolsSelector = new ToolButton[] { ToolButton.Atras, ToolButton.Inicio };
    ToolButton[] toolsDatosGenerales = new ToolButton[] { ToolButton.Atras, ToolButton.Inicio, ToolButton.ExportarXML, ToolButton.SavePDF };
    ToolButton[] toolsGraficas = new ToolButton[] { ToolButton.Atras, ToolButton.Inicio };
    ToolButton[] toolsAyuda = new ToolButton[] { ToolButton.Atras };
    ToolButton[] toolsAlimento = new ToolButton[] { ToolButton.Atras, ToolButton.Inicio, ToolButton.Borrar };
    ToolButton[] toolsDietas = new ToolButton[] { ToolButton.Atras, ToolButton.Inicio, ToolButton.Borrar, ToolButton.ExportarXML };
    ToolButton[] toolsConsulta = new ToolButton[] { ToolButton.Atras, ToolButton.Inicio, ToolButton.Borrar, ToolButton.CambiarFecha, ToolButton.ExportarXML, ToolButton.SavePDF };

    /// <summary>
    /// Picks the export type from the current page and stores it on the login prompt. Any page
    /// other than the three named, such as Consulta, falls through to ExportacionConsultas.
    /// promptUserLogin_Aceptar carries out the export after the credentials are entered.
    /// </summary>
    private void ToolbarExportar_Click(object sender, RoutedEventArgs e)
    {
      if (ActualPage == Page.DatosGenerales)
      {
        ShowPrompt(promptUserLogin,TiposExportacionEnum.ExportacionDatosGenerales);
      }else if (ActualPage == Page.Expediente)
      {
        ShowPrompt(promptUserLogin, TiposExportacionEnum.ExportacionPacienteCompleto);
      }
      else if (ActualPage == Page.DietaUsuario)
      {
        ShowPrompt(promptUserLogin, TiposExportacionEnum.ExportacionCatDietas);
      }
      else
      {
        ShowPrompt(promptUserLogin, TiposExportacionEnum.ExportacionConsultas);
      }
      
    }

    /// <summary>
    /// General data and the patient record print their own PDF; every other page uses
    /// ControlConsultaActual, which GoToConsulta must have set.
    /// </summary>
    private void ToolbarGuardar_Click(object sender, RoutedEventArgs e)
    {
      if (ActualPage == Page.DatosGenerales)
      {
        datosGenerales.SavePDF();
      }else if (ActualPage == Page.Expediente)
      {
        expediente.SavePDF();
      }
      else
      {
        ControlConsultaActual.SavePDF();
      }
    }

    /// <summary>
    /// Each deletable page asks for confirmation first. After deleting, it returns through
    /// ToolbarAtras_Click, including that handler's save step. On pages not named in the switch,
    /// the button does nothing.
    /// </summary>
    private void ToolbarBorrar_Click(object sender, RoutedEventArgs e)
    {
      MessageBoxResult deleteConfirmation;

      switch (ActualPage)
      {
        case Page.Consulta:
          deleteConfirmation = MessageBox.Show("¿Confirma borrar permanentemente la consulta?", "Borrar Consulta", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
          if (deleteConfirmation == MessageBoxResult.Yes)
          {
            ControlConsultaActual.Borrar();
            ToolbarAtras_Click(sender, e);
          }
          break;
        case Page.Alimento:
          deleteConfirmation = MessageBox.Show("¿Confirma borrar permanentemente el alimento?", "Borrar Alimento", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
          if (deleteConfirmation == MessageBoxResult.Yes)
          {
            edicionAlimento.Borrar();
            ToolbarAtras_Click(sender, e);
          }
          break;
        case Page.DietaUsuario:
          deleteConfirmation = MessageBox.Show("¿Confirma borrar permanentemente la dieta?", "Borrar Dieta", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
          if (deleteConfirmation == MessageBoxResult.Yes)
          {
            dietaUsuario.Borrar();
            ToolbarAtras_Click(sender, e);
          }
          break;
      }
    }

    private void ToolbarCambiarFecha_Click(object sender, RoutedEventArgs e)
    {
      // The prompt is opened for the current section, and the main content stays disabled until
      // its Aceptar or Cancelar handler runs.
      promptCambiarFechaConsulta.ShowCambioConsulta(tipoConsultaActual);
      contenidoPrincipal.IsEnabled = false;
    }

    /// <summary>
    /// With the toolbar shown, the large logo gives way to the small one and the title area
    /// appears. HideToolbar does the reverse for the home page.
    /// </summary>
    private void ShowToolbar()
    {
      logo.Visibility = Visibility.Collapsed;
      miniLogo.Visibility = Visibility.Visible;

      toolbar.Visibility = Visibility.Visible;
      titulos.Visibility = Visibility.Visible;
    }

    private void HideToolbar()
    {
      logo.Visibility = Visibility.Visible;
      miniLogo.Visibility = Visibility.Collapsed;

      toolbar.Visibility = Visibility.Collapsed;
      titulos.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// The routed event must carry the domain patient in OriginalSource. The ID is stored before
    /// ShowExpediente, so the record's sections open for this patient.
    /// </summary>
    private void SeleccionarPacienteClick(object sender, RoutedEventArgs e)
    {
      Fenratix.Domain.Paciente paciente = e.OriginalSource as Fenratix.Domain.Paciente;
      IDpacienteActual = paciente.ID;
      ShowExpediente(paciente);
      
    }

    private void SeleccionarAlimentoClick(object sender, RoutedEventArgs e)
    {
      // The selected food is passed on by name, and GoToAlimento loads it into the editor by that
      // name.
      AlimentoUsuario  alimento = e.OriginalSource as AlimentoUsuario;
      GoToAlimento(alimento.Nombre);
      ActualPage = Page.Alimento;
    }

    private void SeleccionarDietaClick(object sender, RoutedEventArgs e)
    {
      // The selected diet is passed on by name, and GoToDietaUsuario loads it by that name.
      DietaUsuario dieta = e.OriginalSource as DietaUsuario;
      GoToDietaUsuario(dieta.Nombre);
      ActualPage = Page.DietaUsuario;
    }

    /// <summary>
    /// Every prompt opened here disables contenidoPrincipal; HidePrompt enables it again.
    /// </summary>
    private void ShowPrompt(IPrompt prompt)
    {
      prompt.Show();
      contenidoPrincipal.IsEnabled = false;
    }

    private void ShowPrompt(PromptUserLogin prompt, TiposExportacionEnum tipoExportacion)
    {
      // The export type must be stored before Show, because promptUserLogin_Aceptar reads it back
      // to choose what to export.
      prompt.TiposExportacion = tipoExportacion;
      prompt.Show();
      contenidoPrincipal.IsEnabled = false;
    }

    /// <summary>
    /// Re-enables contenidoPrincipal unconditionally, so it should be called only when no other
    /// prompt is still open.
    /// </summary>
    private void HidePrompt(IPrompt prompt)
    {
      prompt.Hide();
      contenidoPrincipal.IsEnabled = true;
    }

    /// <summary>
    /// Validates the new-patient form, stores a patient with only name, sex and birth date filled
    /// in, and opens that patient's record.
    /// </summary>
    private void promptPaciente_Aceptar(object sender, RoutedEventArgs e)
    {
      string nombre = promptPaciente.textBoxNombre.Text;
      // IsChecked is a nullable bool, and .Value throws if it is null. Sexo is true exactly when
      // the male radio button is checked.
      bool sexo = promptPaciente.radioMasculino.IsChecked.Value;
      var calendarioFechaNacimiento = promptPaciente.calendario.SelectedDate;
      // With no date selected in the calendar, today stands in, which validation rejects.
      DateTime fechaNacimiento = calendarioFechaNacimiento ?? DateTime.Today;

      // The name lookup runs before validation, even when the name is empty.
      Query query = new Query();
      query.Criteria.Add( new Criteria("Nombre", nombre, CriteriaOperator.Equal));
      IList<Fenratix.Domain.Paciente> busqueda = DataContext.GetByCriteria<Fenratix.Domain.Paciente>(query);

      string mensajeError = "";
      // Only the first failing check is reported, in this order: empty name, duplicate name, then
      // birth date.
      if(nombre == "")
      {
        mensajeError = "Favor de especificar un nombre.";
      }
      else if(busqueda.Count > 0)
      {
        mensajeError = "Ya existe un paciente con ese nombre. Favor de usar otro nombre.";
      }
      else if (fechaNacimiento.CompareTo(DateTime.Today.Date) >= 0)
      {
        mensajeError = "Fecha de nacimiento inválida. Favor de ingresar una fecha anterior al día de hoy.";
      }

      if (mensajeError != "")
      {
        MessageBox.Show(mensajeError, "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        return;
      }

      // All other text fields start empty and the numeric fields start at zero; the general-data
      // page fills them in later.
      Fenratix.Domain.Paciente paciente = new Fenratix.Domain.Paciente
      {
        Nombre = nombre,
        Escolaridad = "",
        Sexo = sexo,
        FechaDeNacimiento = fechaNacimiento,
        Estado = "",
        Ciudad = "",
        Telefono = "",
        Email = "",
        Domicilio = "",
        Motivo = "",
        Patologias = "",
        Estudios = "",
        Cirugias = "",
        Alergias = "",
        Vacunas = "",
        Antecedentes = "",
        TipoDeSangre = 0,
        ActividadLaboral = "",
        DescripcionLaboral = "",
        NivelDeEstres = "",
        Vegetariano = 0,
        Deportes = "",
        CigarroCantidad = "",
        AlcoholCantidad = "",
        DrogaCantidad = "",
        CigarroFrecuencia = 0,
        AlcoholFrecuencia = 0,
        DrogaFrecuencia = 0,
        Foto = null
      };

      DataContext.Add<Fenratix.Domain.Paciente>(paciente);

      // The prompt is closed before navigating, which enables the main content again.
      HidePrompt(promptPaciente);
      

      this.listaPacientes.ReloadPacientes();
      // The ID is taken from the object after DataContext.Add, and it keys every later section for
      // this patient.
      IDpacienteActual = paciente.ID;
      ShowExpediente(paciente);

    }

    /// <summary>
    /// Public entry point that other code can call to reload the patient list; GoToListaPacientes
    /// also uses it.
    /// </summary>
    public void ReloadPacientsList()
    {
      this.listaPacientes.ReloadPacientes();
    }

    private void promptPaciente_Cancelar(object sender, RoutedEventArgs e)
    {
      HidePrompt(promptPaciente);
    }

    private void promptBuscar_Aceptar(object sender, RoutedEventArgs e)
    {
      // Moves the search text into the patient list's own search box and closes the prompt. The
      // list itself handles the text from there.
      string textoDeBusqueda = promptBuscar.textBoxBusqueda.Text;

      listaPacientes.textBuscarPaciente.Text = textoDeBusqueda;

      HidePrompt(promptBuscar);
    }

    private void promptBuscar_Cancelar(object sender, RoutedEventArgs e)
    {
      HidePrompt(promptBuscar);
    }

    // Modal help

    private void PromptMensaje_Aceptar(object sender, RoutedEventArgs e)
    {
      HidePrompt(PromptMensaje);
    } 
    /// <summary>
    /// Thin wrappers that set PromptMensaje's title and body before ShowPrompt displays it.
    /// </summary>
    private void setTituloMensaje(string tituloMensaje)
    {
      PromptMensaje.setTituloMensaje(tituloMensaje);
    }
    private void setTextoMensaje(string direccion, string nombreSitio, string mensaje)
    {
      PromptMensaje.setTextoMensaje(direccion, nombreSitio, mensaje);
    }
    /// <summary>
    /// Validates a new user food, stores it with every nutrient at zero and opens it in the food
    /// editor for editing.
    /// </summary>
    private void promptAlimento_Aceptar(object sender, RoutedEventArgs e)
    {
      string nombre = promptAlimento.textBoxNombre.Text;
      Query query = new Query();
      // The duplicate check looks only among foods whose Origen is "Usuario", so a name that
      // matches a food from any other origin is accepted.
      query.Criteria.Add(new Criteria("Origen", "Usuario", CriteriaOperator.Equal));
      query.Criteria.Add(new Criteria("NombreEspaniol", nombre, CriteriaOperator.Equal));
      IList<Alimento> busqueda = DataContext.GetByCriteria<Alimento>(query);

      string mensajeError = "";
      if (nombre == "")
      {
        mensajeError = "Favor de especificar un nombre.";
      }
      else if (busqueda.Count > 0)
      {
        mensajeError = "Ya existe un alimento con ese nombre. Favor de usar otro nombre.";
      }
      else if (promptAlimento.comboBoxGrupoAlimenticio.SelectedIndex == -1)
      {
        mensajeError = "Favor de seleccionar un grupo alimenticio.";
      }

      if (mensajeError != "")
      {
        MessageBox.Show(mensajeError, "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        return;
      }

      // The cast requires the combo box's SelectedValue to be a string.
      string grupoAlimenticio = (string)promptAlimento.comboBoxGrupoAlimenticio.SelectedValue;
      
      // Every nutrient and amount starts at zero, with no unit weight, and Origen is "Usuario" so
      // the duplicate check above finds this food next time.
      Alimento alimento = new Alimento
      {
        NombreEspaniol = nombre,
        NombreOriginal = nombre,
        GrupoAlimenticio = grupoAlimenticio,
        Origen = "Usuario",
        HidratosCarbono = 0,
        Lipidos = 0,
        Proteinas = 0,
        Agua = 0,
        Ceniza = 0,
        Fibra = 0,
        Azucar = 0,
        Sucralosa = 0,
        Glucosa = 0,
        Fructosa = 0,
        Lactosa = 0,
        Maltosa = 0,
        Galactosa = 0,
        Almidon = 0,
        Calcio = 0,
        Hierro = 0,
        Magnesio = 0,
        Fosforo = 0,
        Potasio = 0,
        Sodio = 0,
        Zinc = 0,
        Cobre = 0,
        Manganeso = 0,
        Fluor = 0,
        Selenio = 0,
        VitaminaC = 0,
        B1 = 0,
        B2 = 0,
        B3 = 0,
        B5 = 0,
        Piridoxina = 0,
        AF = 0,
        Folato = 0,
        Colina = 0,
        Betaina = 0,
        B12 = 0,
        B12Agregada = 0,
        EquiRetinol = 0,
        Retinol = 0,
        BetaCaroteno = 0,
        AlfaCaroteno = 0,
        Criptoxantina = 0,
        VitaminaA = 0,
        Licopeno = 0,
        AlfaTocoferol = 0,
        VitaminaE = 0,
        BetaTocoferol = 0,
        GamaTocoferol = 0,
        DeltaTocoferol = 0,
        VitaminaD = 0,
        VitaminaK = 0,
        Saturada = 0,
        Monosaturada = 0,
        Polisaturada = 0,
        epa = 0,
        dpa = 0,
        dha = 0,
        Colesterol = 0,
        Fitosterol = 0,
        Triptofano = 0,
        Treonina = 0,
        Isoleucina = 0,
        Leucina = 0,
        Lysina = 0,
        Metionina = 0,
        Cystina = 0,
        Fenilalanina = 0,
        Tyrosina = 0,
        Valina = 0,
        Arginina = 0,
        Histidina = 0,
        Alanina = 0,
        Aspartico = 0,
        Glutamico = 0,
        Glicina = 0,
        Prolina = 0,
        Serina = 0,
        Etanol = 0,
        cafeina = 0,
        Teobromina = 0,
        OtraUnidad = "",
        GramosUnidad = null,
        Equivalente = 0,
      };

      DataContext.Add<Alimento>(alimento);

      HidePrompt(promptAlimento);
      // Sets Hidden after HidePrompt; unlike Collapsed, Hidden keeps the prompt's layout space.
      promptAlimento.Visibility = Visibility.Hidden;

      // The food list is refilled before the editor opens, so Back returns to a list that already
      // includes the new food.
      listaAlimentos.LlenarListaAlimentos();

      GoToAlimento(nombre);
      // Pushes the food list page, so Back from the editor returns to it.
      ActualPage = Page.Alimento;
    }

    private void promptAlimento_Cancelar(object sender, RoutedEventArgs e)
    {
      HidePrompt(promptAlimento);
    }

    /// <summary>
    /// Validates a new diet name, stores the diet and opens it in the diet editor.
    /// </summary>
    private void promptDieta_Aceptar(object sender, RoutedEventArgs e)
    {
      string nombre = promptDieta.textBoxNombre.Text;
      Query query = new Query();
      query.Criteria.Add(new Criteria("Nombre", nombre, CriteriaOperator.Equal));
      // Diets are stored as AlimentosEnDietaUsuario rows that share a Nombre, so any row with this
      // name counts as a duplicate.
      IList<AlimentosEnDietaUsuario> busqueda = DataContext.GetByCriteria<AlimentosEnDietaUsuario>(query);

      string mensajeError = "";
      if (nombre == "")
      {
        mensajeError = "Favor de especificar un nombre.";
      }
      else if (busqueda.Count > 0)
      {
        mensajeError = "Ya existe una dieta con ese nombre. Favor de usar otro nombre.";
      }

      if (mensajeError != "")
      {
        MessageBox.Show(mensajeError, "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        return;
      }

      // Fetches the food with a fixed ID to link to the diet's first row.
      Alimento alimento = DataContext.GetById<Alimento>(70);

      // Creates the diet as a single row under its name, with zero grams, which is also the kind
      // of row the duplicate check above looks for.
      AlimentosEnDietaUsuario dieta = new AlimentosEnDietaUsuario
      {
        Nombre = nombre,
        AlimentoInfo = alimento,
        Ingesta = "seed",
        Gramos = 0
      };
      DataContext.Add<AlimentosEnDietaUsuario>(dieta);

      HidePrompt(promptDieta);

      listaDietas.LlenarListaDietas();

      GoToDietaUsuario(nombre);
      ActualPage = Page.DietaUsuario;
    }

    private void promptDieta_Cancelar(object sender, RoutedEventArgs e)
    {
      HidePrompt(promptDieta);
    }

    /// <summary>
    /// Creates a consultation for the open patient on the chosen date in the section picked in the
    /// prompt, then opens it.
    /// </summary>
    private void promptFechaConsulta_Aceptar(object sender, RoutedEventArgs e)
    {
      DateTime fechaSeleccionada = promptFechaConsulta.FechaSeleccionada;
      ITreeable consulta = seccionToControl[promptFechaConsulta.Seccion];
      Fenratix.Domain.Paciente paciente = DataContext.GetById<Fenratix.Domain.Paciente>(IDpacienteActual);

      // CrearNuevo returns false when that section already has a record on this date; the prompt
      // then stays open so another date can be chosen.
      if (!consulta.CrearNuevo(paciente, fechaSeleccionada))
      {
        MessageBox.Show("Ya existe un registro con esa fecha, por favor corregir.", "Fecha duplicada", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        return;
      }
      // Points the section control at the new record's key, the patient ID and date, before the
      // control is shown.
      consulta.CambiarLlave(IDpacienteActual, fechaSeleccionada);

      GoToConsulta(promptFechaConsulta.Seccion, fechaSeleccionada);
      // GoToConsulta has already set tipoConsultaActual from the prompt's section. This assignment
      // pushes the selector page for Back.
      ActualPage = Page.Consulta;

      // This prompt is hidden directly rather than through HidePrompt, so the main content is
      // enabled by hand on the next line.
      promptFechaConsulta.Hide();
      contenidoPrincipal.IsEnabled = true;
    }


    private void promptFechaConsulta_Cancelar(object sender, RoutedEventArgs e)
    {
      promptFechaConsulta.Hide();
      contenidoPrincipal.IsEnabled = true;
    }

    /// <summary>
    /// Moves the open consultation to a new date, then redraws it so the title shows the new date.
    /// </summary>
    private void promptCambiarFechaConsulta_Aceptar(object sender, RoutedEventArgs e)
    {
      DateTime fechaSeleccionada = promptCambiarFechaConsulta.FechaSeleccionada;

      // A false result means another record of this section already uses the date, and the
      // consultation keeps its old date.
      if (!ControlConsultaActual.ActualizarFechaConsulta(fechaSeleccionada))
      {
        MessageBox.Show("Ya existe un registro con esa fecha, favor de seleccionar una fecha que esté disponible.", "Fecha duplicada", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        return;
      }
      // Updates the control's key to the new date, so later saves and exports go to the moved
      // record.
      ControlConsultaActual.CambiarLlave(IDpacienteActual, fechaSeleccionada);

      // ActualPage is not assigned here, so changing the date adds no history entry.
      GoToConsulta(promptCambiarFechaConsulta.Seccion, fechaSeleccionada);

      promptCambiarFechaConsulta.Hide();
      contenidoPrincipal.IsEnabled = true;
    }

    private void promptCambiarFechaConsulta_Cancelar(object sender, RoutedEventArgs e)
    {
      promptCambiarFechaConsulta.Hide();
      contenidoPrincipal.IsEnabled = true;
    }

    /// <summary>
    /// Opens an existing consultation of the current section. The routed event must carry the
    /// consultation's date in OriginalSource, because the cast throws for any other type.
    /// </summary>
    private void SeleccionarConsultaClick(object sender, RoutedEventArgs e)
    {
      DateTime fechaConsulta = (DateTime)e.OriginalSource;
      ITreeable consulta = seccionToControl[tipoConsultaActual];
      // Sets the control's key to this patient and date before it is shown, so it displays that
      // record.
      consulta.CambiarLlave(IDpacienteActual, fechaConsulta);
      GoToConsulta(tipoConsultaActual, fechaConsulta);
      ActualPage = Page.Consulta;
    }

    private void CrearConsultaClick(object sender, RoutedEventArgs e)
    {
      // The new consultation belongs to the current section; promptFechaConsulta_Aceptar finishes
      // the creation.
      promptFechaConsulta.Show(tipoConsultaActual);
      contenidoPrincipal.IsEnabled = false;
    }

    private void VerGraficasClick(object sender, RoutedEventArgs e)
    {
      // Loads the charts for the open patient and the current section before the page is shown.
      graficas.CambiarGraficas(this.IDpacienteActual, tipoConsultaActual);
      GoToGraficas(tipoConsultaActual);
      ActualPage = Page.Graficas;
    }
    #endregion
    #region Expediente
    /// <summary>
    /// Shows the general-data page and then hands it the hosting window and the open patient's ID.
    /// If the window is not a MainWindow, the "as" cast gives null.
    /// </summary>
    private void ExpedienteDatosGeneralesClick(object sender, RoutedEventArgs e)
    {
      GoToDatosGenerales();
      datosGenerales.mainWindow = Window.GetWindow(this) as MainWindow;
      datosGenerales.CambiarLlave(this.IDpacienteActual);
      ActualPage = Page.DatosGenerales;
    }

    /// <summary>
    /// Shows the consultation list for one section of the open patient. The section is stored
    /// before Load, so Back, charts and new consultations use it.
    /// </summary>
    private void ShowSelector(TipoConsulta tipoConsulta)
    {
      GoToSelectorConsulta(tipoConsulta);
      tipoConsultaActual = tipoConsulta;
      selectorConsulta.Load(tipoConsulta, IDpacienteActual);
      ActualPage = Page.SelectorConsulta;
    }

    private void ExpedienteMedicionesClick(object sender, RoutedEventArgs e)
    {
      ShowSelector(TipoConsulta.Medicion);
    }

    private void ExpedienteDietasClick(object sender, RoutedEventArgs e)
    {
      ShowSelector(TipoConsulta.Dieta);
    }

    private void ExpedienteRecordatoriosClick(object sender, RoutedEventArgs e)
    {
      ShowSelector(TipoConsulta.Recordatorio);
    }

    private void ExpedienteEquivalentesClick(object sender, RoutedEventArgs e)
    {
      ShowSelector(TipoConsulta.Equivalente);
    }

    private void ExpedienteHabitosClick(object sender, RoutedEventArgs e)
    {
      ShowSelector(TipoConsulta.Habito);
    }

    private void ExpedienteSignosVitalesClick(object sender, RoutedEventArgs e)
    {
      ShowSelector(TipoConsulta.SignosVitales);
    }

    private void ExpedienteClinicaClick(object sender, RoutedEventArgs e)
    {
      ShowSelector(TipoConsulta.Clinica);
    }

    private void ExpedienteLaboratorioClick(object sender, RoutedEventArgs e)
    {
      ShowSelector(TipoConsulta.Laboratorio);
    }

    private void ExpedienteActividadFisicaClick(object sender, RoutedEventArgs e)
    {
      ShowSelector(TipoConsulta.ActividadFisica);
    }

    private void ExpedienteDiseñoPlatosClick(object sender, RoutedEventArgs e)
    {
      ShowSeccionNoDisponible();
    }

    private void ExpedienteFotosEvolucionClick(object sender, RoutedEventArgs e)
    {
      ShowSeccionNoDisponible();
    }

    /// <summary>
    /// Fills the shared message prompt with the not-available notice and shows it as a modal
    /// prompt.
    /// </summary>
    private void ShowSeccionNoDisponible()
    {
      setTituloMensaje("Sección no disponible");
      setTextoMensaje("http://online-portal.example", "Fenratix Online", "Esta sección no está disponible en el software de escritorio. " + Environment.NewLine + "Puede usarla en Fenratix online.");
      ShowPrompt(PromptMensaje);
    }
    #endregion
    /// <summary>
    /// Maps each consultation section to the control that edits it; there are nine entries. It is
    /// static, so all instances share it. It is built again on every Loaded event, and it is empty
    /// until the first one runs, so any lookup before then throws.
    /// </summary>
    static Dictionary<TipoConsulta, ITreeable> seccionToControl;

    /// <summary>
    /// Builds the section map, shows the start-up tip, and queues the steps that take down the
    /// loading cover.
    /// </summary>
    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      seccionToControl = new Dictionary<TipoConsulta, ITreeable>
      {
        { TipoConsulta.Medicion, mediciones },
        { TipoConsulta.Dieta, dietaGramaje },
        { TipoConsulta.Recordatorio, recordatorios24h },
        { TipoConsulta.Equivalente, equivalentes },
        { TipoConsulta.Habito, habitos },
        { TipoConsulta.SignosVitales, signosVitales },
        { TipoConsulta.Clinica, clinicas },
        { TipoConsulta.Laboratorio, laboratorios },
        { TipoConsulta.ActividadFisica, actividadesFisicas },
      };
      // The four queued actions run in order at ContextIdle priority. Each makes one of
      // dietaUsuario, dietaGramaje and recordatorios24h visible in turn, so WPF lays it out once.
      // The last one collapses it again and hides LoadingRectangle.
      Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() => { dietaUsuario.Visibility = Visibility.Visible;}));
      Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() => { dietaUsuario.Visibility = Visibility.Collapsed; dietaGramaje.Visibility = Visibility.Visible; }));
      Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() => { dietaGramaje.Visibility = Visibility.Collapsed; recordatorios24h.Visibility = Visibility.Visible; }));
      Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() => { recordatorios24h.Visibility = Visibility.Collapsed; LoadingRectangle.Visibility = Visibility.Collapsed; }));
      Mensajes();
    }

    /// <summary>
    /// Handlers that show or collapse the diet editor directly, without the history or the title.
    /// </summary>
    private void showDietaUsuario_Click(object sender, RoutedEventArgs e)
    {
      dietaUsuario.Visibility = Visibility.Visible;
    }

    private void hideDietaUsuario_Click(object sender, RoutedEventArgs e)
    {
      dietaUsuario.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Adds a wrapped text block holding an export reply to the window's results panel. Any
    /// exception, including a null mainWindow, is swallowed.
    /// </summary>
    private void AgregarResume(string respuestaGrabar)
    {
      try
      {
        StackPanel stp_vertical = new StackPanel();
        stp_vertical.Margin = new Thickness(0, 5, 0, 5);

        TextBlock tb_resultado = new TextBlock();
        tb_resultado.TextWrapping = TextWrapping.Wrap;
        tb_resultado.Text = respuestaGrabar;

        stp_vertical.Children.Add(tb_resultado);

        // Once the panel holds seven children, the one at index 1 is removed before each new one
        // is added. The count therefore stays at seven, and the first child is never removed.
        if (mainWindow.stpResultados.Children.Count > 6)
        {
          mainWindow.stpResultados.Children.RemoveRange(1, 1);
        }
        mainWindow.stpResultados.Children.Add(stp_vertical);
      }
      catch { }

    }

    /// <summary>
    /// Accion que permite exportar a json(string) la información al servicio web
    /// Requiere que en la parte del web service se acepten caracteres especiales
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void promptUserLogin_Aceptar(object sender, RoutedEventArgs e)
    {
      // The first block stores the entered credentials and always hides the login prompt, even if
      // storing fails. The prompt keeps NombreUsuario and ContraseinaUsuario, and the export below
      // and prompPacienteList_Aceptar read them back.
      try
      {
        var control = sender as PromptUserLogin;
        string nombreUsuario = control.NombreUsuario;
        string passUsuario = control.ContraseinaUsuario;

        //Guardar usuario en web service
        UserSinc.SaveUserWebServiceConnect(nombreUsuario, passUsuario);
      }
      catch { }
      finally
      {
        //Ocultar control
        HidePrompt(promptUserLogin);
      }

      // Any exception not caught by an inner block, such as a failing ExportJson or a reply that
      // is not valid JSON, is reported by the catch at the end.
      try
      {
        var control = sender as PromptUserLogin;

        //Comparar tipo de exportación
        switch (promptUserLogin.TiposExportacion)
        {
          // Sends the general-data JSON with the ID held by prompPacienteList. The reply must be a
          // whole number, which MensajeExportar turns into the message shown.
          case TiposExportacionEnum.ExportacionDatosGenerales:

            string datosGenerales_json = this.datosGenerales.ExportJson();

            //Exportar información

            server servicio = new server();
            string respuestaGrabar = string.Empty;
            bool grabarDatosGenerales = false;
            try
            {

              respuestaGrabar = servicio.saveDatos(promptUserLogin.NombreUsuario, promptUserLogin.ContraseinaUsuario, prompPacienteList.PacienteId.ToString(), datosGenerales_json.ToString());
              grabarDatosGenerales = true;
              AgregarResume("Respuesta de la exportación: \n" + respuestaGrabar);
            }
            catch { grabarDatosGenerales = false; MessageBox.Show("Ocurrió un error al consultar la información: \nVerifica el acceso a internet del equipo y vuelve a intentar."); }

            if (grabarDatosGenerales)
            {
              long resultadoDatosGenerales = 0;

              // A reply that does not parse as a long is reported as a missing response, and no
              // code message is shown.
              if (!long.TryParse(respuestaGrabar, out resultadoDatosGenerales))
              {
                MessageBox.Show("No se recibió un mensaje de respuesta, alerta a tu administrador", "Fenratix - Exportar Información", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
              }

              bool esMensajeError = false;
              // MensajeExportar turns the code into a message and tells whether it is an error.
              string mensaje = MensajesExportacion.MensajeExportar(resultadoDatosGenerales, out esMensajeError);

              if (esMensajeError)
              {
                MessageBox.Show(mensaje, "Fenratix - Exportar Información", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
              }
              else
              {
                MessageBox.Show(mensaje, "Fenratix - Exportar Información");
              }
            }
            break;
          // The full-record export returns a '|'-separated reply whose first field is the numeric
          // result code.
          case TiposExportacionEnum.ExportacionPacienteCompleto:

            string respuestaExportar = expediente.ExportJSon(promptUserLogin.NombreUsuario, promptUserLogin.ContraseinaUsuario,PacientSelected);
            this.AgregarResume("Respuesta de la exportación: \n" + respuestaExportar);
            string[] respuestaExportarArray = null;
            // Split always returns at least one element, so the empty-string test below is what
            // rejects an empty reply. A null reply makes Split throw, which the outer catch
            // handles.
            respuestaExportarArray = respuestaExportar.Split('|');
            
            
            if (respuestaExportarArray.Length > 0 && !string.IsNullOrEmpty(respuestaExportar))
            {
              long resultadoExportacionExpediente = 0;

              // Only the first field is parsed. For a reply of the form code|a|b,
              // ObtenerConsultasCreadas receives all three parts to build the list of exported
              // consultations.
              if (long.TryParse(respuestaExportarArray[0], out resultadoExportacionExpediente))
              {
                bool esMensajeError = false;
                string mensaje = MensajesExportacion.MensajeExportar(resultadoExportacionExpediente, out esMensajeError);
                if (!esMensajeError)
                {
                  string consultas = MensajesExportacion.ObtenerConsultasCreadas(respuestaExportarArray);
                  MessageBox.Show("Se exportó a Fenratix Online el paciente y las siguiente consultas: \n" + consultas, "Fenratix - Exportar Información", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                  return;
                }
                else
                {
                  MessageBox.Show(mensaje, "Fenratix - Exportar Información", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
              }
              else
              {
                MessageBox.Show("No se recibió un mensaje de respuesta, alerta a tu administrador", "Fenratix - Exportar Información", MessageBoxButton.OK, MessageBoxImage.Hand);
              }
            }

            break;
          // Exporting a consultation takes two steps. This step asks the service for the matching
          // remote patients, and the user then chooses one in prompPacienteList, whose Aceptar
          // handler uploads the consultation.
          case TiposExportacionEnum.ExportacionConsultas:


            server servicioPacientes = new server();
            string respuestaGrabar1 = string.Empty;
            bool grabarConsultas = false;
            try
            {
              // The patient's name is HTML-encoded before it is sent as the search value.
              string nombreCodificado = System.Net.WebUtility.HtmlEncode(PacientSelected.Nombre);
              respuestaGrabar1 = servicioPacientes.listaPx(control.NombreUsuario, control.ContraseinaUsuario, nombreCodificado);
              grabarConsultas = true;
            }
            catch 
            {
              HidePrompt(promptUserLogin);
              grabarConsultas = false; 
              MessageBox.Show("Ocurrió un error al consultar la información: \nVerifica el acceso a internet del equipo y vuelve a intentar."); 
            }

            if (grabarConsultas)
            {
              string[] respuestaExportarConsultaArray = null;
              respuestaExportarConsultaArray = respuestaGrabar1.Split('|');
              if (respuestaExportarConsultaArray.Length > 0 && !string.IsNullOrEmpty(respuestaGrabar1))
              {
                long resultadoExportacionConsulta = 0;

                
                // A reply that is not a number is read as a JSON list of patients. A numeric reply
                // is a result code and is shown as a message instead.
                if (!long.TryParse(respuestaGrabar1, out resultadoExportacionConsulta))
                {
                  List<Fenratix.Generics.Entities.Paciente> pacientes = JsonConvert.DeserializeObject<List<Fenratix.Generics.Entities.Paciente>>(respuestaGrabar1);
                  prompPacienteList.DisplayPacientes(pacientes);
                  ShowPrompt(prompPacienteList);
                }
                else
                {
                  bool esMensajeError = false;
                  string mensaje = MensajesExportacion.MensajeExportar(resultadoExportacionConsulta, out esMensajeError);

                  if (esMensajeError)
                  {
                    MessageBox.Show(mensaje, "Fenratix - Exportar Información", MessageBoxButton.OK, MessageBoxImage.Hand);
                  }
                  else
                  {
                    MessageBox.Show(mensaje, "Fenratix - Exportar Información");
                  }
                }
              }
              else
              {
                MessageBox.Show("No se recibió un mensaje de respuesta, alerta a tu administrador", "Fenratix - Exportar Información", MessageBoxButton.OK, MessageBoxImage.Hand);
              }
            }
            break;
          // Same flow as the general-data case, using the open diet's JSON. The ID sent is again
          // the one held by prompPacienteList.
          case TiposExportacionEnum.ExportacionCatDietas:

            string json_dietaUsuario = dietaUsuario.ExportJSon();

            //Exportar información
            server servicioDietas = new server();
            string respuestaGrabarDietas = string.Empty;
            bool grabarDietas = false;
            try
            {

              respuestaGrabarDietas = servicioDietas.saveDatos(promptUserLogin.NombreUsuario, promptUserLogin.ContraseinaUsuario, prompPacienteList.PacienteId.ToString(), json_dietaUsuario.ToString());
              this.AgregarResume("Respuesta de la exportación: \n" + respuestaGrabarDietas);
              grabarDietas = true;
            }
            catch {
              grabarDietas = false;
              MessageBox.Show("Ocurrió un error al consultar la información: \nVerifica el acceso a internet del equipo y vuelve a intentar.");
            }

            if (grabarDietas)
            {
              long resultadoGrabarDieta = 0;
              if (!long.TryParse(respuestaGrabarDietas, out resultadoGrabarDieta))
              {
                MessageBox.Show("No se recibió un mensaje de respuesta, alerta a tu administrador", "Fenratix - Exportar Información", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
              }

              bool esMensajeError = false;
              string mensaje = MensajesExportacion.MensajeExportar(resultadoGrabarDieta, out esMensajeError);

              if (esMensajeError)
              {
                MessageBox.Show(mensaje, "Fenratix - Exportar Información", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
              }
              else
              {
                MessageBox.Show(mensaje, "Fenratix - Exportar Información");
              }
            }
            break;
        }

      }
      catch
      {
        // Catches failures from anywhere in the switch, including JSON building and
        // deserialization.
        MessageBox.Show("Error inesperado en la transformación para exportar información", "Fenratix - Exportar Información", MessageBoxButton.OK, MessageBoxImage.Hand);
      }

    }

    private void promptUserLogin_Cancelar(object sender, RoutedEventArgs e)
    {
      HidePrompt(promptUserLogin);
    }

    /// <summary>
    /// Second step of the consultation export: uploads the open consultation's JSON for the remote
    /// patient the user picked. It uses the credentials still held by promptUserLogin, so the login
    /// step must have run first.
    /// </summary>
    private void prompPacienteList_Aceptar(object sender, RoutedEventArgs e)
    {
      var control = sender as PromptPacientesList;

      

      server servicio = new server();
      // The JSON is taken from ControlConsultaActual, so a consultation must be open.
      string consulta_json = ControlConsultaActual.ExportToJson();

      // The list prompt is closed before the network call, so the main content is enabled again
      // whatever the outcome.
      this.HidePrompt(prompPacienteList);

      //Exportar información
      string respuestaGrabar = string.Empty;
      bool grabarConsulta = false;
      try
      {

        respuestaGrabar = servicio.saveDatos(promptUserLogin.NombreUsuario, promptUserLogin.ContraseinaUsuario, control.PacienteId.ToString(), consulta_json.ToString());
        grabarConsulta = true;
        this.AgregarResume("Respuesta de la exportación: \n" + respuestaGrabar);
      }
      catch { grabarConsulta = false;MessageBox.Show("Ocurrió un error al consultar la información No 2: \nVerifica el acceso a internet del equipo y vuelve a intentar."); }

      if (grabarConsulta)
      {
        long resultadoConsulta = 0;

        // As in the other export cases, the reply must parse as a long before MensajeExportar can
        // turn it into a message.
        if (!long.TryParse(respuestaGrabar, out resultadoConsulta))
        {
          MessageBox.Show("No se recibió un mensaje de respuesta, alerta a tu administrador", "Fenratix - Exportar Información", MessageBoxButton.OK, MessageBoxImage.Hand);
          return;
        }

        bool esMensajeError = false;
        string mensaje = MensajesExportacion.MensajeExportar(resultadoConsulta, out esMensajeError);

        if (esMensajeError)
        {
          MessageBox.Show(mensaje, "Fenratix - Exportar Información", MessageBoxButton.OK, MessageBoxImage.Hand);
          return;
        }
        else
        {
          MessageBox.Show(mensaje, "Fenratix - Exportar Información");
        }
      }
    }

    private void prompPacienteList_Cancelar(object sender, RoutedEventArgs e)
    {
      HidePrompt(prompPacienteList);
    }

    /// <summary>
    /// On about half of loads, shows a randomly chosen tip in PromptMensaje.
    /// </summary>
    private void Mensajes()
    {
      
        // PromptMensaje
      string[] text = { "¿Sabías que Fenratix On line " + Environment.NewLine + "tiene más funciones?"
                        , "Accede a Fenratix Online en tu consultorio, " + Environment.NewLine + " casa u hospital, desde tu dispositivo móvil.",
                        "Crea dietas visuales y atractivas " + Environment.NewLine + " para el paciente en Fenratix Online",
                        "Recuerda que puedes generar reportes  " + Environment.NewLine + "poblacionales en Fenratix Online",
                        "Atrae pacientes aplicando estratégias  " + Environment.NewLine + "de marketing para el consultorio de Nutrición",
                   
                        "Genera cuadros de equivalentes de forma  " + Environment.NewLine + "automática en Fenratix Online",
                        "Analiza los hábitos dietéticos de  " + Environment.NewLine + "tu paciente en Fenratix Online",
                  
                        "Para acceder a Fenratix Online, " + Environment.NewLine + " solo requieres usar Google Chrome, como navegador."};

      // The link and links arrays run parallel to text, with eight entries each, and are indexed
      // together by num.
      string[] link = new string[]{"http://online-portal.example",
                                    "http://online-portal.example",
                                    "http://online-portal.example",
                                    "http://online-portal.example",
                                    "http://marketing-portal.example",

                                    "http://online-portal.example",
                                    "http://online-portal.example",
                                    ""
                                  };

      string[] links = new string[]{"Fenratix Online",
                                    "Fenratix Online",
                                    "Fenratix Online",
                                    "Fenratix Online",
                                    "marketing-portal.example",

                                    "Fenratix Online",
                                    "Fenratix Online",
                                    ""
                                  };
        
         Random b = new Random( );
        // Next(0, 2) returns 0 or 1, so the tip is shown only when it returns 1.
        int random = b.Next(0, 2);
        Console.WriteLine("-------------------------------------");
        Console.WriteLine(random);
        Console.WriteLine("-------------------------------------");
        if (random > 0)
        {
            // The upper bound is exclusive, so num ranges over every valid index of the three
            // arrays.
            int num = b.Next(0, text.Length);

            setTituloMensaje("Sabías que");
            setTextoMensaje(link[num], links[num], text[num].ToString());
            ShowPrompt( PromptMensaje);
        }
    }
  }
}
