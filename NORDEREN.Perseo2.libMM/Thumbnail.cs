using NORDEREN.libUtil;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NORDEREN.Perseo2.libMM
{
    public static class Thumbnail
    {
        /// <summary>
        /// Scales by the smaller ratio to keep the aspect ratio; a 4000x3000 image with a 400x400
        /// limit gets ratio 0.1 and becomes 400x300.
        /// </summary>
        public static string FromImage(int maxWidth, int maxHeight, string path, string destinationFolder, System.Drawing.Imaging.ImageFormat preferedFormat)
        {
            using (System.Drawing.Image img = System.Drawing.Image.FromFile(path))
            {
                // Hace la conversión replicando la relación ancho/alto de la foto.
                double widthRatio = (double)maxWidth / img.Width;
                double heightRatio = (double)maxHeight / img.Height;
                double ratio = Math.Min(widthRatio, heightRatio);
                int newWidth = (int)(img.Width * ratio);
                int newHeight = (int)(img.Height * ratio);

                // Comprueba el formato del fichero (PNG y GIF se guardan en PNG)
                using (FileStream fs = File.OpenRead(path))
                {
                    // The format is taken from the file header, not the extension.
                    FileType type = GetKnownFileType(fs);
                    if (type == FileType.Png || type == FileType.Gif)
                    {
                        preferedFormat = System.Drawing.Imaging.ImageFormat.Png;
                    }
                }

                // Gera un nome aleatorio non repetido.
                string temporalFileName = null;
                do
                {
                    // Repeats until the random name is not already in the destination folder.
                    temporalFileName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + "." + preferedFormat.ToString();
                }
                while (File.Exists(Path.Combine(destinationFolder, temporalFileName)));

                using (System.Drawing.Bitmap newImage = new System.Drawing.Bitmap(newWidth, newHeight))
                {
                    using (System.Drawing.Graphics newImageGraphics = System.Drawing.Graphics.FromImage(newImage))
                    {
                        // Gera a miniatura.
                        newImageGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                        newImageGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                        newImageGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        newImageGraphics.DrawImage(img, 0, 0, newWidth, newHeight);
                    }
                    newImage.Save(Path.Combine(destinationFolder, temporalFileName), preferedFormat);
                }
                return temporalFileName;
            }
        }

        /// <summary>
        /// Takes the frame at 3 s, so shorter videos produce no image, and then the destination is
        /// left as it was.
        /// </summary>
        public static void FromVideo(string path, string destination)
        {
            string pathJpeg = Path.ChangeExtension(destination, ".jpg");
            // Dados os maiores problemas que dá o ffmpeg.exe se está ensamblado como resource, asegurámonos de colocar o EXE na carpeta do Perseo,
            // evitando así problemas de protecço no Windows 10 ao primeiro arranque de cada parte do Perseo (libImportPresentation, libImportMediaPlaylist, ...)
            string ffmpegExePath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location), "ffmpeg.exe");
            string ffmpegArgs = string.Format(" -i \"{0}\" -ss 00:00:03.000 -vframes 1 \"{1}\"", path, pathJpeg);
            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                FileName = ffmpegExePath,
                Arguments = ffmpegArgs
            };
            using (System.Diagnostics.Process p = new System.Diagnostics.Process
            {
                StartInfo = psi
            })
            {
                p.Start();
                // Dá 5 segundos para que remate o FFMpeg, en caso contrario corta o programa.
                p.WaitForExit(5000);
            }
            if (!File.Exists(pathJpeg))
                return;
            // A destination that already ends in .jpg is the file ffmpeg wrote, so it stays.
            if (string.Equals(pathJpeg, destination, StringComparison.OrdinalIgnoreCase))
                return;
            // Removes an existing destination file first, since File.Move does not overwrite.
            if (File.Exists(destination))
            {
                // Xa hay ficheiro previo, training Preview, presentation MediaOut (por DFSP ou bin)
                File.Delete(destination);
            }
            File.Move(pathJpeg, destination);
        }

        public enum FileType
        {
            /// <summary>
            /// Indicates that the file signature could not be determined.
            /// </summary>
            Unknown,

            /// <summary>
            /// Indicates a .jpg file.
            /// </summary>
            Jpeg,

            /// <summary>
            /// Indicates a .bmp file.
            /// </summary>
            Bmp,

            /// <summary>
            /// Indicates a .gif file.
            /// </summary>
            Gif,

            /// <summary>
            /// Indicates a .png file.
            /// </summary>
            Png,

            /// <summary>
            /// Indicates a .pdf file.
            /// </summary>
            Pdf
        }

        private static readonly Dictionary<FileType, byte[]> KNOWN_FILE_HEADERS = new Dictionary<FileType, byte[]>()
        {
            {FileType.Jpeg, new byte[]{ 0xFF, 0xD8 } },
            {FileType.Bmp, new byte[]{ 0x42, 0x4D } },
            {FileType.Gif, new byte[]{ 0x47, 0x49, 0x46 } },
            {FileType.Png, new byte[]{ 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A } },
            {FileType.Pdf, new byte[]{ 0x25, 0x50, 0x44, 0x46 } }
        };

        /// <summary>
        /// Detect a known file type from the first few bytes of a file.
        /// </summary>
        /// <param name="data">Stream containing data to test.</param>
        /// <returns>An enum value representing the type of file, or Unknown if the file could not be determined.</returns>
        /// <remarks>The current position of the stream will be reset to 0 when the function is complete.</remarks>
        public static FileType GetKnownFileType(Stream data)
        {
            // Rewinds before each signature check, because each read moves the stream position; a
            // file shorter than a signature leaves zero bytes in the buffer, so that check fails.
            foreach (var kvp in KNOWN_FILE_HEADERS)
            {
                data.Seek(0, SeekOrigin.Begin);
                var header = new byte[kvp.Value.Length];
                data.Read(header, 0, kvp.Value.Length);
                if (header.SequenceEqual(kvp.Value))
                {
                    return kvp.Key;
                }
            }
            data.Seek(0, SeekOrigin.Begin);
            return FileType.Unknown;
        }
    }
}
