/*
 * Exercises libperseo end to end through its shared Perseo instance. The console is redirected
 * into a buffer, and the controller, the jump window, the media and speech engines all print text
 * lines there, which the tests filter and compare. The constructor prepares the sandbox, captures
 * the console and installs a jump window that prints each call. Dispose stops the DMX effect loops
 * and restores the console. LoadTestUser saves a known set of devices and reloads the instance so
 * that actions resolving devices by name find them. Network lamps are checked by binding a UDP
 * socket on loopback, and helpers parse controller lines back into Spot colours.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using NORDEREN.CentralDeviceV2;
using NORDEREN.Perseo2.libMM;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.PerseoGui.src;
using Xunit;
using PerseoCore = NORDEREN.Perseo2.libperseo.Perseo;

namespace Perseo.Tests
{
    /// <summary>
    /// libperseo as the program drives it: Perseo.Instance with the stand-in v2 controller (Sandbox
    /// connects it), whose lines are read from standard output. Each test loads the user file it
    /// needs first.
    /// </summary>
    public class LibPerseoTests : IDisposable
    {
        /// <summary>The main window's part: each call is written as a line.</summary>
        private class Window : IJump
        {
            /// <summary>
            /// Writes "jump N". This is the only jumper output that the Lines filter keeps;
            /// "category", "run" and "text" lines appear only in AllLines.
            /// </summary>
            public void Jump(int escena) => Console.WriteLine("jump " + escena);
            public void Jump(string escenaID) => Console.WriteLine("jump " + escenaID);
            public void JumpCategory(string catID) => Console.WriteLine("category " + catID);
            public void Run(int scene, int button) => Console.WriteLine("run " + scene + " " + button);
            public void RunText(string str) => Console.WriteLine("text " + str);
        }

        /// <summary>
        /// Collects every console line written during a test, from any thread, until Dispose puts
        /// the console back.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        /// <summary>
        /// Taken before the constructor redirects the console, so Dispose can restore the real
        /// output.
        /// </summary>
        private readonly TextWriter stdout = Console.Out;

        public LibPerseoTests()
        {
            Sandbox.Init();
            // The synchronized wrapper serializes writes from the effect and timer threads, so
            // their lines are not interleaved mid-write in the buffer.
            Console.SetOut(TextWriter.Synchronized(output));
            // Installed on the shared instance, so jump actions print through Window instead of
            // driving a real grid.
            PerseoCore.Instance.Jumper = new Window();
        }

        public void Dispose()
        {
            // Rotation, intermittency, fade and screen-follow loops keep printing controller
            // lines. Stopping them here keeps them out of the next test's captured output.
            RotateDMX.StopAll();
            IntermittencyDMX.StopAll();
            TransDMX.StopAll();
            AutoDMX.Stop();
            Console.SetOut(stdout);
        }

        /// <summary>
        /// Prefix of each controller line. Lines keeps lines that start with it and removes it,
        /// leaving text such as "RF code 10".
        /// </summary>
        private const string Controller = "CDv2 stand-in: ";

        private List<string> AllLines
        {
            // Splits the captured text on '\n', drops empty entries and trims a trailing '\r', so
            // both "\n" and "\r\n" line endings give the same list.
            get { lock (output) return output.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToList(); }
        }

        /// <summary>What reached the controller stand-in (its prefix cut off) and the jumper, in order.</summary>
        private List<string> Lines => AllLines.Where(l => l.StartsWith(Controller) || l.StartsWith("jump ")).Select(l => l.Replace(Controller, "")).ToList();

        /// <summary>
        /// Empties the buffer so later assertions only see lines written after this point, not
        /// frames from earlier effects.
        /// </summary>
        private void ClearLines() { lock (output) output.GetStringBuilder().Clear(); }

        /// <summary>The test data: DMX devices, a network lamp, RF blinds and three Luminea tubes, all lamps at 127.0.0.1.</summary>
        private static Usuario LoadTestUser()
        {
            // The file is saved and then reloaded, so the returned object is the instance's live
            // user. Adding devices to it or marking one general changes how later actions resolve
            // names.
            var user = Usuario.Default();
            user.DmxDevices.Add(new Device { Name = "Spot", Code = 10, Extra = new List<string> { "L", "R", "G", "B", "-1" } });
            // noTodos marks this device as left out of channel 0 ("all lights"), yet the stop test
            // still expects it to be blacked out.
            user.DmxDevices.Add(new Device { Name = "Hidden", Code = 50, Extra = new List<string> { "R", "G", "B" }, noTodos = true });
            // Code -2 with an address in Extra is the network lamp, reached over UDP instead of
            // through the controller.
            user.DmxDevices.Add(new Device { Name = "Lamp", Code = -2, Extra = new List<string> { "127.0.0.1" } });
            // Two entries share the name Blind with different actions. A lookup of ("Blind", "UP")
            // gives 20, ("Blind", "OFF") gives 130, and an action with no entry ("DOWN") gives 0.
            user.RfDevices.Add(new Device { Name = "Blind", Code = 20, Extra = "UP" });
            user.RfDevices.Add(new Device { Name = "Blind", Code = 130, Extra = "OFF" });
            user.LumineaDevices.Add(Luminea("Tube", LumineaDevice.ConfigMode.WIFI, 200));
            user.LumineaDevices.Add(Luminea("Bubbles", LumineaDevice.ConfigMode.DMX, 300));
            user.LumineaDevices.Add(Luminea("Remote", LumineaDevice.ConfigMode.DMX_RF, 400));
            user.Save(PerseoCore.FILE_USER);
            PerseoCore.Instance.Reload();
            return PerseoCore.Instance.User;
        }

        private static LumineaDevice Luminea(string name, LumineaDevice.ConfigMode mode, int baseDmx)
        {
            // Every tube uses RF range B and the loopback address. Each one differs only in its
            // mode and base DMX channel.
            var device = new LumineaDevice(name, LumineaDevice.RangoRF.B, baseDmx, true, LumineaDevice.LumineaType.Tube, new List<string> { "127.0.0.1" });
            device.createFamilyDevices(mode);
            return device;
        }

        private static Accion Dmx(string device, Color colour, int duration = 0)
        {
            // Channel -1 plus a device name makes the action resolve its channel and channel
            // layout from the named device. Duration 0 sets the colour at once; a positive
            // duration fades.
            return new Accion("dmx", Accion.CODE_DMX, duration) { DMXChannel = -1, DMXDevice = device, ColorRGB = colour };
        }

        /// <summary>The colour in a controller line of the Spot (config L,R,G,B).</summary>
        private static Color SpotColour(string line)
        {
            // Takes the text after ':', splits it on '-' and parses each piece as hex. Example:
            // "DMX channel 10: 64-C8-64-00-xx" gives bytes 64, C8, 64, 00. Byte 0 is the L channel
            // and bytes 1 to 3 are R, G, B, so the colour is (200, 100, 0).
            byte[] raw = line.Split(':')[1].Trim().Split('-').Select(b => Convert.ToByte(b, 16)).ToArray();
            return Color.FromArgb(raw[1], raw[2], raw[3]);
        }

        /// <summary>
        /// Only lines addressed to channel 10 are parsed, so frames for other devices never reach
        /// SpotColour's byte layout.
        /// </summary>
        private List<Color> SpotColours => Lines.Where(l => l.Contains("DMX channel 10:")).Select(SpotColour).ToList();

        private static string Receive(UdpClient lamp)
        {
            // Any address with port 0 accepts a datagram from whichever sender. Receive fills in
            // the actual source.
            var from = new IPEndPoint(IPAddress.Any, 0);
            return Encoding.ASCII.GetString(lamp.Receive(ref from));
        }

        private static UdpClient Lamp()
        {
            var lamp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 5555));
            lamp.Client.ReceiveTimeout = 3000;
            return lamp;
        }

        /// <summary>Presses and releases the cell as the grid does (on the UI thread), again while the anti-bounce lockout refuses it.</summary>
        private static void Press(Celda celda)
        {
            // Each retry plays and immediately stops the cell. Success means the cell became the
            // running one. If that never happens within WaitFor's limit, Assert.True fails.
            Assert.True(Sandbox.WaitFor(() => { celda.Play(); celda.Stop(); return Celda.RunningCelda == celda; }));
        }

        [Fact]
        public void StartPicksTheStandInControllerElseNoControllerAndTheDefaultUserWithoutAReadableFile()
        {
            // The shared instance was created with the environment variable set, so it holds the
            // v2 controller.
            Assert.IsType<CDv2>(PerseoCore.Instance.CDvx);
            string standIn = Environment.GetEnvironmentVariable("CDV2_STANDIN");
            // Without a user file, a fresh instance must fall back to the default user.
            File.Delete(PerseoCore.FILE_USER);
            try
            {
                Environment.SetEnvironmentVariable("CDV2_STANDIN", null);
                // The constructor is not public, so it is reached through reflection with
                // nonPublic true. This builds a second instance beside the shared one.
                var perseo = (PerseoCore)Activator.CreateInstance(typeof(PerseoCore), true);
                Assert.IsType<CDv0>(perseo.CDvx);
                Assert.Equal(License.NONE, perseo.License.ToString());
                // The default user is one scene with 6 cells, matching the 3 × 2 grid of
                // Escena.Default.
                Assert.Equal(6, perseo.User.Escenas.Single().Celdas.Count);
            }
            finally
            {
                // Restored in finally so later tests still get the v2 controller even if an
                // assertion above fails.
                Environment.SetEnvironmentVariable("CDV2_STANDIN", standIn);
            }

            // An unreadable file gives the same default user, now with the single "DEF" category,
            // while the controller still follows the environment.
            File.WriteAllText(PerseoCore.FILE_USER, "not a user file");
            var started = (PerseoCore)Activator.CreateInstance(typeof(PerseoCore), true);
            Assert.IsType<CDv2>(started.CDvx);
            Assert.Equal(License.NONE, started.License.ToString());
            Assert.Equal("DEF", started.User.Categorias.Single().Id);
            Assert.Equal(6, started.User.Escenas.Single().Celdas.Count);
        }

        [Fact]
        public void SaveKeepsImagesAsThumbnailsInTheUserFolderRemovesStrayFilesAndReloadReadsItBack()
        {
            string image = Path.Combine(Sandbox.Root, "picture.png");
            // 960 × 480 source. After saving, the thumbnail is expected at 480 × 240, keeping the
            // 2:1 aspect.
            using (var bitmap = new Bitmap(960, 480)) bitmap.Save(image, ImageFormat.Png);
            string stray = Path.Combine(PerseoCore.PATH_USER, "stray.txt");
            string timestamp = Path.Combine(PerseoCore.PATH_USER, "timestamp");
            // A file the user data does not reference; Save must remove it from the user folder.
            File.WriteAllText(stray, "");
            File.Delete(timestamp);

            var user = Usuario.Default();
            user.Escenas[0].Name = "Saved";
            user.Escenas[0].Celdas[0].PathImagen = image;
            user.Escenas[0].Celdas[1].PathImagen = image;
            // A cell with both an icon and an image is expected to lose the image path on save.
            user.Escenas[0].Celdas[1].IdIcono = 3;
            user.Save(PerseoCore.FILE_USER);

            string thumbnail = user.Escenas[0].Celdas[0].PathImagen;
            // After Save, the cell's path is rewritten to a bare file name relative to the user
            // folder.
            Assert.Equal(Path.GetFileName(thumbnail), thumbnail);
            using (var saved = Image.FromFile(Path.Combine(PerseoCore.PATH_USER, thumbnail))) Assert.Equal(new Size(480, 240), saved.Size);
            Assert.Null(user.Escenas[0].Celdas[1].PathImagen);
            Assert.False(File.Exists(stray));
            Assert.True(File.Exists(timestamp));

            PerseoCore.Instance.Reload();
            Assert.Equal("Saved", PerseoCore.Instance.User.Escenas[0].Name);
            // GetFullPathImage joins the stored bare name back onto the user folder.
            Assert.Equal(Path.Combine(PerseoCore.PATH_USER, thumbnail), PerseoCore.Instance.User.Escenas[0].Celdas[0].GetFullPathImage());
        }

        /// <summary>An older user file: DMX elements as parallel lists, no ids, categories or RFIDs.</summary>
        private const string OldUserFile = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Usuario>
  <Escenas><Escena><Name>Old</Name><Columnas>1</Columnas><Filas>1</Filas><Celdas><Celda><Name>Light</Name><Rfid>0</Rfid><Acciones>
    <Accion><Code>-300</Code><DMXChannel>10</DMXChannel></Accion>
    <Accion><Code>-300</Code><DMXChannel>1</DMXChannel></Accion>
    <Accion><Code>-300</Code><DMXChannel>30</DMXChannel></Accion>
  </Acciones></Celda></Celdas></Escena></Escenas>
  <DmxDevices /><RfDevices />
  <Elementos><string>Spot</string><string>Wash</string></Elementos>
  <Canales><int>10</int><int>20</int></Canales>
</Usuario>";

        [Fact]
        public void LoadMigratesAnOldFileToDmxDevicesWithIdsCategoriesAndRfidsAndSavesItOnlyAsTheUserFile()
        {
            // A copy outside the user folder, used to check that loading it migrates in memory but
            // writes nothing to the user file.
            string copy = Path.Combine(Sandbox.Root, "old.usuario");
            File.WriteAllText(copy, OldUserFile);
            File.WriteAllText(PerseoCore.FILE_USER, "kept");
            Assert.Equal("Spot", Usuario.Load(copy).DmxDevices[0].Name);
            // The user file still reads "kept", so Load alone did not save the migrated copy.
            Assert.Equal("kept", File.ReadAllText(PerseoCore.FILE_USER));

            File.WriteAllText(PerseoCore.FILE_USER, OldUserFile);
            PerseoCore.Instance.Reload();

            Usuario user = PerseoCore.Instance.User;
            // Elementos and Canales are paired by index: Spot with 10, Wash with 20.
            Assert.Equal(new[] { "Spot 10", "Wash 20" }, user.DmxDevices.Select(d => d.Name + " " + d.Code));
            // Only the action on channel 10 matches a device; it becomes device Spot with channel
            // -1. Channels 1 and 30 keep their number and get an empty device name.
            Assert.Equal(new[] { "Spot -1", " 1", " 30" }, user.Escenas[0].Celdas[0].Acciones.Select(a => a.DMXDevice + " " + a.DMXChannel));
            Assert.Null(user.Elementos);
            Assert.Equal("DEF", user.Categorias.Single().Id);
            Assert.Empty(user.Escenas[0].Categorias);
            // Scenes and cells that had Rfid 0 get a nonzero value during migration.
            Assert.NotEqual(0UL, user.Escenas[0].Rfid);
            Assert.NotEqual(0UL, user.Escenas[0].Celdas[0].Rfid);

            // After Reload, the migrated form has been written back: there is no Elementos list
            // and each scene now has an Id.
            string saved = File.ReadAllText(PerseoCore.FILE_USER);
            Assert.DoesNotContain("<Elementos>", saved);
            Assert.Contains("<Id>" + user.Escenas[0].Id + "</Id>", saved);
        }

        [Fact]
        public void ExportThenImportRestoresTheUserFolderAndTempExtractUnpacksACopy()
        {
            var user = Usuario.Default();
            user.Escenas[0].Name = "Exported";
            user.Save(PerseoCore.FILE_USER);
            // A GUID file name keeps archives from different runs from colliding in the shared
            // sandbox root.
            string bjx = Path.Combine(Sandbox.Root, Guid.NewGuid().ToString("N") + ".bjx");
            user.Export(bjx);

            user.Escenas[0].Name = "Changed";
            user.Save(PerseoCore.FILE_USER);
            string tmp = Path.Combine(PerseoCore.PATH_USER, "left.tmp");
            File.WriteAllText(tmp, "");
            // Import puts back the exported user file and clears other files from the user folder,
            // so left.tmp must be gone.
            user.Import(bjx);
            PerseoCore.Instance.Reload();
            Assert.Equal("Exported", PerseoCore.Instance.User.Escenas[0].Name);
            Assert.False(File.Exists(tmp));

            // TempExtract unpacks into its own folder, leaving the user folder untouched.
            string folder = Usuario.TempExtract(bjx);
            Assert.Equal("Exported", Usuario.Load(Path.Combine(folder, PerseoCore.CFG_FILE)).Escenas[0].Name);
            // The archive is let go: nothing else holds it open.
            File.Open(bjx, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void ImportRefusesAnArchiveWithAnEntryOutsideTheUserFolderAndExtractsNothing()
        {
            File.WriteAllText(PerseoCore.FILE_USER, "kept");
            string bjx = Path.Combine(Sandbox.Root, Guid.NewGuid().ToString("N") + ".bjx");
            // The valid configuration entry comes before the escaping one. If Import extracted
            // entries as it went, the user file would already be replaced by the time it reached
            // the bad entry.
            using (var zip = new Ionic.Zip.ZipFile(bjx))
            {
                zip.AddEntry(PerseoCore.CFG_FILE, "replaced");
                zip.AddEntry("../escaped.txt", "out");
                zip.Save();
            }

            // The "../" entry resolves outside the user folder, and Import must throw IOException.
            Assert.Throws<IOException>(() => Usuario.Default().Import(bjx));
            // The user file still reads "kept", so nothing was extracted before the refusal.
            Assert.Equal("kept", File.ReadAllText(PerseoCore.FILE_USER));
            Assert.False(File.Exists(Path.Combine(PerseoCore.PATH_USER, "..", "escaped.txt")));
        }

        [Fact]
        public void PressingACellRunsItsActionsInOrderEachToItsEnd()
        {
            // Cells run as the grid runs them, on the UI thread, so the whole test runs there.
            Sandbox.OnUi(() =>
            {
                LoadTestUser();
                // Raw IR timings with no second list; they are printed as "IR 900,450".
                var ir = new Accion("ir", Accion.CODE_IR, 0) { Ir = new IR(new List<int> { 900, 450 }, null) };
                var celda = new Celda
                {
                    Acciones = new List<Accion> { new Accion("jump", Accion.CODE_JUMP, 0) { JumpCell = 2 }, new Accion("rf", 10, 0), new Accion("wait", Accion.CODE_WAIT, 300), ir }
                };
                // Timed before the press so the elapsed time can show that the 300 ms wait ran
                // before the cell finished.
                DateTime start = DateTime.Now;
                Press(celda);
                // The cell is finished when no cell is running any more.
                Assert.True(Sandbox.WaitFor(() => Celda.RunningCelda == null));

                Assert.True(DateTime.Now - start >= TimeSpan.FromMilliseconds(300));
                // The wait prints nothing, so the expected lines are the jump to cell 2, RF code
                // 10 and the IR timings, in the order the actions are listed.
                Assert.Equal(new[] { "jump 2", "RF code 10", "IR 900,450" }, Lines);
            });
        }

        [Fact]
        public void DmxColourGoesToTheControllerUpToTheLastAddressAndToNetworkLampsOverUdp()
        {
            // Top uses R, G, B on channels 510 to 512, the last three addresses of a 512-channel
            // DMX universe.
            LoadTestUser().DmxDevices.Add(new Device { Name = "Top", Code = 510, Extra = new List<string> { "R", "G", "B" } });
            using (var lamp = Lamp())
            {
                Dmx("Spot", Color.FromArgb(200, 100, 0)).Soltar();
                Dmx("Top", Color.FromArgb(0, 255, 0)).Soltar();
                Dmx("Lamp", Color.FromArgb(200, 100, 0)).Soltar();
                // The lamp receives its colour as hex text: 200, 100, 0 gives "C86400".
                Assert.Equal("FFFF/RGB=C86400\r\n", Receive(lamp));
            }
            // Only Spot and Top produce controller lines; the network lamp's colour went over UDP.
            Assert.Equal(2, Lines.Count);
            // Spot's frame starts with its L byte, then C8-64-00 for (200, 100, 0).
            Assert.StartsWith("DMX channel 10: 64-C8-64-00-", Lines[0]);
            Assert.StartsWith("DMX channel 510: 00-FF-00-", Lines[1]);
        }

        [Fact]
        public void DmxChannelZeroReachesEveryDeviceButThoseLeftOutOfAll()
        {
            LoadTestUser();
            using (var lamp = Lamp())
            {
                // Channel 0 with no device name targets all lights.
                new Accion("all", Accion.CODE_DMX, 0) { DMXChannel = 0, ColorRGB = Color.FromArgb(0, 0, 255) }.Soltar();
                Assert.Equal("FFFF/RGB=0000FF\r\n", Receive(lamp));
                Assert.Equal("FFFF/RGB=0000FF\r\n", Receive(lamp));
            }
            // Takes the channel number before ':' from each line. Spot 10 and the DMX tubes 300
            // and 400 come first, then the general light 1. Hidden (50) is missing because it is
            // left out of "all".
            Assert.Equal(new[] { 10, 300, 400, 1 }, Lines.Select(l => int.Parse(l.Split(':')[0].Split(' ').Last())));
        }

        [Fact]
        public void DmxFadeStepsFromTheCurrentColourToTheTarget()
        {
            LoadTestUser();
            // Setting black first gives the fade a known starting colour of 0.
            Dmx("Spot", Color.Black).Soltar();
            Dmx("Spot", Color.FromArgb(0, 0, 240), 300).Soltar();

            // Waits until a frame reaches the target blue of 240. Reading Last also requires at
            // least one Spot frame.
            Assert.True(Sandbox.WaitFor(() => SpotColours.Last().B == 240));
            List<int> blues = SpotColours.Select(c => (int)c.B).ToList();
            // A 300 ms fade must have produced intermediate frames. The blues must never decrease
            // from one frame to the next.
            Assert.True(blues.Count > 3);
            Assert.Equal(blues.OrderBy(b => b), blues);
        }

        [Fact]
        public void DmxRotationFadesTowardsRedIntermittencyAlternatesTwoColoursAndAStoppedRotationOfAllLightsStopsFading()
        {
            LoadTestUser();
            Dmx("Spot", Color.Black).Soltar();
            Accion rotate = Dmx("Spot", Color.Black);
            rotate.DMXRotate = true;
            rotate.Soltar();
            // The rotation has reached a pure red frame: red above zero, green and blue zero.
            Assert.True(Sandbox.WaitFor(() => SpotColours.Any(c => c.R > 0 && c.G == 0 && c.B == 0)));

            Accion blink = Dmx("Spot", Color.Black);
            blink.DMXIntermittency = true;
            blink.TransColor1 = Color.FromArgb(255, 0, 0);
            blink.TransColor2 = Color.FromArgb(0, 0, 255);
            blink.TimeWaitColor1 = blink.TimeWaitColor2 = 100;
            // A negative transition time sets each colour at once.
            blink.TimeTransColor1 = blink.TimeTransColor2 = -1;
            // Clears the rotation frames so the pattern check only sees frames written after the
            // blink starts.
            ClearLines();
            blink.Soltar();
            // Each frame is mapped to "blue", "red" or an empty word, and the joined text must
            // contain red, blue, red in a row. This shows that the colours alternate and are not
            // simply set once.
            Assert.True(Sandbox.WaitFor(() => string.Join(" ", SpotColours.Select(c => c.B == 255 ? "blue" : c.R == 255 ? "red" : "")).Contains("red blue red")));

            // A rotation of all lights, stopped by the general light's colour, stops fading the Spot too.
            new Accion("all", Accion.CODE_DMX, 0) { DMXChannel = 0, DMXRotate = true }.Soltar();
            // Cleared so that the next wait is proven by a frame from the all-lights rotation.
            ClearLines();
            Assert.True(Sandbox.WaitFor(() => SpotColours.Any()));
            new Accion("general", Accion.CODE_DMX, 0) { DMXChannel = 1, ColorRGB = Color.Blue }.Soltar();
            // A condition that is never true makes WaitFor last its full 100 ms, letting frames
            // already in flight land before the clear.
            Sandbox.WaitFor(() => false, 100);
            ClearLines();
            // Another 300 ms with no Spot frame shows that the general light's colour stopped the
            // rotation for the Spot too.
            Sandbox.WaitFor(() => false, 300);
            Assert.Empty(SpotColours);
        }

        [Fact]
        public void DmxFollowsTheColourShownOnTheScreen()
        {
            Sandbox.OnUi(() =>
            {
                LoadTestUser();
                string red = Path.Combine(Sandbox.Root, "red.png");
                using (var bitmap = new Bitmap(64, 48))
                {
                    // A uniformly red 64 × 48 image, so whatever part of the screen is sampled
                    // should read red.
                    using (var g = Graphics.FromImage(bitmap)) g.Clear(Color.Red);
                    bitmap.Save(red, ImageFormat.Png);
                }
                Media.CreateScreens(true, 1);
                // Stretch fills the screen with the image before screen following starts.
                new Accion("show", Accion.CODE_VLC, 0) { Playlist = red, MediaAdjust = Media.MultimediaAdjust.stretch }.Soltar();
                Accion follow = Dmx("Spot", Color.Black);
                follow.DMXAuto = true;
                follow.Soltar();

                // Tolerances allow for scaling and colour conversion: strongly red, with little
                // green or blue.
                Assert.True(Sandbox.WaitFor(() => SpotColours.Any(c => c.R > 200 && c.G < 60 && c.B < 60)));
                Media.StopAll();
            });
        }

        [Fact]
        public void MultimediaAndSoundActionsReachTheScreenAndTheAudioEngine()
        {
            string bell = Path.Combine(Sandbox.Root, "bell.wav");
            // Needs ffmpeg on the PATH. It writes a 0.3 s sine tone into the sandbox and blocks
            // until the file exists.
            using (var ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -y -f lavfi -i sine=duration=0.3 \"" + bell + "\"") { UseShellExecute = false })) ffmpeg.WaitForExit();
            Sandbox.OnUi(() =>
            {
                Media.CreateScreens(true, 1);
                new Accion("web", Accion.CODE_VLC, 0) { Playlist = "http://example.org/" }.Soltar();
                new Accion("bell", Accion.CODE_SOUND, 0) { Playlist = bell }.Soltar();

                // The browser and media player print lines without the controller prefix, so
                // AllLines is searched instead of Lines.
                Assert.True(Sandbox.WaitFor(() => AllLines.Contains("GeckoWebBrowser: navigate http://example.org/") && AllLines.Any(l => l.StartsWith("MediaPlayer: play " + bell))));
                Media.StopAll();
            });
        }

        [Fact]
        public void MicrophoneFollowingFailsQuietlyWithoutWindowsAudio()
        {
            Sandbox.OnUi(() =>
            {
                LoadTestUser();
                AudioDMX.Init("Microphone");
                Accion audio = Dmx("Spot", Color.Black);
                audio.DMXAudio = true;
                audio.Soltar();
                // No audio input devices are found.
                Assert.Empty(AudioDMX.WaveInDevices());
                // The audio-following action must send no controller lines, rather than throwing
                // or printing frames.
                Assert.Empty(Lines);
            });
        }

        [Fact]
        public void SpeechSpeaksTheText()
        {
            new Accion("say", Accion.CODE_SPEECH, 0) { Text2Speech = "Good morning" }.Soltar();
            // Exactly one speech output line must exist, and it must end with the quoted text.
            Assert.EndsWith("says \"Good morning\"", AllLines.Single(l => l.StartsWith("Speech stand-in")));
        }

        [Fact]
        public void RecognitionModeActionSwitchesTheRecogniserOnAsleepAndOff()
        {
            // The sleep word is "sleep", the wake word is "wake", and one command answers to
            // "lights".
            CustomSpeechRecognizer.Start(null, 0, 60, "sleep", "wake", new List<Command> { new Command(0, 1, new List<string> { "lights" }) });

            new Accion("on", Accion.CODE_SPEECHRECOGNITION, 0) { RecognitionMode = 1 }.Soltar();
            Assert.Equal(CustomSpeechRecognizer.Mode.on, CustomSpeechRecognizer.getMode());
            // When on, the recogniser listens for the sleep word and every command word.
            Assert.EndsWith("for: sleep | lights", Listening.Last());

            new Accion("sleep", Accion.CODE_SPEECHRECOGNITION, 0) { RecognitionMode = 2 }.Soltar();
            Assert.Equal(CustomSpeechRecognizer.Mode.sleep, CustomSpeechRecognizer.getMode());
            // When asleep, it listens only for the wake word.
            Assert.EndsWith("for: wake", Listening.Last());

            new Accion("off", Accion.CODE_SPEECHRECOGNITION, 0) { RecognitionMode = 0 }.Soltar();
            Assert.Equal(CustomSpeechRecognizer.Mode.off, CustomSpeechRecognizer.getMode());
            // Switching off starts no new listening, so only the two earlier listening lines
            // exist.
            Assert.Equal(2, Listening.Count);
        }

        /// <summary>
        /// One line per time the recogniser starts listening. Its ending lists the words it listens
        /// for.
        /// </summary>
        private List<string> Listening => AllLines.Where(l => l.StartsWith("Speech stand-in: listening")).ToList();

        [Fact]
        public void IrSendsOnceOrRepeatsForTheDurationOrAlternatesThePair()
        {
            LoadTestUser();
            new Accion("once", Accion.CODE_IR, 0) { Ir = new IR(new List<int> { 1, 2 }, null) }.Soltar();
            // Duration 0 sends the code exactly once.
            Assert.Equal(new[] { "IR 1,2" }, Lines);

            ClearLines();
            new Accion("held", Accion.CODE_IR, 100) { Ir = new IR(new List<int> { 1, 2 }, null) }.Soltar();
            // A positive duration repeats the same code while the duration lasts, so more than one
            // identical line is expected.
            Assert.True(Lines.Count > 1);
            Assert.All(Lines, l => Assert.Equal("IR 1,2", l));

            ClearLines();
            new Accion("pair", Accion.CODE_IR_PAR_IMPAR, 100) { Ir = new IR(new List<int> { 1 }, new List<int> { 2 }) }.Soltar();
            List<string> lines = Lines;
            Assert.Contains("IR 2", lines);
            // With the pair action, the second list must appear, and every two neighbouring lines
            // must differ, so the two codes alternate.
            Assert.All(lines.Zip(lines.Skip(1), (a, b) => a != b), differs => Assert.True(differs));
        }

        [Fact]
        public void IrLearningOnTheFirstControllerCallsBackOnlyTheLatestCaller()
        {
            // No NORDEREN-254 is attached: each learning runs until it is cancelled.
            var calls = new List<string>();
            // The same start-and-cancel cycle runs twice with different callbacks.
            foreach (string caller in new[] { "first", "second" })
            {
                CDv1.Instance.IrRecAsync(data => { lock (calls) calls.Add(caller); });
                CDv1.Instance.IrRecCancelAsync();
                // Each round waits until its own callback ran and recording stopped, so the second
                // learning starts only after the first ended.
                Assert.True(Sandbox.WaitFor(() => { lock (calls) return calls.Contains(caller) && !CDv1.Instance.IsRecording; }));
            }
            // A full 100 ms more shows that no late callback follows.
            Sandbox.WaitFor(() => false, 100);
            // Exactly one call per round, in order. A cancelled learning does not call back again,
            // and no callback fires twice.
            Assert.Equal(new[] { "first", "second" }, calls);
        }

        [Fact]
        public void RfSendsACodeAndAHeldCodeIsStoppedAtOnce()
        {
            LoadTestUser();
            new Accion("rf", 10, 0).Soltar();
            new Accion("held", 130, 0).Soltar();
            // Code 10 sends once. Code 130 is sent and then followed at once by "RF stop".
            Assert.Equal(new[] { "RF code 10", "RF code 130", "RF stop" }, Lines);
        }

        [Fact]
        public void DeviceActionSendsTheRfDeviceCodeOrTheLumineaEffect()
        {
            LoadTestUser();
            string on = LumineaDevice.getEffectName(LumineaDevice.Effect.On);
            using (var lamp = Lamp())
            {
                // Blind with "UP" resolves to its listed RF code 20.
                new Accion("blind", Accion.CODE_DEVICE, 0) { RFDevice = "Blind", RFAction = "UP" }.Soltar();
                new Accion("remote", Accion.CODE_DEVICE, 0) { RFDevice = "Remote", RFAction = on }.Soltar();
                new Accion("bubbles", Accion.CODE_DEVICE, 0) { RFDevice = "Bubbles", RFAction = on }.Soltar();
                new Accion("tube", Accion.CODE_DEVICE, 0) { RFDevice = "Tube", RFAction = on }.Soltar();
                // Only the WIFI tube is reached over UDP, so one datagram is expected.
                Assert.Equal("FFFF/CMD=0A\r\n", Receive(lamp));
            }
            // Remote (DMX_RF) sends an RF code, Bubbles (DMX) writes its base channel 300, and
            // Blind sends its own code, giving three controller lines.
            Assert.Equal(3, Lines.Count);
            Assert.Equal("RF code 20", Lines[0]);
            Assert.Equal("RF code 88", Lines[1]);
            Assert.StartsWith("DMX channel 300: A0-01-", Lines[2]);
        }

        [Fact]
        public void StopEndsTheCellAndEffectsThenBlacksOutEveryLightThenSendsTheOffCodes()
        {
            Sandbox.OnUi(() =>
            {
                Usuario user = LoadTestUser();
                // A running rotation, open screens and a cell mid-wait are all in progress when
                // Stop is called.
                Accion rotate = Dmx("Spot", Color.Black);
                rotate.DMXRotate = true;
                rotate.Soltar();
                Media.CreateScreens(true, 1);
                // The 200 ms wait holds the cell so that Stop arrives before RF code 11 is sent.
                var celda = new Celda { Acciones = new List<Accion> { new Accion("wait", Accion.CODE_WAIT, 200), new Accion("rf", 11, 0) } };
                Press(celda);
                Sandbox.WaitFor(() => false, 50);

                using (var lamp = Lamp())
                {
                    ClearLines();
                    // Both network devices are expected to receive black, and the tube then
                    // receives its command datagram.
                    user.Stop(true);
                    Assert.Equal("FFFF/RGB=000000\r\n", Receive(lamp));
                    Assert.Equal("FFFF/RGB=000000\r\n", Receive(lamp));
                    Assert.Equal("FFFF/CMD=09\r\n", Receive(lamp));
                }
                List<string> lines = Lines;
                Sandbox.WaitFor(() => false, 400);
                // The line list must not grow over 400 ms. The rotation has ended, and the cell's
                // pending RF code 11 is never sent.
                Assert.Equal(lines, Lines);
                // The DMX lines without their last byte, a frame counter.
                Assert.Equal(new[]
                {
                    "DMX channel 10: 00-00-00-00", "DMX channel 50: 00-00-00", "DMX channel 300: 46-00-00-00", "DMX channel 400: 46-00-00-00",
                    "DMX channel 1: 00-00-00", "RF code 125", "RF code 130", "RF stop", "DMX channel 300: A0-00", "RF code 72"
                }, lines.Select(l => l.StartsWith("DMX") ? l.Substring(0, l.LastIndexOf('-')) : l).SkipWhile(l => l != "DMX channel 10: 00-00-00-00"));
            });
        }

        [Fact]
        public void CheckContentsListsTheMissingMediaFilesOrNone()
        {
            var user = Usuario.Default();
            // A user with nothing missing gives null, not an empty list.
            Assert.Null(user.CheckContents());

            string present = Path.Combine(Sandbox.Root, "present.png");
            File.WriteAllText(present, "");
            user.Escenas[0].Name = "Room";
            user.Escenas[0].Celdas[0].Name = "Film";
            user.Escenas[0].Celdas[0].Acciones = new List<Accion>
            {
                new Accion("web", Accion.CODE_VLC, 0) { Playlist = "http://example.org/" },
                new Accion("image", Accion.CODE_VLC, 0) { Playlist = present },
                new Accion("play", Accion.CODE_VLC, 0) { Playlist = "/nowhere/film.mp4" },
            };
            // The URL and the existing file are skipped. Only the missing file is listed, with its
            // scene, cell and action names.
            Assert.Equal(new[] { "FILE: /nowhere/film.mp4 (Scene:'Room', Cell:'Film', Action:'play')" }, user.CheckContents());
        }

        [Fact]
        public void AddCellThumbnailTakesTheImageOrASoundIconFromTheLastAction()
        {
            var image = new Celda { Acciones = new List<Accion> { new Accion("a", Accion.CODE_VLC, 0) { Playlist = "/media/beach.jpg" } } };
            Celda.AddCellThumbnail(image);
            // An image action sets the thumbnail to the file and the cell name to the file name
            // without extension.
            Assert.Equal(("/media/beach.jpg", "beach"), (image.PathImagen, image.Name));

            var sound = new Celda { Acciones = new List<Accion> { new Accion("s", Accion.CODE_SOUND, 0) { Playlist = "/media/song.mp3" } } };
            Celda.AddCellThumbnail(sound);
            // A sound action sets an icon and the file name instead of an image.
            Assert.Equal((-24, "song", null), (sound.IdIcono, sound.Name, sound.PathImagen));

            var slides = new Celda { Name = "Slides", Acciones = new List<Accion> { new Accion("c", Accion.CODE_VLC, 0) { Carrusel = new List<string> { "/media/one.png" } } } };
            Celda.AddCellThumbnail(slides);
            // A slideshow takes its first image. The cell keeps the name it already had.
            Assert.Equal(("/media/one.png", "Slides"), (slides.PathImagen, slides.Name));

            var icon = new Celda { IdIcono = 5, Acciones = image.Acciones };
            Celda.AddCellThumbnail(icon);
            // A cell that already has an icon gets no image path.
            Assert.Null(icon.PathImagen);
        }

        [Fact]
        public void SceneCloneAndDefaultAndCategoryHelpers()
        {
            Escena escena = Escena.Default();
            // The default scene is 3 columns by 2 rows, one cell per position.
            Assert.Equal((3, 2, 6), (escena.Columnas, escena.Filas, escena.Celdas.Count));
            escena.Categorias.Add("cat");
            escena.Celdas[0].Acciones = new List<Accion> { new Accion("rf", 10, 0) };

            Escena clone = escena.Clone();
            // Clone gives a new Id and new Rfids for the scene and its cells, and drops the
            // categories.
            Assert.NotEqual(escena.Id, clone.Id);
            Assert.NotEqual(escena.Rfid, clone.Rfid);
            Assert.NotEqual(escena.Celdas[0].Rfid, clone.Celdas[0].Rfid);
            Assert.Empty(clone.Categorias);
            // Actions are copied as new objects with the same code, so editing the clone leaves
            // the original alone.
            Assert.NotSame(escena.Celdas[0].Acciones[0], clone.Celdas[0].Acciones[0]);
            Assert.Equal(10, clone.Celdas[0].Acciones[0].Code);

            Categoria general = Categoria.Default();
            Assert.True(general.isDefault());
            // Both the empty id and "DEF" count as the default category.
            Assert.True(Categoria.isDefaultID("") && Categoria.isDefaultID("DEF") && !Categoria.isDefaultID("x"));
            var categoria = new Categoria("Kitchen");
            categoria.Escenas.AddRange(new[] { "a", "b" });
            // The comparison ignores order, but the sets of scenes must match: a missing scene
            // fails.
            Assert.True(categoria.hasEqualEscenas(new[] { "b", "a" }));
            Assert.False(categoria.hasEqualEscenas(new[] { "a" }));
            Categoria copy = categoria.clone();
            // The copy keeps the same Id and name but has its own scene list. Adding to it leaves
            // the original at 2.
            Assert.Equal((categoria.Id, "Kitchen"), (copy.Id, copy.Name));
            copy.Escenas.Add("c");
            Assert.Equal(2, categoria.Escenas.Count);
        }

        [Fact]
        public void ActionCodesMapToTheirFamiliesExactCodesBeforeTheRfRanges()
        {
            var families = new Dictionary<int, string>
            {
                { -300, "DMX" }, { -200, "VLC" }, { -333, "SOUND" }, { -666, "JUMP" }, { 255, "WAIT" }, { 0, "IR" }, { -1, "IR" },
                { -111, "DEVICE" }, { 222, "SPEECH" }, { 111, "SPEECHRECOGNITION" }, { 1, "RF" }, { 127, "RF" }, { 128, "RF" }, { -5, "WAIT" },
            };
            // 255 is WAIT and 0 and -1 are IR, although 255 and 0 fall within the byte range of RF
            // codes. 1, 127 and 128 are RF, and -5, none of the named codes, is expected as WAIT.
            Assert.All(families, f => Assert.Equal(f.Value, new Accion("a", f.Key, 0).Familia()));
        }

        [Fact]
        public void DevicesResolveChannelConfigIdAndRfCodeWithTheGeneralDeviceAsFallback()
        {
            Usuario user = LoadTestUser();
            string off = LumineaDevice.getEffectName(LumineaDevice.Effect.Off);
            // A DMX device gives its code, a tube gives its base channel, and an unknown name
            // gives channel 1.
            Assert.Equal((10, 300, 1), (Accion.getDmxChannelFromDevice("Spot"), Accion.getDmxChannelFromDevice("Bubbles"), Accion.getDmxChannelFromDevice("None")));
            Assert.Equal(new[] { "127.0.0.1" }, Accion.getDmxConfigFromDevice("Tube"));
            Assert.Equal(new[] { "R", "G", "B" }, Accion.getDmxConfigFromDevice("None"));
            // IDs are the DMX code as text, the tube's own Id, and "1" for an unknown name.
            Assert.Equal(("10", user.LumineaDevices[0].Id, "1"), (Accion.getDeviceId("Spot"), Accion.getDeviceId("Tube"), Accion.getDeviceId("None")));
            // A missing action ("DOWN") gives 0 instead of failing.
            Assert.Equal((130, 72, 0), (Accion.getRfCodeFromDevice("Blind", "OFF"), Accion.getRfCodeFromDevice("Remote", off), Accion.getRfCodeFromDevice("Blind", "DOWN")));

            // The returned user is the instance's live one, so marking Spot as general takes
            // effect at once.
            user.DmxDevices[0].isGeneral = true;
            // Unknown names now fall back to the general device's channel and channel layout
            // instead of 1 and R, G, B.
            Assert.Equal(10, Accion.getDmxChannelFromDevice("None"));
            Assert.Equal(new[] { "L", "R", "G", "B", "-1" }, Accion.getDmxConfigFromDevice("None"));
            Assert.Equal("Spot", DMX.getNameFromGeneralDevice());
        }
    }
}
