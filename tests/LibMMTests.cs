/*
 * xUnit tests that drive libMM's static Media calls and check what windows, controls and logged
 * lines result. The static constructor builds every picture, clip and sound once, using
 * System.Drawing and the ffmpeg command line. Each test instance calls Sandbox.Init and sends
 * Console output into a Recorder, and Dispose restores the console. The tests read the recorded,
 * time-stamped lines by prefix to check order, counts and gaps. Helper properties find the visible
 * screen windows and their child controls, and WaitFor with a condition that never holds serves as
 * a plain pause.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NORDEREN.Perseo2.libMM;
using Xunit;
using static NORDEREN.Perseo2.libMM.Media;
using static Perseo.Tests.Sandbox;

namespace Perseo.Tests
{
    /// <summary>
    /// libMM's jobs through Media's public calls, run on one UI thread that owns the screen windows; the
    /// stand-ins' output lines show what reached the player, the web view and the audio engine.
    /// </summary>
    public class LibMMTests : IDisposable
    {
        /// <summary>
        /// Every generated fixture goes into this one folder under the sandbox root, created by the
        /// static constructor.
        /// </summary>
        private static readonly string dir = Path.Combine(Sandbox.Root, "media");
        /// <summary>
        /// The red picture is 40×20 (wide) and the blue one 20×40 (tall), so a test can tell which
        /// one is shown from the image size alone.
        /// </summary>
        private static readonly string Red = Path.Combine(dir, "red.png"), Blue = Path.Combine(dir, "blue.png");
        /// <summary>
        /// Clip lengths matter to the playlist timing checks: Short lasts 0.6 s, Mid 1 s and Long 4
        /// s.
        /// </summary>
        private static readonly string Short = Path.Combine(dir, "short.mp4"), Mid = Path.Combine(dir, "mid.mp4"), Long = Path.Combine(dir, "long.mp4");
        /// <summary>
        /// Two sine tones of 0.3 s and 0.2 s; the audio playlist test expects more than 250 ms
        /// between opening the first and the second.
        /// </summary>
        private static readonly string SoundA = Path.Combine(dir, "a.wav"), SoundB = Path.Combine(dir, "b.wav");
        private static readonly MultimediaScreen primary = MultimediaScreen.primary;

        /// <summary>
        /// Collects the lines written through Console while a test runs, each with the time it
        /// arrived.
        /// </summary>
        private readonly Recorder output = new Recorder();
        /// <summary>
        /// Holds the real console writer captured at construction so Dispose can put it back.
        /// </summary>
        private readonly TextWriter console = Console.Out;

        /// <summary>
        /// Runs once before the first test, so every test shares the same generated files.
        /// </summary>
        static LibMMTests()
        {
            Directory.CreateDirectory(dir);
            using (var bitmap = new Bitmap(40, 20)) { Graphics.FromImage(bitmap).Clear(Color.Red); bitmap.Save(Red, ImageFormat.Png); }
            using (var bitmap = new Bitmap(20, 40)) { Graphics.FromImage(bitmap).Clear(Color.Blue); bitmap.Save(Blue, ImageFormat.Png); }
            // A 32×24 test pattern, so 32/24 = 4/3; the video test expects the player to report
            // aspect ratio 4:3.
            Ffmpeg("testsrc=size=32x24:rate=5:duration=0.6", Short);
            Ffmpeg("testsrc=size=32x24:rate=5:duration=1", Mid);
            Ffmpeg("testsrc=size=32x24:rate=2:duration=4", Long);
            Ffmpeg("sine=duration=0.3", SoundA);
            Ffmpeg("sine=duration=0.2", SoundB);
        }

        /// <summary>
        /// Runs ffmpeg with a lavfi generator as input, overwriting the target (-y) and printing
        /// only errors, then blocks until the process exits; ffmpeg has to be on the PATH.
        /// </summary>
        private static void Ffmpeg(string source, string file)
        {
            using (var p = Process.Start(new ProcessStartInfo("ffmpeg", $"-v error -y -f lavfi -i {source} \"{file}\"") { UseShellExecute = false }))
                p.WaitForExit();
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so this constructor and Dispose bracket every
        /// test.
        /// </summary>
        public LibMMTests()
        {
            Sandbox.Init();
            Console.SetOut(output);
        }

        public void Dispose() => Console.SetOut(console);

        /// <summary>
        /// Only visible screen windows count, so Assert.Empty(Shown) passes whether the windows
        /// were hidden or closed.
        /// </summary>
        private static FormScreen[] Shown => Application.OpenForms.OfType<FormScreen>().Where(f => f.Visible).ToArray();

        /// <summary>
        /// Searches only the direct children of parent and takes the first match, so a control
        /// inside the card needs Card(...) as its parent.
        /// </summary>
        private static T Part<T>(Control parent) => parent.Controls.OfType<T>().First();

        /// <summary>
        /// Matches by runtime type name, which keeps the plain Panel used for the notice from being
        /// picked.
        /// </summary>
        private static Panel Card(Control form) => form.Controls.OfType<Panel>().First(p => p.GetType().Name == "CardPanel");

        private static Size Placeholder
        {
            // Size of the image embedded in libMM's assembly under this resource name; the tests
            // compare against it to see that this image was shown.
            get { using (var image = new Bitmap(typeof(Media).Assembly.GetManifestResourceStream("NORDEREN.Perseo2.libMM.res.404.png"))) return image.Size; }
        }

        private sealed class Recorder : TextWriter
        {
            /// <summary>
            /// DateTime.Now stamps let tests measure the gap between two recorded events.
            /// </summary>
            private readonly List<(DateTime at, string line)> lines = new List<(DateTime, string)>();
            public override Encoding Encoding => Encoding.UTF8;
            /// <summary>
            /// The lock orders writes made from any thread against the snapshot taken in Starting.
            /// </summary>
            public override void WriteLine(string value) { lock (lines) lines.Add((DateTime.Now, value)); }

            /// <summary>
            /// Returns a copy of the matching lines in arrival order, skipping null lines, so later
            /// writes don't change an array already returned.
            /// </summary>
            public (DateTime at, string line)[] Starting(string prefix)
            {
                lock (lines) return lines.Where(l => l.line != null && l.line.StartsWith(prefix)).ToArray();
            }
        }

        [Fact]
        public void CreateScreensWithOneMonitorSendsEveryScreenToOneWindow()
        {
            OnUi(() =>
            {
                CreateScreens(true, 2);
                // Every enum value, secondary and all included, reports the primary monitor's
                // bounds.
                foreach (MultimediaScreen screen in Enum.GetValues(typeof(MultimediaScreen)))
                    Assert.Equal(Screen.PrimaryScreen.Bounds, GetScreenBounds(screen));

                // Content sent to the secondary screen alone opens no window in this setup.
                PlayAdjusted(MultimediaScreen.secondary, Red, false, false, false, 0, false, null, null);
                Assert.Empty(Shown);

                PlayAdjusted(MultimediaScreen.all, Red, false, false, false, 0, false, null, null);
                // The picture still shown is the tall blue one (20×40), so both calls went to the
                // same single window and the later call replaced the earlier picture.
                PlayAdjusted(primary, Blue, false, false, false, 0, false, null, null);
                var form = Assert.Single(Shown);
                Assert.Equal(new Size(20, 40), Part<PictureBox>(form).Image.Size);
            });
        }

        [Fact]
        public void ImageFillsTheWindowInEachScalingMode()
        {
            OnUi(() =>
            {
                CreateScreens(true, 1);
                var modes = new[] { PictureBoxSizeMode.Zoom, PictureBoxSizeMode.StretchImage, PictureBoxSizeMode.CenterImage };
                // adjust picks the scaling mode by index: 0 gives Zoom, 1 StretchImage and 2
                // CenterImage.
                for (int adjust = 0; adjust < 3; adjust++)
                {
                    PlayAdjusted(primary, Red, false, false, false, adjust, false, null, null);
                    var form = Assert.Single(Shown);
                    var box = Part<PictureBox>(form);
                    Assert.True(box.Visible);
                    Assert.Equal(form.ClientSize, box.Size);
                    Assert.Equal(modes[adjust], box.SizeMode);
                }
                // Zoom and crop: the picture is scaled to cover the whole window.
                var picture = (Bitmap)Part<PictureBox>(Shown[0]).Image;
                // The loop ends with adjust 2, so this checks that in that mode the bitmap itself
                // is made the size of the box.
                Assert.Equal(Part<PictureBox>(Shown[0]).Size, picture.Size);
                // A pixel 5 px from the left edge, halfway down, is still red, so no border is
                // left at that edge.
                Assert.Equal(Color.Red.ToArgb(), picture.GetPixel(5, picture.Height / 2).ToArgb());
            });
        }

        [Fact]
        public void MissingFilesShowThePlaceholderOrPlayNothing()
        {
            OnUi(() =>
            {
                CreateScreens(true, 1);
                // A missing image file brings up the placeholder in the main picture box instead
                // of an empty window.
                PlayAdjusted(primary, Path.Combine(dir, "none.png"), false, false, false, 0, false, null, null);
                var box = Part<PictureBox>(Assert.Single(Shown));
                Assert.Equal(Placeholder, box.Image.Size);

                PlayAdjusted(primary, Red, false, false, false, 0, false, null, null);
                // A missing video after an image keeps the picture box visible, with the
                // placeholder replacing the red picture.
                PlayAdjusted(primary, Path.Combine(dir, "none.mp4"), false, false, false, 0, false, null, null);
                Assert.True(box.Visible);
                Assert.Equal(Placeholder, box.Image.Size);

                // A card whose image file is missing shows the placeholder inside the card's own
                // picture box.
                PlayAdjusted(primary, Red, false, false, false, 0, false, "text", Path.Combine(dir, "none.jpg"));
                Assert.Equal(Placeholder, Part<PictureBox>(Card(Shown[0])).Image.Size);

                Sound(Path.Combine(dir, "none.wav"), false, false);
                // A missing sound file never reaches the player's open call.
                Assert.Empty(output.Starting("MediaPlayer: open"));
            });
        }

        [Fact]
        public void SlideShowCrossFadesToTheNextImageAndStopsAtTheEnd()
        {
            OnUi(() =>
            {
                CreateScreens(true, 1);
                var start = DateTime.Now;
                // The test treats 300 as the time per slide: the blended frame must appear more
                // than 250 ms after the start.
                SlideShowStart(primary, new List<string> { Red, Blue }, 300, false, 1, false, null, null);
                var box = Part<PictureBox>(Assert.Single(Shown));
                var shown = new HashSet<Image>();
                // Records every image object it sees, so disposal of replaced frames can be
                // checked at the end.
                Color Centre()
                {
                    if (box.Image == null) return Color.Empty;
                    shown.Add(box.Image);
                    return ((Bitmap)box.Image).GetPixel(box.Image.Width / 2, box.Image.Height / 2);
                }

                Assert.True(WaitFor(() => Centre().ToArgb() == Color.Red.ToArgb()));
                // Red and blue both above zero in the centre pixel means a mid-fade blend of the
                // two slides.
                Assert.True(WaitFor(() => Centre().R > 0 && Centre().B > 0));
                Assert.True(DateTime.Now - start > TimeSpan.FromMilliseconds(250));
                Assert.True(WaitFor(() => Centre().ToArgb() == Color.Blue.ToArgb()));
                // After a 500 ms pause blue is still shown, so the show stops on the last slide
                // rather than starting again at red.
                WaitFor(() => false, 500);
                Assert.Equal(Color.Blue.ToArgb(), Centre().ToArgb());
                // Each frame the cross-fade replaced was disposed.
                Assert.All(shown.Where(image => image != box.Image), image => Assert.Throws<ArgumentException>(() => image.Width));
            });
        }

        [Fact]
        public void VideoReachesThePlayerMutedLoopingAndFadingToBlack()
        {
            OnUi(() =>
            {
                CreateScreens(true, 1);
                // At least two play lines for the same short clip show that playback restarted;
                // the mute and aspect lines must appear too.
                PlayAdjusted(primary, Short, true, true, false, 0, false, null, null);
                Assert.True(WaitFor(() => output.Starting("VlcControl: play " + Short).Length >= 2));
                Assert.NotEmpty(output.Starting("VlcControl: mute on"));
                Assert.NotEmpty(output.Starting("VlcControl: aspect ratio 4:3"));

                // With the seventh argument true the player becomes visible and is later hidden
                // again.
                PlayAdjusted(primary, Short, false, false, false, 0, true, null, null);
                var player = Part<Vlc.DotNet.Forms.VlcControl>(Assert.Single(Shown));
                Assert.True(WaitFor(() => player.Visible));
                Assert.True(WaitFor(() => !player.Visible));
            });
        }

        [Fact]
        public void VideoPlaylistPlaysEachFileForItsLengthInOrderAndWraps()
        {
            OnUi(() =>
            {
                CreateScreens(true, 1);
                // The expected sequence Short, Mid, Short shows that the empty entry is skipped
                // and the list starts over.
                VideoPlaylistStart(primary, new List<string> { Short, Mid, "" }, false, true, false, 2, false, null, null);
                Assert.True(WaitFor(() => output.Starting("VlcControl: play ").Length >= 3, 8000));
                var plays = output.Starting("VlcControl: play ");
                Assert.StartsWith("VlcControl: play " + Short, plays[0].line);
                Assert.StartsWith("VlcControl: play " + Mid, plays[1].line);
                Assert.StartsWith("VlcControl: play " + Short, plays[2].line);
                // The gaps exceed the clip lengths minus a margin: more than 500 ms after the 0.6
                // s clip and more than 900 ms after the 1 s clip.
                Assert.True(plays[1].at - plays[0].at > TimeSpan.FromMilliseconds(500));
                Assert.True(plays[2].at - plays[1].at > TimeSpan.FromMilliseconds(900));
                // Playback is stopped before the mutex is probed from another thread.
                StopAll();
                // The empty entry left the screens' system-wide mutex free for other threads and programs.
                using (var mutex = new System.Threading.Mutex(false, "{FDDD561A-A4D3-47b6-BDDC-7989E0F6EACB}"))
                    Assert.True(System.Threading.Tasks.Task.Run(() => { bool free = mutex.WaitOne(0); if (free) mutex.ReleaseMutex(); return free; }).Result);
            });
        }

        [Fact]
        public void WebPageReachesTheWebViewAndYouTubeFallsBackToTheEmbedPage()
        {
            OnUi(() =>
            {
                CreateScreens(true, 1);
                Web(primary, "https://example.org/page", false, false, null, null);
                var view = Part<Gecko.GeckoWebBrowser>(Assert.Single(Shown));
                // Exactly one navigate line is expected, and the view must be visible.
                Assert.True(WaitFor(() => output.Starting("GeckoWebBrowser: navigate https://example.org/page").Length == 1 && view.Visible));

                // With the fourth argument true, watch?v=zzzzzzzzzzz becomes
                // embed/zzzzzzzzzzz?&loop=1&playlist=zzzzzzzzzzz, with the id repeated as the
                // playlist.
                Web(primary, "https://www.youtube.com/watch?v=zzzzzzzzzzz", false, true, null, null);
                Assert.True(WaitFor(() => output.Starting("GeckoWebBrowser: navigate https://www.youtube.com/embed/zzzzzzzzzzz?&loop=1&playlist=zzzzzzzzzzz").Length == 1));
            });
        }

        [Fact]
        public void BannerCardAndNoLicenceNoticeShowOverTheContent()
        {
            OnUi(() =>
            {
                CreateScreens(true, 1);
                // With the third flag true, text "Hello" and no card image, the banner and the
                // notice appear and the card stays hidden.
                PlayAdjusted(primary, Red, false, false, true, 0, false, "Hello", null);
                var form = Assert.Single(Shown);
                var banner = Part<Label>(form);
                // The notice is the panel whose exact type is Panel, unlike the card's derived
                // type.
                var notice = form.Controls.OfType<Panel>().First(p => p.GetType() == typeof(Panel));
                var card = Card(form);
                Assert.True(banner.Visible);
                Assert.Equal("Hello", banner.Text);
                Assert.True(notice.Visible);
                Assert.False(card.Visible);
                // In WinForms a lower child index is higher in z-order, so the banner is drawn
                // above the picture.
                Assert.True(form.Controls.GetChildIndex(banner) < form.Controls.GetChildIndex(Part<PictureBox>(form)));

                // Giving a card image hides the banner and the notice and shows the card with the
                // blue picture and the text.
                PlayAdjusted(primary, Red, false, false, false, 0, false, "Card", Blue);
                Assert.False(banner.Visible);
                Assert.False(notice.Visible);
                Assert.True(card.Visible);
                Assert.Equal(new Size(20, 40), Part<PictureBox>(card).Image.Size);
                Assert.Equal("Card", Part<Label>(card).Text);
            });
        }

        [Fact]
        public void StopAllBlanksCloseAllAndFinishAllHideTheWindows()
        {
            OnUi(() =>
            {
                CreateScreens(true, 1);
                PlayAdjusted(primary, Red, false, false, false, 0, false, null, null);
                var form = Assert.Single(Shown);
                // StopAll leaves the window on screen but removes its picture.
                StopAll();
                Assert.True(form.Visible);
                Assert.Null(Part<PictureBox>(form).Image);

                PlayAdjusted(primary, Red, false, false, false, 0, false, null, null);
                // CloseAll hides the window and also clears its picture.
                FormScreen.CloseAll();
                Assert.Empty(Shown);
                Assert.Null(Part<PictureBox>(form).Image);

                PlayAdjusted(primary, Red, false, false, false, 0, false, null, null);
                // FinishAll hides the window but keeps the form object alive.
                FormScreen.FinishAll();
                Assert.Empty(Shown);
                Assert.False(form.IsDisposed);
            });
        }

        [Fact]
        public void SoundLoopsKeepsOthersAndEmptySoundStopsThem()
        {
            OnUi(() =>
            {
                Sound(SoundA, true, false);
                // The first play line for the looping sound reports a start position of 1 ms.
                Assert.True(WaitFor(() => output.Starting($"MediaPlayer: play {SoundA} from 1 ms").Length >= 1));
                // With the third argument true the new sound opens without stopping the looping
                // one.
                Sound(SoundB, false, true);
                Assert.Single(output.Starting("MediaPlayer: open " + SoundB));
                Assert.Empty(output.Starting("MediaPlayer: stop " + SoundA));

                // An empty path stops the looping sound once, and no further plays of it follow
                // during the 500 ms pause.
                Sound("", false, false);
                Assert.Single(output.Starting("MediaPlayer: stop " + SoundA));
                int plays = output.Starting("MediaPlayer: play " + SoundA).Length;
                WaitFor(() => false, 500);
                Assert.Equal(plays, output.Starting("MediaPlayer: play " + SoundA).Length);
            });
        }

        [Fact]
        public void AudioPlaylistPlaysInOrderWrapsAndASecondPressStopsIt()
        {
            OnUi(() =>
            {
                var list = new List<string> { SoundA, SoundB };
                AudioPlaylistStart(list, true, true);
                // Opens of A, B, A show that the list plays in order and starts over after its
                // last file.
                Assert.True(WaitFor(() => output.Starting("MediaPlayer: open ").Length >= 3));
                var opens = output.Starting("MediaPlayer: open ");
                Assert.StartsWith("MediaPlayer: open " + SoundA, opens[0].line);
                Assert.StartsWith("MediaPlayer: open " + SoundB, opens[1].line);
                Assert.StartsWith("MediaPlayer: open " + SoundA, opens[2].line);
                Assert.True(opens[1].at - opens[0].at > TimeSpan.FromMilliseconds(250));

                // Starting the same list a second time stops it; the empty looping list after that
                // adds no opens during the 700 ms pause.
                AudioPlaylistStart(list, true, true);
                // An empty looping list plays nothing.
                AudioPlaylistStart(new List<string>(), true, true);
                int count = output.Starting("MediaPlayer: open ").Length;
                WaitFor(() => false, 700);
                Assert.Equal(count, output.Starting("MediaPlayer: open ").Length);
            });
        }

        [Fact]
        public void ThumbnailsOfImagesKeepTheirShapeAndVideosGiveAJpeg()
        {
            // The 40×20 picture fitted into 10×10 keeps its 2:1 shape and comes out 10×5. The
            // returned name ends in ".Png" although Jpeg was passed.
            string name = Thumbnail.FromImage(10, 10, Red, dir, ImageFormat.Jpeg);
            Assert.EndsWith(".Png", name);
            using (var thumb = Image.FromFile(Path.Combine(dir, name)))
                Assert.Equal(new Size(10, 5), thumb.Size);

            // Both targets hold JPEG data, judged from the file's content, whatever extension the
            // path has.
            foreach (string frame in new[] { Path.Combine(dir, "frame.bin"), Path.Combine(dir, "frame.jpg") })
            {
                Thumbnail.FromVideo(Long, frame);
                using (var file = File.OpenRead(frame))
                    Assert.Equal(Thumbnail.FileType.Jpeg, Thumbnail.GetKnownFileType(file));
            }
            // For the 0.6 s clip no thumbnail file is written.
            Thumbnail.FromVideo(Short, Path.Combine(dir, "none.bin"));
            Assert.False(File.Exists(Path.Combine(dir, "none.bin")));
        }
    }
}
