/*
 * Maps each TipoConsulta value to the Spanish label shown for it. The map is a mutable static
 * field shared across the process, and looking up a value with no entry throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;

namespace AltaVel
{
    public static class Dictionaries
    {
        public static Dictionary<TipoConsulta, string> TipoConsultaString = new Dictionary<TipoConsulta, string>()
        {
            { TipoConsulta.Medicion, "Mediciones" },
            { TipoConsulta.Dieta, "Dietas" },
            { TipoConsulta.Recordatorio, "Recordatorio 24h" },
            { TipoConsulta.Equivalente, "Equivalentes" },
            { TipoConsulta.Habito, "Hábitos" },
            { TipoConsulta.SignosVitales, "Signos vitales" },
            { TipoConsulta.Clinica, "Clínica" },
            { TipoConsulta.Laboratorio, "Laboratorio" },
            { TipoConsulta.ActividadFisica, "Actividades físicas" }
        };
    }
}
