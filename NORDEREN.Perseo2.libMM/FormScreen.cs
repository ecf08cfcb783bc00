/*
 * Runs full-screen, borderless media windows: one form for each of the first two monitors and,
 * when more than one screen is allowed, a separate form covering the whole virtual desktop. All of
 * them are kept in a static map keyed by screen role, and several roles can point to the same
 * form. The static Show/Start methods look up the form for a role and re-run Init if that form was
 * disposed. They then switch the form's `content` kind, stopping the previous video, web page or
 * picture, and call ClearScreens so the spanning form and the per-monitor forms never show content
 * at once. Video start and stop are serialized by a static lock plus a named mutex, while picture
 * slides cross-fade on a UI timer. Init must run before any other static member is used, and a
 * change in the number of monitors makes the class rebuild every form.
 */
using NORDEREN.libUtil;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace NORDEREN.Perseo2.libMM
{
    public partial class FormScreen : Form
    {
        /// <summary>
        /// Tick interval of the cross-fade timer in ms. Each tick draws one blended frame, so a
        /// smaller value gives more frames per fade.
        /// </summary>
        private const int BLEND_INTERVAL = 10;
        /// <summary>
        /// How often, in ms, the cursor position is polled to decide whether to reveal the cursor
        /// and the close button.
        /// </summary>
        private const int MOUSEMOVE_INTERVAL = 250;

        /// <summary>
        /// Values for `content`. Clear, ShowImage, ShowWeb and videoPlaying branch on it to tear
        /// down the previous kind before a new one is shown.
        /// </summary>
        private const int NOTHING = 0
            , IMAGE = 1
            , VIDEO = 2
            , WEB = 3
            , SLIDESHOW = 4;

        /// <summary>
        /// Taken together with `locker` around Play, Stop and PlayPlaylistElement. Because it is a
        /// named system mutex, it is shared with any other process that opens the same name, not
        /// only with the forms of this process.
        /// </summary>
        private static readonly Mutex mutex = new Mutex(false, "{FDDD561A-A4D3-47b6-BDDC-7989E0F6EACB}");
        /// <summary>
        /// In-process lock taken before the mutex in those methods, so threads of this process
        /// queue on the monitor before they wait on the mutex.
        /// </summary>
        private static readonly object locker = new object();

        /// <summary>
        /// Raised around the programmatic cursor jump in HideMouse. While it is above zero,
        /// TimerMouseMove_Elapsed ignores moves. It is static, so it is shared by every form.
        /// </summary>
        private static int moviendoMouse = 0;

        /// <summary>
        /// Media of the current single video. The loop timer replays it.
        /// </summary>
        private Uri mediaInput;
        /// <summary>
        /// Wanted mute state. It is applied in videoOutChanged when VLC reports video output, not
        /// when Play is called.
        /// </summary>
        private bool _mute;
        /// <summary>
        /// When set, TimerLoopAndFade_Elapsed replays mediaInput shortly before the video ends.
        /// </summary>
        private bool loop;
        /// <summary>
        /// When set, the video control is hidden shortly before the end. Play forces this off
        /// whenever loop is on.
        /// </summary>
        private bool fadeToBlack;
        /// <summary>
        /// Fires shortly before the end of the current video; videoPlaying sets its interval. It is
        /// a System.Timers timer, so Elapsed runs on a pool thread and must marshal to the UI
        /// thread.
        /// </summary>
        private System.Timers.Timer timerLoopAndFade = new System.Timers.Timer();
        /// <summary>
        /// UI-thread timer that drives the cross-fade. Each tick stops it and restarts it only
        /// after drawing, so ticks never overlap.
        /// </summary>
        private readonly Timer timerBlend;
        /// <summary>
        /// Total fade length in ms. The opacity for a tick is elapsed time divided by this value.
        /// </summary>
        private int blendTimeMs;
        private DateTime blendStart;
        /// <summary>
        /// Source and target frames of the fade, already prepared for the fit mode. The last tick
        /// disposes blendFrom and shows blendTo.
        /// </summary>
        private Image blendFrom;
        private Image blendTo;

        /// <summary>
        /// Polls the cursor every MOUSEMOVE_INTERVAL ms for the whole life of the form. It is
        /// started in the constructor and is never stopped by the code here.
        /// </summary>
        private System.Timers.Timer timerMouseMove = new System.Timers.Timer();
        /// <summary>
        /// Last cursor position seen by the poll. A tick does nothing while the cursor stays on
        /// this point.
        /// </summary>
        private Point oldMouseMovePosition = new Point(0, 0);

        /// <summary>
        /// Which of the NOTHING..SLIDESHOW kinds this form is showing now.
        /// </summary>
        private int content;
        /// <summary>
        /// Fit mode, as an int of Media.MultimediaAdjust. blendTwoImages and videoOutChanged read
        /// it.
        /// </summary>
        private int adjust;
        /// <summary>
        /// Set whenever content is shown and cleared by Closing; exposed through IsOpened.
        /// </summary>
        private bool isOpened;
        /// <summary>
        /// Per-form helpers. Init creates them with the form as owner, so every form built by Init
        /// has both.
        /// </summary>
        SlideShow SlideShow = null;
        VideoPlaylist VideoPlaylist = null;

        /// <summary>
        /// Loads pixel.cur from the startup folder on every read, creating a new Cursor each time.
        /// Returns null if the file is missing or cannot be read.
        /// </summary>
        private static Cursor CursorPixel
        {
            get
            {
                try
                {
                    var p = Path.Combine(Application.StartupPath,
                        "pixel.cur");
                    return new Cursor(p);
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Screen role to form. Aliases such as primary→left share one form, so iterating Values
        /// can visit the same form more than once.
        /// </summary>
        static Dictionary<Media.MultimediaScreen, FormScreen> Screens = new Dictionary<Media.MultimediaScreen, FormScreen>();

        /// <summary>
        /// Monitor count recorded at the last Init. The display-settings handler compares the
        /// current count with it.
        /// </summary>
        private static int _screensAvail = 0;
        /// <summary>
        /// maxScreens from the last Init, reused whenever the class rebuilds its forms by itself.
        /// </summary>
        private static int _screensMax = 0;

        /// <summary>
        /// Kept so that a rebuild maps primary and secondary the same way as the first Init.
        /// </summary>
        private static bool isPrimaryOnTheLeft = false;

        /// <summary>
        /// Guards the Gecko start-up, which runs once per process even though Init can run many
        /// times.
        /// </summary>
        private static bool isLibInit = false;
        private static void InitLibraries()
        {
            if (isLibInit)
                return;
            isLibInit = true;

            // The Gecko runtime folder is chosen by process bitness under the startup path.
            var path = Path.Combine(Application.StartupPath,
                Util.Isx64() ? @"lib\ff\x64" : @"lib\ff\x86");
            Gecko.Xpcom.Initialize(path);

            // Browser preferences for media source and fragmented MP4 playback. They are set after
            // Xpcom.Initialize, once per process.
            Gecko.GeckoPreferences.User["media.mediasource.enabled"] = true;
            Gecko.GeckoPreferences.User["media.fragmented-mp4.enabled"] = true;
            Gecko.GeckoPreferences.User["media.fragmented-mp4.exposed"] = true;
            Gecko.GeckoPreferences.User["media.fragmented-mp4.ffmpeg.enabled"] = true;
        }

        /// <summary>
        /// Only a change in monitor count rebuilds the forms. A resolution or position change with
        /// the same count leaves the existing forms and their bounds as they are.
        /// </summary>
        private static void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            if (Screen.AllScreens.Length != _screensAvail)
            {
                Console.WriteLine($">>> _screensMax: {_screensMax}");
                Console.WriteLine($">>> _screensAvail: {_screensAvail}");
                Console.WriteLine($">>> Screen.AllScreens.Length: {Screen.AllScreens.Length}");
                // All forms are hidden and disposed before the rebuild. The handler then detaches
                // itself because Init attaches it again; without that it would be attached twice.
                CloseDisposeAndClearAllScreens();
                SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
                Init(isPrimaryOnTheLeft, _screensMax);
            }
        }

        /// <summary>
        /// Builds the role map from the current monitors. Example: a monitor at X=-1920 and the
        /// primary at X=0 give minLeft=-1920, so the first becomes left and the other right. With
        /// primaryOnTheLeft set, primary aliases the left form and secondary the right form.
        /// </summary>
        public static void Init(bool primaryOnTheLeft, int maxScreens)
        {
            _screensMax = maxScreens;

            // Saved for the comparison in SystemEvents_DisplaySettingsChanged.
            _screensAvail = Screen.AllScreens.Length;

            InitLibraries();

            // Subscribed on each call. The handler removes itself before calling Init again.
            SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;

            Screens.Clear();

            // ClearScreens returns at once when this count is 1.
            Media.ScreenCount = Math.Min(maxScreens, Screen.AllScreens.Length);

            isPrimaryOnTheLeft = primaryOnTheLeft;

            // Leftmost X across the first two monitors, the ones that get a form. The first monitor
            // at it maps to left, and the other one maps to right.
            var minLeft = Screen.AllScreens[0].Bounds.Left;
            for (var i = 0; i < Math.Min(2, Screen.AllScreens.Length); i++)
            {
                if (Screen.AllScreens[i].Bounds.Left < minLeft)
                    minLeft = Screen.AllScreens[i].Bounds.Left;
            }

            // One form per monitor, but the break when i is 1 stops after the second monitor, so
            // any further monitors get no per-monitor form.
            for (var i = 0; i < Screen.AllScreens.Length; i++)
            {
                var fsFormScreen = new FormScreen();
                fsFormScreen.SlideShow = new SlideShow(fsFormScreen);
                fsFormScreen.VideoPlaylist = new VideoPlaylist(fsFormScreen);

                fsFormScreen.Size = Screen.AllScreens[i].Bounds.Size;
                fsFormScreen.Location = Screen.AllScreens[i].Bounds.Location;
                // A monitor at minLeft takes left only while left is free. When two monitors share
                // the same X, as with a vertical stack, the second one goes to right.
                if (Screen.AllScreens[i].Bounds.Left == minLeft && !Screens.ContainsKey(Media.MultimediaScreen.left))
                {
                    Screens.Add(Media.MultimediaScreen.left, fsFormScreen);
                }
                else
                {
                    // right is filled once. Later monitors would be skipped here anyway, because
                    // the loop stops after two.
                    if (!Screens.ContainsKey(Media.MultimediaScreen.right))
                        Screens.Add(Media.MultimediaScreen.right, fsFormScreen);
                }

                if (i == 1)
                    break;
            }

            // With one monitor, right aliases the left form, so both roles resolve to the single
            // window.
            if (Screen.AllScreens.Length == 1)
                if (!Screens.ContainsKey(Media.MultimediaScreen.right) && Screens.ContainsKey(Media.MultimediaScreen.left))
                    Screens.Add(Media.MultimediaScreen.right, Screens[Media.MultimediaScreen.left]);

            // primary and secondary never get forms of their own; they alias left or right as the
            // flag decides.
            if (primaryOnTheLeft)
            {
                if (!Screens.ContainsKey(Media.MultimediaScreen.primary))
                    if (Screens.ContainsKey(Media.MultimediaScreen.left))
                        Screens.Add(Media.MultimediaScreen.primary, Screens[Media.MultimediaScreen.left]);

                if (!Screens.ContainsKey(Media.MultimediaScreen.secondary))
                    if (Screens.ContainsKey(Media.MultimediaScreen.right))
                        Screens.Add(Media.MultimediaScreen.secondary, Screens[Media.MultimediaScreen.right]);
            }
            else
            {
                if (!Screens.ContainsKey(Media.MultimediaScreen.primary))
                    if (Screens.ContainsKey(Media.MultimediaScreen.right))
                        Screens.Add(Media.MultimediaScreen.primary, Screens[Media.MultimediaScreen.right]);

                if (!Screens.ContainsKey(Media.MultimediaScreen.secondary))
                    if (Screens.ContainsKey(Media.MultimediaScreen.left))
                        Screens.Add(Media.MultimediaScreen.secondary, Screens[Media.MultimediaScreen.left]);
            }


            // With one screen allowed, all aliases primary. Otherwise a separate form spans the
            // virtual desktop. Example: two 1920x1080 monitors at X=-1920 and X=0 give a form at
            // (-1920,0) sized 3840x1080.
            if (maxScreens == 1)
            {
                if (!Screens.ContainsKey(Media.MultimediaScreen.all))
                    if (Screens.ContainsKey(Media.MultimediaScreen.primary))
                        Screens.Add(Media.MultimediaScreen.all, Screens[Media.MultimediaScreen.primary]);
            }
            else
            {
                var fsFormScreen = new FormScreen();
                fsFormScreen.SlideShow = new SlideShow(fsFormScreen);
                fsFormScreen.VideoPlaylist = new VideoPlaylist(fsFormScreen);

                var left = SystemInformation.VirtualScreen.Left;
                var top = SystemInformation.VirtualScreen.Top;
                var width = SystemInformation.VirtualScreen.Width;
                var height = SystemInformation.VirtualScreen.Height;

                fsFormScreen.Size = new Size(width, height);
                fsFormScreen.Location = new Point(left, top);
                if (!Screens.ContainsKey(Media.MultimediaScreen.all))
                    Screens.Add(Media.MultimediaScreen.all, fsFormScreen);
            }

            // Every form starts stopped, blank and hidden behind no content. An aliased form is
            // reset once for each role that points to it.
            foreach(var screen in Screens.Values)
            {
                screen.Stop();
                screen.Blank();
                screen.timerBlend.Stop();
                if (screen.pictureBox.Image != null)
                    screen.pictureBox.Image.Dispose();
                screen.pictureBox.Image = null;
                screen.pictureBox.Visible = false;
                screen.content = NOTHING;
            }
        }

        /// <summary>
        /// GDI calls used to read a monitor's resolution in physical pixels.
        /// </summary>
        private struct Native
        {
            public enum DeviceCap
            {
                DESKTOPVERTRES = 117,
                DESKTOPHORZRES = 118
            }

            [DllImport("gdi32.dll")]
            public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

            [DllImport("gdi32.dll")]
            public static extern IntPtr CreateDC(String lpszDriver, String lpszDevice, String lpszOutput, IntPtr lpInitData);

            [DllImport("gdi32.dll")]
            public static extern bool DeleteDC(IntPtr hdc);

        }

        /// <summary>
        /// Returns the pixel height of the monitor the role's form is on, read through a device
        /// context for that monitor's device name. defaultValue is returned when the role is
        /// missing, its form is null, or a call throws.
        /// </summary>
        public static int GetScreenHeight(Media.MultimediaScreen mediaScreen, int defaultValue = 720)
        {
            if (!Screens.ContainsKey(mediaScreen))
                return defaultValue;

            if (Screens[mediaScreen] == null)
                return defaultValue;

            try
            {
                // The device context is created for this one query and deleted straight after.
                var hdc = Native.CreateDC(Screen.FromControl(Screens[mediaScreen]).DeviceName, "", "", IntPtr.Zero);
                var height = Native.GetDeviceCaps(hdc, (int)Native.DeviceCap.DESKTOPVERTRES);
                Native.DeleteDC(hdc);
                return height;
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Picks the list entry nearest to the monitor height. Example: height 1080 and
        /// {720,1080,2160} give distances 360,0,1080, so 1080. Height 900 and {720,1080} tie at
        /// 180; OrderBy is stable, so the earlier entry, 720, wins. An empty list makes First
        /// throw.
        /// </summary>
        public static int GetClosestStandardResolution(Media.MultimediaScreen mediaScreen, List<int> standardResolutions, int defaultResolution = 720)
        {
            var screenHeight = GetScreenHeight(mediaScreen, defaultResolution);
            return standardResolutions.OrderBy(r => Math.Abs(r - screenHeight)).First();
        }

        /// <summary>
        /// Plays a single video on the role's form, or stops it when content is empty or "stop".
        /// The Screens indexer throws if the role was never mapped.
        /// </summary>
        public static void ShowVideo(Media.MultimediaScreen mediaScreen, string content, string[] options,
            bool mute, bool loop, bool noCentralDevice, int adjust, bool fadeToBlack, string bannerText, string bannerImagesource)
        {
            // After a rebuild the lookup below reads the new map, so fs is always a live form.
            if (Screens[mediaScreen].IsDisposed)
                Init(isPrimaryOnTheLeft, _screensMax);

            var fs = Screens[mediaScreen];

            fs.buttonClose.Visible = false;

            // Stop path. Video, browser and picture are all torn down. Only an empty content then
            // shows the form (black); "stop" leaves its visibility as it was.
            if (string.IsNullOrEmpty(content) || content.Equals("stop"))
            {
                fs.Stop();
                fs.Blank();
                fs.timerBlend.Stop();
                if (fs.pictureBox.Image != null)
                    fs.pictureBox.Image.Dispose();
                fs.pictureBox.Image = null;
                if (string.IsNullOrEmpty(content))
                    fs.Show();

                fs.ShowBannerNoDevice = noCentralDevice;
                // Stopping the spanning form also clears the per-monitor left and right forms.
                // This indexes both roles directly, so both must exist.
                if (mediaScreen == Media.MultimediaScreen.all)
                {
                    Screens[Media.MultimediaScreen.left].Clear();
                    Screens[Media.MultimediaScreen.right].Clear();
                }
            }
            else
            {
                // Play path. The cursor is parked and hidden first, then ClearScreens clears the
                // other layer of forms.
                fs.HideMouse();
                fs.Play(content, options, mute, loop, noCentralDevice, adjust, fadeToBlack, bannerText, bannerImagesource);
                fs.isOpened = true;
                ClearScreens(mediaScreen);
            }
        }

        /// <summary>
        /// Shows one still picture. The picture is loaded, fitted and shown before the previous
        /// content kind is torn down.
        /// </summary>
        public static void ShowImage(Media.MultimediaScreen mediaScreen, string filename, bool noCentralDevice, int adjust, string bannerText, string bannerImageSource)
        {
            if (Screens[mediaScreen].IsDisposed)
                Init(isPrimaryOnTheLeft, _screensMax);

            var fs = Screens[mediaScreen];

            fs.buttonClose.Visible = false;

            // On any load failure LoadImage logs the error and shows the built-in 404 image
            // instead.
            fs.LoadImage(filename);
            fs.AdjustPictureControl(adjust);
            fs.pictureBox.Visible = true;

            BannerAndCard(fs, bannerText, bannerImageSource);

            fs.Show();
            fs.BringToFront();
            fs.isOpened = true;

            // The max-screens notice appears only on the spanning form when there are more than
            // two monitors. Only the first two monitors get per-monitor forms.
            fs.ShowBannerMaxScreens = (Screen.AllScreens.Length > 2 && mediaScreen == Media.MultimediaScreen.all);

            // Both banner setters write labelPanel.Visible, and this one runs last, so a false
            // here also hides the max-screens label.
            fs.ShowBannerNoDevice = noCentralDevice;

            // Only the kind that was active before is stopped. IMAGE to IMAGE needs nothing more,
            // because pictureBox.Image was already replaced above.
            if (fs.content == VIDEO)
                fs.Stop();
            else if (fs.content == WEB)
                fs.Blank();
            else if (fs.content == SLIDESHOW)
                fs.timerBlend.Stop();

            fs.content = IMAGE;

            fs.HideMouse();

            ClearScreens(mediaScreen);
        }

        /// <summary>
        /// Shows a web page, or an embedded YouTube player when the URL carries a video id.
        /// </summary>
        public static void ShowWeb(Media.MultimediaScreen screenMedia, string url, bool noCentralDevice, bool loop, string bannerText, string bannerImageSource)
        {
            if (Screens[screenMedia].IsDisposed)
                Init(isPrimaryOnTheLeft, _screensMax);

            var fs = Screens[screenMedia];

            fs.buttonClose.Visible = false;

            BannerAndCard(fs, bannerText, bannerImageSource);

            fs.ShowBannerMaxScreens = (Screen.AllScreens.Length > 2 && screenMedia == Media.MultimediaScreen.all);

            fs.ShowBannerNoDevice = noCentralDevice;
            fs.Show();
            fs.BringToFront();
            fs.isOpened = true;
            fs.buttonClose.Visible = false;

            // Leaving a picture or slideshow stops any running fade, hides the picture box and
            // frees its image.
            if (fs.content == IMAGE || fs.content == SLIDESHOW)
            {
                if (fs.timerBlend != null)
                    fs.timerBlend.Stop();

                fs.pictureBox.Visible = false;
                if (fs.pictureBox.Image != null)
                    fs.pictureBox.Image.Dispose();
                fs.pictureBox.Image = null;
            }
            else if (fs.content == VIDEO)
                fs.Stop();

            // A URL without an id navigates as given, with the black page loaded first.
            var videoId = GetYoutubeIDFromUrl(url);
            if (string.IsNullOrEmpty(videoId))
            {
                // The browser is hidden and blanked, then navigated and shown 100 ms later. The
                // delay runs on a BackgroundWorker, and the action runs on its completion.
                fs.webBrowser.Visible = false;
                fs.Blank();
                fs.WaitAndRun(100, a =>
                {
                    fs.webBrowser.Navigate(url);
                    fs.webBrowser.Visible = true;
                }
                );
            }
            else
            {
                // For YouTube the browser is revealed 500 ms after navigation starts.
                fs.ShowYouTubeWeb(videoId, loop);
                fs.WaitAndRun(500, a => fs.webBrowser.Visible = true);
            }

            fs.content = WEB;

            fs.HideMouse();

            ClearScreens(screenMedia);
        }

        /// <summary>
        /// Starts a picture slideshow through the form's SlideShow helper. The fit mode is applied
        /// to the picture box before the helper starts.
        /// </summary>
        public static void SlideShowStart(Media.MultimediaScreen screen,
            List<string> playList, int timeMs, bool loop, int adjust, bool noCentralDevice, string bannerText, string bannerImageSource)
        {
            if (Screens[screen].IsDisposed)
                Init(isPrimaryOnTheLeft, _screensMax);

            var fs = Screens[screen];

            BannerAndCard(fs, bannerText, bannerImageSource);

            fs.Show();

            fs.AdjustPictureControl(adjust);

            fs.SlideShow.Start(playList, timeMs, loop, adjust, noCentralDevice, bannerText, bannerImageSource);

            fs.BringToFront();

            ClearScreens(screen);
        }

        /// <summary>
        /// Starts a video playlist through the form's VideoPlaylist helper.
        /// </summary>
        public static void VideoPlayListStart(Media.MultimediaScreen screen,
            List<string> playList, bool mute, bool loop, bool noCentralDevice, int adjust, bool fadeToBlack, string bannerText, string bannerImageSource)
        {
            if (Screens[screen].IsDisposed)
                Init(isPrimaryOnTheLeft, _screensMax);

            var fs = Screens[screen];

            BannerAndCard(fs, bannerText, bannerImageSource);

            // The single-video loop is switched off and its timer stopped first, so
            // TimerLoopAndFade_Elapsed cannot replay the previous mediaInput over the playlist.
            fs.loop = false;
            if (fs.timerLoopAndFade != null)
                fs.timerLoopAndFade.Stop();

            fs.VideoPlaylist.Start(playList, mute, loop, noCentralDevice, adjust, fadeToBlack, bannerText, bannerImageSource);

            fs.Show();

            fs.BringToFront();

            ClearScreens(screen);
        }

        /// <summary>
        /// Stops one role's slideshow and hides its card and banner. The picture currently shown is
        /// left in place.
        /// </summary>
        public static void SlideShowStop(Media.MultimediaScreen screen)
        {
            if (Screens[screen].IsDisposed)
                Init(isPrimaryOnTheLeft, _screensMax);

            var fs = Screens[screen];
            fs.cardPanel.Visible = false;
            fs.labelBanner.Visible = false;
            fs.SlideShow.Stop();
        }

        /// <summary>
        /// Stops the slideshow on every form, with no disposed check and no rebuild.
        /// </summary>
        public static void SlideShowStop()
        {
            foreach (var item in Screens.Values)
                item.SlideShow.Stop();
        }

        /// <summary>
        /// Two layouts. With a null image source, the banner label shows the text, or is hidden
        /// when the text is empty, and the card is hidden. With an image source, the card shows the
        /// image with an optional caption and the banner is hidden.
        /// </summary>
        public static void BannerAndCard(FormScreen fs, string bannerText, string bannerImageSource)
        {
            if (bannerImageSource == null)
            {
                if (string.IsNullOrEmpty(bannerText))
                {
                    fs.labelBanner.Visible = false;
                }
                else
                {
                    fs.labelBanner.Text = bannerText;
                    fs.labelBanner.Visible = true;
                    fs.labelBanner.BringToFront();
                }
                fs.labelCard.Visible = fs.pictureBoxCard.Visible = fs.cardPanel.Visible = false;
            }
            else
            {
                if (string.IsNullOrEmpty(bannerText))
                {
                    // Without a caption the label is undocked and keeps its designer position and
                    // size.
                    fs.labelCard.Dock = DockStyle.None;
                }
                else
                {
                    fs.labelCard.Dock = DockStyle.Bottom;
                    fs.labelCard.Text = bannerText;
                }

                try
                {
                    // Only a missing file is caught; it falls back to the built-in 404 image.
                    fs.pictureBoxCard.Image = Image.FromFile(bannerImageSource);
                }
                catch (FileNotFoundException)
                {
                    fs.pictureBoxCard.Image = new Bitmap(fs.GetType().Assembly.GetManifestResourceStream("NORDEREN.Perseo2.libMM.res.404.png"));
                }
                fs.labelBanner.Visible = false;
                fs.labelCard.Visible = fs.pictureBoxCard.Visible = fs.cardPanel.Visible = true;
                fs.cardPanel.BringToFront();
            }
        }

        /// <summary>
        /// Throws if the role is not in the map.
        /// </summary>
        public static Rectangle getScreenBounds(Media.MultimediaScreen screen)
        {
            return Screens[screen].Bounds;
        }

        /// <summary>
        /// Hides every form through Closing; no window is closed or disposed. An aliased form runs
        /// Closing once for each role that points to it.
        /// </summary>
        public static void CloseAll()
        {
            foreach (var fsFullScreen in Screens.Values)
                fsFullScreen.Closing();
        }

        /// <summary>
        /// Calls Close on every form. FormClosing lets the close through only for shutdown, Task
        /// Manager or Application.Exit; any other reason is cancelled and turned into Closing.
        /// </summary>
        public static void FinishAll()
        {
            foreach (var fsFullScreen in Screens.Values)
                fsFullScreen.Finish();
        }

        /// <summary>
        /// Forms are hidden, then disposed, and the map is emptied, so Init must run again before
        /// any other static member is used.
        /// </summary>
        public static void CloseDisposeAndClearAllScreens()
        {
            CloseAll();
            foreach (var fsFullScreen in Screens.Values)
                fsFullScreen.Dispose();
            Screens.Clear();
        }

        /// <summary>
        /// Stops and blanks every form and hides its banners, card and label panel.
        /// </summary>
        public static void StopAll()
        {
            foreach (Media.MultimediaScreen key in Screens.Keys)
            {
                if (!Screens[key].IsDisposed)
                {
                    Screens[key].buttonClose.Visible = false;
                    Screens[key].Stop();
                    Screens[key].Blank();
                    Screens[key].timerBlend.Stop();
                    Screens[key].SlideShow.Stop();
                    Screens[key].VideoPlaylist.Stop();
                    Screens[key].labelBanner.Visible = Screens[key].cardPanel.Visible = Screens[key].labelPanel.Visible = false;
                    Screens[key].pictureBox.Image?.Dispose();
                    Screens[key].pictureBox.Image = null;
                }
                else
                {
                    // A disposed form makes Init rebuild every form, and the new forms come back
                    // already reset. The break is needed because Init has changed Screens, and
                    // continuing the Keys enumeration would throw.
                    Init(isPrimaryOnTheLeft, _screensMax);
                    break;
                }
            }
            // Before the first Init (an error at start) there is no screen to show.
            if (Screens.ContainsKey(Media.MultimediaScreen.all))
                Screens[Media.MultimediaScreen.all].Show();
        }

        /// <summary>
        /// The spanning form and the per-monitor forms are kept apart. Showing on left or right
        /// clears all, and showing on all clears left and right. With one screen this is skipped,
        /// because all aliases primary and is the same form as the target.
        /// </summary>
        private static void ClearScreens(Media.MultimediaScreen screen)
        {
            if (Media.ScreenCount == 1)
                return;

            if (screen == Media.MultimediaScreen.all)
            {
                if (Screens.ContainsKey(Media.MultimediaScreen.left))
                    Screens[Media.MultimediaScreen.left].Clear();
                if (Screens.ContainsKey(Media.MultimediaScreen.right))
                    Screens[Media.MultimediaScreen.right].Clear();
            }
            else
            {
                if (Screens.ContainsKey(Media.MultimediaScreen.all))
                    Screens[Media.MultimediaScreen.all].Clear();
            }
        }

        /// <summary>
        /// True between showing content and Closing.
        /// </summary>
        public bool IsOpened => isOpened;

        /// <summary>
        /// Write-only. false hides the whole label panel along with its children; true raises the
        /// panel and its labels to the top.
        /// </summary>
        private bool ShowBannerNoDevice {
            set {
                labelPanel.Visible = labelNoDevice.Visible = linkLabelBJ.Visible = value;
                if (value)
                {
                    labelNoDevice.BringToFront();
                    linkLabelBJ.BringToFront();
                    labelPanel.BringToFront();
                    this.ForeColor = Color.AliceBlue;
                }
            }
        }
        /// <summary>
        /// Shares labelPanel and linkLabelBJ with ShowBannerNoDevice, so whichever setter runs last
        /// decides whether the panel shows.
        /// </summary>
        private bool ShowBannerMaxScreens
        {
            set
            {
                labelPanel.Visible = labelMaxScreens.Visible = linkLabelBJ.Visible = value;
                if (value)
                {
                    labelPanel.BringToFront();
                    labelMaxScreens.BringToFront();
                    linkLabelBJ.BringToFront();
                }
            }
        }

        public static string GetYoutubeIDFromUrl(string url)
        {
            var regex = new Regex(@"(y(?:out|2)u(?:\.be|be\.com)/(?:(.*)v(/|=)|(.*/)?)([a-zA-Z0-9-_]+))", RegexOptions.IgnoreCase);
            var match = regex.Match(url);
            if (match.Success)
                return match.Groups[5].Value;
            return null;
        }

        /// <summary>
        /// Builds an embed URL with autoplay on and controls, keyboard and full-screen off. Looping
        /// adds loop=1 with playlist set to the same id; otherwise loop=0.
        /// </summary>
        private void ShowYouTubeWeb(string videoCode, bool loop)
        {
            var url = $"https://www.youtube.com/embed/{videoCode}?{(loop ? $"&loop=1&playlist={videoCode}" : "&loop=0")}&vq={"highres"}&rel=0&controls=0&showinfo=0&autoplay=1&disablekb=1&modestbranding=1&fs=0&color=white&iv_load_policy=3&fs=0";
            webBrowser.Navigate(url);
        }

        /// <summary>
        /// Scales to cover the whole size, cropping the overflow evenly. Example: 800x600 into
        /// 1920x1080 gives ratios 2.4 and 1.8. The larger, 2.4, gives 1920x1440 drawn at y=-180, so
        /// 180 px are cut from the top and from the bottom. The caller owns the new bitmap.
        /// </summary>
        private static Image zoomImage(Image orig, Size size)
        {
            var widthPorc = (float)size.Width / orig.Width;
            var heightPorc = (float)size.Height / orig.Height;

            var maxPorc = Math.Max(widthPorc, heightPorc);

            var newWidth = (int)(orig.Width * maxPorc);
            var newHeight = (int)(orig.Height * maxPorc);

            // ajuste de la imagenes las nuevas coordenadas en x y
            var newX = (size.Width - newWidth) / 2;
            var newY = (size.Height - newHeight) / 2;

            Image image = new Bitmap(size.Width, size.Height);
            using (Graphics gfxImage = Graphics.FromImage(image))
            {
                gfxImage.DrawImage(orig, newX, newY, newWidth, newHeight);
            }
            return image;
        }

        /// <summary>
        /// Private, so forms are created only by Init. The VLC handlers are attached inside
        /// BeginInit/EndInit. TopMost keeps the form above other windows.
        /// </summary>
        private FormScreen()
        {
            InitializeComponent();

            vlcPlayerControl.BeginInit();
            vlcPlayerControl.Playing += videoPlaying;
            vlcPlayerControl.VideoOutChanged += videoOutChanged;
            vlcPlayerControl.Log += VlcPlayerControl_Log;
            vlcPlayerControl.EndInit();

            timerBlend = new Timer
            {
                Interval = BLEND_INTERVAL
            };
            timerBlend.Tick += TimerBlend_Tick;

            timerMouseMove.Interval = MOUSEMOVE_INTERVAL;
            timerMouseMove.Elapsed += TimerMouseMove_Elapsed;
            timerMouseMove.Start();

            timerLoopAndFade.Elapsed += TimerLoopAndFade_Elapsed;
            WindowState = FormWindowState.Normal;
            DoubleBuffered = true;
            TopMost = true;
        }

        /// <summary>
        /// Debug maps to Debug and Notice to Info. Warning and Error both map to Warning, and other
        /// levels are dropped.
        /// </summary>
        private void VlcPlayerControl_Log(object sender, Vlc.DotNet.Core.VlcMediaPlayerLogEventArgs e)
        {
            switch (e.Level)
            {
                case Vlc.DotNet.Core.Interops.Signatures.VlcLogLevel.Debug:
                    Logger.GetInstance().Debug($"libVlc/{e.Module}: {e.Message} ");
                    break;
                case Vlc.DotNet.Core.Interops.Signatures.VlcLogLevel.Notice:
                    Logger.GetInstance().Info($"libVlc/{e.Module}: {e.Message} ");
                    break;
                case Vlc.DotNet.Core.Interops.Signatures.VlcLogLevel.Warning:
                case Vlc.DotNet.Core.Interops.Signatures.VlcLogLevel.Error:
                    Logger.GetInstance().Warning($"libVlc/{e.Module}: {e.Message} ");
                    break;
            }
        }
    
        /// <summary>
        /// VLC raises this when video output appears. The mute toggle runs on a pool thread; IsMute
        /// is checked first because ToggleMute only flips the state. The fit mode is applied only
        /// while playing.
        /// </summary>
        private void videoOutChanged(object sender, Vlc.DotNet.Core.VlcMediaPlayerVideoOutChangedEventArgs e)
        {
            ThreadPool.QueueUserWorkItem(
                o =>
                {
                    if (_mute)
                    {
                        if (!vlcPlayerControl.Audio.IsMute)
                            vlcPlayerControl.Audio.ToggleMute();
                    }
                    else
                    {
                        if (vlcPlayerControl.Audio.IsMute)
                            vlcPlayerControl.Audio.ToggleMute();
                    }
                });
            if (vlcPlayerControl.IsPlaying)
                AdjustVideoControl(adjust);
        }

        /// <summary>
        /// The VLC native folder sits beside the entry assembly, chosen by process bitness.
        /// </summary>
        private string vlcLibDirectory()
        {
            return Path.Combine(new FileInfo(Assembly.GetEntryAssembly().Location).DirectoryName, Util.Isx64() ? @"lib\vlc\x64\" : @"lib\vlc\x86\");
        }

        /// <summary>
        /// The designer leaves VlcLibDirectory null, so the control asks for its native folder
        /// through this event.
        /// </summary>
        private void OnVlcControlNeedLibDirectory(object sender, Vlc.DotNet.Forms.VlcLibDirectoryNeededEventArgs e)
        {
            e.VlcLibDirectory = new DirectoryInfo(vlcLibDirectory());
        }

        /// <summary>
        /// Marshals to the UI thread. With loop on it replays mediaInput, and the Playing event
        /// that follows re-arms the timer. Otherwise, with fadeToBlack on, it stops the timer and
        /// hides the video, leaving the black form.
        /// </summary>
        private void TimerLoopAndFade_Elapsed(object sender, ElapsedEventArgs e)
        {
            ThreadPool.QueueUserWorkItem(
                o =>
                {
                    vlcPlayerControl.Invoke(new MethodInvoker(() =>
                    {
                        if (loop)
                            vlcPlayerControl.Play(mediaInput);
                        else if (fadeToBlack)
                        {
                            timerLoopAndFade.Stop();
                            vlcPlayerControl.Visible = false;
                        }
                    }));
                });
        }

        /// <summary>
        /// On each Playing event, arms the end timer and brings the video forward, then tears down
        /// the old content after a delay.
        /// </summary>
        private void videoPlaying(object sender, Vlc.DotNet.Core.VlcMediaPlayerPlayingEventArgs e)
        {
            ThreadPool.QueueUserWorkItem(
                o =>
                {
                    Invoke(new MethodInvoker(() =>
                    {
                        timerLoopAndFade.Stop();
                        if (loop || fadeToBlack)
                        {
                            // Example: a 60000 ms video gives 59825 ms, so the timer fires 175 ms
                            // before the end. Lengths up to 175 give 1 ms.
                            timerLoopAndFade.Interval = vlcPlayerControl.Length > 175 ? (int)vlcPlayerControl.Length - 175 : 1;
                            timerLoopAndFade.Start();
                        }
                        vlcPlayerControl.Visible = true;
                        buttonClose.Visible = false;
                        this.BringToFront();
                        // An image still on screen stays 550 ms after the video becomes visible
                        // before it is removed; with no image there is no wait.
                        var wait = (pictureBox.Image != null) ? 550 : 0;
                        WaitAndRun(wait, a =>
                        {
                            if (content == IMAGE || content == SLIDESHOW)
                            {
                                if (timerBlend != null)
                                    timerBlend.Stop();
                                pictureBox.Visible = false;
                                if (pictureBox.Image != null)
                                    pictureBox.Image.Dispose();
                                pictureBox.Image = null;
                            }
                            else if (content == WEB)
                                Blank();
                            buttonClose.Visible = false;
                            content = VIDEO;
                        });
                    }));
                });
        }

        private void videoEndReached(object sender, Vlc.DotNet.Core.VlcMediaPlayerEndReachedEventArgs e)
        {
            if (loop)
            {
                WaitAndRun(0, a =>
                {
                    ThreadPool.QueueUserWorkItem(
                        o =>
                        {
                            vlcPlayerControl.Play(mediaInput);
                        });
                });
            }
        }

        /// <summary>
        /// Hides every form, not only this one.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            CloseAll();
        }

        private void FormScreen_Shown(object sender, EventArgs e)
        {
            isOpened = true;
        }

        /// <summary>
        /// Shutdown, Task Manager and Application.Exit close the form for real. Any other close is
        /// cancelled and becomes a hide through Closing, so the form object stays in the map for
        /// reuse.
        /// </summary>
        private void FormScreen_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.WindowsShutDown &&
                e.CloseReason != CloseReason.TaskManagerClosing &&
                e.CloseReason != CloseReason.ApplicationExitCall)
            {
                e.Cancel = true;
                Closing();
            }
        }

        /// <summary>
        /// Returns the form to hidden and empty: video stopped and hidden, browser blanked, picture
        /// cleared, content set to NOTHING.
        /// </summary>
        private void Closing()
        {
            isOpened = false;
            Stop();
            Hide();
            Blank();
            Stop();
            pictureBox.Visible = false;
            pictureBox.Image = null;
            content = NOTHING;
            GC.Collect();
        }

        private void Finish()
        {
            Close();
        }

        /// <summary>
        /// Minimizing calls Close, which FormClosing normally turns into a hide.
        /// </summary>
        private void FormScreen_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
                Close();
        }

        /// <summary>
        /// Runs on a pool thread. Reveals the cursor and the close button only when the form is
        /// visible, no HideMouse jump is in progress, and the cursor has moved to a point inside
        /// the form.
        /// </summary>
        private void TimerMouseMove_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!Visible)
                return;

            if (moviendoMouse > 0)
                return;

            if (Control.MousePosition.Equals(oldMouseMovePosition))
                return;

            oldMouseMovePosition = Control.MousePosition;
            // Rectangle.Contains excludes the right and bottom edges. For a 1920x1080 form at
            // (0,0) this accepts x up to 1918 and y up to 1078, so the point (1919,1079) where
            // HideMouse parks the cursor does not count.
            var rect = new Rectangle(Location.X, Location.Y, (Width - 1), (Height - 1));
            if (rect.Contains(oldMouseMovePosition))
                ThreadPool.QueueUserWorkItem(
                    o =>
                    {
                        try
                        {
                            // Invoke can throw once the form is disposed or its handle is gone;
                            // that is ignored.
                            Invoke(new MethodInvoker(() =>
                            {
                                ShowMouse();
                                buttonClose.Visible = true;
                                buttonClose.BringToFront();
                            }));
                        }
                        catch { /* ignored */ }
                    });
        }

        /// <summary>
        /// Shows one slide. With a picture already shown it fades from it over timeMs. The first
        /// slide is loaded and blended with 0 ms, so the first tick goes straight to the final
        /// frame.
        /// </summary>
        public void ShowImageWithBlend(string filename, bool noCentralDevice, int timeMs, int adjust, string bannerText, string bannerImageSource)
        {
            this.adjust = adjust;

            if (pictureBox.Image != null)
            {
                blendTwoImages(pictureBox.Image, filename, timeMs);
            }
            else
            {
                LoadImage(filename);
                blendTwoImages(pictureBox.Image, filename, 0);
                buttonClose.Visible = false;
            }

            BannerAndCard(this, bannerText, bannerImageSource);

            pictureBox.Visible = true;
            ShowBannerNoDevice = noCentralDevice;
            BringToFront();
            isOpened = true;
            if (content == VIDEO)
                Stop();
            else if (content == WEB)
                Blank();
            // The picture box gets the pixel cursor only when pixel.cur loads.
            if (CursorPixel != null)
                pictureBox.Cursor = CursorPixel;
            content = SLIDESHOW;

            HideMouse();
            buttonClose.Visible = false;
        }

        /// <summary>
        /// Plays one playlist entry. Mute is stored before playing, so videoOutChanged applies it
        /// to this entry.
        /// </summary>
        internal void showVideoPlaylist(string content, bool noCentralDevice, int adjust, bool mute, bool fadeToBlack, string bannerText, string bannerImageSource)
        {
            this.fadeToBlack = fadeToBlack;

            buttonClose.Visible = false;
            _mute = mute;

            HideMouse();

            BannerAndCard(this, bannerText, bannerImageSource);

            PlayPlaylistElement(content, noCentralDevice, adjust);

            isOpened = true;
        }

        /// <summary>
        /// Same lock and mutex as Play. loop is not touched here; VideoPlayListStart has already
        /// set it to false.
        /// </summary>
        private void PlayPlaylistElement(string content, bool noCentralDevice, int adjust)
        {
            lock (locker)
            {
                mutex.WaitOne();
                {
                    this.adjust = adjust;
                    try
                    {
                        // Returning skips the ReleaseMutex at the end, so the mutex is released
                        // first.
                        if (string.IsNullOrEmpty(content))
                        {
                            mutex.ReleaseMutex();
                            return;
                        }

                        // A relative or malformed path makes Uri throw, which lands in the general
                        // catch below.
                        mediaInput = new Uri(content);

                        ShowBannerNoDevice = noCentralDevice;

                        vlcPlayerControl.Play(mediaInput);

                        Show();
                    }
                    catch (FileNotFoundException ex)
                    {
                        Logger.GetInstance().Error(ex.ToString());
                        pictureBox.Image = new Bitmap(GetType().Assembly.GetManifestResourceStream("NORDEREN.Perseo2.libMM.res.404.png"));
                        pictureBox.Visible = true;
                        this.content = IMAGE;
                        Show();
                    }
                    catch (Exception e)
                    {
                        Logger.GetInstance().Error(e.ToString());
                        MessageBox.Show($"Cannot start playing.", "VELDAREX Server",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Close leads through FormClosing and Closing to Stop, which takes locker
                        // and the mutex again on this thread. Both are re-entrant for the owning
                        // thread, so this does not block.
                        Close();
                    }
                }
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Removes whatever is shown, while the form itself stays visible.
        /// </summary>
        private void Clear()
        {
            if (content == NOTHING)
                return;

            if (content == IMAGE)
            {
                pictureBox.Visible = false;
                pictureBox.Image = null;
            }
            else if (content == VIDEO)
            {
                Stop();
            }
            else if (content == WEB)
            {
                Blank();
            }
            else if (content == SLIDESHOW)
            {
                SlideShow.Stop();
                pictureBox.Visible = false;
                pictureBox.Image = null;
            }

            content = NOTHING;
        }

        /// <summary>
        /// Hides the browser and loads black.html from the process's current directory, not from
        /// the startup path. Failures are logged only.
        /// </summary>
        private void Blank()
        {
            Logger.GetInstance().Debug("BLANK");
            try
            {
                webBrowser.Visible = false;
                webBrowser.Navigate($"file:///{Directory.GetCurrentDirectory()}/black.html");
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Error(ex.ToString());
            }

        }

        /// <summary>
        /// Prepares both frames for the fade according to the fit mode, then starts the timer. Any
        /// other adjust value leaves blendFrom and blendTo as they were.
        /// </summary>
        private void blendTwoImages(Image from, string toFileName, int timeMs)
        {
            try
            {
                if (adjust == (int)Media.MultimediaAdjust.blackbars) //keep aspect ratio
                {
                    // Native size. Blend letterboxes both frames.
                    blendFrom = new Bitmap(from);
                    // The file bitmap is copied and then disposed, so the image file is not held
                    // open for the whole fade.
                    using (var img = new Bitmap(toFileName))
                    {
                        blendTo = new Bitmap(img);
                    }
                }
                else if (adjust == (int)Media.MultimediaAdjust.stretch) //Streach
                {
                    blendFrom = new Bitmap(from, pictureBox.Size);
                    using (var img = new Bitmap(toFileName))
                    {
                        blendTo = new Bitmap(img, pictureBox.Size);
                    }
                }
                else if (adjust == (int)Media.MultimediaAdjust.zoomAndCrop) //Autofit
                {
                    blendFrom = zoomImage(from, pictureBox.Size);
                    using (var img = new Bitmap(toFileName))
                    {
                        blendTo = zoomImage(img, pictureBox.Size);
                    }
                }
            }
            catch
            {
                // On failure the fade runs from the current picture to the built-in 404 image.
                blendFrom = from;
                blendTo = new Bitmap(GetType().Assembly.GetManifestResourceStream("NORDEREN.Perseo2.libMM.res.404.png"));
            }
            blendTimeMs = timeMs;
            blendStart = DateTime.Now;
            timerBlend.Start();
        }

        /// <summary>
        /// Example: blendTimeMs 1000 and 250 ms elapsed give opacity 0.25, with the old frame at
        /// 0.75 alpha and the new one at 0.25. After the duration, the source and the last frame
        /// are disposed and blendTo stays.
        /// </summary>
        private void TimerBlend_Tick(object sender, EventArgs e)
        {
            timerBlend.Stop();
            if (DateTime.Now < blendStart.AddMilliseconds(blendTimeMs))
            {
                var ts = DateTime.Now.Subtract(blendStart);
                float opacity = (float)ts.TotalMilliseconds / blendTimeMs;
                // The frame replaced is disposed at once, unless it is blendFrom itself (a file
                // that failed to load).
                var previous = pictureBox.Image;
                pictureBox.Image = Blend(blendFrom, blendTo, opacity, pictureBox.Size);
                if (previous != blendFrom)
                    previous?.Dispose();
                timerBlend.Start();
            }
            else
            {
                blendFrom.Dispose();
                pictureBox.Image.Dispose();
                pictureBox.Image = blendTo;
                GC.Collect();
            }
        }

        /// <summary>
        /// Draws both images letterboxed into a new bitmap of the given size. Matrix33 scales the
        /// alpha channel, A by 1-opacity and B by opacity. The caller owns the result.
        /// </summary>
        private Image Blend(Image imageA, Image imageB, float opacity, Size size)
        {
            Bitmap blend = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(blend))
            {
                ColorMatrix matrixA = new ColorMatrix();
                matrixA.Matrix33 = 1 - opacity;

                ImageAttributes imageAttributesA = new ImageAttributes();
                imageAttributesA.SetColorMatrix(
                    matrixA,
                    ColorMatrixFlag.Default,
                    ColorAdjustType.Bitmap);

                ColorMatrix matrixB = new ColorMatrix();
                matrixB.Matrix33 = opacity;
                ImageAttributes imageAttributesB = new ImageAttributes();
                imageAttributesB.SetColorMatrix(
                    matrixB,
                    ColorMatrixFlag.Default,
                    ColorAdjustType.Bitmap);

                var newSizeA = ResizeKeepAspect(imageA.Size, size.Width, size.Height);
                var rectA = new Rectangle((size.Width - newSizeA.Width) / 2, (size.Height - newSizeA.Height) / 2, newSizeA.Width, newSizeA.Height);
                g.DrawImage(imageA, rectA, 0, 0, imageA.Width, imageA.Height, GraphicsUnit.Pixel, imageAttributesA);

                var newSizeB = ResizeKeepAspect(imageB.Size, size.Width, size.Height);
                var rectB = new Rectangle((size.Width - newSizeB.Width) / 2, (size.Height - newSizeB.Height) / 2, newSizeB.Width, newSizeB.Height);
                g.DrawImage(imageB, rectB, 0, 0, imageB.Width, imageB.Height, GraphicsUnit.Pixel, imageAttributesB);
            }
            return blend;
        }

        /// <summary>
        /// Fits inside the bounds and keeps the aspect ratio. Example: 800x600 into 1920x1080 gives
        /// ratios 2.4 and 1.8; the smaller, 1.8, gives 1440x1080, centered by Blend at x=240. A
        /// zero width or height throws on the decimal division.
        /// </summary>
        Size ResizeKeepAspect(Size src, int maxWidth, int maxHeight)
        {
            decimal ratio = Math.Min(maxWidth / (decimal)src.Width, maxHeight / (decimal)src.Height);
            return new Size((int)Math.Round(src.Width * ratio), (int)Math.Round(src.Height * ratio));
        }

        /// <summary>
        /// Plays a single video. loop and fadeToBlack are stored first, so the Playing event sees
        /// them. A running playlist is stopped only when the current kind is VIDEO.
        /// </summary>
        private void Play(string content, string[] options,
            bool mute, bool loop, bool noCentralDevice, int adjust, bool fadeToBlack, string bannerText, string bannerImageSource)
        {
            lock (locker)
            {
                mutex.WaitOne();
                {
                    this.adjust = adjust;
                    this.loop = loop;
                    this.fadeToBlack = fadeToBlack && !loop;

                    BannerAndCard(this, bannerText, bannerImageSource);
                    
                    try
                    {
                        // Returning here skips the ReleaseMutex below, so the mutex is released first.
                        if (string.IsNullOrEmpty(content))
                        {
                            mutex.ReleaseMutex();
                            return;
                        }

                        ShowBannerNoDevice = noCentralDevice;

                        mediaInput = new Uri(content); 

                        if (this.content == VIDEO)
                            VideoPlaylist.Stop();

                        vlcPlayerControl.Play(mediaInput, options);

                        // Stored after Play is called; videoOutChanged reads it once output
                        // appears.
                        _mute = mute;

                        Show();
                    }
                    catch (FileNotFoundException ex)
                    {
                        Logger.GetInstance().Error(ex.ToString());
                        pictureBox.Image = new Bitmap(GetType().Assembly.GetManifestResourceStream("NORDEREN.Perseo2.libMM.res.404.png"));
                        pictureBox.Visible = true;
                        this.content = IMAGE;
                        Show();
                    }
                    catch (Exception e)
                    {
                        Logger.GetInstance().Error(e.ToString());
                        MessageBox.Show($"Cannot start playing.", "VELDAREX Server", MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        Close();
                    }
                }
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Stops the loop timer, the playlist and, if it is playing, the VLC player. The video
        /// control is hidden even when stopping fails.
        /// </summary>
        private void Stop()
        {
            lock (locker)
            {
                mutex.WaitOne();
                {
                    try
                    {
                        timerLoopAndFade.Stop();
                        VideoPlaylist.Stop();
                        if (vlcPlayerControl.State == Vlc.DotNet.Core.Interops.Signatures.MediaStates.Playing)
                            vlcPlayerControl.Stop();
                    }
                    catch (Exception ex)
                    {
                        Logger.GetInstance().Error(ex.ToString());
                        MessageBox.Show("Cannot stop player", "VELDAREX Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    vlcPlayerControl.Visible = false;
                }
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Sleeps on a pool thread. RunWorkerCompleted is raised on the starting thread when that
        /// thread has a synchronization context, so calls from the UI thread can touch controls in
        /// the action.
        /// </summary>
        private void WaitAndRun(int ms, Action<object> action)
        {
            var bw = new BackgroundWorker();
            bw.DoWork += (a, b) => Thread.Sleep(ms);
            bw.RunWorkerCompleted += (a, b) =>
            {
                action.Invoke(null);
                bw.Dispose();
            };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Parks the cursor at (Width-1, Height-1) in screen coordinates, then after 750 ms sets
        /// the pixel cursor on the form and its direct child controls, skipping any standard
        /// WebBrowser.
        /// </summary>
        private void HideMouse()
        {
            moviendoMouse++;
            Cursor.Position = new Point(Width - 1, Height - 1);
            moviendoMouse--;
            WaitAndRun(750, a =>
            {
                try
                {
                    Cursor = CursorPixel;
                    foreach (Control item in Controls)
                    {
                        if (item is WebBrowser) continue;
                        item.Cursor = CursorPixel;
                    }
                }
                catch
                {
                    /* ignored */
                }
            });
        }

        /// <summary>
        /// Restores the default cursor on the form and its direct child controls. Errors are
        /// ignored.
        /// </summary>
        private void ShowMouse()
        {
            try
            {
                Cursor = Cursors.Default;
                foreach (Control control in Controls)
                {
                    if (control is  WebBrowser) continue;
                    control.Cursor = Cursors.Default;
                }
            }
            catch
            {
                /* ignored */
            }
        }

        /// <summary>
        /// Loads with embedded colour management. Any failure is logged and replaced by the
        /// built-in 404 image.
        /// </summary>
        private void LoadImage(string fileName)
        {
            try
            {
                pictureBox.Image = Image.FromFile(fileName, true);
            }
            catch (Exception e)
            {
                Logger.GetInstance().Error(e.ToString());
                pictureBox.Image = new Bitmap(GetType().Assembly.GetManifestResourceStream("NORDEREN.Perseo2.libMM.res.404.png"));
            }
        }

        private void webBrowser_DomClick(object sender, Gecko.DomMouseEventArgs e)
        {
        }
        /// <summary>
        /// Sets how the picture box fits its image. For zoomAndCrop the image is re-rendered to
        /// cover the box unless it already matches it on one side and overflows on the other.
        /// Example, box 1920x1080: an image of 1920x1200 is kept and centered, cutting 60 px top
        /// and bottom. Images of 2000x1200 and 1600x1080 are re-rendered.
        /// </summary>
        private void AdjustPictureControl(int adjust)
        {
            if (adjust == (int)Media.MultimediaAdjust.blackbars)
                pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            else if (adjust == (int)Media.MultimediaAdjust.stretch)
                pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            else if (adjust == (int)Media.MultimediaAdjust.zoomAndCrop)
            {
                pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
                if (pictureBox.Image != null)
                {
                    if (pictureBox.Image.Size.Width < pictureBox.Size.Width
                        || pictureBox.Image.Size.Height < pictureBox.Size.Height
                        || pictureBox.Image.Size.Width > pictureBox.Size.Width && pictureBox.Image.Size.Height > pictureBox.Size.Height)
                        pictureBox.Image = zoomImage(pictureBox.Image, pictureBox.Size);
                }
            }

            pictureBox.Invalidate();
        }

        /// <summary>
        /// Sets the VLC aspect ratio and crop from the first video track and the form bounds.
        /// Example: a 1920x1080 track gives gcd 120, aspect "16:9" and crop "1920x1080+0+0". Bounds
        /// of 1280x1024 give gcd 256, ar "5:4" and cr "1280:1024". With no video track both values
        /// stay "Default".
        /// </summary>
        private void AdjustVideoControl(int adjust)
        {
            string crop = "Default";
            string aspect = "Default";
            var bounds = Bounds;
            var tracks = vlcPlayerControl.GetCurrentMedia().Tracks;
            if (tracks != null && tracks.Length > 0)
            {
                for (var i = 0; i < tracks.Length; i++)
                {
                    if (tracks[i].Type == Vlc.DotNet.Core.Interops.Signatures.MediaTrackTypes.Video)
                    {
                        var trk = tracks[i].TrackInfo as Vlc.DotNet.Core.Interops.VideoTrack;
                        var mcd0 = GetGreatestCommonDivisor((int)trk.Height, (int)trk.Width);
                        aspect = $"{trk.Width / mcd0}:{trk.Height / mcd0}";
                        crop = $"{trk.Width}x{trk.Height}+0+0";
                        break;
                    }
                }
            }

            // blackbars keeps the source shape. stretch imposes the screen's ratio on the full
            // frame. zoomAndCrop keeps the source ratio and crops to the screen's ratio.
            if (adjust == (int)Media.MultimediaAdjust.blackbars)
            {
                vlcPlayerControl.Video.AspectRatio = aspect;
                vlcPlayerControl.Video.CropGeometry = crop;
            }
            else
            {
                var mcd = GetGreatestCommonDivisor(bounds.Height, bounds.Width);
                var ar = $"{bounds.Width / mcd}:{bounds.Height / mcd}";
                var cr = $"{bounds.Width}:{bounds.Height}";

                if (adjust == (int)Media.MultimediaAdjust.stretch)
                {
                    vlcPlayerControl.Video.AspectRatio = ar;
                    vlcPlayerControl.Video.CropGeometry = crop;
                }
                else if (adjust == (int)Media.MultimediaAdjust.zoomAndCrop)
                {
                    vlcPlayerControl.Video.AspectRatio = aspect;
                    vlcPlayerControl.Video.CropGeometry = cr;
                }
            }
        }

        /// <summary>
        /// Euclid's algorithm; the argument order does not matter. gcd(a,0) is a, and gcd(0,0) is
        /// 0, which would make the callers' division throw.
        /// </summary>
        static int GetGreatestCommonDivisor(int a, int b)
        {
            return (b == 0) ? a : GetGreatestCommonDivisor(b, a % b);
        }

        /// <summary>
        /// Refits the font whenever the banner or card text changes, with a floor of 15 pt for the
        /// banner and 10 pt for the card. The new font is always bold Arial.
        /// </summary>
        private void LabelCard_TextChanged(object sender, EventArgs e)
        {
            var label = sender as Label;
            var size = NewFontSize(Graphics.FromHwnd(IntPtr.Zero), label.Size, label.Font, label.Text);
            if (label == labelBanner && size < 15)
                size = 15;
            else if (label == labelCard && size < 10)
                size = 10;

            label.Font = new Font("Arial", size, FontStyle.Bold);
        }

        /// <summary>
        /// Scales the current size by how much more room the label has than the text needs, minus
        /// 2. Example: a 400x50 label and 200x20 text at 12 pt give wRatio 400/201≈1.99 and hRatio
        /// 50/21≈2.38, so about 12·1.99-2≈21.9. The +1 keeps both ratios finite when the measured
        /// size is 0.
        /// </summary>
        public static float NewFontSize(Graphics graphics, Size size, Font font, string str)
        {
            var StringSize = graphics.MeasureString(str, font);
            var wRatio = size.Width / (StringSize.Width + 1);
            var hRatio = size.Height / (StringSize.Height + 1);
            var ratio = Math.Min(hRatio, wRatio);
            return font.Size * ratio - 2;
        }
    }
}
