/*
 * Represents one button whose list of Accion steps plays after it is released. Play, the press, is
 * debounced by a static 500 ms gate shared by all cells and stops the timer of whichever cell is
 * running. Stop, the release, acts only after an accepted Play: it makes this cell the running one
 * and starts a WinForms timer. Each tick runs one step through Pulsar and Soltar, then reschedules
 * itself; WAIT steps are handled with a longer interval rather than a sleep. The remaining methods
 * clone cells, resolve the image path and pick a thumbnail from the last step's media.
 */
using NORDEREN.Perseo2.libMM;
using NORDEREN.libUtil;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;

namespace NORDEREN.Perseo2.libperseo
{
    [Serializable]
    public class Celda
    {
        /// <summary>
        /// Set by Stop and cleared after the last step; when another cell's Play is accepted, this
        /// cell's timer is stopped.
        /// </summary>
        public static Celda RunningCelda = null;

        public string Name { get; set; }

        public int Anchura { get; set; }

        public int Altura { get; set; }

        public int IdIcono { get; set; }

        public ColorEx ColorIcono { get; set; }

        public ColorEx ColorFondo { get; set; }

        public ColorEx ColorTexto { get; set; }
        
        public string PathImagen { get; set; }
        
        public Boolean Visible { get; set; }

        public Boolean Flat { get; set; }

        public List<Accion> Acciones { get; set; }

        public List<string> ComandosVoz { get; set; }

        public FontEx Formato { get; set; }

        public string Sound { get; set; }

        public ulong Rfid { get; set; }

        /// <summary>
        /// Gap in milliseconds between consecutive steps, also added after each WAIT.
        /// </summary>
        const int TIMER_INTERVAL_NEXT = 100;

        private const int TIMER_ANTIREBOTES = 500;

        /// <summary>
        /// Shared by all cells together with isReady; while isReady is false, every Play is
        /// ignored.
        /// </summary>
        private static System.Timers.Timer timerAR;

        private Boolean isPressed = false;

        /// <summary>
        /// Not serialized, so a deserialized cell has no timer until Stop calls resetTimer; Kill
        /// and resetTimer both check for null.
        /// </summary>
        [NonSerialized]
        private System.Windows.Forms.Timer timer;

        /// <summary>
        /// Index of the next step to run in Acciones.
        /// </summary>
        private int queAccion;

        private static Boolean isReady = true;

        /// <summary>
        /// While the gate is open, returns true and closes it for TIMER_ANTIREBOTES milliseconds;
        /// while it is closed, returns false. The timer is created on first use and reused
        /// afterwards.
        /// </summary>
        private static Boolean AntiRebotes()
        {
            if (!Celda.isReady) return false;

            if (Celda.timerAR == null)
            {
                Celda.timerAR = new System.Timers.Timer(TIMER_ANTIREBOTES);
                Celda.timerAR.Elapsed += new ElapsedEventHandler(timerAR_Elapsed);
            }

            Celda.isReady = false;
            Celda.timerAR.Enabled = true;

            return true;
        }

        /// <summary>
        /// Runs on a thread-pool thread because this is a System.Timers.Timer; stopping it keeps it
        /// from firing again before the next accepted Play.
        /// </summary>
        static private void timerAR_Elapsed(Object sender, ElapsedEventArgs e)
        {
            Logger.GetInstance().Debug("timerAR_Elapsed");
            Celda.timerAR.Stop();
            Celda.isReady = true;
        }

        public Celda(string name, int anchura, int altura, int idIcono, Color colorIcono, Color colorFondo, string pathImagen, Boolean visible, Boolean flat, List<Accion> acciones, FontEx formato, string sound, Color colorTexto)
		{
			Name = name;
			Anchura = anchura;
			Altura = altura;
			IdIcono = idIcono;
			ColorIcono = colorIcono;
			ColorFondo = colorFondo;
			PathImagen = pathImagen;
			Visible = visible;
			Flat = flat;
			Acciones = acciones;
			Formato = formato;
			Sound = sound;
            ColorTexto = colorTexto;
            ComandosVoz = new List<string>();
            Rfid = Celda.GetLongAleat();

            timer = new System.Windows.Forms.Timer();
            timer.Tick += new EventHandler(timer_Tick);
		}

        /// <summary>
        /// Fills eight bytes from a Random seeded with a new Guid's hash and reads them as a ulong,
        /// so any 64-bit value, including 0, can result.
        /// </summary>
        private static ulong GetLongAleat()
        {
            byte[] buffer = new byte[8]; // For samller integers, use 4 bytes instead

            Random rnd = new Random(Guid.NewGuid().GetHashCode());
            rnd.NextBytes(buffer);
            ulong randomNumber = BitConverter.ToUInt64(buffer, 0);

            return randomNumber;
        }

		/// <summary>
		/// The default cell has no name, no actions and a 12-point sans-serif font; Stop does
		/// nothing for it until Acciones is set.
		/// </summary>
		public Celda() : this(null, 1, 1, 0, Color.Black, Color.White, null, true, false, null, new FontEx(new Font(FontFamily.GenericSansSerif, 12)), null, Color.Black) { }

		public void Play()
		{
            // Speech is stopped even when the debounce then rejects the press.
            TextToSpeech.StopAll();

            Logger.GetInstance().Debug("In - " + this.Name);

            if (!Celda.AntiRebotes())
            {
                Logger.GetInstance().Debug("Out AntiRebotes()");
                return;
            }

            // Only an accepted Play arms the following Stop.
            this.isPressed = true;

            if (Celda.RunningCelda != null)
            {
                Celda.RunningCelda.Kill();
            }

            Logger.GetInstance().Debug("Out - " + this.Name);
        }

		public void Stop()
		{
            Logger.GetInstance().Debug("In - " + this.Name);

            if(!isPressed)
            {
                Logger.GetInstance().Debug("Out (!isPressed)");
                return;
            }

			// A hidden cell or a cell without actions consumes the press without running anything.
			if(Visible && Acciones!=null)
			{
                Celda.RunningCelda = this;
                
				queAccion = 0;
			                
                // The fresh timer has a 1 ms interval, so the first step runs almost at once.
                resetTimer();
                timer.Start();
			}

            isPressed = false;

            Logger.GetInstance().Debug("Out - " + this.Name);
        }

        /// <summary>
        /// Stops and disposes the previous timer before creating a new one, so the new sequence
        /// starts on its own timer.
        /// </summary>
        private void resetTimer()
        {
			if(timer!=null)
			{
				timer.Stop();
				timer.Dispose();
			}
            timer = new System.Windows.Forms.Timer();
            timer.Tick += new EventHandler(timer_Tick);
            timer.Interval = 1;
        }

		/// <summary>
		/// Ticks arrive on the UI thread. The timer is stopped first and restarted with a new
		/// interval, so steps never overlap. Example: steps IR, WAIT 2000 and RF run at about 1 ms,
		/// 101 ms (the WAIT only sets an interval of 2100) and 2201 ms, and a final tick 100 ms
		/// later clears RunningCelda.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
            Logger.GetInstance().Debug("In");

            timer.Stop();

			if(queAccion<Acciones.Count)
			{
				if(Acciones[queAccion].Familia()!="WAIT")
				{
                    Acciones[queAccion].Pulsar();
                    Acciones[queAccion].Soltar();
                    timer.Interval = TIMER_INTERVAL_NEXT;
				}
				else
				{
                    Logger.GetInstance().Debug("Acción tipo WAIT, esperar por timer");
                    timer.Interval = Acciones[queAccion].Duration + TIMER_INTERVAL_NEXT;
                }

				queAccion++;
                timer.Start();
            }
			else
			{
                Celda.RunningCelda = null;
            }

            Logger.GetInstance().Debug("Out");
        }

		/// <summary>
		/// Only stops the timer; queAccion and RunningCelda are left as they are, and the next Stop
		/// resets both.
		/// </summary>
		public void Kill()
		{
			if(timer!=null)
			{
				timer.Stop();
				Logger.GetInstance().Debug("Timer stopped");
			}
		}

        /// <summary>
        /// Acciones and ComandosVoz are deep-copied; the timer and other reference fields remain
        /// shared with the original.
        /// </summary>
        public Celda Clone()
        {
            Celda o = (Celda)MemberwiseClone();
            o.Acciones = (List<Accion>) Util.DeepClone(this.Acciones);
            o.ComandosVoz = (List<string>) Util.DeepClone(this.ComandosVoz);
         
            return o;
        }

        /// <summary>
        /// A path with no directory separator is taken as relative to Perseo.PATH_USER; for
        /// example, "foto.png" becomes PATH_USER combined with "foto.png". A null or empty path
        /// gives null.
        /// </summary>
        public string GetFullPathImage()
        {
            if (string.IsNullOrEmpty(PathImagen)) return null;

            if (!(PathImagen.Contains(System.IO.Path.DirectorySeparatorChar.ToString())))
            {
                return System.IO.Path.Combine(Perseo.PATH_USER, this.PathImagen);
            }
            else
            {
                return this.PathImagen;
            }
        }

        /// <summary>
        /// Fills in an image, icon or name only for a cell with no icon, no image and at least one
        /// action. It uses the last action: its Playlist first, else its first video, else its
        /// first slide show image. Extensions are compared in upper case, and each later check
        /// matches only the extension set by the chosen branch, since Contains(null) is false.
        /// </summary>
        public static void AddCellThumbnail(Celda celda)
        {
            List<string> imageExtensions = new List<String>() { ".JPG", ".JPEG", ".GIF", ".PNG", ".BMP" } ;
            List<string> videoExtensions = new List<String>() { ".AVI", ".MP4", ".MPG", ".WMV", ".MOV", ".MKV", ".MPEG" };
            List<string> soundExtensions = new List<String>() { ".WAV", ".MP3", ".MPA", ".WMA" };

            if (celda == null) return;
            if (celda.IdIcono != 0) return;
            if (!string.IsNullOrEmpty(celda.PathImagen)) return;
            if (celda.Acciones == null || celda.Acciones.Count == 0) return;

            string playList = celda.Acciones[celda.Acciones.Count - 1].Playlist;
            string firstVideoPlayList = null;
            string firstCarruselImgPlayList = null;

            if (celda.Acciones[celda.Acciones.Count - 1].videoPlaylist != null && celda.Acciones[celda.Acciones.Count - 1].videoPlaylist.Count > 0)
            {
                firstVideoPlayList = celda.Acciones[celda.Acciones.Count - 1].videoPlaylist[0];
            }

            if (celda.Acciones[celda.Acciones.Count - 1].Carrusel != null && celda.Acciones[celda.Acciones.Count - 1].Carrusel.Count > 0)
            {
                firstCarruselImgPlayList = celda.Acciones[celda.Acciones.Count - 1].Carrusel[0];
            }
            
            string ext = null;
            string carruselExt = null;
            string videoExt = null;

            if (!string.IsNullOrEmpty(playList))
            {
                ext = System.IO.Path.GetExtension(playList).ToUpper();
            }
            else if (!string.IsNullOrEmpty(firstVideoPlayList))
            {
                videoExt = System.IO.Path.GetExtension(firstVideoPlayList).ToUpper();
            }
            else if (!string.IsNullOrEmpty(firstCarruselImgPlayList))
            {
                carruselExt = System.IO.Path.GetExtension(firstCarruselImgPlayList).ToUpper();
            }
            else
            {
                return;
            }

            if (imageExtensions.Contains(ext))
            {
                celda.PathImagen = playList;
                // The name is filled from the file name only when the cell has none.
                if (string.IsNullOrEmpty(celda.Name))
                {
                    celda.Name = System.IO.Path.GetFileNameWithoutExtension(playList);
                }
            }
            else if (videoExtensions.Contains(ext))
            {
                // A video gets a thumbnail written to a new temporary file, which becomes
                // PathImagen.
                string tmpThumb = System.IO.Path.GetTempFileName();

                Thumbnail.FromVideo(playList, tmpThumb);

                celda.PathImagen = tmpThumb;
                if (string.IsNullOrEmpty(celda.Name))
                {
                    celda.Name = System.IO.Path.GetFileNameWithoutExtension(playList);
                }
            }
            else if (soundExtensions.Contains(ext))
            {
                //IdIcono para icono personalizado de sonido
                celda.IdIcono = -24;

                if (string.IsNullOrEmpty(celda.Name))
                {
                    celda.Name = System.IO.Path.GetFileNameWithoutExtension(playList);
                }
            }
            if (videoExtensions.Contains(videoExt))
            {
                string tmpThumb = System.IO.Path.GetTempFileName();

                Thumbnail.FromVideo(firstVideoPlayList, tmpThumb);

                celda.PathImagen = tmpThumb;
                if (string.IsNullOrEmpty(celda.Name))
                {
                    celda.Name = System.IO.Path.GetFileNameWithoutExtension(firstVideoPlayList);
                }
            }
            if (imageExtensions.Contains(carruselExt))
            {
                celda.PathImagen = firstCarruselImgPlayList;
                if (string.IsNullOrEmpty(celda.Name))
                {
                    celda.Name = System.IO.Path.GetFileNameWithoutExtension(firstCarruselImgPlayList);
                }
            }
        }
    }
}
