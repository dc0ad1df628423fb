using System;
using System.Security.Cryptography;
using System.Text;


namespace Fenratix.Generics.Security
{
    public static class Security
    {
        // Llave de encriptación 
        private static string key = "ENCRYPTION_KEY_PLACEHOLDER"; //Llave para encriptar

        /// <summary>
        /// Metodo para cifrar con AES (modo CBC) la informacion de los usuarios, con una llave derivada de la propiedad key
        /// por PBKDF2 con sal aleatoria; el resultado lleva la sal, el vector inicial y el texto cifrado.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string Encript(string value)
        {
            try
            {
                byte[] keyArray;
                byte[] Arreglo_a_Cifrar = UTF8Encoding.UTF8.GetBytes(value);
                //sal aleatoria para derivar la llave, distinta en cada cifrado
                byte[] sal = new byte[16];
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                    rng.GetBytes(sal);
                using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(key, sal, 10000))
                    keyArray = pbkdf2.GetBytes(32);

                //set the secret key for the cryptographically application
                Aes aes = Aes.Create();
                aes.Key = keyArray;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.GenerateIV();

                ICryptoTransform cTransform = aes.CreateEncryptor();
                //arreglo de bytes donde se guardoará la cadena cifrada.
                byte[] Cifrado = cTransform.TransformFinalBlock(Arreglo_a_Cifrar, 0, Arreglo_a_Cifrar.Length);
                byte[] ArrayResultado = new byte[sal.Length + aes.IV.Length + Cifrado.Length];
                sal.CopyTo(ArrayResultado, 0);
                aes.IV.CopyTo(ArrayResultado, sal.Length);
                Cifrado.CopyTo(ArrayResultado, sal.Length + aes.IV.Length);
                aes.Clear();
                //se regresa el resultado en forma de una cadena.
                value = Convert.ToBase64String(ArrayResultado, 0, ArrayResultado.Length);
            }
            catch (Exception ex)
            {
                throw new Exception("Error al encriptar la información de los usuarios. Error.: " + ex.Message);
            }
            return value;
        }

        /// <summary>
        /// Metodo para obtener una cadena en formato Unicode64, esta string es una cadena de 8bits
        /// </summary>
        /// <param name="value">Recibe un string sin ser encriptado</param>
        /// <returns>Retorna un string encriptado en Unicode64</returns>
        public static string ToBase64(string value)
        {
            string codificado = string.Empty;
            try
            {
                //Transforma la cadena (HelloWorld en un arreglo de bytes para su traboseo)
                byte[] bytesTexto = Encoding.Unicode.GetBytes(value);
                //Obteniendo la cadena encriptada (obtenido del byte el equivalente a Unicode64)
                codificado = Convert.ToBase64String(bytesTexto);

            }
            catch (Exception ex)
            {
                throw new Exception("Error al encriptar la información de los usuarios. Error.: " + ex.Message);
            }
            //returm the encrypted data
            return codificado;
        }

        /// <summary>
        /// Da formato decrscretrado a los string con formato Unicode 64
        /// </summary>
        /// <param name="value">Recibe un string en formato Unicode64 para decodificarlo</param>
        /// <returns>Retorna un string decodificado</returns>
        public static string FromBase64(string value)
        {
            string decodificado = string.Empty;
            try
            {
                //Establece un arreglo de bytes en base la conversión de la cadena
                byte[] decode = System.Convert.FromBase64String(value);
                //Obtiene la cadena en texto normal, en este caso HolaMundo --> HelloWorld
                decodificado = Encoding.Unicode.GetString(decode);
            }
            catch (Exception ex)
            {
                throw new Exception("Error al desencriptar la información de los usuarios. Error.: " + ex.Message);
            }
            return decodificado;

        }


    }
}
