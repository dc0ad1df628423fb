namespace AltaVel
{
    /// <summary>
    /// Kinds of consultation of a patient; each has its page in MenuPrincipal2.
    /// </summary>
    public enum TipoConsulta
    {
        Medicion,
        Dieta,
        Recordatorio,
        Equivalente,
        Habito,
        SignosVitales,
        Clinica,
        Laboratorio,
        ActividadFisica
    }
}
