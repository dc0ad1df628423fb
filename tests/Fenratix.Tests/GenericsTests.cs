/*
 * Pins the help texts that MensajesExportacion gives for reply codes, with their error flag, how
 * it counts the consultations a reply reports as created, and how the Security helper encodes and
 * encrypts text.
 */
using System;
using Fenratix.Generics.Helper;
using Xunit;
using SecurityHelper = Fenratix.Generics.Security.Security;

namespace Fenratix.Tests
{
    /// <summary>
    /// The rules of 003 that the export and sign-in jobs rest on.
    /// </summary>
    public class GenericsTests
    {
        /// <summary>
        /// Codes 2 and 1 give success texts with the flag false; -11, -16 and the unlisted 99 set
        /// it, the last naming the code in its text.
        /// </summary>
        [Theory]
        [InlineData(2, false, "Paciente creado en Fenratix Online.")]
        [InlineData(1, false, "Se exportó a Fenratix Online la consulta.")]
        [InlineData(-11, true, "Error en el login, verifica la información.")]
        [InlineData(-16, true, "La consulta/fecha ya existe, verifica la información.")]
        [InlineData(99, true, "Número de menesaje [ 99] no reconocido, alerte a su administrador")]
        public void MensajeExportarDaElTextoYSiEsError(long codigo, bool esError, string mensaje)
        {
            bool esMensajeError;
            // The flag comes back in the out parameter alongside the returned text.
            Assert.Equal(mensaje, MensajesExportacion.MensajeExportar(codigo, out esMensajeError));
            Assert.Equal(esError, esMensajeError);
        }

        [Fact]
        public void ObtenerConsultasCreadasCuentaCadaTipoCreado()
        {
            // code|tipo=n|...: n > 0 is a consultation created, 0 one that was not.
            string[] respuesta = "2|4=15|4=16|5=3|8=0|11=9|12=4".Split('|');
            // Tipo 4 appears twice with a nonzero value, giving "2 mediciones"; 5, 11 and 12 give
            // one each, and 8=0 is not counted.
            Assert.Equal("2 mediciones, 1 dietas, 1 signos vitales, 1 actividad fisica", MensajesExportacion.ObtenerConsultasCreadas(respuesta));
            // A reply holding only a code reports nothing created and gives an empty string.
            Assert.Equal("", MensajesExportacion.ObtenerConsultasCreadas(new[] { "-10" }));
        }

        [Fact]
        public void ObtenerConsultasCreadasRechazaUnaRespuestaMalFormada()
        {
            // "mediciones" has no "=", so the whole reply is rejected with a plain Exception and
            // this fixed message.
            var error = Assert.Throws<Exception>(() => MensajesExportacion.ObtenerConsultasCreadas(new[] { "2", "4=15", "mediciones" }));
            Assert.Equal("Formato de respuesta de creación de pacientes invalido.", error.Message);
        }

        [Fact]
        public void SecurityCodificaEnBase64DeUnicode()
        {
            // Each character takes two bytes, so three characters make six bytes and eight Base64
            // characters.
            Assert.Equal("YQBuAGEA", SecurityHelper.ToBase64("ana"));
            Assert.Equal("ana", SecurityHelper.FromBase64("YQBuAGEA"));
            // Non-ASCII letters such as ñ must survive the round trip.
            Assert.Equal("contraseña ñ 123", SecurityHelper.FromBase64(SecurityHelper.ToBase64("contraseña ñ 123")));
            // Bad input comes back wrapped in an Exception whose message starts with this text.
            Assert.StartsWith("Error al desencriptar", Assert.Throws<Exception>(() => SecurityHelper.FromBase64("no es base64")).Message);
            // Encript gives the same text a new ciphertext each time, so repeated blocks do not show.
            string texto = new string('a', 32);
            Assert.NotEqual(SecurityHelper.Encript(texto), SecurityHelper.Encript(texto));
        }
    }
}
