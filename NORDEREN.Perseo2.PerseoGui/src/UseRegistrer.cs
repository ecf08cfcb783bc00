/*
 * Appends usage records to a log in the Perseo user folder, one line each: a timestamp followed by
 * the given fields, separated by semicolons.
 */
using NORDEREN.Perseo2.libperseo;
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace NORDEREN.Perseo2.PerseoGui.src
{
    class UseRegistrer
    {
        static string CSVName = "registroDeUso.log";

        private static void WriteOnFile(params string[] strs)
        {
            DateTime now = DateTime.Now;
            string filePath = Path.Combine(Perseo.PATH_USER, CSVName);
            StringBuilder line = new StringBuilder();
            // en-GB gives day/month/year order and 24-hour time; EscenaCelda(2, 5) writes the
            // timestamp followed by ";Escena: 2;Celda: 5".
            string aux = now.ToString(new CultureInfo("en-GB"));

            foreach (string s in strs)
            {
                aux += ";" + s;
            }

            line.AppendLine(aux);

            File.AppendAllText(filePath, line.ToString());
        }

        public static void EscenaCelda(int nEscena, int nCelda)
        {
            WriteOnFile("Escena: " + nEscena.ToString(), "Celda: " + nCelda.ToString());
        }

        public static void Error(string errorMsg)
        {
            // Only CR LF pairs are removed, which keeps the record on one line for Windows line
            // endings; a lone LF remains.
            errorMsg = errorMsg.Replace("\r\n", string.Empty);

            WriteOnFile("Error: " + errorMsg);
        }

        public static void PpalStart()
        {
            WriteOnFile("Inicio de aplicacion");
        }
    }
}
