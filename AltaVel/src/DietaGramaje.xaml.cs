using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Fenratix.Data;
using Fenratix.Domain;
using AltaVel.ClasesExpediente;
using AltaVel.Infrastructure;
using Ookii.Dialogs.Wpf;
using Newtonsoft.Json.Linq;

namespace AltaVel
{
    /// <summary>
    /// Interaction logic for DietaGramaje.xaml. One screen for three kinds of diet, chosen by
    /// <see cref="Tipo"/>: a patient's diet ("Dieta") or 24-hour recall ("Recordatorio"), stored as
    /// AlimentoDieta rows by patient and day, and the user's diet templates ("Usuario"), stored as
    /// AlimentosEnDietaUsuario rows by name.
    /// </summary>
    public partial class DietaGramaje : UserControl, ITreeable
    {
        /// <summary>
        /// One meal of the day: the name it is stored under, the title shown, and its foods.
        /// </summary>
        public class IngestaDieta
        {
            public string Nombre { get; set; }
            public string Titulo { get; set; }
            public AlimentosEnDietaCollection Alimentos { get; set; }
        }

        public IDataContext DataContext { get; set; }

        private ICreatePDF CreatePDFService { get; set; }

        /// <summary>
        /// "Dieta" or "Recordatorio" (the AlimentoDieta.Tipo stored with each row) for the
        /// consultation screens, "Usuario" for the user's diet templates. Set in the XAML that
        /// declares the control.
        /// </summary>
        public string Tipo { get; set; }

        /// <summary>
        /// The six meals, in day order, under the names SaveInFormat and CreatePDF expect.
        /// </summary>
        public List<IngestaDieta> Ingestas { get; private set; }

        private Dictionary<string, AlimentosEnDietaCollection> colecciones;

        // Key of the consultation shown; consultaCargada is false before the first CambiarLlave
        // and after Borrar, so Persistir then writes nothing.
        private bool consultaCargada;
        private int idPaciente;
        private DateTime fechaConsulta;

        // Name of the user diet shown; null before CambiarDietaUsuario and after Borrar, so
        // PersistirDietaUsuario then writes nothing.
        private string nombreDieta;

        public DietaGramaje()
        {
            InitializeComponent();
            DataContext = App.Get<IDataContext>();
            CreatePDFService = App.Get<ICreatePDF>();

            Ingestas = new List<IngestaDieta>
            {
                new IngestaDieta { Nombre = "AlDespertar", Titulo = "Al despertar", Alimentos = new AlimentosEnDietaCollection(this) },
                new IngestaDieta { Nombre = "Desayuno", Titulo = "Desayuno", Alimentos = new AlimentosEnDietaCollection(this) },
                new IngestaDieta { Nombre = "MedioDia", Titulo = "Media mañana", Alimentos = new AlimentosEnDietaCollection(this) },
                new IngestaDieta { Nombre = "Comida", Titulo = "Comida", Alimentos = new AlimentosEnDietaCollection(this) },
                new IngestaDieta { Nombre = "MediaTarde", Titulo = "Media tarde", Alimentos = new AlimentosEnDietaCollection(this) },
                new IngestaDieta { Nombre = "Cena", Titulo = "Cena", Alimentos = new AlimentosEnDietaCollection(this) }
            };
            colecciones = Ingestas.ToDictionary(ingesta => ingesta.Nombre, ingesta => ingesta.Alimentos);

            listaIngestas.ItemsSource = Ingestas;
            comboBoxIngesta.ItemsSource = Ingestas;
            comboBoxIngesta.SelectedIndex = 0;
        }

        public Control GetControl()
        {
            return this;
        }

        public void SeleccionarPrimeraPestaña()
        {
            //No es necesaria porque es solo una pagina
        }

        /// <summary>
        /// Recomputes grams of carbohydrate, protein and fat (nutrients are per 100 g), the
        /// equivalents per food group and the macronutrient shares from every meal on screen.
        /// Called by AlimentosEnDietaCollection whenever a food changes.
        /// </summary>
        public void actualizarSumatorias()
        {
            double hidratosDeCarbono = 0, proteinas = 0, lipidos = 0;
            foreach (string clave in Barras.siglasNombreGA.Keys)
                Barras.barrasEquivalentes.update(clave, 0);

            foreach (AlimentosEnDietaCollection coleccion in colecciones.Values)
            {
                foreach (AlimentoEnDieta alimento in coleccion)
                {
                    hidratosDeCarbono += alimento.Alimento.HidratosCarbono * alimento.Gramos / 100;
                    proteinas += alimento.Alimento.Proteinas * alimento.Gramos / 100;
                    lipidos += alimento.Alimento.Lipidos * alimento.Gramos / 100;
                    // Groups with no bar (Otro, and the user-food groups OA and LAC) are not drawn.
                    if (Barras.siglasNombreGA.ContainsKey(alimento.Alimento.GrupoAlimenticio ?? "Otro"))
                        Barras.barrasEquivalentes.update(alimento.Alimento.GrupoAlimenticio, alimento.Equivalentes, true);
                }
            }

            Totales.totalesDieta.CarbohidratosGramos = hidratosDeCarbono;
            Totales.totalesDieta.ProteinasGramos = proteinas;
            Totales.totalesDieta.LipidosGramos = lipidos;

            Pasteles.pastelMacronutrientes.update("HdeC", Totales.totalesDieta.CarbohidratosPorcentaje);
            Pasteles.pastelMacronutrientes.update("Proteínas", Totales.totalesDieta.ProteinasPorcentaje);
            Pasteles.pastelMacronutrientes.update("Lípidos", Totales.totalesDieta.LipidosPorcentaje);
        }

        /// <summary>
        /// Fills the food picker with the catalogue, read again each time a diet is opened so that
        /// foods created since then are offered.
        /// </summary>
        private void cargarCatalogo()
        {
            comboBoxAlimentos.ItemsSource = DataContext.GetAll<Alimento>()
                .OrderBy(alimento => alimento.NombreEspaniol)
                .ToList();
        }

        #region Consulta (Dieta, Recordatorio)

        private IList<AlimentoDieta> filasConsulta(DateTime dia)
        {
            Query query = new Query();
            query.Criteria.Add(new Criteria("Paciente.ID", idPaciente));
            query.Criteria.Add(new Criteria("Dia", dia));
            query.Criteria.Add(new Criteria("Tipo", Tipo));
            return DataContext.GetByCriteria<AlimentoDieta>(query);
        }

        private bool existeConsulta(int idPacienteConsulta, DateTime dia)
        {
            return QueryHelper.ValidateIfExistAConsultInDateTime<AlimentoDieta>(
                nameof(AlimentoDieta.Dia), dia,
                nameof(AlimentoDieta.Paciente) + "." + nameof(Fenratix.Domain.Paciente.ID), idPacienteConsulta,
                Tipo == "Recordatorio", Tipo == "Dieta");
        }

        public void CambiarLlave(int idPaciente, DateTime fechaConsulta)
        {
            this.idPaciente = idPaciente;
            this.fechaConsulta = fechaConsulta.Date;
            consultaCargada = true;
            cargarCatalogo();
            foreach (IngestaDieta ingesta in Ingestas)
                ingesta.Alimentos.cargar(idPaciente, ingesta.Nombre, this.fechaConsulta, Tipo);
            actualizarSumatorias();
        }

        /// <summary>
        /// A diet or recall exists only as its food rows, so a new one is stored as one placeholder
        /// row (Ingesta "seed", 0 grams, the same placeholder food as a new user diet) that keeps
        /// the date listed until foods are added. Meal loads and saves never touch it.
        /// </summary>
        public bool CrearNuevo(Fenratix.Domain.Paciente pacienteRow, DateTime fechaConsulta)
        {
            try
            {
                if (existeConsulta(pacienteRow.ID, fechaConsulta.Date)) return false;

                DataContext.Add(new AlimentoDieta
                {
                    Paciente = pacienteRow,
                    Alimento = DataContext.GetById<Alimento>(70),
                    Dia = fechaConsulta.Date,
                    Tipo = Tipo,
                    Ingesta = "seed",
                    Gramos = 0
                });
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Saves the meals under the current date, then moves every row of the consultation
        /// (the placeholder included) to the new date. False, with the date unchanged, when that
        /// date already has a consultation of this kind or the update fails.
        /// </summary>
        public bool ActualizarFechaConsulta(DateTime fechaConsulta)
        {
            DateTime antFecha = this.fechaConsulta;
            try
            {
                if (existeConsulta(idPaciente, fechaConsulta.Date)) return false;
                Persistir();
                foreach (AlimentoDieta fila in filasConsulta(antFecha))
                {
                    fila.Dia = fechaConsulta.Date;
                    DataContext.Save(fila);
                }
                this.fechaConsulta = fechaConsulta.Date;
            }
            catch
            {
                this.fechaConsulta = antFecha;
                return false;
            }
            return true;
        }

        public void Persistir()
        {
            if (!consultaCargada) return;
            foreach (IngestaDieta ingesta in Ingestas)
                ingesta.Alimentos.persistir(idPaciente, ingesta.Nombre, fechaConsulta, Tipo);
        }

        /// <summary>
        /// Deletes the consultation (all its rows of this kind on that day) or, for Tipo "Usuario",
        /// the user diet (all rows with its name), and clears the screen so that the save that
        /// follows on leaving the page writes nothing back.
        /// </summary>
        public void Borrar()
        {
            if (Tipo == "Usuario")
            {
                Query query = new Query();
                query.Criteria.Add(new Criteria("Nombre", nombreDieta));
                foreach (AlimentosEnDietaUsuario fila in DataContext.GetByCriteria<AlimentosEnDietaUsuario>(query))
                    DataContext.Delete(fila);
                nombreDieta = null;
            }
            else
            {
                foreach (AlimentoDieta fila in filasConsulta(fechaConsulta))
                    DataContext.Delete(fila);
                consultaCargada = false;
            }
            foreach (IngestaDieta ingesta in Ingestas)
                ingesta.Alimentos.Clear();
            actualizarSumatorias();
        }

        private DietaModel construirDietaModel(DateTime fecha, int idPacienteModelo)
        {
            return SaveInFormat.BuildDietaModel(new DietaModel(), fecha, idPacienteModelo, Tipo, colecciones);
        }

        public void SavePDF()
        {
            DietaModel dietaModel = construirDietaModel(fechaConsulta, idPaciente);

            VistaSaveFileDialog saveDlg = new VistaSaveFileDialog();
            saveDlg.Filter = "Archivos PDF|*.pdf";
            saveDlg.FileName = SaveInFormat.CreateName(dietaModel.pacient.Nombre, fechaConsulta, Tipo) + ".pdf";

            if (saveDlg.ShowDialog() == true)
            {
                if (System.IO.Path.GetExtension(saveDlg.FileName).ToLower().Equals(".pdf"))
                {
                    // Two cells per food group: its name and its equivalents, as the bars show them.
                    IList<string> equivalencias = new List<string>();
                    foreach (KeyValuePair<string, string> grupo in Barras.siglasNombreGA)
                    {
                        equivalencias.Add(grupo.Value);
                        equivalencias.Add(Barras.barrasEquivalentes.get(grupo.Key).ToString("0.#"));
                    }
                    try
                    {
                        CreatePDFService.CreateDietaPDF(saveDlg.FileName, dietaModel, Tipo, equivalencias);
                    }
                    catch (IOException)
                    {
                        MessageBox.Show("Se ha registrado un error a la hora de intentar guardar el documento." +
                            " Asegúrese que no esté siendo ocupado por otro proceso u/o aplicación lo esté usando.", "Error");
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Error inesperado a la hora de guardar el archivo. ", "Error inesperado");
                    }
                }
                else
                {
                    MessageBox.Show("El formato seleccionado es invalido. Formatos validos (PDF)", "Formato Erroneo");
                }
            }
        }

        /// <summary>
        /// Each meal as Expediente exports it: "orden-OnLineId-gramos|" per food, numbered from 1
        /// across the meals of the day.
        /// </summary>
        private Dictionary<string, string> textosIngestas(DietaModel dietaModel)
        {
            Dictionary<string, string> textos = new Dictionary<string, string>();
            int orden = 1;
            foreach (Ingesta ingesta in dietaModel.IngestasEnDieta)
            {
                string texto = string.Empty;
                foreach (string alimento in ingesta.Alimento)
                {
                    texto = texto + orden + "-" + alimento + "|";
                    orden++;
                }
                textos[ingesta.Nombre] = texto;
            }
            return textos;
        }

        /// <summary>
        /// The consultation in the shape of one "dietas"/"rec24" entry of the whole-record export.
        /// </summary>
        public string ExportToJson()
        {
            DietaModel dietaModel = construirDietaModel(fechaConsulta, idPaciente);
            Dictionary<string, string> textos = textosIngestas(dietaModel);
            JObject json = JObject.FromObject(
                new
                {
                    tipo = "consulta",
                    seccion = dietaModel.SectionName,
                    datos = new
                    {
                        fecha = dietaModel.FechaConsulta.ToString("yyyy-MM-dd"),
                        aldespertar = textos["AlDespertar"],
                        desayuno = textos["Desayuno"],
                        mediodia = textos["MedioDia"],
                        comida = textos["Comida"],
                        mediatarde = textos["MediaTarde"],
                        cena = textos["Cena"]
                    }
                });
            return json.ToString();
        }

        #endregion

        #region Dieta de usuario

        public void CambiarDietaUsuario(string nombre)
        {
            nombreDieta = nombre;
            cargarCatalogo();
            foreach (IngestaDieta ingesta in Ingestas)
                ingesta.Alimentos.cargar(nombre, ingesta.Nombre);
            actualizarSumatorias();
        }

        public void PersistirDietaUsuario()
        {
            if (nombreDieta == null) return;
            foreach (IngestaDieta ingesta in Ingestas)
                ingesta.Alimentos.persistir(nombreDieta, ingesta.Nombre);
        }

        /// <summary>
        /// The user diet as a template for Fenratix Online: its name and its meals, written as in
        /// the consultation export.
        /// </summary>
        public string ExportJSon()
        {
            UsuarioDietaModel usuarioDietaModel = new UsuarioDietaModel(construirDietaModel(DateTime.Now, 0));
            usuarioDietaModel.nombre = nombreDieta;
            Dictionary<string, string> textos = textosIngestas(usuarioDietaModel);
            JObject json = JObject.FromObject(
                new
                {
                    tipo = "dieta",
                    seccion = usuarioDietaModel.SectionName,
                    nombre = usuarioDietaModel.nombre,
                    datos = new
                    {
                        aldespertar = textos["AlDespertar"],
                        desayuno = textos["Desayuno"],
                        mediodia = textos["MedioDia"],
                        comida = textos["Comida"],
                        mediatarde = textos["MediaTarde"],
                        cena = textos["Cena"]
                    }
                });
            return json.ToString();
        }

        #endregion

        private void buttonAgregar_Click(object sender, RoutedEventArgs e)
        {
            Alimento alimento = comboBoxAlimentos.SelectedItem as Alimento;
            IngestaDieta ingesta = comboBoxIngesta.SelectedItem as IngestaDieta;
            float gramos;
            if (alimento == null || ingesta == null || !float.TryParse(textBoxGramos.Text, out gramos))
            {
                MessageBox.Show("Seleccione un alimento y la comida, y escriba los gramos.", "Agregar alimento", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // A food already in the meal is not added twice: add gives it 100 g more instead.
            ingesta.Alimentos.add(new AlimentoEnDieta(alimento.Id, gramos, alimento.Equivalente.Value));
            actualizarSumatorias();
        }

        private void buttonQuitar_Click(object sender, RoutedEventArgs e)
        {
            AlimentoEnDieta alimento = (AlimentoEnDieta)((Button)sender).Tag;
            foreach (IngestaDieta ingesta in Ingestas)
            {
                if (ingesta.Alimentos.Contains(alimento))
                    ingesta.Alimentos.remove(alimento.IDalimento);
            }
            actualizarSumatorias();
        }
    }
}
