/*
 * Static helpers are used when saving diets and questionnaires. Two extension methods convert
 * between XDocument and XmlDocument, and another turns an int into a BitArray. Two BuildDietaModel
 * overloads gather foods into the six daily intakes of a DietaModel: one works from domain
 * AlimentoDieta rows, the other from the interface's per-intake collections. Both set the section
 * to "rec24" for a reminder and "dietas" otherwise, call CreateAlimentos on each intake after its
 * foods are in place, and add the intakes in day order. GetXmlNodeName maps readable condition
 * labels to storage element names, and CreateName composes a file name from patient, section and
 * date or diet name.
 */
namespace AltaVel.Infrastructure
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml;

    using Fenratix.Domain;

    using ClasesExpediente;

    using Fenratix.Data;

    /// <summary>
    /// Metodos para guardar las dietas en formatos.
    /// </summary>
    public static class SaveInFormat
    {
        /// <summary>
        /// Converts int values to Binary.
        /// </summary>
        /// <param name="numeral">Numero entero.</param>
        /// <returns>Binario.</returns>
        public static BitArray ToBinary(this int numeral) 
        {     
            // The single int becomes 32 bits with index 0 as the least significant bit, so 5 gives
            // true at indexes 0 and 2 and false at the other thirty.
            return new BitArray(new[] { numeral });
        }

        /// <summary>
        /// Convierte un XDocument to XmlDocument
        /// </summary>
        /// <param name="xDocument">Documento XDocument.</param>
        /// <returns>Documento XML.</returns>
        public static XmlDocument ToXmlDocument(this System.Xml.Linq.XDocument xDocument)
        {
            var xmlDocument = new XmlDocument();
            // The reader is disposed once Load has built the nodes, so the returned XmlDocument no
            // longer needs it.
            using (var xmlReader = xDocument.CreateReader())
            {
                xmlDocument.Load(xmlReader);
            }

            return xmlDocument;
        }

        /// <summary>
        /// Convierte un XmlDocument to XDocument
        /// </summary>
        /// <param name="xmlDocument">Documento XmlDocument.</param>
        /// <returns>Xml convertido a XDocument.</returns>
        public static System.Xml.Linq.XDocument ToXDocument(this XmlDocument xmlDocument)
        {
            using (var nodeReader = new XmlNodeReader(xmlDocument))
            {
                // MoveToContent skips any leading declaration, comments and whitespace so Load
                // starts at the root element; the reader is disposed after the XDocument is built
                // and returned.
                nodeReader.MoveToContent();
                return System.Xml.Linq.XDocument.Load(nodeReader);
            }
        }

        /// <summary>
        /// Construye un objeto DietaModel.
        /// </summary>
        /// <param name="alimentos">Alimentos en Dieta.</param>
        /// <param name="fechaConsulta">Fecha de la consulta.</param>
        /// <param name="pacienteID">Paciente Id.</param>
        /// <returns>Dieta Model.</returns>
        public static DietaModel BuildDietaModel(string Tipo, IList<AlimentoDieta> alimentos, DateTime fechaConsulta, int pacienteID)
        {
            // One Ingesta per intake of the day; the Nombre values set below must equal the
            // Ingesta strings tested in the switch, or foods for that intake are never placed.
            Ingesta Alimentos_Al_Despertar = new Ingesta();
            Ingesta Alimentos_Desayuno = new Ingesta();
            Ingesta Alimentos_Medio_Dia = new Ingesta();
            Ingesta Alimentos_Comida = new Ingesta();
            Ingesta Alimentos_Media_Tarde = new Ingesta();
            Ingesta Alimentos_Cena = new Ingesta();

            Alimentos_Al_Despertar.Nombre = "AlDespertar";
            Alimentos_Desayuno.Nombre = "Desayuno";
            Alimentos_Medio_Dia.Nombre = "MedioDia";
            Alimentos_Comida.Nombre = "Comida";
            Alimentos_Media_Tarde.Nombre = "MediaTarde";
            Alimentos_Cena.Nombre = "Cena";

            // Lists start empty, so an intake with no foods still has a list rather than null when
            // CreateAlimentos runs.
            Alimentos_Al_Despertar.Alimentos = new List<AlimentoEnDieta>();
            Alimentos_Desayuno.Alimentos = new List<AlimentoEnDieta>();
            Alimentos_Medio_Dia.Alimentos = new List<AlimentoEnDieta>();
            Alimentos_Comida.Alimentos = new List<AlimentoEnDieta>();
            Alimentos_Media_Tarde.Alimentos = new List<AlimentoEnDieta>();
            Alimentos_Cena.Alimentos = new List<AlimentoEnDieta>();

            DietaModel dietaModel = new DietaModel();

            dietaModel.FechaConsulta = fechaConsulta;
            dietaModel.IDpaciente = pacienteID;
            // Tipo is lower-cased before comparing, so "Recordatorio" and "RECORDATORIO" both give
            // rec24 and any other text gives dietas; a null Tipo throws NullReferenceException.
            dietaModel.SectionName = Tipo.ToLower().Equals("recordatorio") ? "rec24" : "dietas";

            foreach (var alimento in alimentos)
            {
                // A food whose Ingesta matches none of the six names falls through the switch and
                // is left out of every intake without error.
                switch (alimento.Ingesta)
                {
                    case "AlDespertar":
                        // Each food keeps its Id and grams, and its Equivalente is cast to double
                        // for the AlimentoEnDieta constructor.
                        Alimentos_Al_Despertar.Alimentos.Add(new AlimentoEnDieta(alimento.Alimento.Id, alimento.Gramos, (double)alimento.Alimento.Equivalente));
                        break;
                    case "Desayuno":
                        Alimentos_Desayuno.Alimentos.Add(new AlimentoEnDieta(alimento.Alimento.Id, alimento.Gramos, (double)alimento.Alimento.Equivalente));
                        break;
                    case "MedioDia":
                        Alimentos_Medio_Dia.Alimentos.Add(new AlimentoEnDieta(alimento.Alimento.Id, alimento.Gramos, (double)alimento.Alimento.Equivalente));
                        break;
                    case "Comida":
                        Alimentos_Comida.Alimentos.Add(new AlimentoEnDieta(alimento.Alimento.Id, alimento.Gramos,(double)alimento.Alimento.Equivalente));
                        break;
                    case "MediaTarde":
                        Alimentos_Media_Tarde.Alimentos.Add(new AlimentoEnDieta(alimento.Alimento.Id, alimento.Gramos,(double)alimento.Alimento.Equivalente));
                        break;
                    case "Cena":
                        Alimentos_Cena.Alimentos.Add(new AlimentoEnDieta(alimento.Alimento.Id, alimento.Gramos, (double)alimento.Alimento.Equivalente));
                        break;
                }
            }

            // Runs only after the loop has distributed every food, so each call sees the complete
            // list for its intake.
            Alimentos_Al_Despertar.CreateAlimentos();
            Alimentos_Desayuno.CreateAlimentos();
            Alimentos_Medio_Dia.CreateAlimentos();
            Alimentos_Comida.CreateAlimentos();
            Alimentos_Media_Tarde.CreateAlimentos();
            Alimentos_Cena.CreateAlimentos();

            // Intakes are added in day order, from waking to dinner; anything reading
            // IngestasEnDieta by position gets this order.
            dietaModel.IngestasEnDieta.Add(Alimentos_Al_Despertar);
            dietaModel.IngestasEnDieta.Add(Alimentos_Desayuno);
            dietaModel.IngestasEnDieta.Add(Alimentos_Medio_Dia);
            dietaModel.IngestasEnDieta.Add(Alimentos_Comida);
            dietaModel.IngestasEnDieta.Add(Alimentos_Media_Tarde);
            dietaModel.IngestasEnDieta.Add(Alimentos_Cena);

            return dietaModel;
        }       
        
        /// <summary>
        /// Emtodo que construye un objeto dieta model dado una coleccion de alimenots en el objeto de la vista AlimentosEnDietaCollection.
        /// </summary>
        /// <param name="ModelDieta">Instancia del DietaModel objeto a mapear los datos de la otra coleccion en terminos de objeto de la vista.</param>
        /// <param name="fechaConsultaActual">Fecha de la consulta instancia DatePicker.</param>
        /// <param name="idPacienteActual">El id del paciente actual</param>
        /// <param name="Tipo">Si es un recordatorio o dieta</param>
        /// <param name="colecciones">La coleccion de ingestas en diccionario de el objeto de la interfaz</param>
        /// <returns>Un objeto dieta model.</returns>
        public static DietaModel BuildDietaModel(DietaModel ModelDieta, DateTime fechaConsultaActual, int idPacienteActual, string Tipo, Dictionary<string,AlimentosEnDietaCollection> colecciones)
        {
            // The incoming instance is replaced, so only the returned object carries the data and
            // the caller's object stays as it was.
            ModelDieta = new DietaModel();
                       
            ModelDieta.FechaConsulta = fechaConsultaActual;
            ModelDieta.IDpaciente = idPacienteActual;
            // The patient is loaded by id through the application's data context; the other
            // overload does not set pacient.
            ModelDieta.pacient = App.Get<IDataContext>().GetById<Paciente>(idPacienteActual);

            // Same rule as the other overload: the lower-cased Tipo decides between rec24 and
            // dietas, and a null Tipo throws.
            if (Tipo.ToLower().Equals("recordatorio"))
            {
                ModelDieta.SectionName = "rec24";
            }
            else
            {
                ModelDieta.SectionName = "dietas";
            }

            // Each indexer throws KeyNotFoundException if the dictionary lacks that intake, so all
            // six keys must be present; ToList gives each Ingesta its own new list holding the
            // same food objects.
            var m = new Ingesta { Nombre = "AlDespertar", Alimentos = colecciones["AlDespertar"].ToList() };
            var am = new Ingesta { Nombre = "Desayuno", Alimentos = colecciones["Desayuno"].ToList() };
            var am2 = new Ingesta { Nombre = "MedioDia", Alimentos = colecciones["MedioDia"].ToList() };
            var a = new Ingesta { Nombre = "Comida", Alimentos = colecciones["Comida"].ToList() };
            var pm = new Ingesta { Nombre = "MediaTarde", Alimentos = colecciones["MediaTarde"].ToList() };
            var n = new Ingesta { Nombre = "Cena", Alimentos = colecciones["Cena"].ToList() };

            // CreateAlimentos runs on every intake, including those whose collection was empty.
            m.CreateAlimentos();
            am.CreateAlimentos();
            am2.CreateAlimentos();
            a.CreateAlimentos();
            pm.CreateAlimentos();
            n.CreateAlimentos();

            // Added in the same day order as the first overload, so both overloads produce intakes
            // at matching positions.
            ModelDieta.IngestasEnDieta.Add(m);
            ModelDieta.IngestasEnDieta.Add(am);
            ModelDieta.IngestasEnDieta.Add(am2);
            ModelDieta.IngestasEnDieta.Add(a);
            ModelDieta.IngestasEnDieta.Add(pm);
            ModelDieta.IngestasEnDieta.Add(n);

            return ModelDieta;
        }

        /// <summary>
        /// Metodo que retorna el nombre del nodo XMl Documento, esto debido que en el XDocument solo los nombre validos son equivalentes a los de la base de datos.
        /// </summary>
        /// <param name="currentName">Nombre actual del elemento</param>
        /// <returns>Devuelve el nombre del elemento del documento XML para ser salvado en la base de datos, o en el caso de que no dispongas de ese nombre de elemento, una palabra que de identificar la ausencia del mismo</returns>
        public static string GetXmlNodeName(string currentName)
        {
            // Matching is exact and ordinal, so case and accents count: "Hipertension" without the
            // accent falls through to the default.
            switch (currentName)
            {
                // Returned names follow the label order in groups sharing a prefix (sc_, sd_, su_,
                // c_, o_, b_, p_, gl_, he_, in_, va_), and each name is distinct, so every label
                // maps to its own element; changing a name changes what is written for that
                // condition.
                case "Antecedentes de angina de pecho":
                    return "sc_aap";               
                case "Antecedentes de infarto":
                    return "sc_ai";                
                case "Ateroesclerosis":
                    return "sc_ater";                
                case "Arterioesclerosis":
                    return "sc_arte";                
                case "Bradicardia":
                    return "sc_brad";                
                case "Dolor precordial":
                    return "sc_dopre";                
                case "Flebodimia":
                    return "sc_fle";                
                case "Hipertensión":
                    return "sc_hite";                
                case "Hipertrigliceridemia":
                    return "sc_hitri";               
                case "Hipotensión":
                    return "sc_hipote";      
                case "Taquicardia":
                    return "sc_taq";               
                case "Varices":
                    return "sc_va";               
                case "Acidez estomacal o agruras":
                    return "sd_aea";               
                case "Colitis":
                    return "sd_coli";              
                case "Colon irritable":
                    return "sd_cir";              
                case "Diarrea":
                    return "sd_dia";              
                case "Distención abdominal":
                    return "sd_disa";                
                case "Dolor de abdomen":
                    return "sd_doab";                
                case "Estreñimiento":
                    return "sd_etre";              
                case "Gastritis":
                    return "sd_gas";              
                case "Hemorroides":
                    return "sd_hemo";                
                case "Nauseas":
                    return "sd_naus";                
                case "Reflujo":
                    return "sd_ref";                
                case "Ulceras":
                    return "sd_ul";                
                case "Vómito":
                    return "sd_vom";                
                case "Disuria":
                    return "su_disu";                
                case "Dolor de riñón":
                    return "su_dori";                
                case "Insuficiencia renal":
                    return "su_inre";                
                case "Oliguria":
                    return "su_oli";                
                case "Pielonefritis":
                    return "su_pielo";                
                case "Poliuria":
                    return "su_poli";                
                case "Síndrome nefrótico":
                    return "su_sine";                
                case "Deslustrado":
                    return "c_des";                
                case "Despigmentado":
                    return "c_depi";                
                case "Escaso":
                    return "c_es";                
                case "Fácil desprendimiento":
                    return "c_fa";                
                case "Franjeado":
                    return "c_fra";                
                case "Ralo":
                    return "c_ralo";                
                case "Manchas de Biot":
                    return "o_mabi";                
                case "Palidez conjuntival":
                    return "o_paco";                
                case "Palpebritis angular":
                    return "o_pala";                
                case "Queratomalacia":
                    return "o_quer";                
                case "Xerosis conjuntival":
                    return "o_xeco";                
                case "Cicatrices angulares":
                    return "b_cica";               
                case "Edema de lengua":
                    return "b_edele";                
                case "Esmalte moteado":
                    return "b_esmo";                
                case "Encías esponjosas con sangre":
                    return "b_ee";                
                case "Estomatitis angular":
                    return "b_esa";                
                case "Glositis":
                    return "b_glo";                
                case "Lengua magneta":
                    return "b_lema";                
                case "Papilas filiformes atróficas":
                    return "b_pafi";                
                case "Problemas de deglución":
                    return "b_pode";                
                case "Problemas de masticación":
                    return "b_poma";                
                case "Problemas de salivación":
                    return "b_posa";               
                case "Queliosis":
                    return "b_qeli";                
                case "Despigmentación difusa":
                    return "p_dedi";                
                case "Facies lunar":
                    return "p_falu";                
                case "Seborrea nasolabial":
                    return "p_sena";                
                case "Agrandamiento de parótida":
                    return "gl_agap";            
                case "Errores metabólicos congénitos":
                    return "gl_erme";                
                case "Hipertiroidismo":
                    return "gl_hiti";                
                case "Hipotiroidismo":
                    return "gl_hopo";                
                case "Esteatorrea":
                    return "he_este";                
                case "Heces color marrón":
                    return "he_mar";               
                case "Heces color negro":
                    return "he_neg";               
                case "Heces color rojo":
                    return "he_ro";               
                case "Sangre en las heces":
                    return "he_sa";               
                case "Intolerancia a la lactosa":
                    return "in_la";                
                case "Intolerancia al gluten":
                    return "in_glu";                
                case "Intolerancia a la fenilalanina":
                    return "in_feni";                
                case "Anemia":
                    return "va_ane";                
                case "Anorexia":
                    return "va_ano";                
                case "Bulimia":
                    return "va_bu";                
                case "Cirrosis":
                    return "va_ci";                
                case "Desnutrición":
                    return "va_de";                
                case "Diabetes":
                    return "va_di";                
                case "Gota":
                    return "va_go";                
                case "Osteoporosis":
                    return "va_os";                
                case "Vigorexia":
                    return "va_vi";                
                case "Hipercolesterolemia":
                    // This entry returns a name with no group prefix, unlike the va_ entries
                    // around it.
                    return "hipercole";               
                case "Alcoholismo":
                    return "va_alc";                
                case "Cáncer":
                    return "va_can";                
                case "Obesidad mórbida":
                    return "va_obe";                
                case "Otras intolerancias o alergias":
                    return "in_otras";
                default:
                     // Any other label, e.g. "Asma", returns "missinValue_Asma"; the original text
                     // is kept after the prefix, which marks labels with no mapping.
                     return "missinValue_" + currentName;
            }
        }

        /// <summary>
        /// Constructor del nombre de el aarchivo en base a la informacion suministrada.
        /// </summary>
        /// <param name="pacientName">Nombre del paciente</param>
        /// <param name="date">Fecha de la consulta</param>
        /// <param name="secctionName">Nombre de la sección, en este caso Cuestionario</param>
        /// <param name="nameDieta">Nombre de la dieta en caso de que no se guarde por fecha</param>
        /// <returns></returns>
        public static string CreateName(string pacientName, DateTime? date, string secctionName, string nameDieta = "")
        {
            StringBuilder saveName = new StringBuilder();

            // Splitting on single spaces means two consecutive spaces yield an empty word, so "A
            // B" gives "A__" before the section name.
            string[] splitName = pacientName.Split(' ');
            var count = 0;
            // For example, "A B C" with section "Cuestionario" gives "A_B_cuestionario_" followed
            // by the date, and a single word "A" gives "A_cuestionario_".
            foreach (string nom in splitName)
            {
                count++;
                saveName.Append(nom);

                // The loop stops after the second word, or the last one, before adding its
                // separator. The Append after the loop supplies that underscore.
                if (count == 2 || count == splitName.Length)
                {
                    break;
                }

                saveName.Append("_");
            }

            saveName.Append("_");
            saveName.Append(secctionName.ToLower());
            saveName.Append("_");

            if (date != null)
            {
                // The custom format gives a two-digit day, month and year joined by hyphens, so
                // two saves for the same patient, section and day produce the same name.
                saveName.Append(date.Value.ToString("dd-MM-yy"));
            }
            else
            {
                // When date is null the diet name is used instead; with the default empty
                // nameDieta the result ends with the underscore added above.
                saveName.Append(nameDieta);
            }

            return saveName.ToString();
        }        
    }
}
