using System;
using System.IO;
using System.Text;

namespace libbjerror
{
    /// <summary>
    /// Error report of the program: Save writes the installation's fields, the error and the time
    /// into a new file of the program's Logs folder.
    /// </summary>
    public class SaveError
    {
        public string CurrentVersion = "";
        public string Id = "";
        public string licence = "";
        public string channel = "";
        public string AppName = "";
        public string installationId = "";
        public string msgError = "";

        /// <summary>
        /// A report that cannot be written is dropped: it must not raise a second error.
        /// </summary>
        public void Save()
        {
            DateTime now = DateTime.Now;
            string logs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "NORDEREN Adaptaciones", "NORDEREN Control VELDAREX", "Logs");
            StringBuilder report = new StringBuilder();
            report.AppendLine("Date: " + now.ToString("yyyy-MM-dd HH:mm:ss"));
            report.AppendLine("Application: " + AppName);
            report.AppendLine("Id: " + Id);
            report.AppendLine("Version: " + CurrentVersion);
            report.AppendLine("Licence: " + licence);
            report.AppendLine("Channel: " + channel);
            report.AppendLine("Installation: " + installationId);
            report.AppendLine("Error: " + msgError);
            try
            {
                Directory.CreateDirectory(logs);
                string file = Path.Combine(logs, "error-" + now.ToString("yyyyMMdd-HHmmss-fff") + ".txt");
                File.WriteAllText(file, report.ToString());
            }
            catch (Exception)
            {
            }
        }
    }
}
