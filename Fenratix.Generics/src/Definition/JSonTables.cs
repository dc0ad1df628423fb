/*
 * Builds an empty DataTable with 27 columns for a person's personal, medical-history and habit
 * data. Each call returns a new table.
 */
using System.Data;

namespace Fenratix.Generics.Definition
{
    public static class JSonTables
    {
        public static DataTable DefinicionDatosPersonales()
        {
            // Each column is added by name only, which makes it a string column, so values such as
            // fechanac or fumacant are stored as text. The order here sets each column's ordinal
            // position.
            return new DataTable
            {
                Columns = 
                {
                    "nombre",
                    "escolaridad",
                    "sexo",
                    "fechanac",
                    "estado",
                    "ciudad",
                    "tel",
                    "email",
                    "direccion",
                    "motivo",
                    "dxprevio",
                    "terapeuticaprevia",
                    "cirugias",
                    "alergias",
                    "vacunas",
                    "heredofamiliares",
                    "tiposangre",
                    "actividad_laboral",
                    "nivel_estres",
                    "vegetariano",
                    "depor",
                    "fumacant",
                    "alcoholcant",
                    "drogacant",
                    "fumafrecu",
                    "alcoholfrecu",
                    "drogafrecu"
                }
            };
        }
    }
}
