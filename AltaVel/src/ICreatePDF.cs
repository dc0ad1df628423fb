/*
 * Each method writes one PDF at path from one consultation page's record; texts the page shows,
 * such as activity, diet type or risk, arrive as ready strings.
 */
using System.Collections.Generic;

namespace AltaVel
{
    /// <summary>
    /// The PDF reports of the consultation pages; bound in App's container to CreatePDF.
    /// </summary>
    public interface ICreatePDF
    {
        void CreateMedicionesPDF(string path, Medicion medicion, string actividadFisicaText);
        void CreateEquivalenciasPDF(string path, ClasesExpediente.Equivalentes equivalentes);
        void CreateLaboratorioPDF(string path, Laboratorio laboratorioInfo);
        void CreateDatosGeneralesPDF(string path, Paciente datosGenerales);
        void CreateSignosVitalesPDF(string path, SignoVital signoVital);
        void CreateDietaPDF(string path, ClasesExpediente.DietaModel dieta, string type, IList<string> equivalenciasData);
        void CreateActividadFisicaPDF(string path, ActividadFisica actividadFisica);
        void CreateClinicaPDF(string path, Clinica clinica, IList<string> situaciones);
        /// <summary>
        /// The risk arrives only as title and description text; nothing in the signature lets the
        /// report derive it from habito.
        /// </summary>
        void CreateHabitosPDF(string path, Habito habito, string riesgoTitle, string riesgoDescription);
    }
}
