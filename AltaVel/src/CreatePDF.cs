/*
 * Builds patient report PDFs with iTextSharp, one public method per report: measurements, diet,
 * food equivalences, laboratory, general data, vital signs, physical activity, clinical notes and
 * habits. Each method creates its own Document and PdfWriter on the given path, opens it, adds
 * elements top to bottom in the order they should appear, and closes it to finish the file. Most
 * reports start with a right-aligned consultation date, the patient name centred in green and a
 * report title, then repeat a heading-plus-content block built from PDFDocumentGenerator lists,
 * tables or indented paragraphs. The class keeps no state between calls, so the methods can run in
 * any order. The diet and equivalence reports first reshape their input: foods are grouped into
 * per-meal name/quantity pairs, and pipe-separated counts are split and digit-reversed before they
 * are laid out in grid tables.
 */
using Fenratix.Domain;
using AltaVel.ClasesExpediente;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using iTextSharp.text;
using iTextSharp.text.pdf;
using AltaVel.Infrastructure;
using System.Linq;

namespace AltaVel
{
    /// <summary>
    /// Stateless implementation of ICreatePDF: it has no fields, and every document, writer and
    /// font is created inside the method that uses it, so one instance can serve repeated or
    /// interleaved report requests.
    /// </summary>
    public class CreatePDF : ICreatePDF
    {
        /// <summary>
        /// Writes the anthropometric report for one Medicion. The result is a header, four bullet
        /// sections (basic data, skinfolds, perimeters, diameters) and then four tables
        /// (complexion, fat percentage, theoretical weight, energy expenditure).
        /// actividadFisicaText is printed as given as the last basic item, and medicion.Paciente
        /// must be non-null because the header reads its name.
        /// </summary>
        public void CreateMedicionesPDF(string path, Medicion medicion, string actividadFisicaText)
        {
            // The parameterless Document uses iText's default A4 portrait page and default
            // margins; only the equivalences report changes the page size.
            Document document = new Document();
            // The writer must be attached before Open so that content goes to the file.
            // FileMode.Create creates the file or truncates an existing one, so a report
            // regenerated to the same path replaces the old one completely.
            PdfWriter.GetInstance(document, new FileStream(path, FileMode.Create));
            // Content can only be added between Open and Close; every document.Add below depends
            // on this call coming first.
            document.Open();
            #region header
            // ToShortDateString follows the current thread culture, so the printed date order and
            // separators depend on the machine's regional settings.
            var date = new Chunk(medicion.FechaConsulta.ToShortDateString(), new Font(Font.FontFamily.TIMES_ROMAN, 12, Font.NORMAL));
            // RGB 70,171,105 is the green used for the patient name and the report title in every
            // report here. Section headings use the blue 67,158,177 instead, so keep both in step
            // when changing the look of one report.
            var name = new Chunk(medicion.Paciente.Nombre, new Font(Font.FontFamily.TIMES_ROMAN, 22, Font.BOLD, new BaseColor(70, 171, 105)));

            var paragraphDate = new Paragraph(date);
            paragraphDate.Alignment = Element.ALIGN_RIGHT;

            var paragraphName = new Paragraph(name);
            paragraphName.Alignment = Element.ALIGN_CENTER;
            // Spacing in points placed before and after each section heading. Bullet items use
            // whiteSpace - 2f, so here 8 − 2 = 6 points between items.
            var whiteSpace = 8f;
            // The extra 18 points after the date separates the right-aligned date from the centred
            // name below it. The name paragraph keeps iText's default spacing.
            paragraphDate.SpacingAfter = 18f;

            // The order of Add calls is the order on the page; the date is added before the name,
            // so it sits above it.
            document.Add(paragraphDate);
            document.Add(paragraphName);
            #endregion

            #region title
            var mediciones = new Chunk("Mediciones", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL, new BaseColor(70, 171, 105)));
            var paragraphMediciones = new Paragraph(mediciones);
            paragraphMediciones.Alignment = Element.ALIGN_CENTER;
            document.Add(paragraphMediciones);
            #endregion

            #region Mediciones básicas
            // Every section heading in this class follows this pattern: a 16pt bold blue chunk in
            // a left-aligned paragraph with whiteSpace above and below. Only the summary tables
            // further down use 12pt centred titles.
            var titleMedicionesBasicas = new Paragraph(new Chunk("Mediciones básicas", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleMedicionesBasicas.Alignment = Element.ALIGN_LEFT;
            titleMedicionesBasicas.SpacingBefore = whiteSpace;
            titleMedicionesBasicas.SpacingAfter = whiteSpace;
            document.Add(titleMedicionesBasicas);

            // The numeric values are concatenated with their default ToString, so they print
            // unrounded and with the current culture's decimal separator. For example, a Peso of
            // 72.5 prints "Peso: 72.5 kg", or "72,5" under a comma-decimal culture.
            IList<string> listData = new List<string>();
            listData.Add("Estatura: " + medicion.Estatura + " cm");
            listData.Add("Peso: " + medicion.Peso + " kg");
            listData.Add("Porcentaje de grasa por bioimpedancia: " + medicion.Grasa + " %");
            listData.Add("Porcentaje de actividad física: " + actividadFisicaText);

            // CreateListItem turns each string into one list item spaced by 6 points, and
            // CreateList wraps them. The trailing 30 and "" are passed the same way by every
            // bullet section in this class, so changing them in one place makes that section
            // differ from the rest.
            document.Add(PDFDocumentGenerator.CreateList(PDFDocumentGenerator.CreateListItem(listData, (whiteSpace - 2f)), 30, ""));
            #endregion

            #region Pliegues
            var titlePliegues = new Paragraph(new Chunk("Pliegues", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titlePliegues.Alignment = Element.ALIGN_LEFT;
            titlePliegues.SpacingBefore = whiteSpace;
            titlePliegues.SpacingAfter = whiteSpace;
            
            document.Add(titlePliegues);

            // Ten skinfold readings, all labelled in millimetres. The list order here is the order
            // printed.
            IList<string> pliegues = new List<string>();
            pliegues.Add("Bicep: " +medicion.PliegueBicep+ " mm");
            pliegues.Add("Triceps: " + medicion.PliegueTricep + " mm");
            pliegues.Add("Subescapular: " + medicion.PliegueSubescapular + " mm");
            pliegues.Add("Suprailiaco o supraespinal: " + medicion.PliegueSupraileaco + " mm");
            pliegues.Add("Ileocresta: " + medicion.PliegueIleocrestal + " mm");
            pliegues.Add("Abdominal: " + medicion.PliegueAbdominal + " mm");
            pliegues.Add("Muslo frontal: " + medicion.PliegueMuslo + " mm");
            pliegues.Add("Pantorrilla medial: " + medicion.PlieguePantorrilla + " mm");
            pliegues.Add("Axilar medial: " + medicion.PliegueAxilar + " mm");
            pliegues.Add("Pectoral: " + medicion.PlieguePectoral + " mm");

            // Same list construction as the basic section, so skinfolds get the same 6-point item
            // spacing.
            document.Add(PDFDocumentGenerator.CreateList(PDFDocumentGenerator.CreateListItem(pliegues, (whiteSpace - 2f)), 30, ""));
            #endregion

            #region Perimetros
            var titlePerimetros = new Paragraph(new Chunk("Perímetros", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titlePerimetros.Alignment = Element.ALIGN_LEFT;
            titlePerimetros.SpacingBefore = whiteSpace;
            titlePerimetros.SpacingAfter = whiteSpace;
            document.Add(titlePerimetros);

            // Twelve perimeter readings in centimetres, printed unformatted like the other bullet
            // values.
            IList<string> perimetros = new List<string>();
            perimetros.Add("Muñeca: " + medicion.PerMunieca + " cm");
            perimetros.Add("Cintura: " + medicion.PerCintura + " cm");
            perimetros.Add("Cadera: " + medicion.PerCadera + " cm");
            perimetros.Add("Mitad del brazo relajado: " + medicion.PerBrazoRelajado + " cm");
            perimetros.Add("Mitad del brazo contraido: " + medicion.PerBrazoContraido + " cm");
            perimetros.Add("Cefálico: " + medicion.PerCefalico + " cm");
            perimetros.Add("Cuello: " + medicion.PerCuello + " cm");
            perimetros.Add("Mesoesternal: " + medicion.PerMesoesternal + " cm");
            perimetros.Add("Umbilical: " + medicion.PerUmbilical + " cm");
            perimetros.Add("Muslo: " + medicion.PerMuslo + " cm");
            perimetros.Add("Pantorrilla: " + medicion.PerPantorrilla + " cm");
            perimetros.Add("Tobillo: " + medicion.PerTobillo + " cm");

            // Perimeters use the same list call, so all four bullet sections of this report share
            // identical indentation and spacing.
            document.Add(PDFDocumentGenerator.CreateList(PDFDocumentGenerator.CreateListItem(perimetros, (whiteSpace - 2f)), 30, ""));
            #endregion

            #region Diametros
            var titleDiametros = new Paragraph(new Chunk("Diámetros", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleDiametros.Alignment = Element.ALIGN_LEFT;
            titleDiametros.SpacingBefore = whiteSpace;
            titleDiametros.SpacingAfter = whiteSpace;
            document.Add(titleDiametros);

            // Twelve diameter and length readings in centimetres, in the order listed.
            IList<string> diametros = new List<string>();
            diametros.Add("Biepicondilio del Húmero: " + medicion.DiaHumero + " cm");
            diametros.Add("Bicondileo del fémur: " + medicion.DiaFemur + " cm");
            diametros.Add("Biacromial: " + medicion.DiaBiacromial + " cm");
            diametros.Add("Transverso del torax: " + medicion.DiaToraxTransverso + " cm");
            diametros.Add("Antero posterior del torax: " + medicion.DiaToraxAntero + " cm");
            diametros.Add("Bileocrestal: " + medicion.DiaBileocrestal + " cm");
            diametros.Add("Bimaleolar: " + medicion.DiaBimaleolar + " cm");
            diametros.Add("Longitud del pie: " + medicion.DiaPieLongitud + " cm");
            diametros.Add("Transverso del pie: " + medicion.DiaPieTransverso + " cm");
            diametros.Add("Biestiloideo de la muñeca: " + medicion.DiaBiestiloideoMunieca + " cm");
            diametros.Add("Longitud mano: " + medicion.DiaManoLongitud + " cm");
            diametros.Add("Transverso de la mano: " + medicion.DiaManoTransverso + " cm");

            // The last bullet section; from here on the report switches to tables.
            document.Add(PDFDocumentGenerator.CreateList(PDFDocumentGenerator.CreateListItem(diametros, (whiteSpace - 2f)), 30, ""));
            #endregion

            #region Complexión
            // Dictionary.Add throws ArgumentException on a repeated key, so every row label in
            // this table must be unique. Each key/value pair ends up as one row of the two-column
            // table created below.
            IDictionary<string, string> complexion = new Dictionary<string, string>();
            complexion.Add("Complexión", medicion.Complexion);
            // Fixed-format strings round the values, for example an IMC of 24.567 becomes "24.57"
            // and an index of 0.847 becomes "0.8". The decimal separator still comes from the
            // current culture.
            complexion.Add("IMC", medicion.IMC.ToString("0.00"));
            complexion.Add("Índice cintura­cadera", medicion.IndiceCinturaCadera.ToString("0.0"));
            // Only the arm muscle area carries a unit suffix; the other three complexion values
            // print bare.
            complexion.Add("Área muscular de brazo", medicion.AreaMuscularBrazo.ToString("0.0") + " cm2");

            var cellsComplexion = PDFDocumentGenerator.CreateCells(complexion);
            // Two columns match the key/value shape of the dictionary. AlignmentX.Center is the
            // WPF enum from System.Windows.Media, passed to the table helper for horizontal
            // placement.
            var tableComplexion = PDFDocumentGenerator.CreateTable(2, cellsComplexion, AlignmentX.Center);
            document.Add(tableComplexion);
            #endregion

            #region Porcentaje de Grasa
            // The summary tables use a smaller 12pt centred title, unlike the 16pt left-aligned
            // headings of the bullet sections.
            var titlePorcentajeGrasa = new Paragraph(new Chunk("Porcentaje de grasa", new Font(Font.FontFamily.TIMES_ROMAN, 12, Font.BOLD, new BaseColor(67, 158, 177))));
            titlePorcentajeGrasa.Alignment = Element.ALIGN_CENTER;
            titlePorcentajeGrasa.SpacingBefore = whiteSpace;
            titlePorcentajeGrasa.SpacingAfter = whiteSpace;
            document.Add(titlePorcentajeGrasa);

            IDictionary<string, string> porcentajesGrasa = new Dictionary<string, string>();
            // The first pair, Autor/Porcentaje, becomes the header row of the table. It must stay
            // first and its key must not repeat any author name.
            porcentajesGrasa.Add("Autor", "Porcentaje");
            // Each estimate is rounded to one decimal with a percent suffix, for example 18.26 →
            // "18.3 %".
            porcentajesGrasa.Add("Siri", medicion.Siri.ToString("0.0") + " %");
            porcentajesGrasa.Add("Brozek", medicion.Brozek.ToString("0.0") + " %");
            porcentajesGrasa.Add("Ledesma", medicion.Ledesma.ToString("0.0") + " %");
            porcentajesGrasa.Add("Faulkner", medicion.Faulkner.ToString("0.0") + " %");

            var cellsPorcentajesGrasa = PDFDocumentGenerator.CreateCells(porcentajesGrasa);
            var tablePorcentajesGrasa = PDFDocumentGenerator.CreateTable(2, cellsPorcentajesGrasa, AlignmentX.Center);

            document.Add(tablePorcentajesGrasa);
            #endregion

            #region Peso teorico
            var titlePesoTeorico = new Paragraph(new Chunk("Peso teórico", new Font(Font.FontFamily.TIMES_ROMAN, 12, Font.BOLD, new BaseColor(67, 158, 177))));
            titlePesoTeorico.Alignment = Element.ALIGN_CENTER;
            titlePesoTeorico.SpacingBefore = whiteSpace;
            titlePesoTeorico.SpacingAfter = whiteSpace;
            document.Add(titlePesoTeorico);

            IDictionary<string, string> pesoTeorico = new Dictionary<string, string>();
            // As in the fat table, the first pair acts as the column header, and its value carries
            // the unit, so the author rows below show only numbers.
            pesoTeorico.Add("Autor", "Peso (kg)");
            // Theoretical weights are rounded to one decimal, for example 63.44 → "63.4".
            pesoTeorico.Add("Robinson", medicion.Robinson.ToString("0.0"));
            pesoTeorico.Add("Metropolitan", medicion.Metropolitan.ToString("0.0"));
            pesoTeorico.Add("Hamwi", medicion.Hamwi.ToString("0.0"));
            pesoTeorico.Add("Lorentz", medicion.Lorentz.ToString("0.0"));

            var cellsPesoTeorico = PDFDocumentGenerator.CreateCells(pesoTeorico);
            var tablePesoTeorico = PDFDocumentGenerator.CreateTable(2, cellsPesoTeorico, AlignmentX.Center);

            document.Add(tablePesoTeorico);
            #endregion

            #region gasto energetico
            // Title for the five-column energy table assembled below; it is styled like the other
            // summary-table titles.
            var titleGastoEnergetico = new Paragraph(new Chunk("Gasto energético (calorías)", new Font(Font.FontFamily.TIMES_ROMAN, 12, Font.BOLD, new BaseColor(67, 158, 177))));
            titleGastoEnergetico.Alignment = Element.ALIGN_CENTER;
            titleGastoEnergetico.SpacingBefore = whiteSpace;
            titleGastoEnergetico.SpacingAfter = whiteSpace;
            document.Add(titleGastoEnergetico);

            // The list only carries cells in pairs to fill a five-column table. Keys are not row
            // labels here. Its 16 cells fill three full rows of five, plus one more cell. It is a list,
            // not a dictionary, because two of the values used as keys may be equal, e.g. both 0.
            var gasto = new List<KeyValuePair<string, string>>();
            gasto.Add(new KeyValuePair<string, string>("Autor", "Basal"));
            gasto.Add(new KeyValuePair<string, string>("Efecto   termogénico  de los alimentos (10%)", "Por actividad física"));
            gasto.Add(new KeyValuePair<string, string>("Total", "FAO/WHO/ONU"));
            // The FAO and Harris values use plain ToString with no format, so they print with
            // whatever precision the stored values have, unlike the rounded figures in the tables
            // above.
            gasto.Add(new KeyValuePair<string, string>(medicion.FAOBasal.ToString(), medicion.FAOTermogenico.ToString()));
            gasto.Add(new KeyValuePair<string, string>(medicion.FAOFisica.ToString(), medicion.FAOTotal.ToString()));
            gasto.Add(new KeyValuePair<string, string>("Harris­Benedict", medicion.HarrisBasal.ToString()));
            gasto.Add(new KeyValuePair<string, string>(medicion.HarrisTermogenico.ToString(), medicion.HarrisFisica.ToString()));
            // The empty value is the sixteenth cell that the comment above describes; it sits
            // alone in the fourth row.
            gasto.Add(new KeyValuePair<string, string>(medicion.HarrisTotal.ToString(), ""));

            // This overload takes the pair list. It is passed false and 5f/10f in the same
            // positions that the diet tables pass their own layout values.
            var cellsGasto = PDFDocumentGenerator.CreateCells(gasto, false, 5f, 10f);
            var tableGasto = PDFDocumentGenerator.CreateTable(5, cellsGasto, AlignmentX.Center);

            document.Add(tableGasto);
            #endregion
            // Close finishes the PDF structure and writes it to the file stream; a document that
            // is never closed leaves an incomplete, unreadable file at path.
            document.Close();
        }

        /// <summary>
        /// Writes a meal report. The foods of each recognised meal are laid out as a two-column
        /// name/quantity table under a centred meal heading, and the report ends with a
        /// caller-supplied equivalences table. Requires dieta.pacient and dieta.SectionName to be
        /// non-null, and every food item's Alimento to be non-null.
        /// </summary>
        public void CreateDietaPDF(string path, DietaModel dieta, string type, IList<string> equivalenciasData)
        {
            Document document = new Document();
            PdfWriter.GetInstance(document, new FileStream(path, FileMode.Create));
            document.Open();
            #region header
            var date = new Chunk(dieta.FechaConsulta.ToShortDateString(), new Font(Font.FontFamily.TIMES_ROMAN, 12, Font.NORMAL));
            // The patient name is 28pt here, larger than the 22pt used by the other reports.
            var name = new Chunk(dieta.pacient.Nombre, new Font(Font.FontFamily.TIMES_ROMAN, 28, Font.BOLD, new BaseColor(70, 171, 105)));

            var paragraphDate = new Paragraph(date);
            paragraphDate.Alignment = Element.ALIGN_RIGHT;

            var paragraphName = new Paragraph(name);
            paragraphName.Alignment = Element.ALIGN_CENTER;
            var whiteSpace = 8f;
            paragraphDate.SpacingAfter = 18f;

            document.Add(paragraphDate);
            // The report title defaults to "Dietas" and changes only for the one section name
            // tested below.
            string dietaTitle = "Dietas";
            // The comparison is case-insensitive through ToLower, so "REC24" and "Rec24" both
            // select "Recordatorio". A null SectionName would throw here, before any body content
            // is written.
            if (dieta.SectionName.ToLower().Equals("rec24"))
            {
                dietaTitle = "Recordatorio";
            }
            // The name is added after the title choice is made, but it still precedes the title on
            // the page, because page order follows the Add calls.
            document.Add(paragraphName);
            #endregion

            #region title
            var mediciones = new Chunk(dietaTitle, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL, new BaseColor(70, 171, 105)));
            var paragraphMediciones = new Paragraph(mediciones);
            paragraphMediciones.Alignment = Element.ALIGN_CENTER;
            document.Add(paragraphMediciones);
            #endregion
            #region alJoiner
            // One list per recognised meal. Each food contributes exactly two strings, its name
            // followed by its quantity text, so every list always has an even count and fills
            // whole rows of the two-column tables below.
            IList<string> alDespertar = new List<string>();
            IList<string> desayuno = new List<string>();
            IList<string> medioDia = new List<string>();
            IList<string> comida = new List<string>();
            IList<string> meriendaTarde = new List<string>();
            IList<string> cena = new List<string>();
            // Meals are visited in the collection's order. If two ingestas share a name, their
            // foods are appended to the same list one after the other.
            foreach (var ingesta in dieta.IngestasEnDieta)
            {
                // The match is exact and case-sensitive. An ingesta whose Nombre matches none of
                // the six cases falls through the switch and its foods never appear in the PDF.
                switch (ingesta.Nombre)
                {
                    #region alDespertar
                    case "AlDespertar":
                        foreach (var item in ingesta.Alimentos)
                        {

                            // The name must be added before the quantity; the two-column table
                            // relies on this order to put names in the left column.
                            alDespertar.Add(item.Alimento.NombreEspaniol);
                            // An empty string is the marker for "no alternate unit"; the check
                            // below keys off it.
                            string otraUnidadTexto = "";
                            try
                            {
                                // The alternate unit is grams divided by the grams in one unit,
                                // rounded to one decimal. For example, 150 g with 50 g per unit
                                // and OtraUnidad "pieza" gives "3.0 pieza". When GramosUnidad is
                                // null, .Value throws and the empty catch leaves the text empty.
                                otraUnidadTexto = (item.Gramos / item.Alimento.GramosUnidad.Value).ToString("0.0") + " " + item.Alimento.OtraUnidad;
                            }
                            catch
                            {

                            }
                            // Any exception while building the alternate unit leaves the text
                            // empty, and the row then shows grams only.
                            if (string.IsNullOrEmpty(otraUnidadTexto))
                            {
                                // The "0" format rounds to whole grams, so 37.6 prints as "38g".
                                alDespertar.Add(item.Gramos.ToString("0") + "g");
                            }
                            else
                            {
                                // Both forms together, for example "150g, 3.0 pieza". The comma
                                // separates the gram amount from the converted unit.
                                alDespertar.Add(item.Gramos.ToString("0") + "g, " + otraUnidadTexto);
                            }
                        }
                        break;
                    #endregion
                    #region Desayuno
                    // The breakfast foods go through the same per-food steps as the case above:
                    // name, then grams, plus the converted unit when it can be computed.
                    case "Desayuno":
                        foreach (var item in ingesta.Alimentos)
                        {
                            desayuno.Add(item.Alimento.NombreEspaniol);
                            string otraUnidadTexto = "";
                            try
                            {
                                // Same conversion as above, for example 200 g at 100 g per unit
                                // gives "2.0" followed by the unit name.
                                otraUnidadTexto = (item.Gramos / item.Alimento.GramosUnidad.Value).ToString("0.0") + " " + item.Alimento.OtraUnidad;
                            }
                            catch
                            {
                                
                            }
                            // When the conversion failed, the row falls back to grams only,
                            // exactly as in the other meals.
                            if (string.IsNullOrEmpty(otraUnidadTexto))
                            {
                                desayuno.Add(item.Gramos.ToString("0") + "g");
                            }
                            else
                            {
                                desayuno.Add(item.Gramos.ToString("0") + "g, " + otraUnidadTexto);
                            }

                        }
                        break;
                    #endregion
                    #region medioDia
                    // Foods named "MedioDia" feed the section printed further down under the
                    // heading "Media mañana".
                    case "MedioDia":
                        foreach (var item in ingesta.Alimentos)
                        {
                            medioDia.Add(item.Alimento.NombreEspaniol);
                            string otraUnidadTexto = "";
                            try
                            {
                                // The conversion can fail for a food even while others in the same
                                // meal succeed; each food is handled on its own, so one failure
                                // affects only that row.
                                otraUnidadTexto = (item.Gramos / item.Alimento.GramosUnidad.Value).ToString("0.0") + " " + item.Alimento.OtraUnidad;
                            }
                            catch
                            {
                                
                            }

                            if (string.IsNullOrEmpty(otraUnidadTexto))
                            {
                                medioDia.Add(item.Gramos.ToString("0") + "g");
                            }
                            else
                            {
                                medioDia.Add(item.Gramos.ToString("0") + "g, " + otraUnidadTexto);
                            }
                        }
                        break;
                    #endregion
                    #region comida
                    // The main meal uses the same name/quantity pairing; its foods print under the
                    // "Comida" heading.
                    case "Comida":
                        foreach (var item in ingesta.Alimentos)
                        {
                            comida.Add(item.Alimento.NombreEspaniol);
                            string otraUnidadTexto = "";
                            try
                            {
                                // Grams are divided by the per-unit weight and rounded to one
                                // decimal; the raw grams are printed separately in the row.
                                otraUnidadTexto = (item.Gramos / item.Alimento.GramosUnidad.Value).ToString("0.0") + " " + item.Alimento.OtraUnidad;
                            }
                            catch
                            {

                            }

                            if (string.IsNullOrEmpty(otraUnidadTexto))
                            {
                                comida.Add(item.Gramos.ToString("0") + "g");
                            }
                            else
                            {
                                comida.Add(item.Gramos.ToString("0") + "g, " + otraUnidadTexto);
                            }
                        }
                        break;
                    #endregion
                    #region meriendaTarde
                    // The case label "MediaTarde" fills the list named meriendaTarde, which prints
                    // under "Media tarde".
                    case "MediaTarde":
                        foreach (var item in ingesta.Alimentos)
                        {
                            meriendaTarde.Add(item.Alimento.NombreEspaniol);
                            string otraUnidadTexto = "";
                            try
                            {
                                // A single-line empty catch, but the same fallback applies: on any
                                // failure the text stays empty and only grams are shown.
                                otraUnidadTexto = (item.Gramos / item.Alimento.GramosUnidad.Value).ToString("0.0") + " " + item.Alimento.OtraUnidad;
                            }
                            catch { }

                            if (string.IsNullOrEmpty(otraUnidadTexto))
                            {
                                meriendaTarde.Add(item.Gramos.ToString("0") + "g");
                            }
                            else
                            {
                                meriendaTarde.Add(item.Gramos.ToString("0") + "g, " + otraUnidadTexto);
                            }
                        }
                        break;
                    #endregion
                    #region cena
                    // The last recognised meal. Anything after this in the switch is ignored, as
                    // noted above.
                    case "Cena":
                        foreach (var item in ingesta.Alimentos)
                        {
                            cena.Add(item.Alimento.NombreEspaniol);
                            string otraUnidadTexto = "";
                            try
                            {
                                // Same conversion as in the other meals; OtraUnidad is appended
                                // after a space with no further formatting.
                                otraUnidadTexto = (item.Gramos / item.Alimento.GramosUnidad.Value).ToString("0.0") + " " + item.Alimento.OtraUnidad;
                            }
                            catch
                            {

                            }

                            if (string.IsNullOrEmpty(otraUnidadTexto))
                            {
                                cena.Add(item.Gramos.ToString("0") + "g");
                            }
                            else
                            {
                                cena.Add(item.Gramos.ToString("0") + "g, " + otraUnidadTexto);
                            }
                        }
                        break;
                        #endregion
                }
            }

            #endregion
            #region dataPrepare Al despertar
            // Each meal block builds its heading first, but adds it only when that meal has foods.
            var title1 = new Chunk("Al despertar", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177)));
            var paragraphtitle1 = new Paragraph(title1);
            
            paragraphtitle1.Alignment = Element.ALIGN_CENTER;
            paragraphtitle1.SpacingBefore = whiteSpace;
            paragraphtitle1.SpacingAfter = whiteSpace;
            // The heading is skipped for an empty meal. The table call below still runs with an
            // empty cell list, in every meal block.
            if (alDespertar.Count != 0)
            {
                document.Add(paragraphtitle1);
            }
            // CreateInvidualCell makes one cell per string, and the two-column table pairs them
            // row by row. For example, ["Avena", "40g, 0.5 taza"] becomes one row with the name
            // left and the quantity right. The 5f, 10f, 90f arguments are the same for all six
            // meal tables.
            document.Add(PDFDocumentGenerator.CreateTable(2, PDFDocumentGenerator.CreateInvidualCell(alDespertar), AlignmentX.Center, 5f, 10f, 90f));
            #endregion
            #region dataPrepare Desayuno
            var title2 = new Chunk("Desayuno", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177)));
            var paragraphtitle2 = new Paragraph(title2);

            paragraphtitle2.Alignment = Element.ALIGN_CENTER;
            paragraphtitle2.SpacingBefore = whiteSpace;
            paragraphtitle2.SpacingAfter = whiteSpace;

            if (desayuno.Count != 0)
            {
                document.Add(paragraphtitle2);
            }
            // Same layout as the first meal; the blocks differ only in the heading text and the
            // list they read.
            document.Add(PDFDocumentGenerator.CreateTable(2, PDFDocumentGenerator.CreateInvidualCell(desayuno), AlignmentX.Center, 5f, 10f, 90f));
            #endregion
            #region dataPrepare Media mañana
            var title3 = new Chunk("Media mañana", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177)));
            var paragraphtitle3 = new Paragraph(title3);

            paragraphtitle3.Alignment = Element.ALIGN_CENTER;
            paragraphtitle3.SpacingBefore = whiteSpace;
            paragraphtitle3.SpacingAfter = whiteSpace;

            if (medioDia.Count != 0)
            {
                document.Add(paragraphtitle3);
            }
            // Prints the "MedioDia" foods under the "Media mañana" heading.
            document.Add(PDFDocumentGenerator.CreateTable(2, PDFDocumentGenerator.CreateInvidualCell(medioDia), AlignmentX.Center, 5f, 10f, 90f));
            #endregion
            #region dataPrepare comida
            var title5 = new Chunk("Comida", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177)));
            var paragraphTitle5 = new Paragraph(title5);

            paragraphTitle5.Alignment = Element.ALIGN_CENTER;
            paragraphTitle5.SpacingBefore = whiteSpace;
            paragraphTitle5.SpacingAfter = whiteSpace;
            if (comida.Count != 0)
            {
                document.Add(paragraphTitle5);
            }
            // Same two-column pairing as above; an odd cell count cannot occur, because each food
            // adds two strings.
            document.Add(PDFDocumentGenerator.CreateTable(2, PDFDocumentGenerator.CreateInvidualCell(comida), AlignmentX.Center, 5f, 10f, 90f));
            #endregion
            #region dataPrepare medía tarde
            var title6 = new Chunk("Media tarde", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177)));
            var paragraphTitle6 = new Paragraph(title6);

            paragraphTitle6.Alignment = Element.ALIGN_CENTER;
            paragraphTitle6.SpacingBefore = whiteSpace;
            paragraphTitle6.SpacingAfter = whiteSpace;
            if (meriendaTarde.Count != 0)
            {
                document.Add(paragraphTitle6);
            }
            // Prints the foods gathered from the "MediaTarde" case.
            document.Add(PDFDocumentGenerator.CreateTable(2, PDFDocumentGenerator.CreateInvidualCell(meriendaTarde), AlignmentX.Center, 5f, 10f, 90f));
            #endregion
            #region dataPrepare cena
            var title8 = new Chunk("Cena", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177)));
            var paragraphTitle8 = new Paragraph(title8);

            paragraphTitle8.Alignment = Element.ALIGN_CENTER;
            paragraphTitle8.SpacingBefore = whiteSpace;
            paragraphTitle8.SpacingAfter = whiteSpace;
            if (cena.Count != 0)
            {
                document.Add(paragraphTitle8);
            }
            // Last meal table, for the "Cena" foods.
            document.Add(PDFDocumentGenerator.CreateTable(2, PDFDocumentGenerator.CreateInvidualCell(cena), AlignmentX.Center, 5f, 10f, 90f));
            #endregion
            #region equivalentes
            // Unlike the meal headings, this heading is added unconditionally, even when
            // equivalenciasData is empty.
            var title10 = new Chunk("Equivalentes", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177)));
            var paragraphTitle10 = new Paragraph(title10);
            paragraphTitle10.Alignment = Element.ALIGN_CENTER;
            paragraphTitle10.SpacingBefore = whiteSpace;
            paragraphTitle10.SpacingAfter = whiteSpace;
            document.Add(paragraphTitle10);
            // The caller's strings are laid out two per row, like the meals. The last argument is
            // 100f here instead of the 90f the meal tables use.
            document.Add(PDFDocumentGenerator.CreateTable(2, PDFDocumentGenerator.CreateInvidualCell(equivalenciasData), AlignmentX.Center, 5f, 10f, 100f));
            #endregion
            // Closing writes the finished PDF. Nothing may be added to the document after this
            // call.
            document.Close();
        }

        /// <summary>
        /// Writes a landscape grid of food-group exchange counts: eight columns holding the group
        /// label, six per-meal counts and a closing cell from the group's row array. Each group's
        /// counts come from a pipe-separated string whose numbers are digit-reversed before
        /// printing.
        /// </summary>
        public void CreateEquivalenciasPDF(string path, ClasesExpediente.Equivalentes equivalentes)
        {
            // Giving A4 explicitly is what makes sizeFile.Rotate() yield A4 landscape below.
            var sizeFile = PageSize.A4;
            Document document = new Document(sizeFile);
            PdfWriter.GetInstance(document, new FileStream(path, FileMode.Create));
            document.Open();
            // SetPageSize only affects pages started after the call. NewPage applies the rotated
            // size; since nothing has been written yet, iText does not emit a blank portrait page,
            // so the report starts on a landscape page.
            document.SetPageSize(sizeFile.Rotate());
            document.NewPage();
            #region header
            var date = new Chunk(equivalentes.FechaConsulta.ToShortDateString(), new Font(Font.FontFamily.TIMES_ROMAN, 12, Font.NORMAL));
            var name = new Chunk(equivalentes.Paciente.Nombre, new Font(Font.FontFamily.TIMES_ROMAN, 22, Font.BOLD, new BaseColor(70, 171, 105)));

            var paragraphDate = new Paragraph(date);
            paragraphDate.Alignment = Element.ALIGN_RIGHT;

            var paragraphName = new Paragraph(name);
            paragraphName.Alignment = Element.ALIGN_CENTER;
            // Unlike the other reports, no whiteSpace variable is declared here, because the table
            // sets its own spacing.
            paragraphDate.SpacingAfter = 18f;

            document.Add(paragraphDate);
            document.Add(paragraphName);
            #endregion
            #region title
            var mediciones = new Chunk("Equivalencias", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL, new BaseColor(70, 171, 105)));
            var paragraphMediciones = new Paragraph(mediciones);
            paragraphMediciones.Alignment = Element.ALIGN_CENTER;
            document.Add(paragraphMediciones);
            #endregion
            SumColums(1, equivalentes);
            SumColums(2, equivalentes);
            SumColums(3, equivalentes);
            SumColums(4, equivalentes);
            // Each group string must split on '|' into at least six segments, every one a valid
            // int. For example, "12|0|3|40|5|6" yields ["12","0","3","40","5","6"]. Fewer segments
            // make the indexing below throw ArgumentOutOfRangeException, and a non-numeric segment
            // makes int.Parse throw.
            var Frutas = equivalentes.Frutas.Split(new char[] { '|' }).ToList();
            var Verduras = equivalentes.Verduras.Split(new char[] { '|' }).ToList();
            var CerealesTubérculos = equivalentes.Cereales.Split(new char[] { '|' }).ToList();
            var CerealesGrasa = equivalentes.CerealesGrasa.Split(new char[] { '|' }).ToList();
            var Leguminosas = equivalentes.Leguminosas.Split(new char[] { '|' }).ToList();
            var OAMBG = equivalentes.OAMBG.Split(new char[] { '|' }).ToList();
            var OABG = equivalentes.OABG.Split(new char[] { '|' }).ToList();
            // The OMG list is split from the OAMG field; the printed row is labelled "Origen
            // animal moderada grasa".
            var OMG = equivalentes.OAMG.Split(new char[] { '|' }).ToList();
            var LechedescremadaRow = equivalentes.LecheDescremada.Split(new char[] { '|' }).ToList();
            var LecheSemidescremadaRow = equivalentes.LecheSemidescremada.Split(new char[] { '|' }).ToList();
            var LecheEnteraRow = equivalentes.LecheEntera.Split(new char[] { '|' }).ToList();
            var AzucarRow = equivalentes.Azucar.Split(new char[] { '|' }).ToList();
            var GrasaRow = equivalentes.Grasa.Split(new char[] { '|' }).ToList();
            // The cells fill an eight-column table row by row: eight header cells, then thirteen
            // group rows of eight cells each (label, six reversed counts and the group row's [0]
            // value with "@" appended), then seventeen single-space cells. That makes 8 + 104 + 17
            // = 129 cells. Using the "12|0|3|40|5|6" example, the Frutas row reads Frutas, 21, 0,
            // 3, 4, 5, 6, then FrutaRow[0] followed by "@". Adding or removing a cell in any row
            // shifts every later cell into the wrong column.
            IList<string> equivalenciasData = new List<string>()
            {
                "Grupo|",
                "Al despertar|",
                "Desayuno|",
                "Medío día|",
                "Comida|",
                "Media tarde|",
                "Cena|",
                "Equivalentes|",
                "Frutas",
                GetReverseNumber(Frutas[0]).ToString(), GetReverseNumber(Frutas[1]).ToString(),GetReverseNumber(Frutas[2]).ToString(),
                GetReverseNumber(Frutas[3]).ToString(), GetReverseNumber(Frutas[4]).ToString(),GetReverseNumber(Frutas[5]).ToString(),
                equivalentes.FrutaRow[0].ToString() + "@",
                "Verduras", GetReverseNumber(Verduras[0]).ToString(), GetReverseNumber(Verduras[1]).ToString(),GetReverseNumber(Verduras[2]).ToString(),
                GetReverseNumber(Verduras[3]).ToString(), GetReverseNumber(Verduras[4]).ToString(),GetReverseNumber(Verduras[5]).ToString(),
                equivalentes.VerdurasRow[0].ToString() + "@",
                "Cereales y tubérculos", GetReverseNumber(CerealesTubérculos[0]).ToString(), GetReverseNumber(CerealesTubérculos[1]).ToString(),GetReverseNumber(CerealesTubérculos[2]).ToString(),
                GetReverseNumber(CerealesTubérculos[3]).ToString(), GetReverseNumber(CerealesTubérculos[4]).ToString(),GetReverseNumber(CerealesTubérculos[5]).ToString(),
                equivalentes.CerealesTubérculosRow[0].ToString() + "@",
                "Cereales con grasa", GetReverseNumber(CerealesGrasa[0]).ToString(), GetReverseNumber(CerealesGrasa[1]).ToString(),GetReverseNumber(CerealesGrasa[2]).ToString(),
                GetReverseNumber(CerealesGrasa[3]).ToString(), GetReverseNumber(CerealesGrasa[4]).ToString(),GetReverseNumber(CerealesGrasa[5]).ToString(),
                equivalentes.CerealesGrasaRow[0].ToString() +"@",
                "Leguminosas", GetReverseNumber(Leguminosas[0]).ToString(), GetReverseNumber(Leguminosas[1]).ToString(),GetReverseNumber(Leguminosas[2]).ToString(),
                GetReverseNumber(Leguminosas[3]).ToString(), GetReverseNumber(Leguminosas[4]).ToString(),GetReverseNumber(Leguminosas[5]).ToString(),
                equivalentes.LeguminosasRow[0].ToString() +"@",
                "Origen animal muy baja grasa", GetReverseNumber(OAMBG[0]).ToString(), GetReverseNumber(OAMBG[1]).ToString(),GetReverseNumber(OAMBG[2]).ToString(),
                GetReverseNumber(OAMBG[3]).ToString(), GetReverseNumber(OAMBG[4]).ToString(),GetReverseNumber(OAMBG[5]).ToString(),
                equivalentes.OAMBGRow[0].ToString() +"@",
                "Origen animal baja grasa", GetReverseNumber(OABG[0]).ToString(), GetReverseNumber(OABG[1]).ToString(),GetReverseNumber(OABG[2]).ToString(),
                GetReverseNumber(OABG[3]).ToString(), GetReverseNumber(OABG[4]).ToString(),GetReverseNumber(OABG[5]).ToString(),
                equivalentes.OABGRow[0].ToString() + "@",
                "Origen animal moderada grasa", GetReverseNumber(OMG[0]).ToString(), GetReverseNumber(OMG[1]).ToString(),GetReverseNumber(OMG[2]).ToString(),
                GetReverseNumber(OMG[3]).ToString(), GetReverseNumber(OMG[4]).ToString(),GetReverseNumber(OMG[5]).ToString(),
                equivalentes.OMGRow[0].ToString() +"@",
                "Leche descremada", GetReverseNumber(LechedescremadaRow[0]).ToString(), GetReverseNumber(LechedescremadaRow[1]).ToString(),GetReverseNumber(LechedescremadaRow[2]).ToString(),
                GetReverseNumber(LechedescremadaRow[3]).ToString(), GetReverseNumber(LechedescremadaRow[4]).ToString(),GetReverseNumber(LechedescremadaRow[5]).ToString(),
                equivalentes.LechedescremadaRow[0].ToString() +"@",
                "Leche semidescremada", GetReverseNumber(LecheSemidescremadaRow[0]).ToString(), GetReverseNumber(LecheSemidescremadaRow[1]).ToString(),GetReverseNumber(LecheSemidescremadaRow[2]).ToString(),
                GetReverseNumber(LecheSemidescremadaRow[3]).ToString(), GetReverseNumber(LecheSemidescremadaRow[4]).ToString(),GetReverseNumber(LecheSemidescremadaRow[5]).ToString(),
                equivalentes.LecheSemidescremadaRow[0].ToString() + "@",
                "Leche entera", GetReverseNumber(LecheEnteraRow[0]).ToString(), GetReverseNumber(LecheEnteraRow[1]).ToString(),GetReverseNumber(LecheEnteraRow[2]).ToString(),
                GetReverseNumber(LecheEnteraRow[3]).ToString(), GetReverseNumber(LecheEnteraRow[4]).ToString(),GetReverseNumber(LecheEnteraRow[5]).ToString(),
                equivalentes.LecheEnteraRow[0].ToString() + "@",
                "Azúcar", GetReverseNumber(AzucarRow[0]).ToString(), GetReverseNumber(AzucarRow[1]).ToString(),GetReverseNumber(AzucarRow[2]).ToString(),
                GetReverseNumber(AzucarRow[3]).ToString(), GetReverseNumber(AzucarRow[4]).ToString(),GetReverseNumber(AzucarRow[5]).ToString(),
                equivalentes.AzucarRow[0].ToString() + "@",
                "Grasa", GetReverseNumber(GrasaRow[0]).ToString(), GetReverseNumber(GrasaRow[1]).ToString(),GetReverseNumber(GrasaRow[2]).ToString(),
                GetReverseNumber(GrasaRow[3]).ToString(), GetReverseNumber(GrasaRow[4]).ToString(),GetReverseNumber(GrasaRow[5]).ToString(),
                 equivalentes.GrasaRow[0].ToString() + "@",
                " ", " ", " ", " ",
                " ", " ", " ", " ",
                " ", " ", " ", " ",
                " ", " ", " ", " ",
                " ",
            };
            // Named arguments turn off cell borders and set the font size to 3 for every cell. The
            // eight columns must match the eight cells per row in the list above.
            document.Add(PDFDocumentGenerator.CreateTable(8, PDFDocumentGenerator.CreateInvidualCell(equivalenciasData, borders: false, fontSize:3), AlignmentX.Center, 3f, 3f, 100f));
            // Closing finishes the landscape document and writes it to the file.
            document.Close();
        }

        /// <summary>
        /// Parses the string as an int and returns it with its decimal digits reversed, for example
        /// "35" → 53, "7" → 7 and "120" → 21. Input that is empty or non-numeric throws
        /// FormatException, and input outside the int range throws OverflowException.
        /// </summary>
        int GetReverseNumber(string numberString)
        {
            int number = int.Parse(numberString);
            // Zero needs its own return: the loop below would not run, ni would stay "", and
            // int.Parse("") would throw.
            if (number == 0)
            {
                return 0;
            }
            // The digits are collected least significant first, which is what produces the
            // reversal.
            List<int> palabraRevez = new List<int>();
            while (number != 0)
            {
                // Tracing 120: the first pass adds 0 and leaves 12, the next adds 2 and leaves 1,
                // the last adds 1 and leaves 0, so the list is [0, 2, 1].
                palabraRevez.Add(number % 10);
                number /= 10;
            }
            var pal = palabraRevez.ToArray();
            string ni = "";
            // Concatenating in collection order gives "021" for the example above.
            foreach (var i in pal)
            {
                ni += i.ToString();
            }
            // int.Parse drops leading zeros, so "021" becomes 21. A reversal larger than
            // int.MaxValue, for example from 1000000009, makes Parse throw OverflowException.
            return int.Parse(ni);
        }

        /// <summary>
        /// Returns the sum of entry [index] across the thirteen group row arrays, in the same group
        /// order as the equivalences table. Each array must have more than index elements, or the
        /// indexer throws. For example, FrutaRow[1] = 2 and VerdurasRow[1] = 3 with all other [1]
        /// entries 0 gives 5.
        /// </summary>
        public int SumColums(int index, ClasesExpediente.Equivalentes equivalentes)
        {
             return equivalentes.FrutaRow[index]
             + equivalentes.VerdurasRow[index]
             + equivalentes.CerealesTubérculosRow[index]
             + equivalentes.CerealesGrasaRow[index]
             + equivalentes.LeguminosasRow[index]
             + equivalentes.OAMBGRow[index]
             + equivalentes.OABGRow[index]
             + equivalentes.OMGRow[index]
             + equivalentes.LechedescremadaRow[index]
             + equivalentes.LecheSemidescremadaRow[index]
             + equivalentes.LecheEnteraRow[index]
             + equivalentes.AzucarRow[index]
             + equivalentes.GrasaRow[index];
        }

        /// <summary>
        /// Writes the laboratory report: three bullet sections for chemistry, blood count and
        /// urine. Values are concatenated as stored, so a null string value prints as an empty text
        /// after its label.
        /// </summary>
        public void CreateLaboratorioPDF(string path, Laboratorio laboratorioInfo)
        {
            Document document = new Document();
            PdfWriter.GetInstance(document, new FileStream(path, FileMode.Create));
            document.Open();
            #region header
            var date = new Chunk(laboratorioInfo.FechaConsulta.ToShortDateString(), new Font(Font.FontFamily.TIMES_ROMAN, 12, Font.NORMAL));
            var name = new Chunk(laboratorioInfo.Paciente.Nombre, new Font(Font.FontFamily.TIMES_ROMAN, 22, Font.BOLD, new BaseColor(70, 171, 105)));

            var paragraphDate = new Paragraph(date);
            paragraphDate.Alignment = Element.ALIGN_RIGHT;

            var paragraphName = new Paragraph(name);
            paragraphName.Alignment = Element.ALIGN_CENTER;
            paragraphDate.SpacingAfter = 18f;

            document.Add(paragraphDate);
            document.Add(paragraphName);
            #endregion

            #region title
            var mediciones = new Chunk("Laboratorio", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL, new BaseColor(70, 171, 105)));
            var paragraphMediciones = new Paragraph(mediciones);
            paragraphMediciones.Alignment = Element.ALIGN_CENTER;
            document.Add(paragraphMediciones);
            #endregion

            #region Grupos bioquímicos comunes
            // Declared here rather than in the header, since only the sections below use it. Items
            // get 8 − 2 = 6 points of spacing.
            var whiteSpace = 8f;
            var titleGruposBioquimicos = new Paragraph(new Chunk("Grupos biomquímicos comunes", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleGruposBioquimicos.Alignment = Element.ALIGN_LEFT;
            titleGruposBioquimicos.SpacingBefore = whiteSpace;
            titleGruposBioquimicos.SpacingAfter = whiteSpace;

            document.Add(titleGruposBioquimicos);

            IList<string> gruposBiomquimicosComunes = new List<string>();
            // The thirteen chemistry values carry no units in the text; only the labels identify
            // them.
            gruposBiomquimicosComunes.Add("Na+: " + laboratorioInfo.Sodio);
            gruposBiomquimicosComunes.Add("K+ : " + laboratorioInfo.Potasio);
            gruposBiomquimicosComunes.Add("CL: " + laboratorioInfo.Cloro);
            gruposBiomquimicosComunes.Add("HCO2(o CO2 total): " + laboratorioInfo.Bioxido);
            gruposBiomquimicosComunes.Add("Glucosa: " + laboratorioInfo.Glucosa);
            gruposBiomquimicosComunes.Add("Creatinina: " + laboratorioInfo.Creatinina);
            gruposBiomquimicosComunes.Add("Ácido úrico: " + laboratorioInfo.AcidoUrico);
            gruposBiomquimicosComunes.Add("Nitrógeno ureico en sangre o (BUN): " + laboratorioInfo.Urea);
            gruposBiomquimicosComunes.Add("Albúmina: " + laboratorioInfo.Albumina);
            gruposBiomquimicosComunes.Add("Calcio total: " + laboratorioInfo.Calcio);
            gruposBiomquimicosComunes.Add("Fósforo: " + laboratorioInfo.Fosforo);
            gruposBiomquimicosComunes.Add("Colesterol: " + laboratorioInfo.Colesterol);
            gruposBiomquimicosComunes.Add("Trigliceridos: " + laboratorioInfo.Trigliceridos);

            document.Add(PDFDocumentGenerator.CreateList(PDFDocumentGenerator.CreateListItem(gruposBiomquimicosComunes, (whiteSpace - 2f)), 30, ""));
            #endregion

            #region Hemograma
            var titleHemograma = new Paragraph(new Chunk("Hemograma", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleHemograma.Alignment = Element.ALIGN_LEFT;
            titleHemograma.SpacingBefore = whiteSpace;
            titleHemograma.SpacingAfter = whiteSpace;
            document.Add(titleHemograma);

            IList<string> hemograma = new List<string>();
            hemograma.Add("Eritrocitos: " + laboratorioInfo.Eritrocitos);
            hemograma.Add("Concentación de hemoglobina: " + laboratorioInfo.Hemoglobina);
            hemograma.Add("Hematocrito: " + laboratorioInfo.Hematocrito);
            hemograma.Add("Volumen corpuscular medio: " + laboratorioInfo.VolumenCM);
            hemograma.Add("Hemoglobina corpuscular media: " + laboratorioInfo.HemoglobinaCM);
            hemograma.Add("Concentración de hemoglobina corpuscular media: " + laboratorioInfo.ConcentracionHemoglobinaCM);

            document.Add(PDFDocumentGenerator.CreateList(PDFDocumentGenerator.CreateListItem(hemograma, (whiteSpace - 2f)), 30, ""));
            #endregion

            #region Orina
            var titleOrina = new Paragraph(new Chunk("Orina", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleOrina.Alignment = Element.ALIGN_LEFT;
            titleOrina.SpacingBefore = whiteSpace;
            titleOrina.SpacingAfter = whiteSpace;
            document.Add(titleOrina);

            IList<string> orina = new List<string>();
            orina.Add("pH: " + laboratorioInfo.PH);
            orina.Add("Proteínas: " + laboratorioInfo.Proteinas);
            // Three urine values go through ParseValues.ParsePickerValue instead of being printed
            // raw, so their printed text depends on that helper; the other urine values print as
            // stored.
            orina.Add("Glucosa: " +  ParseValues.ParsePickerValue(laboratorioInfo.GlucosaOrina));
            orina.Add("Cetona: " + ParseValues.ParsePickerValue(laboratorioInfo.Cetona));
            orina.Add("Sangre: " + ParseValues.ParsePickerValue(laboratorioInfo.Sangre));
            orina.Add("Bilirrubina: " + laboratorioInfo.Bilirrubina);
            orina.Add("Nitritos: " + laboratorioInfo.Nitritos);

            document.Add(PDFDocumentGenerator.CreateList(PDFDocumentGenerator.CreateListItem(orina, (whiteSpace - 2f)), 30, ""));
            #endregion

            // Closes after the urine section, which completes the file.
            document.Close();
        }

        /// <summary>
        /// Writes the general-data report for a Paciente. Unlike the dated reports it has no date
        /// line, only the name and title, and then six bullet sections. whiteSpace is 5 here, so
        /// list items are spaced 5 − 2 = 3 points.
        /// </summary>
        public void CreateDatosGeneralesPDF(string path, Paciente datosGenerales)
        {
            Document document = new Document();
            PdfWriter.GetInstance(document, new FileStream(path, FileMode.Create));
            document.Open();
            #region header
            var name = new Chunk(datosGenerales.Nombre, new Font(Font.FontFamily.TIMES_ROMAN, 22, Font.BOLD, new BaseColor(70, 171, 105)));

            var paragraphName = new Paragraph(name);
            paragraphName.Alignment = Element.ALIGN_CENTER;

            // Only the name is added in the header block, because a Paciente record has no
            // consultation date to show.
            document.Add(paragraphName);
            #endregion

            #region title
            var mediciones = new Chunk("Datos generales", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL, new BaseColor(70, 171, 105)));
            var paragraphMediciones = new Paragraph(mediciones);
            paragraphMediciones.Alignment = Element.ALIGN_CENTER;
            document.Add(paragraphMediciones);
            #endregion

            #region Datos Generales
            var whiteSpace = 5.0f;
            var titleDatosGenerales = new Paragraph(new Chunk("Datos generales", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleDatosGenerales.Alignment = Element.ALIGN_LEFT;
            titleDatosGenerales.SpacingBefore = whiteSpace;
            titleDatosGenerales.SpacingAfter = whiteSpace;

            document.Add(titleDatosGenerales);

            IList<string> datosGeneralesData = new List<string>();
            datosGeneralesData.Add("Nombre del paciente: " + datosGenerales.Nombre);
            // The birth date is formatted with the current culture's short date pattern, like the
            // consultation dates in the other reports.
            datosGeneralesData.Add("Fecha de nacimiento: " + datosGenerales.FechaDeNacimiento.ToShortDateString());
            // Only a value equal to true prints "Masculino"; every other value prints "Femenino",
            // including null if the property is nullable.
            datosGeneralesData.Add("Sexo: " + (datosGenerales.Sexo == true ? "Masculino" : "Femenino"));
            datosGeneralesData.Add("Estado: " + datosGenerales.Estado);
            datosGeneralesData.Add("Ciudad: " + datosGenerales.Ciudad);
            datosGeneralesData.Add("Domicilio: " + datosGenerales.Domicilio);
            datosGeneralesData.Add("Teléfono: " + datosGenerales.Telefono);
            datosGeneralesData.Add("Correo electrónico: " + datosGenerales.Email);
            datosGeneralesData.Add("Escolaridad: " + datosGenerales.Escolaridad);
            
            document.Add(PDFDocumentGenerator.CreateList(PDFDocumentGenerator.CreateListItem(datosGeneralesData, (whiteSpace - 2f)), 30, ""));
            #endregion

            #region Hábitos y estilo de vida
            var titleHabitosEstiloVida = new Paragraph(new Chunk("Hábitos y estilo de vida", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleHabitosEstiloVida.Alignment = Element.ALIGN_LEFT;
            titleHabitosEstiloVida.SpacingBefore = whiteSpace;
            titleHabitosEstiloVida.SpacingAfter = whiteSpace;

            document.Add(titleHabitosEstiloVida);

            IList<string> habitosEstiloVidaData = new List<string>();
            habitosEstiloVidaData.Add("Actividad laboral: " + datosGenerales.ActividadLaboral);
            habitosEstiloVidaData.Add("Descripción de la actividad laboral: " + datosGenerales.DescripcionLaboral);
            habitosEstiloVidaData.Add("Nivel de estres: " + datosGenerales.NivelDeEstres);
            
            document.Add(PDFDocumentGenerator.CreateList(PDFDocumentGenerator.CreateListItem(habitosEstiloVidaData, (whiteSpace - 2f)), 30, ""));
            #endregion

            #region Alimentación
            var titleAlimentación = new Paragraph(new Chunk("Alimentación", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleAlimentación.Alignment = Element.ALIGN_LEFT;
            titleAlimentación.SpacingBefore = whiteSpace;
            titleAlimentación.SpacingAfter = whiteSpace;
            
            document.Add(titleAlimentación);

            IList<string> alimentacionData = new List<string>();
            // Zero prints "No", and any other number prints "Si".
            alimentacionData.Add("Vegetariano: " + (datosGenerales.Vegetariano == 0 ? "No" : "Si"));
            
            document.Add(PDFDocumentGenerator.CreateList(PDFDocumentGenerator.CreateListItem(alimentacionData, (whiteSpace - 2f)), 30, ""));
            #endregion

            #region Deportes
            var titleDeportes = new Paragraph(new Chunk("Actividades deportivas", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleDeportes.Alignment = Element.ALIGN_LEFT;
            titleDeportes.SpacingBefore = whiteSpace;
            titleDeportes.SpacingAfter = whiteSpace;
            
            document.Add(titleDeportes);

            IList<string> deportesData = new List<string>();
            deportesData.Add("Descripción de las actividades deportivas: " + datosGenerales.Deportes);
            
            document.Add(PDFDocumentGenerator.CreateList(PDFDocumentGenerator.CreateListItem(deportesData, (whiteSpace - 2f)), 30, ""));
            #endregion

            #region Historia clinica
            var titleHistoriaClinica = new Paragraph(new Chunk("Historia clínica", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleHistoriaClinica.Alignment = Element.ALIGN_LEFT;
            titleHistoriaClinica.SpacingBefore = whiteSpace;
            titleHistoriaClinica.SpacingAfter = whiteSpace;
            
            document.Add(titleHistoriaClinica);

            IList<string> historiaClinicaData = new List<string>();
            historiaClinicaData.Add("Motivo de la consulta: " + datosGenerales.Motivo);
            historiaClinicaData.Add("Diagnóstico previo (patologías actuales): " + datosGenerales.Patologias);
            historiaClinicaData.Add("Cirugías realizadas: " + datosGenerales.Cirugias);
            historiaClinicaData.Add("Alergias: " + datosGenerales.Alergias);
            historiaClinicaData.Add("Vacunas (inmunizaciones): " + datosGenerales.Vacunas);
            historiaClinicaData.Add("Antecedentes heredo­familiares: " + datosGenerales.Antecedentes);
            // The stored blood-type value is not printed directly; ParseValues.GetTypeOfBlood maps
            // it to the text shown.
            historiaClinicaData.Add("Tipo de sangre: " + ParseValues.GetTypeOfBlood(datosGenerales.TipoDeSangre));
            
            document.Add(PDFDocumentGenerator.CreateList(PDFDocumentGenerator.CreateListItem(historiaClinicaData, (whiteSpace - 2f)), 30, ""));
            #endregion

            #region Habitos Toxicos
            var titleHabitosToxicos = new Paragraph(new Chunk("Hábitos tóxicos", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleHabitosToxicos.Alignment = Element.ALIGN_LEFT;
            titleHabitosToxicos.SpacingBefore = whiteSpace;
            titleHabitosToxicos.SpacingAfter = whiteSpace;
            
            document.Add(titleHabitosToxicos);

            IList<string> habitosToxicosData = new List<string>();
            // Each habit prints the frequency text from ParseValues.GetToxicos, followed by ", "
            // and the amount only when the amount is non-empty. For example, with no amount the
            // line is just "Fuma: " followed by the frequency.
            habitosToxicosData.Add("Fuma: " + ParseValues.GetToxicos(datosGenerales.CigarroFrecuencia) + (string.IsNullOrEmpty(datosGenerales.CigarroCantidad) ? "" : ", " + datosGenerales.CigarroCantidad));
            habitosToxicosData.Add("Alcohol: " + ParseValues.GetToxicos(datosGenerales.AlcoholFrecuencia) + (string.IsNullOrEmpty(datosGenerales.AlcoholCantidad) ? "" : ", " + datosGenerales.AlcoholCantidad));
            habitosToxicosData.Add("Droga: " + ParseValues.GetToxicos(datosGenerales.DrogaFrecuencia) + (string.IsNullOrEmpty(datosGenerales.DrogaCantidad) ? "" : ", " + datosGenerales.DrogaCantidad));
            
            document.Add(PDFDocumentGenerator.CreateList(PDFDocumentGenerator.CreateListItem(habitosToxicosData, (whiteSpace - 2f)), 30, ""));
            #endregion

            // Closes the document after the toxic-habits list, finishing the file.
            document.Close();
        }

        /// <summary>
        /// Writes the vital-signs report: blood pressure, respiratory rate, pulse at eight sites
        /// and temperature at four sites. Every value is concatenated raw after its label.
        /// </summary>
        public void CreateSignosVitalesPDF(string path, SignoVital signoVital)
        {
            Document document = new Document();
            PdfWriter.GetInstance(document, new FileStream(path, FileMode.Create));
            document.Open();
            #region header
            var date = new Chunk(signoVital.FechaConsulta.ToShortDateString(), new Font(Font.FontFamily.TIMES_ROMAN, 12, Font.NORMAL));
            var name = new Chunk(signoVital.Paciente.Nombre, new Font(Font.FontFamily.TIMES_ROMAN, 22, Font.BOLD, new BaseColor(70, 171, 105)));

            var paragraphDate = new Paragraph(date);
            paragraphDate.Alignment = Element.ALIGN_RIGHT;

            var paragraphName = new Paragraph(name);
            paragraphName.Alignment = Element.ALIGN_CENTER;
            paragraphDate.SpacingAfter = 18f;

            document.Add(paragraphDate);
            document.Add(paragraphName);
            #endregion

            #region title
            var mediciones = new Chunk("Signos vitales", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL, new BaseColor(70, 171, 105)));
            var paragraphMediciones = new Paragraph(mediciones);
            paragraphMediciones.Alignment = Element.ALIGN_CENTER;
            document.Add(paragraphMediciones);
            #endregion

            #region Presion arterial
            // With 8 points, headings get 8 points around them and list items 6 points.
            var whiteSpace = 8.0f;
            var titleDatosGenerales = new Paragraph(new Chunk("Presión arterial", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleDatosGenerales.Alignment = Element.ALIGN_LEFT;
            titleDatosGenerales.SpacingBefore = whiteSpace;
            titleDatosGenerales.SpacingAfter = whiteSpace;

            document.Add(titleDatosGenerales);

            // The variable names are shared with the general-data report, but this list holds the
            // systolic and diastolic values.
            IList<string> datosGeneralesData = new List<string>();
            datosGeneralesData.Add("Sistólica: " + signoVital.PresionSistolica);
            datosGeneralesData.Add("Diastólica: " + signoVital.PresionDiastolica);
            
            document.Add(PDFDocumentGenerator.CreateList(PDFDocumentGenerator.CreateListItem(datosGeneralesData, (whiteSpace - 2f)), 30, ""));
            #endregion

            #region frecuencia respiratoria
            var titleFrecuenciaRespiratoria = new Paragraph(new Chunk("Frecuencia respiratoria", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleFrecuenciaRespiratoria.Alignment = Element.ALIGN_LEFT;
            titleFrecuenciaRespiratoria.SpacingBefore = whiteSpace;
            titleFrecuenciaRespiratoria.SpacingAfter = whiteSpace;
            document.Add(titleFrecuenciaRespiratoria);

            IList<string> frecuenciaRespiratoriaData = new List<string>();
            frecuenciaRespiratoriaData.Add("Respiraciones por minuto: " + signoVital.Respiraciones);
            // A one-item list keeps this section visually consistent with the multi-item sections
            // around it.
            document.Add(PDFDocumentGenerator.CreateList(PDFDocumentGenerator.CreateListItem(frecuenciaRespiratoriaData, (whiteSpace - 2f)), 30, ""));
            #endregion

            #region Pulso
            var titlePulso = new Paragraph(new Chunk("Pulso", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titlePulso.Alignment = Element.ALIGN_LEFT;
            titlePulso.SpacingBefore = whiteSpace;
            titlePulso.SpacingAfter = whiteSpace;
            document.Add(titlePulso);

            IList<string> pulsoData = new List<string>();
            pulsoData.Add("Carotídeo: " + signoVital.PulsoCarotideo);
            pulsoData.Add("Radial: " + signoVital.PulsoRadial);
            pulsoData.Add("Axilar: " + signoVital.PulsoAxilar);
            pulsoData.Add("Braquial: " + signoVital.PulsoBraquial);
            pulsoData.Add("Femoral: " + signoVital.PulsoFemoral);
            pulsoData.Add("Poplíteo: " + signoVital.PulsoPopliteo);
            pulsoData.Add("Pedio: " + signoVital.PulsoPedio);
            // The eight pulse sites print in this fixed order regardless of which sites have
            // values.
            pulsoData.Add("Tibial posterior: " + signoVital.PulsoTibial);

            document.Add(PDFDocumentGenerator.CreateList(PDFDocumentGenerator.CreateListItem(pulsoData, (whiteSpace - 2f)), 30, ""));
            #endregion

            #region Temperatura
            var titleTemperatura = new Paragraph(new Chunk("Temperatura", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleTemperatura.Alignment = Element.ALIGN_LEFT;
            titleTemperatura.SpacingBefore = whiteSpace;
            titleTemperatura.SpacingAfter = whiteSpace;
            document.Add(titleTemperatura);

            IList<string> tempData = new List<string>();
            tempData.Add("Boca: " + signoVital.TempBoca);
            tempData.Add("Ingle: " + signoVital.TempIngle);
            tempData.Add("Axila: " + signoVital.TempAxila);
            tempData.Add("Recto: " + signoVital.TempRecto);

            // Four temperature sites, each printed with its stored value and no unit.
            document.Add(PDFDocumentGenerator.CreateList(PDFDocumentGenerator.CreateListItem(tempData, (whiteSpace - 2f)), 30, ""));
            #endregion

            // Closes after the temperature section.
            document.Close();
        }

        /// <summary>
        /// Writes the physical-activity report. Each heading is followed by an indented 14pt
        /// paragraph instead of a bullet list, and the spacing is tighter: 4 points around both
        /// headings and values.
        /// </summary>
        public void CreateActividadFisicaPDF(string path, ActividadFisica actividadFisica)
        {
            Document document = new Document();
            PdfWriter.GetInstance(document, new FileStream(path, FileMode.Create));
            document.Open();
            #region header
            var date = new Chunk(actividadFisica.FechaConsulta.ToShortDateString(), new Font(Font.FontFamily.TIMES_ROMAN, 12, Font.NORMAL));
            var name = new Chunk(actividadFisica.Paciente.Nombre, new Font(Font.FontFamily.TIMES_ROMAN, 22, Font.BOLD, new BaseColor(70, 171, 105)));

            var paragraphDate = new Paragraph(date);
            paragraphDate.Alignment = Element.ALIGN_RIGHT;

            var paragraphName = new Paragraph(name);
            paragraphName.Alignment = Element.ALIGN_CENTER;
            paragraphDate.SpacingAfter = 18f;

            document.Add(paragraphDate);
            document.Add(paragraphName);
            #endregion

            #region title
            var mediciones = new Chunk("Actividad física", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL, new BaseColor(70, 171, 105)));
            var paragraphMediciones = new Paragraph(mediciones);
            paragraphMediciones.Alignment = Element.ALIGN_CENTER;
            document.Add(paragraphMediciones);
            #endregion

            #region Descripción de la actividad
            var whiteSpace = 4.0f;
            var titleDescripcionActividad = new Paragraph(new Chunk("Descripción de la actividad", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleDescripcionActividad.Alignment = Element.ALIGN_LEFT;
            titleDescripcionActividad.SpacingBefore = whiteSpace;
            titleDescripcionActividad.SpacingAfter = whiteSpace;
            

            document.Add(titleDescripcionActividad);

            // The free-text description is printed as one paragraph, indented 18 points so it sits
            // under its heading.
            var valueDescripcionActividad = new Paragraph(new Chunk(actividadFisica.Actividades, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueDescripcionActividad.Alignment = Element.ALIGN_LEFT;
            valueDescripcionActividad.SpacingBefore = whiteSpace;
            valueDescripcionActividad.SpacingAfter = whiteSpace;
            valueDescripcionActividad.IndentationLeft = 18.0f;
            
            document.Add(valueDescripcionActividad);
            #endregion

            #region Lugar
            var titleLugar = new Paragraph(new Chunk("Lugar", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleLugar.Alignment = Element.ALIGN_LEFT;
            titleLugar.SpacingBefore = whiteSpace;
            titleLugar.SpacingAfter = whiteSpace;
            
            document.Add(titleLugar);

            // The place text follows the same indented-paragraph pattern as the description.
            var valueLugar = new Paragraph(new Chunk(actividadFisica.LugarActividades, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueLugar.Alignment = Element.ALIGN_LEFT;
            valueLugar.SpacingBefore = whiteSpace;
            valueLugar.SpacingAfter = whiteSpace;
            valueLugar.IndentationLeft = 18.0f;
            
            document.Add(valueLugar);
            #endregion

            #region Duracion
            var titleDuracion = new Paragraph(new Chunk("Duración", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleDuracion.Alignment = Element.ALIGN_LEFT;
            titleDuracion.SpacingBefore = whiteSpace;
            titleDuracion.SpacingAfter = whiteSpace;
            
            document.Add(titleDuracion);

            // The duration is converted with ToString, so its format depends on the property's
            // type and the current culture.
            var valueDuracion = new Paragraph(new Chunk(actividadFisica.DuracionActividades.ToString(), new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueDuracion.Alignment = Element.ALIGN_LEFT;
            valueDuracion.SpacingBefore = whiteSpace;
            valueDuracion.SpacingAfter = whiteSpace;
            valueDuracion.IndentationLeft = 18.0f;
            
            document.Add(valueDuracion);
            #endregion

            #region FCP
            var titleFCP = new Paragraph(new Chunk("Frecuencia cardiaca en promedio", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleFCP.Alignment = Element.ALIGN_LEFT;
            titleFCP.SpacingBefore = whiteSpace;
            titleFCP.SpacingAfter = whiteSpace;
            
            document.Add(titleFCP);

            // The average heart rate is wrapped in a sentence, for example 120 prints "En promedio
            // 120 latidos por minuto".
            var valueFCP = new Paragraph(new Chunk("En promedio "+actividadFisica.FrecuenciaCardiacaPromedio+ " latidos por minuto", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueFCP.Alignment = Element.ALIGN_LEFT;
            valueFCP.SpacingBefore = whiteSpace;
            valueFCP.SpacingAfter = whiteSpace;
            valueFCP.IndentationLeft = 18.0f;
            
            document.Add(valueFCP);
            #endregion

            #region FCM
            // The maximum heart rate has no heading of its own. It is styled and indented like a
            // value paragraph, so on the page it reads as a second line under the average
            // heart-rate heading.
            var titleFCM = new Paragraph(new Chunk("Máxima "+ actividadFisica.FrecuenciaCardiacaMaxima + " latidos por minuto", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            titleFCM.Alignment = Element.ALIGN_LEFT;
            titleFCM.SpacingBefore = whiteSpace;
            titleFCM.SpacingAfter = whiteSpace;
            titleFCM.IndentationLeft = 18.0f;
            
            document.Add(titleFCM);
            #endregion

            document.Close();
        }

        /// <summary>
        /// Writes the clinical report: free-text signs and symptoms, a caller-supplied list of
        /// pathological situations, and free-text paragraphs for the referral note, diagnosis,
        /// treatment and prognosis, each under its own heading.
        /// </summary>
        public void CreateClinicaPDF(string path, Clinica clinica, IList<string> situaciones)
        {
            Document document = new Document();
            PdfWriter.GetInstance(document, new FileStream(path, FileMode.Create));
            document.Open();
            #region header
            var date = new Chunk(clinica.FechaConsulta.ToShortDateString(), new Font(Font.FontFamily.TIMES_ROMAN, 12, Font.NORMAL));
            var name = new Chunk(clinica.Paciente.Nombre, new Font(Font.FontFamily.TIMES_ROMAN, 22, Font.BOLD, new BaseColor(70, 171, 105)));

            var paragraphDate = new Paragraph(date);
            paragraphDate.Alignment = Element.ALIGN_RIGHT;

            var paragraphName = new Paragraph(name);
            paragraphName.Alignment = Element.ALIGN_CENTER;
            paragraphDate.SpacingAfter = 18f;

            document.Add(paragraphDate);
            document.Add(paragraphName);
            #endregion

            #region title
            var mediciones = new Chunk("Clínica", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL, new BaseColor(70, 171, 105)));
            var paragraphMediciones = new Paragraph(mediciones);
            paragraphMediciones.Alignment = Element.ALIGN_CENTER;
            document.Add(paragraphMediciones);
            #endregion

            #region Signos y sintomas
            var whiteSpace = 8.0f;
            var titleSignosSintomas = new Paragraph(new Chunk("Sígnos y síntomas", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleSignosSintomas.Alignment = Element.ALIGN_LEFT;
            titleSignosSintomas.SpacingBefore = whiteSpace;
            titleSignosSintomas.SpacingAfter = whiteSpace;
            
            document.Add(titleSignosSintomas);

            // The clinical texts are printed as single 14pt paragraphs, indented 18 points under
            // their headings.
            var valueSignosSintomas = new Paragraph(new Chunk(clinica.SignosGenerales, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueSignosSintomas.Alignment = Element.ALIGN_LEFT;
            valueSignosSintomas.SpacingBefore = whiteSpace;
            valueSignosSintomas.SpacingAfter = whiteSpace;
            valueSignosSintomas.IndentationLeft = 18.0f;
            
            document.Add(valueSignosSintomas);            
            #endregion

            #region Situaciones patológicas relacionadas con deficiencias nutricionales
            var titleSituacionescPat = new Paragraph(new Chunk("Situaciones patológicas relacionadas con deficiencias nutricionales", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleSituacionescPat.Alignment = Element.ALIGN_LEFT;
            titleSituacionescPat.SpacingBefore = whiteSpace;
            titleSituacionescPat.SpacingAfter = whiteSpace;
            document.Add(titleSituacionescPat);

            // The situations list uses only 2 points between items, tighter than the whiteSpace −
            // 2 = 6 used by other bullet lists. Its strings are printed exactly as the caller
            // passes them.
            document.Add(PDFDocumentGenerator.CreateList(PDFDocumentGenerator.CreateListItem(situaciones, 2f), 30, ""));
            #endregion


            #region Nota de interconsulta
            var tittleInterconsulta = new Paragraph(new Chunk("Nota de interconsulta", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            tittleInterconsulta.Alignment = Element.ALIGN_LEFT;
            tittleInterconsulta.SpacingBefore = whiteSpace;
            tittleInterconsulta.SpacingAfter = whiteSpace;
            document.Add(tittleInterconsulta);

            var valueInterconsulta = new Paragraph(new Chunk(clinica.NotaInterconsulta, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueInterconsulta.Alignment = Element.ALIGN_LEFT;
            valueInterconsulta.SpacingBefore = whiteSpace;
            valueInterconsulta.SpacingAfter = whiteSpace;
            valueInterconsulta.IndentationLeft = 18.0f;

            // Each free-text block gets whiteSpace both before and after it, so consecutive
            // sections are separated by heading and paragraph spacing together.
            document.Add(valueInterconsulta);
            #endregion

            #region Diagnóstico
            var titleDiagnostico = new Paragraph(new Chunk("Diagnóstico", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleDiagnostico.Alignment = Element.ALIGN_LEFT;
            titleDiagnostico.SpacingBefore = whiteSpace;
            titleDiagnostico.SpacingAfter = whiteSpace;
            document.Add(titleDiagnostico);

            var valueDiagnostico = new Paragraph(new Chunk(clinica.Diagnostico, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueDiagnostico.Alignment = Element.ALIGN_LEFT;
            valueDiagnostico.SpacingBefore = whiteSpace;
            valueDiagnostico.SpacingAfter = whiteSpace;
            valueDiagnostico.IndentationLeft = 18.0f;

            document.Add(valueDiagnostico);
            #endregion

            #region Indicaciones, tratamiento y medicamentos
            var titleTratamiento = new Paragraph(new Chunk("Indicaciones, tratamiento y medicamentos", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleTratamiento.Alignment = Element.ALIGN_LEFT;
            titleTratamiento.SpacingBefore = whiteSpace;
            titleTratamiento.SpacingAfter = whiteSpace;
            document.Add(titleTratamiento);

            var valueTratamiento = new Paragraph(new Chunk(clinica.Tratamiento, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueTratamiento.Alignment = Element.ALIGN_LEFT;
            valueTratamiento.SpacingBefore = whiteSpace;
            valueTratamiento.SpacingAfter = whiteSpace;
            valueTratamiento.IndentationLeft = 18.0f;

            document.Add(valueTratamiento);
            #endregion

            #region Pronostico
            var titlePronostico = new Paragraph(new Chunk("Pronóstico", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titlePronostico.Alignment = Element.ALIGN_LEFT;
            titlePronostico.SpacingBefore = whiteSpace;
            titlePronostico.SpacingAfter = whiteSpace;
            document.Add(titlePronostico);

            var valuePronostico = new Paragraph(new Chunk(clinica.Pronostico, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valuePronostico.Alignment = Element.ALIGN_LEFT;
            valuePronostico.SpacingBefore = whiteSpace;
            valuePronostico.SpacingAfter = whiteSpace;
            valuePronostico.IndentationLeft = 18.0f;

            document.Add(valuePronostico);
            #endregion

            // Closes after the prognosis paragraph, completing the clinical report.
            document.Close();
        }

        /// <summary>
        /// Writes the habits report: consumption frequency per food group, ten yes/no questionnaire
        /// answers, then a risk interpretation. The title and description of that interpretation
        /// come from the caller, and this method does not compute them.
        /// </summary>
        public void CreateHabitosPDF(string path, Habito habito, string riesgoTitle, string riesgoDescription)
        {
            Document document = new Document();
            PdfWriter.GetInstance(document, new FileStream(path, FileMode.Create));
            document.Open();

            #region header
            var date = new Chunk(habito.FechaConsulta.ToShortDateString(), new Font(Font.FontFamily.TIMES_ROMAN, 12, Font.NORMAL));
            var name = new Chunk(habito.Paciente.Nombre, new Font(Font.FontFamily.TIMES_ROMAN, 22, Font.BOLD, new BaseColor(70, 171, 105)));

            var paragraphDate = new Paragraph(date);
            paragraphDate.Alignment = Element.ALIGN_RIGHT;

            var paragraphName = new Paragraph(name);
            paragraphName.Alignment = Element.ALIGN_CENTER;
            paragraphDate.SpacingAfter = 18f;

            document.Add(paragraphDate);
            document.Add(paragraphName);
            #endregion

            #region title
            var mediciones = new Chunk("Hábitos", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL, new BaseColor(70, 171, 105)));
            var paragraphMediciones = new Paragraph(mediciones);
            paragraphMediciones.Alignment = Element.ALIGN_CENTER;
            document.Add(paragraphMediciones);
            #endregion

            #region Frecuencia de consumo por grupo de alimento
            // Headings, questions and answers all use 4 points of spacing here; only the fifth
            // answer overrides its spacing after.
            var whiteSpace = 4.0f;

            #region Frutas
            // Despite the variable name, this heading titles the whole food-group frequency
            // section, not just fruit.
            var titleFrutas = new Paragraph(new Chunk("Frecuencia de consumo por grupo de alimento", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleFrutas.Alignment = Element.ALIGN_LEFT;
            titleFrutas.SpacingBefore = whiteSpace;
            titleFrutas.SpacingAfter = whiteSpace;

            document.Add(titleFrutas);

            // Each frequency is read by indexing a freshly created FrecuenciaOptions with the
            // stored habit value and taking its option text. All thirteen lookups are done before
            // any of them is printed.
            var fqFrutas = new FrecuenciaOptions()[habito.FqFrutas].option;
            var fqVerduras = new FrecuenciaOptions()[habito.FqVerduras].option;
            var fqCereales = new FrecuenciaOptions()[habito.FqCereales].option;
            var fqLeguminosas = new FrecuenciaOptions()[habito.FqLeguminosas].option;
            var fqOAMBG = new FrecuenciaOptions()[habito.FqOAMBG].option;
            var fqOABG = new FrecuenciaOptions()[habito.FqOABG].option;
            var fqOAMG = new FrecuenciaOptions()[habito.FqOAMG].option;
            var fqOAAG = new FrecuenciaOptions()[habito.FqOAAG].option;
            var fqLecheDescremada = new FrecuenciaOptions()[habito.FqLecheDescremada].option;
            var fqLecheSemidescremada = new FrecuenciaOptions()[habito.FqLecheSemidescremada].option;
            var fqLecheEntera = new FrecuenciaOptions()[habito.FqLecheEntera].option;
            var fqAzucar = new FrecuenciaOptions()[habito.FqAzucar].option;
            var fqGrasa = new FrecuenciaOptions()[habito.FqGrasa].option;
            #endregion

            #region Frecuencia
            // The frequency lines set no paragraph spacing, so they stack with iText's default
            // leading. They are indented 18 points under the section heading.
            var valueFrutas = new Paragraph(new Chunk("Frutas: " + fqFrutas, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueFrutas.Alignment = Element.ALIGN_LEFT;
            valueFrutas.IndentationLeft = 18.0f;
            document.Add(valueFrutas);

            var valueVerduras = new Paragraph(new Chunk("Verduras: " + fqVerduras, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueVerduras.Alignment = Element.ALIGN_LEFT;
            valueVerduras.IndentationLeft = 18.0f;
            document.Add(valueVerduras);

            var valueCereales = new Paragraph(new Chunk("Cereales y tubérculos: " + fqCereales, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueCereales.Alignment = Element.ALIGN_LEFT;
            valueCereales.IndentationLeft = 18.0f;
            document.Add(valueCereales);

            var valueLeguminosas = new Paragraph(new Chunk("Leguminosas: " + fqLeguminosas, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueLeguminosas.Alignment = Element.ALIGN_LEFT;
            valueLeguminosas.IndentationLeft = 18.0f;
            document.Add(valueLeguminosas);

            // "OA" in these labels stands as written; the same four animal-origin groups appear,
            // including high fat (OAAG), which the equivalences table does not have.
            var valueOAMBG = new Paragraph(new Chunk("OA muy baja: " + fqOAMBG, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueOAMBG.Alignment = Element.ALIGN_LEFT;
            valueOAMBG.IndentationLeft = 18.0f;
            document.Add(valueOAMBG);

            var valueOABG = new Paragraph(new Chunk("OA baja grasa: " + fqOABG, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueOABG.Alignment = Element.ALIGN_LEFT;
            valueOABG.IndentationLeft = 18.0f;
            document.Add(valueOABG);

            var valueOAMG = new Paragraph(new Chunk("OA moderada grasa: " + fqOAMG, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueOAMG.Alignment = Element.ALIGN_LEFT;
            valueOAMG.IndentationLeft = 18.0f;
            document.Add(valueOAMG);

            var valueOAAG = new Paragraph(new Chunk("OA alta grasa: " + fqOAAG, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueOAAG.Alignment = Element.ALIGN_LEFT;
            valueOAAG.IndentationLeft = 18.0f;
            document.Add(valueOAAG);

            var valueLecheDescremada = new Paragraph(new Chunk("Leche descremada: " + fqLecheDescremada, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueLecheDescremada.Alignment = Element.ALIGN_LEFT;
            valueLecheDescremada.IndentationLeft = 18.0f;
            document.Add(valueLecheDescremada);

            var valueLecheSemidescremada = new Paragraph(new Chunk("Leche semidescremada: " + fqLecheSemidescremada, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueLecheSemidescremada.Alignment = Element.ALIGN_LEFT;
            valueLecheSemidescremada.IndentationLeft = 18.0f;
            document.Add(valueLecheSemidescremada);

            var valueLecheEntera = new Paragraph(new Chunk("Leche entera: " + fqLecheEntera, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueLecheEntera.Alignment = Element.ALIGN_LEFT;
            valueLecheEntera.IndentationLeft = 18.0f;
            document.Add(valueLecheEntera);

            var valueAzucar = new Paragraph(new Chunk("Azúcar: " + fqAzucar, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueAzucar.Alignment = Element.ALIGN_LEFT;
            valueAzucar.IndentationLeft = 18.0f;
            document.Add(valueAzucar);

            var valueGrasa = new Paragraph(new Chunk("Grasa: " + fqGrasa, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueGrasa.Alignment = Element.ALIGN_LEFT;
            valueGrasa.IndentationLeft = 18.0f;
            document.Add(valueGrasa);
            #endregion

            #endregion

            #region Pregunta
            // The questionnaire heading has the same style as the frequency heading above it.
            var titlePregunta = new Paragraph(new Chunk("Cuestionario", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titlePregunta.Alignment = Element.ALIGN_LEFT;
            titlePregunta.SpacingBefore = whiteSpace;
            titlePregunta.SpacingAfter = whiteSpace;
            document.Add(titlePregunta);

            #region Pregunta 1
            // Each question follows one pattern: the question as a normal paragraph indented 18
            // points, then its answer in bold indented 38 points, so answers sit visibly under
            // their questions.
            var valuePregunta1 = new Paragraph(new Chunk("¿Tengo una enfermedad o trastorno que me hace cambiar los alimentos que consumo?", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valuePregunta1.Alignment = Element.ALIGN_LEFT;
            valuePregunta1.SpacingBefore = whiteSpace;
            valuePregunta1.SpacingAfter = whiteSpace;
            valuePregunta1.IndentationLeft = 18.0f;
            document.Add(valuePregunta1);

            // The stored bool becomes "Cierto" or "Falso" through GetTrueOrFalse.
            var respuesta1 = GetTrueOrFalse(habito.Pregunta1);
            var valueRespuesta1 = new Paragraph(new Chunk(respuesta1, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.BOLD)));
            valueRespuesta1.Alignment = Element.ALIGN_LEFT;
            valueRespuesta1.SpacingBefore = whiteSpace;
            valueRespuesta1.SpacingAfter = whiteSpace;
            valueRespuesta1.IndentationLeft = 38.0f;
            document.Add(valueRespuesta1);
            #endregion

            #region Pregunta 2
            var valuePregunta2 = new Paragraph(new Chunk("¿Consumo menos de dos comidas al día?", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valuePregunta2.Alignment = Element.ALIGN_LEFT;
            valuePregunta2.SpacingBefore = whiteSpace;
            valuePregunta2.SpacingAfter = whiteSpace;
            valuePregunta2.IndentationLeft = 18.0f;
            document.Add(valuePregunta2);

            var respuesta2 = GetTrueOrFalse(habito.Pregunta2);
            var valueRespuesta2 = new Paragraph(new Chunk(respuesta2, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.BOLD)));
            valueRespuesta2.Alignment = Element.ALIGN_LEFT;
            valueRespuesta2.SpacingBefore = whiteSpace;
            valueRespuesta2.SpacingAfter = whiteSpace;
            valueRespuesta2.IndentationLeft = 38.0f;
            document.Add(valueRespuesta2);
            #endregion

            #region Pregunta 3
            var valuePregunta3 = new Paragraph(new Chunk("¿Consumo pocas frutas o verduras o producto lácteos?", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valuePregunta3.Alignment = Element.ALIGN_LEFT;
            valuePregunta3.SpacingBefore = whiteSpace;
            valuePregunta3.SpacingAfter = whiteSpace;
            valuePregunta3.IndentationLeft = 18.0f;
            document.Add(valuePregunta3);

            var respuesta3 = GetTrueOrFalse(habito.Pregunta3);
            var valueRespuesta3 = new Paragraph(new Chunk(respuesta3, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.BOLD)));
            valueRespuesta3.Alignment = Element.ALIGN_LEFT;
            valueRespuesta3.SpacingBefore = whiteSpace;
            valueRespuesta3.SpacingAfter = whiteSpace;
            valueRespuesta3.IndentationLeft = 38.0f;
            document.Add(valueRespuesta3);
            #endregion

            #region Pregunta 4
            var valuePregunta4 = new Paragraph(new Chunk("¿Tomo tres o más bebidas de cerveza, licor o vino casí todos los días?", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valuePregunta4.Alignment = Element.ALIGN_LEFT;
            valuePregunta4.SpacingBefore = whiteSpace;
            valuePregunta4.SpacingAfter = whiteSpace;
            valuePregunta4.IndentationLeft = 18.0f;
            document.Add(valuePregunta4);

            var respuesta4 = GetTrueOrFalse(habito.Pregunta4);
            var valueRespuesta4 = new Paragraph(new Chunk(respuesta4, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.BOLD)));
            valueRespuesta4.Alignment = Element.ALIGN_LEFT;
            valueRespuesta4.SpacingBefore = whiteSpace;
            valueRespuesta4.SpacingAfter = whiteSpace;
            valueRespuesta4.IndentationLeft = 38.0f;
            document.Add(valueRespuesta4);
            #endregion

            #region Pregunta 5
            var valuePregunta5 = new Paragraph(new Chunk("¿Tengo problemas dentales u otros que me hacen difícil comer?", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valuePregunta5.Alignment = Element.ALIGN_LEFT;
            valuePregunta5.SpacingBefore = whiteSpace;
            valuePregunta5.SpacingAfter = whiteSpace;
            valuePregunta5.IndentationLeft = 18.0f;
            document.Add(valuePregunta5);

            var respuesta5 = GetTrueOrFalse(habito.Pregunta5);
            var valueRespuesta5 = new Paragraph(new Chunk(respuesta5, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.BOLD)));
            valueRespuesta5.Alignment = Element.ALIGN_LEFT;
            valueRespuesta5.SpacingBefore = whiteSpace;
            // The fifth answer alone has 28 points after it, leaving a wider gap before question
            // six than between the other questions.
            valueRespuesta5.SpacingAfter = 28.0f;
            valueRespuesta5.IndentationLeft = 38.0f;
            document.Add(valueRespuesta5);
            #endregion

            #region Pregunta 6
            var valuePregunta6 = new Paragraph(new Chunk("¿No siempre tengo dinero para comprar los alimentos que necesito?", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valuePregunta6.Alignment = Element.ALIGN_LEFT;
            valuePregunta6.SpacingBefore = whiteSpace;
            valuePregunta6.SpacingAfter = whiteSpace;
            valuePregunta6.IndentationLeft = 18.0f;
            document.Add(valuePregunta6);

            var respuesta6 = GetTrueOrFalse(habito.Pregunta6);
            var valueRespuesta6 = new Paragraph(new Chunk(respuesta6, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.BOLD)));
            valueRespuesta6.Alignment = Element.ALIGN_LEFT;
            valueRespuesta6.SpacingBefore = whiteSpace;
            valueRespuesta6.SpacingAfter = whiteSpace;
            valueRespuesta6.IndentationLeft = 38.0f;
            document.Add(valueRespuesta6);
            #endregion

            #region Pregunta 7
            var valuePregunta7 = new Paragraph(new Chunk("¿Como solo la mayor parte del tiempo?", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valuePregunta7.Alignment = Element.ALIGN_LEFT;
            valuePregunta7.SpacingBefore = whiteSpace;
            valuePregunta7.SpacingAfter = whiteSpace;
            valuePregunta7.IndentationLeft = 18.0f;
            document.Add(valuePregunta7);

            var respuesta7 = GetTrueOrFalse(habito.Pregunta7);
            var valueRespuesta7 = new Paragraph(new Chunk(respuesta7, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.BOLD)));
            valueRespuesta7.Alignment = Element.ALIGN_LEFT;
            valueRespuesta7.SpacingBefore = whiteSpace;
            valueRespuesta7.SpacingAfter = whiteSpace;
            valueRespuesta7.IndentationLeft = 38.0f;
            document.Add(valueRespuesta7);
            #endregion

            #region Pregunta 8
            var valuePregunta8 = new Paragraph(new Chunk("¿Tomo tres o más medicamentos con o sin receta?", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valuePregunta8.Alignment = Element.ALIGN_LEFT;
            valuePregunta8.SpacingBefore = whiteSpace;
            valuePregunta8.SpacingAfter = whiteSpace;
            valuePregunta8.IndentationLeft = 18.0f;
            document.Add(valuePregunta8);

            var respuesta8 = GetTrueOrFalse(habito.Pregunta8);
            var valueRespuesta8 = new Paragraph(new Chunk(respuesta8, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.BOLD)));
            valueRespuesta8.Alignment = Element.ALIGN_LEFT;
            valueRespuesta8.SpacingBefore = whiteSpace;
            valueRespuesta8.SpacingAfter = whiteSpace;
            valueRespuesta8.IndentationLeft = 38.0f;
            document.Add(valueRespuesta8);
            #endregion

            #region Pregunta 9
            var valuePregunta9 = new Paragraph(new Chunk("¿Sin pretenderlo he perdido o ganado 5kg en los últimos tres meses?", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valuePregunta9.Alignment = Element.ALIGN_LEFT;
            valuePregunta9.SpacingBefore = whiteSpace;
            valuePregunta9.SpacingAfter = whiteSpace;
            valuePregunta9.IndentationLeft = 18.0f;
            document.Add(valuePregunta9);

            // Same question/answer pair pattern as the other nine; only the question text and the
            // answer field change.
            var respuesta9 = GetTrueOrFalse(habito.Pregunta9);
            var valueRespuesta9 = new Paragraph(new Chunk(respuesta9, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.BOLD)));
            valueRespuesta9.Alignment = Element.ALIGN_LEFT;
            valueRespuesta9.SpacingBefore = whiteSpace;
            valueRespuesta9.SpacingAfter = whiteSpace;
            valueRespuesta9.IndentationLeft = 38.0f;
            document.Add(valueRespuesta9);
            #endregion

            #region Pregunta 10
            var valuePregunta10 = new Paragraph(new Chunk("¿No soy capáz de comprar, cocinar ni alimentarme a mi mismo?", new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valuePregunta10.Alignment = Element.ALIGN_LEFT;
            valuePregunta10.SpacingBefore = whiteSpace;
            valuePregunta10.SpacingAfter = whiteSpace;
            valuePregunta10.IndentationLeft = 18.0f;
            document.Add(valuePregunta10);

            var respuesta10 = GetTrueOrFalse(habito.Pregunta10);
            var valueRespuesta10 = new Paragraph(new Chunk(respuesta10, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.BOLD)));
            valueRespuesta10.Alignment = Element.ALIGN_LEFT;
            valueRespuesta10.SpacingBefore = whiteSpace;
            valueRespuesta10.SpacingAfter = whiteSpace;
            valueRespuesta10.IndentationLeft = 38.0f;
            // The last answer keeps the normal 4-point spacing before the interpretation heading.
            document.Add(valueRespuesta10);
            #endregion

            #endregion

            #region Interpretacion 
            var titleIterpretacion = new Paragraph(new Chunk("Interpretación", new Font(Font.FontFamily.TIMES_ROMAN, 16, Font.BOLD, new BaseColor(67, 158, 177))));
            titleIterpretacion.Alignment = Element.ALIGN_LEFT;
            titleIterpretacion.SpacingBefore = whiteSpace;
            titleIterpretacion.SpacingAfter = whiteSpace;
            document.Add(titleIterpretacion);

            // The risk title is printed bold and the description below it in normal weight. Both
            // are indented 18 points and printed exactly as the caller passes them.
            var valueInterpretacionRiesgo = new Paragraph(new Chunk(riesgoTitle, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.BOLD)));
            valueInterpretacionRiesgo.Alignment = Element.ALIGN_LEFT;
            valueInterpretacionRiesgo.SpacingBefore = whiteSpace;
            valueInterpretacionRiesgo.SpacingAfter = whiteSpace;
            valueInterpretacionRiesgo.IndentationLeft = 18.0f;
            document.Add(valueInterpretacionRiesgo);

            var valueInterpretacionRiesgoDescripcion = new Paragraph(new Chunk(riesgoDescription, new Font(Font.FontFamily.TIMES_ROMAN, 14, Font.NORMAL)));
            valueInterpretacionRiesgoDescripcion.Alignment = Element.ALIGN_LEFT;
            valueInterpretacionRiesgoDescripcion.SpacingBefore = whiteSpace;
            valueInterpretacionRiesgoDescripcion.SpacingAfter = whiteSpace;
            valueInterpretacionRiesgoDescripcion.IndentationLeft = 18.0f;
            document.Add(valueInterpretacionRiesgoDescripcion);
            #endregion

            // Closes after the interpretation, which finishes the habits report.
            document.Close();
        }

        /// <summary>
        /// Maps a questionnaire answer to the Spanish text printed in the habits report: true gives
        /// "Cierto" and false gives "Falso". It is public, so other code can reuse the same
        /// wording.
        /// </summary>
        public string GetTrueOrFalse(bool value)
        {
            var result = "";
            if (value)
            {
                result = "Cierto";
            }
            else
            {
                result = "Falso";
            }
            return result;
        }
    }
}
