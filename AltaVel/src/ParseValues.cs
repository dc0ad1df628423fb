namespace AltaVel
{
    /// <summary>
    /// Text of the codes the screens store: each code is the index of the option in its picker
    /// (laboratorios and DatosGenerales list the options in this order). A code outside the list
    /// is given back as its number.
    /// </summary>
    public static class ParseValues
    {
        private static readonly string[] pickerValues = { "Negativo", "Trazas", "+", "++", "+++", "++++" };
        private static readonly string[] tiposDeSangre = { "No especificado", "O+", "O-", "A+", "A-", "B+", "B-", "AB+", "AB-" };
        private static readonly string[] frecuenciasToxicos = { "No", "Ocasionalmente", "Semanalmente", "Diariamente" };

        /// <summary>
        /// Urine test strip result (glucosa, cetona, sangre): 0 is negative, 1 traces, 2 to 5 one
        /// to four crosses.
        /// </summary>
        public static string ParsePickerValue(int value)
        {
            return Parse(pickerValues, value);
        }

        public static string GetTypeOfBlood(int tipoDeSangre)
        {
            return Parse(tiposDeSangre, tipoDeSangre);
        }

        /// <summary>
        /// How often the patient smokes, drinks or takes drugs.
        /// </summary>
        public static string GetToxicos(int frecuencia)
        {
            return Parse(frecuenciasToxicos, frecuencia);
        }

        private static string Parse(string[] textos, int value)
        {
            return value >= 0 && value < textos.Length ? textos[value] : value.ToString();
        }
    }
}
