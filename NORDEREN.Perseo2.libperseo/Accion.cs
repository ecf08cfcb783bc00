/*
 * Describes one step of a cell's sequence and carries it out. Code selects the kind of step
 * through tipoAccion, and Soltar dispatches on that kind: DMX lighting, sound, video, slide shows,
 * web pages, speech, jumps, timed waits, infrared or RF sends on the shared CDvX device, or named
 * RF and lighting devices. Each kind of step reads only its own subset of the properties. Every
 * Soltar call, from any instance, runs one at a time under a static lock. The even/odd infrared
 * toggle is also static. The static helpers resolve device names against the current user's device
 * lists, with general-device fallbacks.
 */
using NORDEREN.CentralDeviceV2;
using NORDEREN.libUtil;
using NORDEREN.Perseo2.libMM;
using NORDEREN.Perseo2.PerseoGui.src;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.libperseo
{
    [Serializable]
    public class Accion
    {
        public String Name { get; set; }

        public int Code { get; set; }

        public int Duration { get; set; }

        public IR Ir { get; set; }

        public String Playlist { get; set; }

        /// <summary>
        /// Slide show images for the VLC branch; when non-empty, the slide show starts in addition
        /// to whatever the video, web or single-file branch then plays.
        /// </summary>
        public List<String> Carrusel { get; set; }

        /// <summary>
        /// When non-empty, the VLC branch plays this list instead of Playlist.
        /// </summary>
        public List<String> videoPlaylist { get; set; }

        /// <summary>
        /// When non-empty, the SOUND branch plays this list instead of Playlist.
        /// </summary>
        public List<String> audioPlaylist { get; set; }

        public String Slave { get; set; }

        public int ImgDuration { get; set; }

        public String Text2Speech { get; set; }

        private Media.MultimediaScreen _mediaScreen;
        public Media.MultimediaScreen MediaScreen
        {
            get
            {
                return _mediaScreen;
            }
            set
            {
                _mediaScreen = value;
            }
        }

        private Media.MultimediaAdjust _mediaAdjust;
        public Media.MultimediaAdjust MediaAdjust
        {
            get
            {
                return _mediaAdjust;
            }
            set
            {
                _mediaAdjust = value;
            }
        }


        public Boolean Mute { get; set; }

        public Boolean Loop { get; set; }

        public Boolean KeepOtherSoundsAlive;

        /// <summary>
        /// Read only by the VLC branch, which then calls Media.Sound with an empty playlist before
        /// starting the new media.
        /// </summary>
        public Boolean StopSoundActions;

        public Boolean FadeToBlack { get; set; }

        /// <summary>
        /// Target handed to Perseo.Instance.Jumper.Jump; the JUMP step does nothing when no jumper
        /// is set.
        /// </summary>
        public int JumpCell { get; set; }

        public string BannerText { get; set; }

        public string BannerImageSource { get; set; }

        /// <summary>
        /// Used as a selector in Soltar: DMX.DEVICE resolves the channel from DMXDevice, 1 uses the
        /// general device, and any other value leaves the channel at 0 with an empty config.
        /// </summary>
        public Int32 DMXChannel { get; set; }

        public String DMXDevice { get; set; }

        public ColorEx ColorRGB { get; set; }

        /// <summary>
        /// DMXAuto, DMXAudio, DMXRotate and DMXIntermittency are tested in that order, so the first
        /// one set wins; with none set, ColorRGB is applied.
        /// </summary>
        public Boolean DMXAuto { get; set; }

        public Boolean DMXAutoSmooth { get; set; }

        public Boolean DMXAutoSaturate { get; set; }

        public Boolean DMXRotate { get; set; }

        public Boolean DMXAudio { get; set; }

        public Int32 DMXAudioMode { get; set; }

        public Boolean DMXIntermittency { get; set; }

        public ColorEx TransColor1 { get; set; }

        public ColorEx TransColor2 { get; set; }

        /// <summary>
        /// These four times and the two TransColor values are passed unchanged to
        /// IntermittencyDMX.Intermittency.
        /// </summary>
        public decimal TimeWaitColor1 { get; set; }

        public decimal TimeWaitColor2 { get; set; }

        public decimal TimeTransColor1 { get; set; }

        public decimal TimeTransColor2 { get; set; }

        public int Pin { get; set; }

        public string RFDevice { get; set; }

        public string RFAction { get; set; }

        /// <summary>
        /// Mode passed to CustomSpeechRecognizer.accionCambiarModo by SPEECHRECOGNITION steps.
        /// </summary>
        public int RecognitionMode { get; set; }

        /// <summary>
        /// tipoAccion matches these exact values before it tests ranges. That is why 255, 222 and
        /// 111 never count as RF codes, while other positive codes below CODE_RF_HOLD are RF and
        /// codes from CODE_RF_HOLD up are RF_HOLD.
        /// </summary>
        public const Int32 CODE_IR_PAR_IMPAR = -1;

        public const Int32 CODE_WAIT = 255;

        public const Int32 CODE_RF_HOLD = 128;

        public const Int32 CODE_VLC = -200;

        public const Int32 CODE_DMX = -300;

        public const Int32 CODE_SOUND = -333;

        public const Int32 CODE_JUMP = -666;

        public const Int32 CODE_DEVICE = -111;

        public const Int32 CODE_SPEECH = 222;

        public const Int32 CODE_SPEECHRECOGNITION = 111;

        public const Int32 CODE_IR = 0;

        private static CDvX cx = null;

        /// <summary>
        /// Caches Perseo.Instance.CDvx the first time an IR, RF or DEVICE step needs it, so a later
        /// replacement is not seen here. The DMX branch, by contrast, reads Perseo.Instance.CDvx
        /// directly each time.
        /// </summary>
        private static CDvX cdvx
        {
            get
            {
                if (cx == null)
                {
                    cx = Perseo.Instance.CDvx;
                }

                return cx;
            }
        }

        /// <summary>
        /// Static, so a Soltar on any Accion waits until every other one has finished, including a
        /// WAIT step sleeping inside the lock.
        /// </summary>
        static private Object locker = new Object();

        private enum Tipo
        {
            RF, RF_HOLD, IR, IR_EO, WAIT, VLC, DMX, SOUND, JUMP, DEVICE, SPEECH, SPEECHRECOGNITION
        }

        static private bool _impar = false;

        /// <summary>
        /// Each read returns the current flag and flips it, so consecutive reads give false, true,
        /// false and so on; the flag is shared by every IR_EO step.
        /// </summary>
        private static bool Impar
        {
            get
            {
                bool b = _impar;
                _impar = !_impar;
                return b;
            }
        }

        public Accion(String name, int code, int duration, IR ir, String playlist, String slave, int imgDuration, Boolean dmxAutoSmooth, Boolean dmxAutoSaturate, int dmxChannel, string bannerText, string bannerImgSource)
		{
			Name = name;
			Code = code;
			Duration = duration;
			Ir = ir;
			Playlist = playlist;
            Slave = slave;
            ImgDuration = imgDuration;
            DMXAutoSmooth = dmxAutoSmooth;
            DMXAutoSaturate = dmxAutoSaturate;
            DMXChannel = dmxChannel;
            BannerText = bannerText;
            BannerImageSource = bannerImgSource;
        }

		public Accion(String name, int code, int duration, IR ir)
            : this(name, code, duration, ir, null, null, 0, false, false, 0, null, null) { }

		/// <summary>
		/// Supplies an empty IR so Soltar can read Ir.Par without checking Ir itself.
		/// </summary>
		public Accion(String name, int code, int duration) : this(name, code, duration, new IR()) { }

		/// <summary>
		/// Defaults to a zero-length WAIT with DMXChannel 1, which Soltar treats as the general DMX
		/// device.
		/// </summary>
		public Accion()
            : this("", CODE_WAIT, 0, new IR(), null, null, 0, true, true, 1, null, null) { }

        /// <summary>
        /// Only Ir is deep-copied through Util.DeepClone; after MemberwiseClone, the list
        /// properties are shared between the copy and the original.
        /// </summary>
        public Accion Clone()
        {
            Accion a = (Accion)this.MemberwiseClone();
            a.Ir = (IR) Util.DeepClone(this.Ir);

            return a;
        }

        /// <summary>
        /// Groups the kinds into family names; Celda compares against "WAIT" to decide whether to
        /// wait on its timer instead of calling Soltar.
        /// </summary>
        public String Familia()
        {
            switch (tipoAccion(Code))
            {
                case Tipo.IR:
                case Tipo.IR_EO:
                    return "IR";
                case Tipo.RF:
                case Tipo.RF_HOLD:
                    return "RF";
                case Tipo.WAIT:
                    return "WAIT";
                case Tipo.VLC:
                    return "VLC";
                case Tipo.DMX:
                    return "DMX";
                case Tipo.SOUND:
                    return "SOUND";
                case Tipo.JUMP:
                    return "JUMP";
                case Tipo.DEVICE:
                    return "DEVICE";
                case Tipo.SPEECH:
                    return "SPEECH";
                case Tipo.SPEECHRECOGNITION:
                    return "SPEECHRECOGNITION";
                default:
                    return "RF";
            }
        }

		/// <summary>
		/// Press half of the press/release pair; it only logs, and all the work happens in Soltar.
		/// </summary>
		public void Pulsar() 
		{
			Logger.GetInstance().Debug("In > "+Name);
		}

		/// <summary>
		/// Carries out the step for the kind tipoAccion gives for Code. The IR branches return from
		/// inside the lock when their codes are missing; that releases the lock but skips the
		/// closing log lines.
		/// </summary>
		public void Soltar() 
		{
			Logger.GetInstance().Debug("In > "+Name);

            lock(locker)
            {
                Logger.GetInstance().Debug("Locker in");

                DateTime t1;

                switch(tipoAccion(Code))
                {
                    case Tipo.JUMP:
                        if (Perseo.Instance.Jumper != null)
                        {
                            Perseo.Instance.Jumper.Jump(JumpCell);
                        }
                        break;

                    case Tipo.DMX:
                        // Channel 0 and an empty config remain when DMXChannel is neither
                        // DMX.DEVICE nor 1.
                        int dmxChannel = 0;
                        List<string> dmxConfig=new List<String>();
                        switch (DMXChannel)
                        {
                            case DMX.DEVICE:
                                dmxChannel = getDmxChannelFromDevice(DMXDevice);
                                dmxConfig = getDmxConfigFromDevice(DMXDevice);        
                                break;
                            case 1:
                                dmxChannel = DMX.getDmxChannelFromGeneralDevice();
                                dmxConfig = DMX.GetGeneralConfig();
                                break;
                        }

                        // Without a licence for DMX channels, every DMX step is forced onto
                        // channel 0.
                        if(!Perseo.Instance.License.hasDMXChannels()){
                            dmxChannel = 0;
                        }

                        if (dmxChannel == DMX.TODOS)
                        {
                            AutoDMX.Stop();
                            AudioDMX.Stop();
                            RotateDMX.StopAll();
                            IntermittencyDMX.StopAll();
                            TransDMX.StopAll();
                        }
                        RotateDMX.Stop(getDeviceId(DMXDevice));
                        TransDMX.Stop(getDeviceId(DMXDevice));
                        IntermittencyDMX.Stop(getDeviceId(DMXDevice));
                        if (dmxChannel == AutoDMX.Channel)
                        {
                            AutoDMX.Stop();
                        }
                        if (dmxChannel == AudioDMX.Channel)
                        {
                            AudioDMX.Stop();
                        }
                        if (AutoDMX.Channel == DMX.TODOS)
                        {
                            AutoDMX.Stop();
                        }
                        if (AudioDMX.Channel == DMX.TODOS)
                        {
                            AudioDMX.Stop();
                        }

                        // With a CDv1 device, every rotate, intermittency and transition effect is
                        // stopped, whatever device it belongs to.
                        if (Perseo.Instance.CDvx.GetType() == typeof(CDv1))
                        {
                            RotateDMX.StopAll();
                            IntermittencyDMX.StopAll();
                            TransDMX.StopAll();
                        }

                        if (DMXAuto)
                        {
                            AutoDMX.Start(dmxChannel, dmxConfig, Media.GetScreenBounds(MediaScreen), DMXAutoSmooth, true); 
                        }
                        else if(DMXAudio){
                            AudioDMX.Start(dmxChannel, dmxConfig, DMXAudioMode);
                        }
                        else if (DMXRotate)
                        {
                            RotateDMX.Rotate(dmxChannel, dmxConfig, getDeviceId(DMXDevice));
                        }
                        else if (DMXIntermittency)
                        {
                            IntermittencyDMX.Intermittency(dmxChannel, dmxConfig, TransColor1, TransColor2, TimeWaitColor1, TimeWaitColor2, TimeTransColor1, TimeTransColor2, getDeviceId(DMXDevice));
                        }
                        else {
                            // Plain colour: after DMX is reopened, a Duration of 0 or less sets
                            // ColorRGB at once, while a positive Duration is handed to
                            // TransDMX.TransitionTo as the fade length.
                            DMX.ReOpen();
                            if (Duration <= 0)
                            {
                                DMX.RGB(dmxChannel, dmxConfig, ColorRGB.Color.R, ColorRGB.Color.G, ColorRGB.Color.B, true, false);
                            }
                            else {
                                TransDMX.TransitionTo(ColorRGB.Color, dmxChannel, dmxConfig, Duration, getDeviceId(DMXDevice));
                            }
                            
                        }
                        
                       break;

                    case Tipo.SOUND:
                        if (audioPlaylist!=null && audioPlaylist.Count > 0)
                        {
                            Media.AudioPlaylistStart(audioPlaylist, Loop, KeepOtherSoundsAlive);
                        }
                        else
                        {
                            Media.Sound(Playlist, Loop, KeepOtherSoundsAlive);
                        }                        
                        break;
                    case Tipo.SPEECH:
                        TextToSpeech.Speech(Text2Speech);
                        break;
                    case Tipo.SPEECHRECOGNITION:
                        CustomSpeechRecognizer.accionCambiarModo(RecognitionMode);
                        break;

                    case Tipo.VLC:
                        // Null becomes empty so the StartsWith checks below cannot throw.
                        if (Playlist==null)
                        {
                            Playlist = "";
                        }

                        // The slide show already running on this screen is stopped before any new
                        // media starts there.
                        Media.SlideShowStop(MediaScreen);

                        if (StopSoundActions)
                        {
                            Media.Sound("", false, false);
                        }

                        if (Carrusel!=null && Carrusel.Count>0)
                        {
                            Media.SlideShowStart(MediaScreen, Carrusel, ImgDuration, Loop, (int)MediaAdjust, !Perseo.Instance.License.hasLicense(), BannerText, BannerImageSource);
                        }

                        if (videoPlaylist != null && videoPlaylist.Count > 0)
                        {
                            Media.VideoPlaylistStart(MediaScreen, videoPlaylist, Mute, Loop, !Perseo.Instance.License.hasLicense(), (int)MediaAdjust, FadeToBlack, BannerText, BannerImageSource);
                        }
                        else if (Playlist.StartsWith("http://") || Playlist.StartsWith("https://"))
                        {
                            Media.Web(MediaScreen, Playlist, 
                                      !Perseo.Instance.License.hasLicense(), Loop, 
                                      BannerText, BannerImageSource);
                        }
                        else
                        {
                            Media.PlayAdjusted(MediaScreen, Playlist, Mute, Loop,
                                       !Perseo.Instance.License.hasLicense(),
                                       (int)MediaAdjust, FadeToBlack, BannerText, BannerImageSource);
                        }
                        break;

                    // Blocks the calling thread for Duration milliseconds while holding the lock;
                    // Celda avoids this by waiting on its own timer for WAIT steps.
                    case Tipo.WAIT:
                        Logger.GetInstance().Debug("Inicio WAIT ");
                        System.Threading.Thread.Sleep(Duration);
                        Logger.GetInstance().Debug("Fin WAIT ");
                        break;

                    case Tipo.IR:
                        if (Ir.Par == null)
                        {
                            //No hay nada que hacer
                            return;
                        }
                        // Sends Ir.Par repeatedly until Duration milliseconds have passed. The
                        // do-while sends at least once, so a Duration of 0 or less gives a single
                        // send. Sleep(0) only yields the rest of the time slice.
                        t1 = DateTime.Now;
                        do
                        {
                            cdvx.Ir(Ir.Par);
                            System.Threading.Thread.Sleep(0);

                            TimeSpan ts = DateTime.Now.Subtract(t1);

                            if (ts.TotalMilliseconds >= Duration)
                            {
                                break;
                            }

                        }while(true);
                        break;

                    case Tipo.IR_EO:
                        if (Ir.Par==null || Ir.Impar==null)
                        {
                            //No hay nada que hacer
                            return;
                        }

                        t1 = DateTime.Now;

                        do
                        {
                            // Because Impar flips on every read, sends alternate between Impar and
                            // Par within the loop and also carry the alternation over into the
                            // next IR_EO step.
                            if (Impar)
                            {
                                cdvx.Ir(Ir.Impar);
                            }
                            else
                            {
                                cdvx.Ir(Ir.Par);
                            }
                            
                            System.Threading.Thread.Sleep(0);

                            TimeSpan ts = DateTime.Now.Subtract(t1);

                            if (ts.TotalMilliseconds >= Duration)
                            {
                                break;
                            }

                        }while(true);
                        break;

                    case Tipo.RF_HOLD:
                        Logger.GetInstance().Debug("Inicio RF duración fija");
                        // Sends the code and immediately calls RfStop, unlike the plain RF case,
                        // which sends without RfStop.
                        cdvx.Rf((byte)Code);
                        cdvx.RfStop();
                        Logger.GetInstance().Debug("Fin RF duración fija");
                        break;

                    case Tipo.RF:
                        cdvx.Rf((byte)Code);
                        break;

                    case Tipo.DEVICE:
                        // A non-zero code from a matching RF device or a lighting device's IR
                        // effect is sent like an RF code, with RfStop for codes at or above
                        // CODE_RF_HOLD as in RF_HOLD. Zero means no code was found, so the named
                        // lighting device is asked to play RFAction as an effect.
                        int rf_code = getRfCodeFromDevice(RFDevice, RFAction);
                        if (rf_code != 0)
                        {
                            cdvx.Rf((byte)rf_code);
                            if (rf_code >= CODE_RF_HOLD)
                            {
                                cdvx.RfStop();
                            }                            
                        }
                        else
                        {
                            LumineaDevice dev = Perseo.Instance.User.LumineaDevices.Find(d => d.Name == RFDevice);
                            if (dev != null)
                            {
                                dev.SendEffect(RFAction);
                            }
                        }
                        break;
                }

                Logger.GetInstance().Debug("Locker out");
            }

			Logger.GetInstance().Debug("Out");
		}

        /// <summary>
        /// Exact codes are tested before the ranges, and codes that match no constant and are not
        /// positive fall through to WAIT; for example, -5 gives WAIT and 50 gives RF.
        /// </summary>
        private static Tipo tipoAccion(int code)
        {
            if (code==CODE_DMX)
            {
                return Tipo.DMX;
            }

            if (code==CODE_VLC)
            {
                return Tipo.VLC;
            }

            if(code==CODE_SOUND)
            {
                return Tipo.SOUND;
            }

            if (code == CODE_JUMP)
            {
                return Tipo.JUMP;
            }

            if (code == CODE_WAIT)
            {
                return Tipo.WAIT;
            }

            if (code==CODE_IR)
            {
                return Tipo.IR;
            }

            if (code==CODE_IR_PAR_IMPAR)
            {
                return Tipo.IR_EO;
            }

            if (code==CODE_DEVICE)
            {
                return Tipo.DEVICE;
            }

            if (code == CODE_SPEECH)
            {
                return Tipo.SPEECH;
            }
            if (code == CODE_SPEECHRECOGNITION)
            {
                return Tipo.SPEECHRECOGNITION;
            }

            if (code > 0 && code < CODE_RF_HOLD)
            {
                return Tipo.RF;
            }

            if (code >= CODE_RF_HOLD)
            {
                return Tipo.RF_HOLD;
            }

            return Tipo.WAIT;
        }

        /// <summary>
        /// Lighting devices are searched before DMX devices and the first name match wins; an
        /// unknown name falls back to the general DMX device's channel.
        /// </summary>
        public static int getDmxChannelFromDevice(string name)
        {
            foreach (LumineaDevice lum in Perseo.Instance.User.LumineaDevices)
            {
                if (lum.Name == name) return lum.getLightingDevice().Code;
            }
            foreach (Device dev in Perseo.Instance.User.DmxDevices)
            {
                if (dev.Name == name) return dev.Code;
            }
            return DMX.getDmxChannelFromGeneralDevice();
        }

        /// <summary>
        /// DMX devices come first here, and match only when their Extra is a List&lt;string&gt;;
        /// then a lighting device returns its lighting device's Extra; otherwise the general config
        /// is returned.
        /// </summary>
        public static List<String> getDmxConfigFromDevice(string name)
        {
            foreach (Device dev in Perseo.Instance.User.DmxDevices)
            {
                if (dev.Name == name && dev.Extra != null && dev.Extra is List<string>) return (List<string>)dev.Extra;
            }
            foreach (LumineaDevice lum in Perseo.Instance.User.LumineaDevices)
            {
                if (lum.Name == name) return (List<string>)lum.getLightingDevice().Extra;
            }
            return DMX.GetGeneralConfig();
        }

        /// <summary>
        /// Uses the same search order as getDmxConfigFromDevice: DMX devices yield their Code as
        /// text, lighting devices their Id, and an unmatched name gives "1".
        /// </summary>
        public static String getDeviceId(string name)
        {
            foreach (Device dev in Perseo.Instance.User.DmxDevices)
            {
                if (dev.Name == name && dev.Extra != null && dev.Extra is List<string>) return dev.Code.ToString();
            }
            foreach (LumineaDevice lum in Perseo.Instance.User.LumineaDevices)
            {
                if (lum.Name == name) return lum.Id;
            }

            return "1";
        }

        /// <summary>
        /// Matches an RF device by name and by an Extra string equal to extra, then a lighting
        /// device's IR effect code. It returns 0 when nothing matches, and Soltar's DEVICE branch
        /// then sends an effect instead.
        /// </summary>
        public static int getRfCodeFromDevice(string name, string extra)
        {
            foreach (Device dev in Perseo.Instance.User.RfDevices)
            {
                if (dev.Name == name && dev.Extra is string && (string)dev.Extra == extra) return dev.Code;
            }
            foreach (LumineaDevice lum in Perseo.Instance.User.LumineaDevices)
            {
                if (lum.Name == name) return lum.GetIREffectCode(extra);
            }
            return 0;
        }

    }
}
