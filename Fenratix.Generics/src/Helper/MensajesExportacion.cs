/*
 * Turns numeric export result codes into Spanish user messages and sums up a batch response as
 * counts of created records. MensajeExportar maps one code to a text plus an error flag: codes 1
 * to 12 are successes, the listed negative codes are errors, and any other value gets an error
 * text that repeats the code. ObtenerConsultasCreadas reads "code=result" entries after the first
 * one and counts them under codes 4 to 12.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenratix.Generics.Helper
{
    public static class MensajesExportacion
    {
        /// <summary>
        /// esMensajeError is set in every branch, including default, so it is always assigned on
        /// return. Unknown codes such as 0 or 99 are reported as errors.
        /// </summary>
        public static string MensajeExportar(long noMensaje, out bool esMensajeError)
        {
            string mensaje = string.Empty;

            // Codes 3 and 5 return the same diet text, and -13, -18, -19 and -20 return the same
            // generic error text, so the text alone does not tell these codes apart.
            switch (noMensaje)
            {
                case 2:
                    mensaje = "Paciente creado en Fenratix Online.";
                    esMensajeError = false;
                    break;
                case 3:
                    mensaje = "Dieta creada en Fenratix Online.";
                    esMensajeError = false;
                    break;
                case 4:
                    mensaje = "Medición creado en Fenratix Online.";
                    esMensajeError = false;
                    break;
                case 5:
                    mensaje = "Dieta creada en Fenratix Online.";
                    esMensajeError = false;
                    break;
                case 6:
                    mensaje = "Equivalente creado en Fenratix Online.";
                    esMensajeError = false;
                    break;
                case 7:
                    mensaje = " Recordatorio creado en Fenratix Online.";
                    esMensajeError = false;
                    break;
                case 8:
                    mensaje = "Habito creado en Fenratix Online.";
                    esMensajeError = false;
                    break;
                case 9:
                    mensaje = "Consulta de clínica creada en Fenratix Online.";
                    esMensajeError = false;
                    break;
                case 10:
                    mensaje = "Consulta de laboratorio creada en Fenratix Online.";
                    esMensajeError = false;
                    break;
                case 11:
                    mensaje = "Consulta de signos Vitales creado en Fenratix Online.";
                    esMensajeError = false;
                    break;
                case 12:
                    mensaje = "Consulta de activdad físca creado en Fenratix Online.";
                    esMensajeError = false;
                    break;
                case 1:
                    mensaje = "Se exportó a Fenratix Online la consulta.";
                    esMensajeError = false;
                    break;
                case -12:
                    mensaje = "El universitario no puede actualizar.";
                    esMensajeError = true;
                    break;
                case -10:
                    mensaje = "El paciente ya existe, verifica la información.";
                    esMensajeError = true;
                    break;
                case -11:
                    mensaje = "Error en el login, verifica la información.";
                    esMensajeError = true;
                    break;
                case -13:
                    mensaje = "Error al exportar la información, alerta a tu administrador.";
                    esMensajeError = true;
                    break;
                case -14:
                    mensaje = "Ya existe la dieta con ese nombre, verifica la información.";
                    esMensajeError = true;
                    break;
                case -15:
                    mensaje = "La dieta no tiene nombre, verifica la información.";
                    esMensajeError = true;
                    break;
                case -16:
                    mensaje = "La consulta/fecha ya existe, verifica la información.";
                    esMensajeError = true;
                    break;
                case -17:
                    mensaje = "La consulta no tiene fecha, verifica la información.";
                    esMensajeError = true;
                    break;
                case -18:
                    mensaje = "Error al exportar la información, alerta a tu administrador.";
                    esMensajeError = true;
                    break;
                case -19:
                    mensaje = "Error al exportar la información, alerta a tu administrador.";
                    esMensajeError = true;
                    break;
                case -20:
                    mensaje = "Error al exportar la información, alerta a tu administrador.";
                    esMensajeError = true;
                    break;
                case -21:
                    mensaje = "No tiene nombre el paciente, verifica la información.";
                    esMensajeError = true;
                    break;
                case -22:
                    mensaje = "No tiene fecha de nacimiento el paciente, verifica la información.";
                    esMensajeError = true;
                    break;
                case -23:
                    mensaje = "La fecha de nacimiento es incorrecta, verifica la información.";
                    esMensajeError = true;
                    break;
                case -24:
                    mensaje = "El paciente no pudo ser creado, alerta a tu administrador.";
                    esMensajeError = true;
                    break;
                default:
                    // The code is joined into the text as its decimal string, so 42 gives "[ 42]"
                    // inside the message.
                    mensaje = "Número de menesaje [ " + noMensaje + "] no reconocido, alerte a su administrador";
                    esMensajeError = true;
                    break;
            }
            return mensaje;
        }

        /// <summary>
        /// Each element after the first must have the form "code=result" with both parts as
        /// integers. The first element is never parsed.
        /// </summary>
        public static string ObtenerConsultasCreadas(string[] respuestaColl)
        {
            int mediciones = 0;
            int dietas = 0;
            int equivalentes = 0;
            int recordatorios = 0;
            int habitos = 0;
            int clinica = 0;
            int laboratorio = 0;
            int signosVitales = 0;
            int actividadFisica = 0;
            int sinConsultas = 0;
            // With zero or one element nothing is counted and the method returns an empty string.
            // A null array throws.
            if (respuestaColl.Length > 1)
            {
                // indexColl is incremented only at the end of the loop body, and every path inside
                // the if ends in continue or throw. It goes from 0 to 1 after the first element
                // and then stays at 1, so only element 0 is skipped.
                int indexColl = 0;
                foreach (string respuesta in respuestaColl)
                {
                    if (indexColl > 0)
                    {
                        // Only parts [0] and [1] are used, so "4=1=9" is read as code 4, result 1.
                        string[] consulta = respuesta.Split('=');
                        if (consulta.Length > 1)
                        {
                            // Convert.ToInt32 throws FormatException on non-numeric text. The
                            // result part is parsed before the code part.
                            int result = Convert.ToInt32(consulta[1]);
                            // A result of 0 or below counts toward sinConsultas whatever its code,
                            // and no category is incremented.
                            if (result > 0)
                            {
                                // Codes outside 4 to 12, such as 2 for a created patient, fall to
                                // default and are skipped without counting.
                                switch (Convert.ToInt32(consulta[0]))
                                {
                                    case 4:
                                        mediciones++;
                                        break;
                                    case 5:
                                        dietas++;
                                        break;
                                    case 6:
                                        equivalentes++;
                                        break;
                                    case 7:
                                        recordatorios++;
                                        break;
                                    case 8:
                                        habitos++;
                                        break;
                                    case 9:
                                        clinica++;
                                        break;
                                    case 10:
                                        laboratorio++;
                                        break;
                                    case 11:
                                        signosVitales++;
                                        break;
                                    case 12:
                                        actividadFisica++;
                                        break;
                                    default:
                                        continue;
                                }
                                continue;
                            }
                            sinConsultas++;
                            continue;
                        }
                        // A later entry with no "=" stops the whole summary with an exception
                        // instead of being skipped.
                        throw new Exception("Formato de respuesta de creación de pacientes invalido.");
                    }
                    indexColl++;
                }
            }
            // Example: for { "x", "4=1", "4=7", "9=3", "2=5", "5=0" }, mediciones is 2 and clinica
            // is 1. Code 2 is ignored and "5=0" goes to sinConsultas, so the result is "2
            // mediciones, 1 clinicas".
            List<string> consultas = new List<string>
            {
                mediciones > 0 ? mediciones + " mediciones" : string.Empty,
                dietas > 0? dietas + " dietas": string.Empty,
                equivalentes > 0?equivalentes + " equivalentes":string.Empty,
                recordatorios > 0 ? recordatorios + " recordatorios" : string.Empty,
                habitos > 0 ? habitos + " habitos" : string.Empty,
                clinica > 0 ? clinica + " clinicas" : string.Empty,
                laboratorio > 0 ? laboratorio + " laboratorios" : string.Empty,
                signosVitales > 0? signosVitales+ " signos vitales" : string.Empty,
                actividadFisica > 0 ? actividadFisica +" actividad fisica" : string.Empty
            };
            // Categories with zero count become empty strings and are filtered out here, so the ",
            // " separator appears only between categories that are present.
            return string.Join(", ", consultas.Where(texto => !string.IsNullOrEmpty(texto)).ToList());
        }
    }
}
