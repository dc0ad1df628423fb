/*
 * Edits one clinical consultation of a patient inside a tab control. CambiarLlave loads the
 * Clinica for a patient and date, fills eleven check lists of pathological situations from the
 * Atributos arrays, then ticks their boxes from integer bitmasks stored on the record. Persistir
 * reverses that, packing each list's ticks back into its integer before saving. CrearNuevo inserts
 * a blank record and ActualizarFechaConsulta moves the loaded one to another date. Borrar deletes
 * it. The export methods read the same check lists through GetListBoxItems to build XML, JSON or a
 * PDF. All members except CrearNuevo work on the record set by CambiarLlave.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Fenratix.Data;
using Fenratix.Domain;
using Fenratix.Generics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Controls;
using Xceed.Wpf.Toolkit;
using AltaVel.ClasesExpediente;
using AltaVel.Infrastructure;
using Ookii.Dialogs.Wpf;
using System.IO;

namespace AltaVel
{
    /// <summary>
    /// Lógica de interacción para Clinicas.xaml
    /// </summary>
    public partial class Clinicas : UserControl, ITreeable
    {
        /// <summary>
        /// Data access service resolved from App in the constructor; used here to add and delete
        /// consultation rows.
        /// </summary>
        public IDataContext DataContext { get; set;  }
        /// <summary>
        /// Record currently being edited; null until CambiarLlave runs and again after Borrar, in
        /// which case Persistir does nothing.
        /// </summary>
        private Clinica clinica;
        private ISerializeXMLService SerializeXMLService { get; set; }
        private ICreatePDF CreatePDFService { get; set; }

        public Clinicas()
        {
            InitializeComponent();

            DataContext = App.Get<IDataContext>();
            SerializeXMLService = App.Get<ISerializeXMLService>();
            CreatePDFService = App.Get<ICreatePDF>();
        }

        public System.Windows.Controls.Control GetControl()
        {
            return this; 
        }
        public void SeleccionarPrimeraPestaña()
        {
            tabControl.SelectedIndex = 0;
        }
        public void Show()
        {
            this.Visibility = System.Windows.Visibility.Visible;
            this.IsEnabled = true;
        }
        /// <summary>
        /// Loads the consultation for the given patient and date and rebuilds the whole tab's state
        /// from it, discarding any boxes ticked for the previous record.
        /// </summary>
        public void CambiarLlave(int idPaciente, DateTime fechaConsulta)
        {
            clinica = new Clinica(idPaciente, fechaConsulta);
            
            // The lists must be refilled before decoding, because intToListBox maps bits to
            // whatever items are currently in each list.
            fillListBox(checkListSistemaCardiovascular, Atributos.SituacionesPatologicas.sistemaCardiovascular);
            fillListBox(checkListSistemaDigestivo, Atributos.SituacionesPatologicas.sistemaDigestivo);
            fillListBox(checkListSistemaUrinario, Atributos.SituacionesPatologicas.sistemaUrinario);
            fillListBox(checkListCabello, Atributos.SituacionesPatologicas.cabello);
            fillListBox(checkListOjos, Atributos.SituacionesPatologicas.ojos);
            fillListBox(checkListBoca, Atributos.SituacionesPatologicas.boca);
            fillListBox(checkListPielTacto, Atributos.SituacionesPatologicas.pielTacto);
            fillListBox(checkListGlandulasMetabolismo, Atributos.SituacionesPatologicas.glandulasMetabolismo);
            fillListBox(checkListHeces, Atributos.SituacionesPatologicas.heces);
            fillListBox(checkListIntoleranciasAlimentarias, Atributos.SituacionesPatologicas.intoleranciasAlimentarias);
            fillListBox(checkListVarios, Atributos.SituacionesPatologicas.varios);

            // Each stored integer sets the boxes of its list, with the last item taking the lowest
            // bit.
            intToListBox(clinica.SistemaCardiovascular, checkListSistemaCardiovascular);
            intToListBox(clinica.SistemaDigestivo, checkListSistemaDigestivo);
            intToListBox(clinica.SistemaUrinario, checkListSistemaUrinario);
            intToListBox(clinica.Cabello, checkListCabello);
            intToListBox(clinica.Ojos, checkListOjos);
            intToListBox(clinica.Boca, checkListBoca);
            intToListBox(clinica.PielTacto, checkListPielTacto);
            intToListBox(clinica.GlandulasMetabolismo, checkListGlandulasMetabolismo);
            intToListBox(clinica.Heces, checkListHeces);
            intToListBox(clinica.IntoleranciasAlimentarias, checkListIntoleranciasAlimentarias);
            intToListBox(clinica.Varios, checkListVarios);

            // Binding the record here lets the text fields of the tabs read and write its
            // properties directly.
            tabControl.DataContext = clinica;
        }
        /// <summary>
        /// Returns false without changing anything when the date differs and the query helper
        /// reports a consultation for this patient at the new date; keeping the same date skips
        /// that check.
        /// </summary>
        public bool ActualizarFechaConsulta(DateTime fechaConsulta)
        {
            if (fechaConsulta != clinica.FechaConsulta && QueryHelper.ValidateIfExistAConsultInDateTime<Fenratix.Domain.Clinica>("FechaConsulta", fechaConsulta, "Paciente.ID", clinica.IDpaciente, false, false))
                return false;
            // The old date is kept so that a failed save leaves the in-memory record unchanged.
            DateTime fechaAnterior = clinica.FechaConsulta;
            clinica.FechaConsulta = fechaConsulta;
            try
            {
                Persistir();
            }
            catch {
                // Any exception while saving rolls the date back and is reported only as false.
                clinica.FechaConsulta = fechaAnterior;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Adds an empty consultation for the patient at the given date; returns false if the date
        /// check reports an existing consultation or if any step throws, true otherwise.
        /// </summary>
        public bool CrearNuevo(Fenratix.Domain.Paciente pacienteRow, DateTime fechaConsulta)
        {
            try
            {
                if (QueryHelper.ValidateIfExistAConsultInDateTime<Fenratix.Domain.Clinica>("FechaConsulta", fechaConsulta, "Paciente.ID", pacienteRow.ID, false, false))
                {
                    return false;
                }

                // Text fields start empty and every bitmask starts at 0, so a new record opens
                // with all boxes unticked.
                DataContext.Add(
                    new Fenratix.Domain.Clinica()
                    {
                        Paciente = pacienteRow,
                        FechaConsulta = fechaConsulta,
                        SignosGenerales = "",
                        NotaInterconsulta = "",
                        Tratamiento = "",
                        Diagnostico = "",
                        Pronostico = "",
                        SistemaCardiovascular = 0,
                        SistemaDigestivo = 0,
                        SistemaUrinario = 0,
                        Cabello = 0,
                        Ojos = 0,
                        Boca = 0,
                        PielTacto = 0,
                        GlandulasMetabolismo = 0,
                        Heces = 0,
                        IntoleranciasAlimentarias = 0,
                        Varios = 0,
                    }
                );
            }
            catch { 
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the ticked boxes of every list back into the record's integer fields, then saves
        /// the record.
        /// </summary>
        public void Persistir()
        {
            if (clinica != null)
            {
                clinica.SistemaCardiovascular = listBoxToInt(checkListSistemaCardiovascular);
                clinica.SistemaDigestivo = listBoxToInt(checkListSistemaDigestivo);
                clinica.SistemaUrinario = listBoxToInt(checkListSistemaUrinario);

                clinica.Cabello = listBoxToInt(checkListCabello);
                clinica.Ojos = listBoxToInt(checkListOjos);
                clinica.Boca = listBoxToInt(checkListBoca);
                clinica.PielTacto = listBoxToInt(checkListPielTacto);
                clinica.GlandulasMetabolismo = listBoxToInt(checkListGlandulasMetabolismo);
                clinica.Heces = listBoxToInt(checkListHeces);
                clinica.IntoleranciasAlimentarias = listBoxToInt(checkListIntoleranciasAlimentarias);
                clinica.Varios = listBoxToInt(checkListVarios);

                // The bitmask fields must be updated before this call; otherwise changes to the
                // boxes would not be stored.
                clinica.persistir();
            }

        }
        /// <summary>
        /// Deletes the row behind the loaded record and clears it; CambiarLlave must run again
        /// before the other methods can use a record.
        /// </summary>
        public void Borrar()
        {
            DataContext.Delete(clinica.GetClinicalRow());
            clinica = null;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        #region Listbox Metodos

        /// <summary>
        /// Replaces the list's items with one unticked CheckBox per label, in array order; that
        /// order fixes each label's bit position in the stored integer.
        /// </summary>
        private void fillListBox(ListBox checkList, object[] lista)
        {
            checkList.Items.Clear();
            CheckBox c;
            // Every element is cast to string, so an array holding any other type throws
            // InvalidCastException here.
            foreach (string name in lista)
            {
                c = new CheckBox();
                c.Content = name;
                checkList.Items.Add(c);
            }
        }

        private void fillCheckList(CheckListBox checkList, object[] lista)
        {
            checkList.Items.Clear();
            CheckBox c;
            foreach (string name in lista)
            {
                c = new CheckBox();
                c.Content = name;
                checkList.Items.Add(c);
            } 
        }

        /// <summary>
        /// Same encoding as listBoxToInt, for a CheckListBox.
        /// </summary>
        private int checkListToInt(CheckListBox checkList)
        {
            int res = 0;
            foreach (CheckBox c in checkList.Items)
            {
                res <<= 1;
                if (c.IsChecked.Value)
                    res++;
            }
            return res;
        }

        /// <summary>
        /// Packs the ticks into an integer with the first item in the highest bit: for three items
        /// ticked, unticked, ticked, res goes 1, then 2, then 5. Reordering or inserting labels in
        /// an Atributos array changes what stored values mean.
        /// </summary>
        private int listBoxToInt(System.Windows.Controls.ListBox checkList)
        {
            int res = 0;
            foreach (CheckBox c in checkList.Items)
            {
                res <<= 1;
                if (c.IsChecked.Value)
                    res++;
            }
            return res;
        }

        private void intToCheckList(int x, CheckListBox checkList)
        {
            CheckBox c;
            for (int q = checkList.Items.Count - 1; q >= 0; q--)
            {
                c = (checkList.Items[q] as CheckBox);
                c.IsChecked = (x & 1) == 1;
                x >>= 1;
            }
        }

        /// <summary>
        /// Inverse of listBoxToInt: walks from the last item back, giving each item the current
        /// lowest bit and shifting right. For x = 5 with three items, the items become ticked,
        /// unticked, ticked.
        /// </summary>
        private void intToListBox(int x, System.Windows.Controls.ListBox checkList)
        {
            CheckBox c;
            for (int q = checkList.Items.Count - 1; q >= 0; q--)
            {
                c = (checkList.Items[q] as CheckBox);
                c.IsChecked = (x & 1) == 1;
                x >>= 1;
            }
        }

        /// <summary>
        /// Serializes the record to XML, adds an element listing the ticked situations, and writes
        /// the result to a file the user picks.
        /// </summary>
        public void ExportToXml()
        {
            clinica.Seccion = "clinica";

            Consulta<Clinica> cons = new Consulta<Clinica>();

            cons.Seccion = clinica;

            XmlDocument xmlDocument = this.SerializeXMLService.CreateXML(clinica);
            XDocument xmldoc = SaveInFormat.ToXDocument(xmlDocument);

            // The ticked list is attached to the first "consulta" element found in the serialized
            // document.
            XElement consElement = xmldoc.Descendants("consulta").FirstOrDefault();

                IDictionary<string, bool> items = GetListBoxItems();
                StringBuilder s = new StringBuilder();
                foreach (KeyValuePair<string, bool> pair in items)
                {
                    if (pair.Value == true)
                    {
                        s.Append(SaveInFormat.GetXmlNodeName(pair.Key));
                        s.Append("-");
                    }
                }
                // Element text is each ticked label converted by GetXmlNodeName and followed by
                // "-", so two ticked labels give "A-B-" with a trailing dash; no ticks gives an
                // empty string.
                consElement.Add(new XElement("ssn", s.ToString()));

            xmlDocument = SaveInFormat.ToXmlDocument(xmldoc);

            //EXPORTA XML
            VistaSaveFileDialog saveDialog = new VistaSaveFileDialog();

            saveDialog.DefaultExt = ".xml";
            saveDialog.Filter = "Archivos XML (.xml)|*.xml";
            // Suggested file name built from patient name, consultation date and section.
            saveDialog.FileName = SaveInFormat.CreateName(clinica.Paciente.Nombre, clinica.FechaConsulta, "clinica","") + ".xml";

            // ShowDialog returns a nullable bool; only true writes the file, so cancelling writes
            // nothing.
            if ((bool)saveDialog.ShowDialog())
            {
                using (var writer = new StreamWriter(saveDialog.FileName))
                {
                    writer.Write(xmlDocument.InnerXml.ToString());
                }
            }
        }

        /// <summary>
        /// Collects every check box of the eleven lists into one dictionary keyed by its label,
        /// with its tick state as the value.
        /// </summary>
        public IDictionary<string, bool> GetListBoxItems()
        {
            IDictionary<string, bool> itemsDictionary = new Dictionary<string, bool>();
            IList<ListBox> allLists = new List<ListBox>();
            allLists.Add(checkListSistemaCardiovascular);
            allLists.Add(checkListSistemaDigestivo);
            allLists.Add(checkListSistemaUrinario);
            allLists.Add(checkListCabello);
            allLists.Add(checkListOjos);
            allLists.Add(checkListBoca);
            allLists.Add(checkListPielTacto);
            allLists.Add(checkListGlandulasMetabolismo);
            allLists.Add(checkListHeces);
            allLists.Add(checkListIntoleranciasAlimentarias);
            allLists.Add(checkListVarios);

            foreach (ListBox listOfItems in allLists)
            {
                foreach (CheckBox item in listOfItems.Items)
                {
                    // Add throws ArgumentException if the same label appears twice across the
                    // lists.
                    itemsDictionary.Add(item.Content.ToString(), item.IsChecked.Value);
                }
            }

            return itemsDictionary;
        }


        /// <summary>
        /// Asks for a PDF path and passes the record plus the labels of all ticked boxes to the PDF
        /// service; any other extension only shows a message.
        /// </summary>
        public void SavePDF()
        {
            VistaSaveFileDialog saveDialog = new VistaSaveFileDialog();
            saveDialog.Filter = "Archivos PDF|*.pdf";
            saveDialog.FileName = SaveInFormat.CreateName(clinica.Paciente.Nombre, clinica.FechaConsulta, "Clinica", "") + ".pdf";

            if ((bool)saveDialog.ShowDialog())
            {
                // Only the last four characters of the chosen name are compared,
                // case-insensitively, with ".pdf".
                string extension = saveDialog.FileName.Substring(saveDialog.FileName.Length - 4, 4);
                
                if (extension.ToLower().Equals(".pdf"))
                {
                    try
                    {
                        List<string> ListBoxCheckedItems = new List<string>();

                        IDictionary<string, bool> allNamesAndValues = GetListBoxItems();

                        foreach (KeyValuePair<string, bool> pair in allNamesAndValues)
                        {
                            if (pair.Value == true)
                            {
                                ListBoxCheckedItems.Add(pair.Key);
                            }
                        }

                        // An IOException, for example when the file is open elsewhere, gets its
                        // own message; any other exception gets a generic one.
                        CreatePDFService.CreateClinicaPDF(saveDialog.FileName, clinica, ListBoxCheckedItems);
                    }
                    catch (System.IO.IOException)
                    {
                        System.Windows.MessageBox.Show("Se ha registrado un error a la hora de intentar guardar el documento. Asegúrese que no esté siendo ocupado por otro proceso u/o aplicación lo esté usando.", "Error");
                    }
                    catch (Exception)
                    {
                        System.Windows.MessageBox.Show("Error inesperado a la hora de guardar el archivo. ", "Error inesperado");
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("El formato seleccionado es invalido. Formatos validos (PDF)", "Formato Erroneo");
                }
                
            }

        }

        /// <summary>
        /// Builds the same JSON as a string without writing a file. Here the ticked list goes in
        /// "stp", while "ssn" carries SignosGenerales; in the XML export the ticked list is the
        /// "ssn" element.
        /// </summary>
        public string ExportToJson() {
            clinica.Seccion = "clinica";

            IDictionary<string, bool> items = GetListBoxItems();
            StringBuilder s = new StringBuilder();
            foreach (KeyValuePair<string, bool> pair in items)
            {
                if (pair.Value == true)
                {
                    s.Append(SaveInFormat.GetXmlNodeName(pair.Key));
                    s.Append("-");
                }
            }
            // The consultation date is written as year-month-day, for example "2020-03-05", and
            // holds no time part.
            return JObject.FromObject(new
            {
                tipo = "consulta",
                seccion = clinica.Seccion,
                consulta = new
                {
                    fechaConsulta = clinica.FechaConsulta.ToString("yyyy-MM-dd"),
                    ssn = clinica.SignosGenerales,
                    interconsulta = clinica.NotaInterconsulta,
                    tratamiento = clinica.Tratamiento,
                    diagnostico = clinica.Diagnostico,
                    pronostico = clinica.Pronostico,
                    stp = s.ToString()
                }
            }
            ).ToString();
        }
        #endregion
    }
}
