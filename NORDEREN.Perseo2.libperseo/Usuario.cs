/*
 * Holds the user's whole configuration, covering scenes, categories, RF, DMX and Luminea device
 * lists and settings, and moves it to and from XML and zip files. Load deserialises, fills missing
 * ids and categories, converts older Elementos/Canales lists into DMX devices and gives RFIDs to
 * scenes and cells lacking them, saving the main file back when needed. Save first moves cell
 * images into the user folder and deletes other files there, then writes XML and a timestamp file
 * of Unix seconds. Export and Import zip and unzip the user folder, refusing entries that lead
 * outside the target folder. Stop halts every output and sends off codes.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using NORDEREN.libUtil;
using NORDEREN.Perseo2.libMM;

namespace NORDEREN.Perseo2.libperseo
{
    public class Usuario
    {
        public List<Escena> Escenas { get; set; }
        public List<Categoria> Categorias { get; set; }
        public int Interval { get; set; }
        public string Screen { get; set; }
        public string WaveInDeviceName { get; set; }
        public List<Device> RfDevices { get; set; }
        public List<Device> DmxDevices { get; set; }
        public List<LumineaDevice> LumineaDevices { get; set; }

        public List<string> Elementos { get; set; }
        public List<int> Canales { get; set; }
        /// <summary>
        /// The RF code sent first by Stop; as a public field it is also written by XmlSerializer.
        /// </summary>
        public int RFComun = 125;


        public Usuario(List<Escena> escenas, int interval, string screen, List<Device> dmxDevices, List<Device> rfDevices,List<LumineaDevice> luDevices)
        {
            Escenas = escenas;
            Interval = interval;
            Screen = screen;
            DmxDevices = dmxDevices;
            RfDevices = rfDevices;
            LumineaDevices = luDevices;

            Categorias = new List<Categoria>();
            // Categorias was set to an empty list on the line above, so this branch always runs
            // and a new user starts with exactly one default category.
            if (Categorias == null || Categorias.Count == 0)
            {
                Categorias = new List<Categoria>();
                Categorias.Add(Categoria.Default());
            }

            if (Escenas != null)
            {
                foreach (Escena es in Escenas)
                {
                    if (es.Categorias == null)
                        es.Categorias = new List<String>();
                    if (es.Id == null)
                        es.Id = Escena.GetRandomID();
                }
            }
        }

        /// <summary>
        /// Used by XmlSerializer; the device lists not created here stay null unless the file
        /// supplies them.
        /// </summary>
        public Usuario()
        {
            Escenas = new List<Escena>();
            Categorias = new List<Categoria>();
            LumineaDevices = new List<LumineaDevice>();

        }

        public void Save(string fileName)
        {
            // Runs before writing so each saved PathImagen holds the file name inside the user
            // folder.
            MoveImagesToUser();

            XmlSerializer serializer = new XmlSerializer(typeof(Usuario));
            // StreamWriter replaces any existing file with this content.
            using (StreamWriter writer = new StreamWriter(fileName))
                serializer.Serialize(writer, this);

            TimeStamp();
        }

        public static Usuario Load(string fileName)
        {
            Usuario usuario;

            XmlSerializer serializer = new XmlSerializer(typeof(Usuario));
            using (StreamReader reader = new StreamReader(fileName))
                usuario = (Usuario)serializer.Deserialize(reader);
            usuario = defaultSettingsAndIds(usuario);
            // Older files that kept parallel Elementos/Canales lists are converted to DMX devices;
            // the main user file is saved at once in the new format, imported copies are not.
            if (usuario.Elementos != null && usuario.Canales != null && usuario.Elementos.Count != 0 && usuario.Canales.Count != 0)
            {
                usuario = ElementosCanalesToDmxDevices(usuario);
                // Plain string comparison, so only a path written exactly as FILE_USER counts as
                // the main file.
                if (fileName == Perseo.FILE_USER) usuario.Save(Perseo.FILE_USER);
            }

            // Short-circuit order means RFIDs are filled only for the main user file; imported
            // copies keep their zero values.
            if ((fileName == Perseo.FILE_USER) && (usuario.Escenas != null) && InicializaRFID(usuario))
            {
                usuario.Save(Perseo.FILE_USER);
            }

            // Written only when missing, so loading never changes an existing timestamp.
            if (!File.Exists(Path.Combine(Perseo.PATH_USER, "timestamp")))
            {
                TimeStamp();


            }


            return usuario;
        }

        /// <summary>
        /// Changes and returns the same object it receives.
        /// </summary>
        public static Usuario defaultSettingsAndIds(Usuario usr)
        {


            if (usr.Escenas != null)
            {
                foreach (Escena es in usr.Escenas)
                {
                    if (es.Categorias == null)
                        es.Categorias = new List<String>();
                    if (es.Id == null)
                        es.Id = Escena.GetRandomID();
                }
            }
            if (usr.Categorias == null || usr.Categorias.Count == 0)
            {
                usr.Categorias = new List<Categoria>();
                usr.Categorias.Add(Categoria.Default());
            }

            return usr;
        }

        public void Export(string fileName)
        {
            // AddDirectory puts the folder's entries at the archive root, so Import can extract
            // them straight into PATH_USER.
            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(fileName))
            {
                zip.AddDirectory(Perseo.PATH_USER);
                zip.Save();
            }
        }

        public void Import(string fileName)
        {
            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(fileName))
            {
                DirectoryInfo directory = new DirectoryInfo(Perseo.PATH_USER);
                // Leftover .tmp files are removed; other files missing from the archive stay, and
                // files present in it are overwritten.
                foreach (var file in directory.GetFiles("*.tmp"))
                    file.Delete();
                ExtractWithinFolder(zip, Perseo.PATH_USER, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
            }
            // The extracted user file is not loaded here; the object in memory keeps its old
            // content.
            TimeStamp();
        }

        public static string TempExtract(string fileName)
        {
            string tempFolder;
            // Draws random names until one does not exist, so extraction always goes into a new
            // folder.
            do
            {
                tempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            } while (Directory.Exists(tempFolder));

            Directory.CreateDirectory(tempFolder);

            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(fileName))
                ExtractWithinFolder(zip, tempFolder, Ionic.Zip.ExtractExistingFileAction.Throw);

            return tempFolder;
        }

        private static void ExtractWithinFolder(Ionic.Zip.ZipFile zip, string folder, Ionic.Zip.ExtractExistingFileAction action)
        {
            // The root ends in exactly one separator, so a sibling folder such as "User2" does not
            // pass as inside "User".
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            foreach (Ionic.Zip.ZipEntry entry in zip)
            {
                // Entries such as "..\x" or a rooted path resolve outside the root and are refused
                // before anything is written.
                string target = Path.GetFullPath(Path.Combine(root, entry.FileName));
                if (!target.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                    throw new IOException("Archive entry '" + entry.FileName + "' lies outside the destination folder.");
            }
            zip.ExtractAll(folder, action);
        }

        public static Usuario Default()
        {
            // One default scene, an interval of 1000, screen "0" and empty device lists.
            return new Usuario(new List<Escena>() { Escena.Default() }, 1000, "0", new List<Device>(),new List<Device>(), new List<LumineaDevice>());

        }

        private static void TimeStamp()
        {
            // Whole seconds since 1970-01-01 UTC, truncated to int.
            TimeSpan timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            string seconds = ((int)timeSpan.TotalSeconds).ToString();
            string timestampFile = Path.Combine(Perseo.PATH_USER, "timestamp");
            File.WriteAllText(timestampFile, seconds);
        }

        private void MoveImagesToUser()
        {
            List<String> fileNames = new List<String>();
            foreach (Escena escena in Escenas)
            {
                foreach (Celda celda in escena.Celdas)
                {
                    // Only cells with IdIcono 0 and an image path keep one; every other cell has
                    // its path cleared.
                    if (celda.IdIcono == 0 && !String.IsNullOrEmpty(celda.PathImagen))
                    {
                        celda.PathImagen = MoveToUser(celda.PathImagen);
                        fileNames.Add(celda.PathImagen);
                    }
                    else
                        celda.PathImagen = null;
                    //remove unused icons from user folder
                }
            }
            // Every file in the folder other than the user file, a kept image or a name containing
            // "timestamp" is deleted, and delete failures are ignored.
            foreach (String fileName in Directory.GetFiles(Perseo.PATH_USER))
            {
                if (fileName != Perseo.FILE_USER && !fileNames.Contains(Path.GetFileName(fileName)) && !fileName.Contains("timestamp"))
                {
                    try
                    {
                        File.Delete(fileName);
                    }
                    catch { }
                }
            }
        }

        public static string MoveToUser(String fileName)
        {
            // A name with no directory separator is taken as already inside the user folder and
            // returned unchanged.
            if (!fileName.Contains(Path.DirectorySeparatorChar.ToString()))
                return fileName;
            // A missing source gives null, which leaves the cell without an image.
            if (!File.Exists(fileName))
                return null;
            // An image already in the user folder just keeps its bare name.
            if (Path.GetDirectoryName(fileName) == Perseo.PATH_USER)
                return Path.GetFileName(fileName);
            String userFileName = null;
            try
            {
                userFileName = Thumbnail.FromImage(480, 480, fileName, Perseo.PATH_USER, ImageFormat.Bmp);
            }
            catch
            {
                // If the thumbnail fails, the source is copied as it is under a random name that
                // keeps its original extension.
                do
                {
                    userFileName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + Path.GetExtension(fileName);
                } while (File.Exists(Path.Combine(Perseo.PATH_USER, userFileName)));

                File.Copy(fileName, Path.Combine(Perseo.PATH_USER, userFileName));
            }
            return userFileName;
        }

        public static Usuario ElementosCanalesToDmxDevices(Usuario usuario)
        {
            if (usuario.DmxDevices == null) usuario.DmxDevices = new List<Device>();
            usuario.DmxDevices.Clear();

            // Pairs names and channels by position and stops at the shorter list: three names and
            // two channels give two devices.
            for (int i = 0; i < usuario.Elementos.Count && i < usuario.Canales.Count; i++)
            {
                usuario.DmxDevices.Add(new Device() { Name = usuario.Elementos[i], Code = usuario.Canales[i] });
            }

            for (int i = 0; i < usuario.Escenas.Count; i++)
            {
                for (int j = 0; j < usuario.Escenas[i].Celdas.Count; j++)
                {
                    for (int k = 0; k < usuario.Escenas[i].Celdas[j].Acciones.Count; k++)
                    {
                        if (usuario.Escenas[i].Celdas[j].Acciones[k].Familia() == "DMX")
                        {
                            int ch = usuario.Escenas[i].Celdas[j].Acciones[k].DMXChannel;
                            // Channels 0 and 1 are left alone; any other channel matching a device
                            // code is rewritten to that device's name with DMX.DEVICE, and an
                            // unmatched channel is left unchanged.
                            if (ch != 0 && ch != 1)
                            {
                                foreach (Device d in usuario.DmxDevices)
                                {
                                    if (d.Code == ch)
                                    {
                                        usuario.Escenas[i].Celdas[j].Acciones[k].DMXDevice = d.Name;
                                        usuario.Escenas[i].Celdas[j].Acciones[k].DMXChannel = DMX.DEVICE;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Both lists are nulled so XmlSerializer omits them and the conversion does not run
            // again on the next load.
            usuario.Elementos.Clear();
            usuario.Elementos = null;
            usuario.Canales.Clear();
            usuario.Canales = null;
            return usuario;
        }

        /// <summary>
        /// Zero marks an unset RFID; the result is true when any scene or cell was given a new
        /// value, so the caller knows to save.
        /// </summary>
        public static bool InicializaRFID(Usuario usuario)
        {
            Boolean saveRequired = false;
            for (int ne = 0; ne < usuario.Escenas.Count; ne++)
            {
                if (usuario.Escenas[ne].Rfid == 0)
                {
                    usuario.Escenas[ne].Rfid = GetLongAleat();
                    saveRequired = true;
                }
                for (int nc = 0; nc < usuario.Escenas[ne].Celdas.Count; nc++)
                {
                    if (usuario.Escenas[ne].Celdas[nc].Rfid == 0)
                    {
                        usuario.Escenas[ne].Celdas[nc].Rfid = GetLongAleat();
                        saveRequired = true;
                    }
                }
            }
            return saveRequired;
        }

        private static ulong GetLongAleat()
        {
            byte[] bytes = new byte[8];
            new Random(Guid.NewGuid().GetHashCode()).NextBytes(bytes);
            return BitConverter.ToUInt64(bytes, 0);
        }

        public void Stop(bool showBlack)
        {
            // Order of shutdown: running cell, speech, media and sound, then DMX effects, then
            // channel 0 set to zero colour, then RF off codes.
            if (Celda.RunningCelda != null) Celda.RunningCelda.Kill();
            // Processes pending window messages between steps so the interface keeps responding.
            Application.DoEvents();
            TextToSpeech.StopAll();
            Media.SlideShowStop();
            if (showBlack) Media.StopAll();
            Media.Sound("",false,false);
            Application.DoEvents();


            AutoDMX.Stop();
            AudioDMX.Stop();
            RotateDMX.StopAll();
            TransDMX.StopAll();
            IntermittencyDMX.StopAll();
            DMX.RGB(0, null, 0, 0, 0, false, true);
            Application.DoEvents();
            // The common RF code goes out before each device's own off code.
            Perseo.Instance.CDvx.Rf((byte)RFComun);
            foreach (Device device in RfDevices)
            {
                // Extra must be a string or null here; only devices marked "OFF" are sent, and
                // codes 0 and 13 are skipped.
                if ((String)device.Extra == "OFF")
                {
                    if (device.Code == 0 || device.Code == 13)
                        continue;
                    Perseo.Instance.CDvx.Rf((byte)device.Code);
                    // Codes at or above CODE_RF_HOLD are followed by RfStop, and each send is
                    // followed by a 150 ms pause.
                    if (device.Code >= Accion.CODE_RF_HOLD)
                        Perseo.Instance.CDvx.RfStop();

                    System.Threading.Thread.Sleep(150);
                }
            }
            foreach (LumineaDevice device in LumineaDevices)
            {
                int code = device.GetIREffectCode(LumineaDevice.getEffectName(LumineaDevice.Effect.Off));
                switch (code)
                {
                    // When the off code is 0 or 13 the device's own SendEffect is used instead of
                    // an RF code.
                    case 0: case 13:
                        device.SendEffect(LumineaDevice.getEffectName(LumineaDevice.Effect.Off));
                        break;
                    default:
                        Perseo.Instance.CDvx.Rf((byte)code);
                        if (code >= Accion.CODE_RF_HOLD)
                            Perseo.Instance.CDvx.RfStop();

                        System.Threading.Thread.Sleep(150);
                        break;
                }
            }
            Application.DoEvents();
        }

        public List<string> CheckContents()
        {
            List<String> fileList = new List<String>();
            foreach(Escena escena in Escenas)
            {
                foreach(Celda celda in escena.Celdas)
                {
                    // A cell with a null action list is treated as having no actions.
                    foreach(Accion acc in celda.Acciones ?? new List<Accion>())
                    {
                        // Playlists starting with "http" are taken as remote and not checked on
                        // disk.
                        if (!String.IsNullOrEmpty(acc.Playlist) && !acc.Playlist.StartsWith("http") && !File.Exists(acc.Playlist))
                        {
                            fileList.Add("FILE: " + acc.Playlist + " (Scene:'"+escena.Name+"', Cell:'"+celda.Name+"', Action:'"+acc.Name+"')");
                        }
                    }
                }
            }
            // Returns null rather than an empty list when nothing is missing.
            return (fileList.Count > 0) ? fileList : null;
        }
    }
}
