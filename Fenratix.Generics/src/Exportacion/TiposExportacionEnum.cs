/*
 * Names five export kinds valued 1 to 5, so the default value 0 matches none of them.
 */
namespace Fenratix.Generics.Exportacion
{
    public enum TiposExportacionEnum
    {
        Indefinido = 1,
        ExportacionPacienteCompleto,
        ExportacionConsultas,
        ExportacionCatDietas,
        ExportacionDatosGenerales
    }
}
