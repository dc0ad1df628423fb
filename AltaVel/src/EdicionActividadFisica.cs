using System;
using System.Security.Cryptography;
using System.Text;

namespace AltaVel
{
    /// <summary>
    /// Licence helpers of App: the hashes that make the machine id, and the reading of an
    /// activation code. The code is read over the id's characters ("2".."9", "A".."H", as
    /// App.generarHabitos leaves them), each shifted by an amount taken from the key given to the
    /// constructor and from the product secret, which is not kept in the source (like the one of
    /// EdicionClinica).
    /// </summary>
    public class EdicionActividadFisica
    {
        private const string alfabeto = "23456789ABCDEFGH";
        private const string secreto = "SECRET_PLACEHOLDER";
        private int clave;

        public EdicionActividadFisica(int clave)
        {
            this.clave = clave;
        }

        /// <summary>
        /// The machine id that the activation code stands for; null when the code holds a
        /// character outside the id's characters.
        /// </summary>
        public string desencriptar(string texto)
        {
            byte[] desplazamientos = encodeHMAC(secreto, clave.ToString());
            StringBuilder resultado = new StringBuilder();
            for (int i = 0; i < texto.Length; i++)
            {
                int posicion = alfabeto.IndexOf(char.ToUpperInvariant(texto[i]));
                if (posicion < 0)
                    return null;
                int desplazamiento = desplazamientos[i % desplazamientos.Length] % alfabeto.Length;
                resultado.Append(alfabeto[(posicion - desplazamiento + alfabeto.Length) % alfabeto.Length]);
            }
            return resultado.ToString();
        }

        /// <summary>
        /// SHA-1 of the UTF-8 text, as hex pairs joined by "-" (e.g. "A9-4A-8F-...").
        /// </summary>
        public static string encodeSHA1(string texto)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                return BitConverter.ToString(sha1.ComputeHash(Encoding.UTF8.GetBytes(texto)));
            }
        }

        /// <summary>
        /// MD5 of the UTF-8 text, as hex pairs joined by "-".
        /// </summary>
        public static string encodeMD5(string texto)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(texto)));
            }
        }

        private static byte[] encodeHMAC(string llave, string texto)
        {
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(llave)))
            {
                return hmac.ComputeHash(Encoding.UTF8.GetBytes(texto));
            }
        }
    }
}
