namespace AltaVel
{
    /// <summary>
    /// Buttons of the Toolbar that a page of MenuPrincipal2 shows.
    /// </summary>
    public enum ToolButton
    {
        Atras,
        Inicio,
        NuevoPaciente,
        NuevaDieta,
        NuevoAlimento,
        ExportarXML,
        SavePDF,
        Borrar,
        CambiarFecha
    }
}
