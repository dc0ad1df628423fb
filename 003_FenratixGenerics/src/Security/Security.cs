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
        /// Metodo para cifrar con TripleDES la informacion de los usuarios, usando como llave el hash md5 de la propiedad key
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string Encript(string value)
        {
            try
            {
                byte[] keyArray;
                byte[] Arreglo_a_Cifrar = UTF8Encoding.UTF8.GetBytes(value);
                //If hashing use get hashcode regards to your key
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));

                hashmd5.Clear(); //Always release the resources and flush data of the Cryptographic service provide. Best Practice

                //set the secret key for the cryptographically application
                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                tdes.Key = keyArray;
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;


                ICryptoTransform cTransform = tdes.CreateEncryptor();
                //arreglo de bytes donde se guardoará la cadena cifrada.
                byte[] ArrayResultado = cTransform.TransformFinalBlock(Arreglo_a_Cifrar, 0, Arreglo_a_Cifrar.Length);
                tdes.Clear();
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
        public static string ToEncript(string value)
        {
            string popFormat = string.Empty;
            try
            {
                //Transforma la cadena (HelloWorld en un arreglo de bytes para su traboseo)
                byte[] bytesPop = Encoding.Unicode.GetBytes(value);
                //Obteniendo la cadena encriptada (obtenido del byte el equivalente a Unicode64)
                popFormat = Convert.ToBase64String(bytesPop);

            }
            catch (Exception ex)
            {
                throw new Exception("Error al encriptar la información de los usuarios. Error.: " + ex.Message);
            }
            //returm the encrypted data
            return popFormat;
        }

        /// <summary>
        /// Da formato decrscretrado a los string con formato Unicode 64
        /// </summary>
        /// <param name="value">Recibe un string en formato Unicode64 para decodificarlo</param>
        /// <returns>Retorna un string decodificado</returns>
        public static string ToDecryted(string value)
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
