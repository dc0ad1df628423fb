using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Fenratix.Domain;
using Fenratix.Data;

namespace AltaVel
{
    /// <summary>
    /// Lógica de interacción para EdicionClinica.xaml
    /// </summary>
    public partial class EdicionClinica : Window
    {
        /// <summary>
        /// Both methods must keep every parameter below identical, or the derived key or IV differs
        /// and decryption fails.
        /// </summary>
        public static string encriptar(string entrada)
        {
            // Its ASCII bytes become the IV, so it must stay exactly 16 ASCII characters, the
            // default Rijndael block size.
            string palabraClave = "IV_PLACEHOLDER16";
            string sal = "SALT_PLACEHOLDER";
            string vectorInicial = "";
            string hashName = "MD5";
            int numeroDeIteraciones = 1;
            // Integer division gives 196 / 8 = 24 bytes, a 192-bit key, which Rijndael accepts.
            int tamañoBits = 196;
            
            // Convertimos en bytes las cadenas de texto.      
            byte[] VectorInicial = ASCIIEncoding.ASCII.GetBytes(palabraClave);
            byte[] Sal = ASCIIEncoding.ASCII.GetBytes(sal);
            byte[] TextoPlano = UTF8Encoding.UTF8.GetBytes(entrada);

            // Creamos la clave mediante el método PasswordDeriveBytes               
            PasswordDeriveBytes claveBytes = new PasswordDeriveBytes(vectorInicial, Sal,
                                                    hashName, numeroDeIteraciones);
            // PasswordDeriveBytes gives the same bytes for the same password, salt, hash and
            // iterations, which lets desencriptar rebuild this key.
            byte[] ClaveEncriptacion = claveBytes.GetBytes(tamañoBits / 8);

            // Creamos un objeto RijndaelManaged, que será el que realice la encriptación.
            RijndaelManaged objeto = new RijndaelManaged();
            objeto.Mode = CipherMode.CBC;

            // Encriptamos los datos.
            ICryptoTransform criptor = objeto.CreateEncryptor(ClaveEncriptacion, VectorInicial);

            // Guardamos en memoria el resultado de encriptación.
            MemoryStream memoria = new MemoryStream();

            // Necesitamos que estos datos se encripten finalmente.  
            CryptoStream cryptoStream = new CryptoStream(memoria, criptor, CryptoStreamMode.Write);

            // Escribimos los datos del TextoPlano en el objeto cryptoStream y lo encriptamos
            cryptoStream.Write(TextoPlano, 0, TextoPlano.Length);
            // Writes the padded last block; without it that block is missing from memoria.ToArray.
            cryptoStream.FlushFinalBlock();

            // Almacenamos el resultado de la encriptación
            byte[] CipherBytes = memoria.ToArray();
            memoria.Close();
            cryptoStream.Close();

            // Copiamos el objeto encriptado en Texto para poder leerlo.
            string EncryptedData = Convert.ToBase64String(CipherBytes);
            // Base64 lets the binary ciphertext be shown and stored as text.
            return EncryptedData;
        }

        public static string desencriptar(string entrada)
        {
             string Texto = entrada;
             string palabraClave = "IV_PLACEHOLDER16";
             string sal = "SALT_PLACEHOLDER";
             string vectorInicial = "";
             string hashName = "MD5";
             int numeroDeIteraciones = 1;
             int tamañoBits = 196;
            // Convertimos nuestras variables a bytes
            byte[] VectorInicial = ASCIIEncoding.ASCII.GetBytes(palabraClave);
            byte[] Sal = ASCIIEncoding.ASCII.GetBytes(sal);
            // Throws FormatException when the input is not valid Base64.
            byte[] CipherBytes = Convert.FromBase64String(Texto);
            PasswordDeriveBytes claveBytes = new PasswordDeriveBytes(vectorInicial, Sal, hashName, numeroDeIteraciones);
            byte[] ClaveEncriptacion = claveBytes.GetBytes(tamañoBits / 8);

            // Creación de un nuevo objeto Rijndael para desencriptar los datos     
            RijndaelManaged objeto = new RijndaelManaged();
            objeto.Mode = CipherMode.CBC;
            ICryptoTransform criptor = objeto.CreateDecryptor(ClaveEncriptacion, VectorInicial);
            MemoryStream memoria = new MemoryStream(CipherBytes);
            CryptoStream cryptoStream = new CryptoStream(memoria, criptor, CryptoStreamMode.Read);

            // Declaramos por separado la cantidad de bytes que tendrá el array
            byte[] TextoPlano = new byte[CipherBytes.Length];

            // Desencriptamos
            int DecryptedCount = cryptoStream.Read(TextoPlano, 0, TextoPlano.Length);
            memoria.Close();
            cryptoStream.Close();

            // Decodes only the bytes Read reported, leaving the unused tail of the buffer out.
            string devolver = UTF8Encoding.UTF8.GetString(TextoPlano, 0, DecryptedCount);
            return devolver;
        }
    }
}
