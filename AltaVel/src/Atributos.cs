/*
 * Holds the fixed label lists for the pathology options of the clinical consultation, grouped by
 * body system under SituacionesPatologicas. Each array is public and static, and its element
 * positions are what a stored value encodes, so replacing or reordering an array while the program
 * runs changes how every stored consultation is read.
 */
namespace AltaVel
{
    /// <summary>
    /// Option lists of the clinical consultation, with the names that SaveInFormat.GetXmlNodeName
    /// knows. A consultation stores each list as one int with a bit per option
    /// (Clinicas.listBoxToInt), so the order of each array fixes what a stored value means: append
    /// new options at the end and keep every list under 32 options.
    /// </summary>
    public static class Atributos
    {
        /// <summary>
        /// Eleven arrays. The longest ones, sistemaDigestivo and varios, have 13 entries each, well
        /// within the bits of an int.
        /// </summary>
        public static class SituacionesPatologicas
        {
            /// <summary>
            /// Twelve options. Most lists here are alphabetical, but position is what counts, not
            /// sorting: inserting an option before "Varices" would shift its bit and misread older
            /// consultations.
            /// </summary>
            public static object[] sistemaCardiovascular = new object[]
            {
                "Antecedentes de angina de pecho", "Antecedentes de infarto", "Ateroesclerosis", "Arterioesclerosis",
                "Bradicardia", "Dolor precordial", "Flebodimia", "Hipertensión", "Hipertrigliceridemia", "Hipotensión",
                "Taquicardia", "Varices"
            };

            public static object[] sistemaDigestivo = new object[]
            {
                "Acidez estomacal o agruras", "Colitis", "Colon irritable", "Diarrea", "Distención abdominal",
                "Dolor de abdomen", "Estreñimiento", "Gastritis", "Hemorroides", "Nauseas", "Reflujo", "Ulceras", "Vómito"
            };

            public static object[] sistemaUrinario = new object[]
            {
                "Disuria", "Dolor de riñón", "Insuficiencia renal", "Oliguria", "Pielonefritis", "Poliuria", "Síndrome nefrótico"
            };

            public static object[] cabello = new object[]
            {
                "Deslustrado", "Despigmentado", "Escaso", "Fácil desprendimiento", "Franjeado", "Ralo"
            };

            public static object[] ojos = new object[]
            {
                "Manchas de Biot", "Palidez conjuntival", "Palpebritis angular", "Queratomalacia", "Xerosis conjuntival"
            };

            public static object[] boca = new object[]
            {
                "Cicatrices angulares", "Edema de lengua", "Esmalte moteado", "Encías esponjosas con sangre",
                "Estomatitis angular", "Glositis", "Lengua magneta", "Papilas filiformes atróficas", "Problemas de deglución",
                "Problemas de masticación", "Problemas de salivación", "Queliosis"
            };

            public static object[] pielTacto = new object[]
            {
                "Despigmentación difusa", "Facies lunar", "Seborrea nasolabial"
            };

            public static object[] glandulasMetabolismo = new object[]
            {
                "Agrandamiento de parótida", "Errores metabólicos congénitos", "Hipertiroidismo", "Hipotiroidismo"
            };

            public static object[] heces = new object[]
            {
                "Esteatorrea", "Heces color marrón", "Heces color negro", "Heces color rojo", "Sangre en las heces"
            };

            /// <summary>
            /// "Otras intolerancias o alergias" is the catch-all, but a new specific intolerance
            /// still goes after it, because moving it would change the meaning of stored values.
            /// </summary>
            public static object[] intoleranciasAlimentarias = new object[]
            {
                "Intolerancia a la lactosa", "Intolerancia al gluten", "Intolerancia a la fenilalanina",
                "Otras intolerancias o alergias"
            };

            /// <summary>
            /// Alphabetical only up to "Vigorexia". The four entries after it were appended at the
            /// end, and new entries should follow the same pattern.
            /// </summary>
            public static object[] varios = new object[]
            {
                "Anemia", "Anorexia", "Bulimia", "Cirrosis", "Desnutrición", "Diabetes", "Gota", "Osteoporosis", "Vigorexia",
                "Hipercolesterolemia", "Alcoholismo", "Cáncer", "Obesidad mórbida"
            };
        }
    }
}
