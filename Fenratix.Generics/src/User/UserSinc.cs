/*
 * Stores and reads back a user name and password for a web service connection, in a text file
 * under an appData folder beside the running executable. Saving Base64-encodes each value from
 * UTF-16 onto its own line and replaces any earlier file. GetUserInformation decodes the lines in
 * order, so index 0 is the user name and index 1 the password.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Fenratix.Generics.Security;
using System.Diagnostics;

namespace Fenratix.Generics.User
{
    public static class UserSinc
    {
        private static string fileName = "dataInit.fenratix";
        /// <summary>
        /// The backslashes on both sides let the executable's directory, this folder and fileName
        /// be joined by plain concatenation, giving &lt;exeDir&gt;\appData\dataInit.fenratix.
        /// </summary>
        private static string folderName = "\\appData\\";

        /// <summary>
        /// Persiste en disco el archivo dataInit.fenratix con la información de usuario codificada
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static bool SaveUserWebServiceConnect(string userName, string password)
        {
            bool isCorrect = false;
            string path = GetPathInstallation() + folderName;

            try
            {
                userName = Fenratix.Generics.Security.Security.ToBase64(userName);
                password = Fenratix.Generics.Security.Security.ToBase64(password);

                if (File.Exists(path + fileName))
                {
                    File.Delete(path + fileName);
                }
                try
                {
                    // The folder is created on first save so the StreamWriter has a directory to
                    // open the file in.
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);

                    }

                    using (StreamWriter file = new StreamWriter(path + fileName))
                    {
                        // Write, WriteLine, Write produces exactly two lines with no trailing
                        // newline. GetUserInformation depends on this order.
                        file.Write(userName);
                        file.WriteLine();
                        file.Write(password);
                    }

                }
                catch (Exception ex)
                {
                    isCorrect = false;
                    throw new Exception("Error al generar la información encriptada del usuario. Error.: " + ex.Message);
                }
                isCorrect = true;
            }
            catch (Exception ex)
            {
                isCorrect = false;
                // Every failure, including the wrapped inner one, is rethrown, so the method
                // either returns true or throws.
                throw ex;
            }
            return isCorrect;
        }

        /// <summary>
        /// Obtiene la información del archivo dataInit.fenratix el cual tiene la información de user name, password
        /// </summary>
        /// <returns></returns>
        public static List<string> GetUserInformation()
        {
            List<string> Information = new List<string>();
            string path = GetPathInstallation() + folderName;

            try
            {
                // If no file has been saved yet, an empty list is returned instead of throwing.
                if (File.Exists(path + fileName))
                {
                    //Read  a file text
                    string text = string.Empty;
                    using (StreamReader file = new StreamReader(path + fileName))
                    {
                        while ((text = file.ReadLine()) != null)
                        {
                            // Each line is decoded on its own. A line that is not valid Base64
                            // throws, and the error is wrapped below.
                            Information.Add(Fenratix.Generics.Security.Security.FromBase64(text));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error al obtener la información del usuario. Error.: " + ex.Message);
            }
            return Information;
        }

        private static string GetPathInstallation()
        {
            string Path = string.Empty;

            try
            {
                // The path comes from the current process's main module, so it depends on which
                // executable has loaded this library.
                Path = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            }
            catch (Exception ex)
            {
                throw new Exception("Error al obtener el path de la aplicación. Error.: " + ex.Message);
            }
            return Path;

        }
    }
}
