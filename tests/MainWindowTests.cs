/*
 * Drives the real main window end to end: the MainWindow fixture writes a three-scene user file,
 * reloads the application from it and shows FormPpal on the Sandbox UI thread, and the tests reach
 * the window only through Invoke or BeginInvoke. Input arrives the ways the program takes it:
 * button Down and Up calls, switch numbers on the form's input, UDP datagrams and a TCP client on
 * local ports, card images written to the PCSC_STANDIN_CARD file, menu items and modal dialogs.
 * Outcomes are read from tab names, button state, Settings.Default and the captured console
 * output, where spoken text appears as says "…". All tests share one window, so each starts on the
 * first tab and several put back in finally blocks what they change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.PerseoGui;
using NORDEREN.Perseo2.PerseoGui.Properties;
using App = NORDEREN.Perseo2.libperseo.Perseo;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("Perseo.Tests.MainWindowLast", "Perseo.Tests")]

namespace Perseo.Tests
{
    /// <summary>Runs the main window's tests after the others: File > Exit (Application.Exit) ends the UI thread's message loop.</summary>
    public class MainWindowLast : ITestCollectionOrderer
    {
        /// <summary>
        /// OrderBy on a bool puts false before true, so any collection whose display name ends with
        /// .MainWindowTests sorts after the others, and the stable sort leaves the others in their
        /// given order.
        /// </summary>
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections) =>
            collections.OrderBy(c => c.DisplayName.EndsWith("." + nameof(MainWindowTests)));
    }

    /// <summary>
    /// The main window as Program.Main runs it, on the UI thread, over a user of three scenes:
    /// Home (3x2, its fourth cell two columns wide), Kitchen (2x1) and Garden (1x1, alone in the
    /// category Outside). Its ports open once per process, so MainWindowTests share it; File > Exit
    /// closes it at the end.
    /// </summary>
    public sealed class MainWindow : IDisposable
    {
        /// <summary>
        /// Set on the UI thread inside the constructor; its controls are only touched there, which
        /// is what Ui and Opens are for.
        /// </summary>
        public FormPpal Form { get; private set; }
        /// <summary>
        /// Console output collects here through the synchronized wrapper kept in console, and Mark,
        /// Said and Output read it.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        private readonly TextWriter console;
        /// <summary>
        /// The card file the window's reader watches, set as PCSC_STANDIN_CARD in the constructor;
        /// the Card helper in MainWindowTests writes images to it.
        /// </summary>
        public readonly string Card = Path.Combine(Sandbox.Root, "main-card.bin");
        public readonly Escena Home, Kitchen, Garden;
        public readonly Categoria Outside, Empty;
        /// <summary>
        /// Starts at DateTime.MinValue, so the first Press computes a hugely negative wait and does
        /// not sleep.
        /// </summary>
        private DateTime lastPress;

        public MainWindow()
        {
            Sandbox.Init();
            // Console.Out is replaced for the whole process, so every later console write, the
            // program's spoken text included, lands in output.
            Console.SetOut(console = TextWriter.Synchronized(output));
            Environment.SetEnvironmentVariable("PCSC_STANDIN_CARD", Card);
            // Settings are fixed before the window is created so each run starts from the same
            // values; with registroDeUso at -1 the usage panel shows, as
            // UsageIsLoggedOnlyWhenOptedIn checks first.
            Settings.Default.is1_7New = false;
            Settings.Default.ScanningEnabled = true;
            Settings.Default.lastCategory = "";
            Settings.Default.registroDeUso = -1;

            Usuario user = Usuario.Default();
            string picture = Path.Combine(Sandbox.Root, "picture.png");
            using (var bitmap = new Bitmap(40, 30)) bitmap.Save(picture);
            // Home's cells: 0 says hi, 1 jumps with JumpCell 1, 2 says two, 3 says three, 4 waits
            // 2500 ms and then says late (the stop tests use it), and 5 says five and plays a
            // sound file that does not exist.
            Home = new Escena("Home", 3, 2, new List<Celda> {
                Cell("Hi", Speak("hi")), Cell("Go kitchen", new Accion("jump", Accion.CODE_JUMP, 0) { JumpCell = 1 }),
                Cell("Two", Speak("two")), Cell("Three", Speak("three")), Cell("Later", new Accion("wait", Accion.CODE_WAIT, 2500), Speak("late")),
                Cell("Five", Speak("five"), new Accion("sound", Accion.CODE_SOUND, 0) { Playlist = "/nowhere/missing.mp3" }) });
            // hello there runs Home cell 0 even while another tab is shown; kitchen is both a
            // phrase of Home cell 2 and of the Kitchen scene, so on Home the cell answers and on
            // Garden the jump does.
            Home.Celdas[0].ComandosVoz.Add("hello there");
            Home.Celdas[2].ComandosVoz.Add("kitchen");
            // The start test expects cell 3 to span two columns and cell 4 not to be visible.
            Home.Celdas[3].Anchura = 2;
            Home.Celdas[3].IdIcono = 3;
            // Cell 5 gets a real picture and cell 2 a file name that does not exist; the tests
            // only require both buttons to end up with some image.
            Home.Celdas[5].PathImagen = picture;
            Home.Celdas[2].PathImagen = "deleted-from-the-user-folder.png";
            Kitchen = new Escena("Kitchen", 2, 1, new List<Celda> { Cell("Kitchen", Speak("in the kitchen")), Cell("Back", new Accion("jump", Accion.CODE_JUMP, 0)) });
            Kitchen.ComandosVoz.Add("kitchen");
            // The card tests expect 2002 to jump to Kitchen, and 3003, the card of Garden's only
            // cell, to jump there and say garden.
            Kitchen.Rfid = 2002;
            Garden = new Escena("Garden", 1, 1, new List<Celda> { Cell("Garden", Speak("garden")) });
            Garden.Celdas[0].Rfid = 3003;
            user.Escenas = new List<Escena> { Home, Kitchen, Garden };
            Outside = new Categoria("Outside");
            // Outside holds only Garden and Empty holds no scene, which the category tests rely
            // on.
            Outside.Escenas.Add(Garden.Id);
            Empty = new Categoria("Empty");
            user.Categorias.Add(Outside);
            user.Categorias.Add(Empty);
            // Scan step in milliseconds; the scanning tests set User.Interval again because they
            // share the user.
            user.Interval = 1500;
            // The file is written and the application reloaded before FormPpal is created, so the
            // window is built from this user.
            Directory.CreateDirectory(App.PATH_USER);
            user.Save(App.FILE_USER);
            App.Instance.Reload();

            var shown = new ManualResetEvent(false);
            // Created and shown on the Sandbox UI thread; the Shown event sets the event, and the
            // constructor waits up to 30 s for it.
            Sandbox.OnUi(() =>
            {
                Form = new FormPpal();
                Form.Shown += (s, e) => shown.Set();
                Form.Show();
            });
            Assert.True(shown.WaitOne(30000));
        }

        private static Celda Cell(string name, params Accion[] acciones) => new Celda { Name = name, Acciones = acciones.ToList() };

        private static Accion Speak(string text) => new Accion("speech", Accion.CODE_SPEECH, 0) { Text2Speech = text };

        /// <summary>
        /// Control.Invoke runs the delegate on the form's thread and waits, returning its value and
        /// rethrowing its exception on the calling thread.
        /// </summary>
        public T Ui<T>(Func<T> f) => (T)Form.Invoke(f);

        public void Ui(Action a) => Form.Invoke(a);

        /// <summary>
        /// Searches every descendant by Name and takes the first match; First throws when no
        /// control has that name.
        /// </summary>
        public T Find<T>(string name) where T : Control => Ui(() => (T)Form.Controls.Find(name, true).First());

        public TabControl Tabs => Find<TabControl>("tabControl");

        public int Tab
        {
            get => Ui(() => Tabs.SelectedIndex);
            set => Ui(() => Tabs.SelectedIndex = value);
        }

        public string[] TabNames => Ui(() => Tabs.TabPages.Cast<TabPage>().Select(t => t.Text).ToArray());

        /// <summary>
        /// Looks only through the top-level menu items and their direct drop-down items, each
        /// parent ahead of its children, and throws if no item has the name.
        /// </summary>
        public ToolStripMenuItem Menu(string name) => Ui(() => (ToolStripMenuItem)Form.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
            .SelectMany(i => i.DropDownItems.OfType<ToolStripMenuItem>().Prepend(i)).First(i => i.Name == name));

        /// <summary>
        /// The selected tab's first control is the scene's grid, and its child at index is that
        /// cell's button, hidden ones counted.
        /// </summary>
        internal PerseoButton Button(int index) => Ui(() => (PerseoButton)Tabs.SelectedTab.Controls[0].Controls[index]);

        /// <summary>Waits out the cells' 500 ms lock against bounces (its timer may run late), then runs the press.</summary>
        public void Press(Action press)
        {
            // A press 300 ms ago gives 1000 - 300 = 700 ms of sleep; one 1200 ms ago gives a
            // negative wait and no sleep.
            double wait = 1000 - (DateTime.Now - lastPress).TotalMilliseconds;
            if (wait > 0) Thread.Sleep((int)wait);
            press();
            lastPress = DateTime.Now;
        }

        /// <summary>
        /// Down and Up run in a single UI call, so nothing else on the UI thread runs between them.
        /// </summary>
        public void Click(int index) => Press(() => Ui(() => { Button(index).Down(); Button(index).Up(); }));

        /// <summary>What was printed so far, read under the writers' lock.</summary>
        public string Output
        {
            get { lock (console) return output.ToString(); }
        }

        /// <summary>
        /// Said looks only at text written after such a mark, so speech from earlier steps cannot
        /// satisfy a later check.
        /// </summary>
        public int Mark => Output.Length;

        /// <summary>Whether the speech stand-in says the text after the mark, within the time.</summary>
        public bool Said(string text, int mark, int milliseconds = 4000) =>
            Sandbox.WaitFor(() => Output.Substring(mark).Contains("says \"" + text + "\""), milliseconds);

        /// <summary>Starts what opens a modal dialog, and returns the dialog once it shows.</summary>
        public Form Opens(Action open, Func<Form, bool> which)
        {
            // BeginInvoke returns at once, because ShowDialog keeps its call from returning until
            // the dialog closes; open forms are then polled for up to 10 s, taking the last one
            // which accepts.
            Form.BeginInvoke(open);
            Form dialog = null;
            Assert.True(Sandbox.WaitFor(() => (dialog = Ui(() => Application.OpenForms.Cast<Form>().LastOrDefault(which))) != null, 10000));
            return dialog;
        }

        /// <summary>
        /// Message boxes are recognized by the class name of their form, so this depends on the
        /// Windows Forms implementation in use.
        /// </summary>
        public Form MessageBox(Action open) => Opens(open, f => f.GetType().Name == "MessageBoxForm");

        /// <summary>
        /// Reads the message from the box's private field msgbox_text; GetField returns null if no
        /// such field exists, and GetValue then throws.
        /// </summary>
        public static string Text(Form messageBox) =>
            (string)messageBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(messageBox);

        public void Answer(Form dialog, string button)
        {
            // Texts may carry & mnemonics, so they are stripped before comparing: &Yes matches
            // Yes. After the click it waits until the dialog has left the open forms.
            Ui(() => AllControls(dialog).OfType<System.Windows.Forms.Button>().First(b => b.Text.Replace("&", "") == button).PerformClick());
            Assert.True(Sandbox.WaitFor(() => Ui(() => !Application.OpenForms.Cast<Form>().Contains(dialog))));
        }

        /// <summary>Types the path into an open or save dialog and confirms it.</summary>
        public void Choose(Action open, string path, string button)
        {
            // The file dialog is found by its form's full type name; the path goes into its
            // editable combo box, the one in DropDown style, before the button confirms it.
            Form dialog = Opens(open, f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            Ui(() => AllControls(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path);
            Answer(dialog, button);
        }

        /// <summary>
        /// Depth-first over the whole tree, each control ahead of its own children.
        /// </summary>
        public static IEnumerable<Control> AllControls(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => AllControls(c).Prepend(c));

        /// <summary>File > Exit: the window saves its state and the message loop ends.</summary>
        public void Dispose()
        {
            // LastTab is reset first, so finding 1 afterwards shows that exiting saved the tab
            // selected just before.
            Settings.Default.LastTab = -1;
            Tab = 1;
            Ui(() => Menu("salirToolStripMenuItem").PerformClick());
            // The UI thread ends only when its message loop does; the 10 s limit keeps a hung exit
            // from blocking the run.
            Assert.True(Sandbox.UiThread.Join(10000));
            Assert.Equal(1, Settings.Default.LastTab);
            Assert.True(Settings.Default.NavigationBarWidth > 0);
            Environment.SetEnvironmentVariable("PCSC_STANDIN_CARD", null);
        }
    }

    public class MainWindowTests : IClassFixture<MainWindow>
    {
        private readonly MainWindow w;

        public MainWindowTests(MainWindow window)
        {
            w = window;
            // The window is shared by every test, so each one starts again on Home.
            w.Tab = 0;
        }

        [Fact]
        public void StartShowsTheScenesAsButtonGridsWithTheBarsAndBanners()
        {
            Assert.Equal(new[] { "Home", "Kitchen", "Garden" }, w.TabNames);
            // Buttons come from the Home tab's grid in cell order, the hidden one included.
            var buttons = w.Ui(() => w.Tabs.TabPages[0].Controls[0].Controls.Cast<PerseoButton>().ToList());
            Assert.Equal(new[] { "Hi", "Go kitchen", "Two", "Three", "Later", "Five" }, buttons.Select(b => b.Text));
            var grid = w.Ui(() => (TableLayoutPanel)w.Tabs.TabPages[0].Controls[0]);
            Assert.Equal(2, w.Ui(() => grid.GetColumnSpan(buttons[3])));
            Assert.False(w.Ui(() => buttons[4].Visible));
            // Images may be set after the window shows, so this polls instead of asserting at
            // once.
            Assert.True(Sandbox.WaitFor(() => w.Ui(() => buttons[3].Image != null && buttons[5].Image != null)));
            Assert.False(w.Ui(() => w.Find<SplitContainer>("splitContainer").Panel2Collapsed));
            // The status strip is found as a sibling of the menu strip; its first item must
            // contain v followed by the program version.
            Assert.Contains("v" + Program.Version, w.Ui(() => w.Form.MainMenuStrip.Parent.Controls.OfType<StatusStrip>().First().Items[0].Text));
            Assert.True(w.Ui(() => w.Find<Panel>("panelNoCD").Visible));
            Assert.False(w.Ui(() => w.Find<Panel>("panelMaxScreens").Visible));
        }

        [Fact]
        public void PressingAButtonRunsItsActions()
        {
            int mark = w.Mark;
            w.Click(0);
            Assert.True(w.Said("hi", mark));
        }

        [Fact]
        public void HomePrevNextWrapAndAJumpActionMovesToItsScene()
        {
            void Nav(string name) => w.Ui(() => w.Find<System.Windows.Forms.Button>(name).PerformClick());
            // With three tabs, Prev from the first wraps to the last and Next from the last wraps
            // to the first: 0 → 2 → 0 → 1, then Home gives 0 again.
            Nav("buttonPrev");
            Assert.Equal(2, w.Tab);
            Nav("buttonNext");
            Assert.Equal(0, w.Tab);
            Nav("buttonNext");
            Assert.Equal(1, w.Tab);
            Nav("buttonHome");
            Assert.Equal(0, w.Tab);
            // Cell 1's jump action must bring up the Kitchen tab; polling allows for the jump to
            // happen after the click returns.
            w.Click(1);
            Assert.True(Sandbox.WaitFor(() => w.Tab == 1));
        }

        [Fact]
        public void TheCategoryDialogShowsTheChosenCategory()
        {
            void Choose(string name)
            {
                // The category dialog is modal, so it is opened through Opens; the list item is
                // picked by the Categoria's Name.
                var dialog = (FormSelectCategory)w.Opens(() => w.Find<System.Windows.Forms.Button>("buttonCategorias").PerformClick(), f => f is FormSelectCategory);
                w.Ui(() => { var list = MainWindow.AllControls(dialog).OfType<ListBox>().First(); list.SelectedItem = list.Items.Cast<Categoria>().First(c => c.Name == name); });
                w.Answer(dialog, "OK");
            }
            Choose("Outside");
            // Outside holds only Garden, so that is the one tab left, and the chosen category's id
            // is stored as lastCategory.
            Assert.True(Sandbox.WaitFor(() => w.TabNames.SequenceEqual(new[] { "Garden" })));
            Assert.Equal(w.Outside.Id, Settings.Default.lastCategory);
            // The user's first category is chosen to bring back all three tabs for the tests that
            // follow.
            Choose(App.Instance.User.Categorias[0].Name);
            Assert.True(Sandbox.WaitFor(() => w.TabNames.Length == 3));
        }
        [Fact]
        public void OffStopsTheRunningCellWhileACellShowsItsMissingImage()
        {
            // Waiting for cell 2's image first makes sure the cell with a missing picture file is
            // on screen during the stop.
            Assert.True(Sandbox.WaitFor(() => w.Ui(() => w.Button(2).Image != null)));
            int mark = w.Mark;
            // Cell 4 waits 2500 ms before saying late; Off is pressed at once through BeginInvoke,
            // and late must then stay unsaid for 3 s, past the end of that wait.
            w.Click(4);
            IAsyncResult off = w.Form.BeginInvoke(new Action(() => w.Find<System.Windows.Forms.Button>("buttonOff").PerformClick()));
            Assert.True(off.AsyncWaitHandle.WaitOne(3000));
            Assert.False(w.Said("late", mark, 3000));
        }

        [Fact]
        public void VolumeButtonsLeaveTheProgramRunning()
        {
            string logs = Path.Combine(Sandbox.AppData, "Logs");
            // ShowError writes error-* report files, as AnErrorIsLoggedAndItsReportSaved shows, so
            // an unchanged count means neither button produced a report.
            int reports = Directory.GetFiles(logs, "error-*").Length;
            w.Ui(() => w.Find<System.Windows.Forms.Button>("buttonVolUp").PerformClick());
            w.Ui(() => w.Find<System.Windows.Forms.Button>("buttonVolDown").PerformClick());
            Assert.Equal(reports, Directory.GetFiles(logs, "error-*").Length);
            Assert.True(w.Ui(() => w.Form.Visible));
        }

        [Fact]
        public void SwitchesPressAButtonAndStepThroughThem()
        {
            int mark = w.Mark;
            // Input 0 must run the current button, Home cell 0, which says hi.
            w.Press(() => w.Form.input.InputPressed(0));
            Assert.True(w.Said("hi", mark));
            mark = w.Mark;
            // The first press of input 8 must also say hi, and the second must land on tab 1,
            // where cell 1's jump leads.
            w.Press(() => w.Form.input.InputPressed(8));
            Assert.True(w.Said("hi", mark));
            w.Press(() => w.Form.input.InputPressed(8));
            Assert.True(Sandbox.WaitFor(() => w.Tab == 1));
        }

        [Fact]
        public void ScanningHighlightsInTurnAndTheSwitchRunsTheHighlightedButton()
        {
            // Port 55556 is the scanning TCP server; the test waits until it lists this client
            // before starting the scan.
            using (var client = new TcpClient("127.0.0.1", 55556))
            {
                Assert.True(Sandbox.WaitFor(() => NORDEREN.Perseo2.PerseoGui.src.ScanningTCPController.getClients().Count > 0, 10000));
                // Set again because ScanningStopsAfterThreeRoundsWithoutAPress lowers it to 200 ms
                // on the shared user.
                App.Instance.User.Interval = 1500;
                // Input 6 starts the scan, and the connected client must receive the 4 ASCII bytes
                // hola within 5 s.
                w.Press(() => w.Form.input.InputPressed(6));
                var buffer = new byte[4];
                client.GetStream().ReadTimeout = 5000;
                Assert.Equal(4, client.GetStream().Read(buffer, 0, 4));
                Assert.Equal("hola", Encoding.ASCII.GetString(buffer));
            }
            bool offUi = false;
            // Invalidated runs on whichever thread invalidates the button; InvokeRequired true
            // there means the highlight changed off the UI thread, which offUi records.
            w.Ui(() => w.Button(2).Invalidated += (s, e) => offUi |= ((Control)s).InvokeRequired);
            // The scan begins on button 0 and the next highlight checked is button 2, with button
            // 0 no longer lit.
            Assert.True(w.Ui(() => w.Button(0).Highlighted));
            Assert.True(Sandbox.WaitFor(() => w.Ui(() => w.Button(2).Highlighted)));
            Assert.False(w.Ui(() => w.Button(0).Highlighted));
            Assert.False(offUi, "the highlight moved off the UI thread");
            int mark = w.Mark;
            // Input 6 again runs the highlighted button, cell 2, which says two.
            w.Press(() => w.Form.input.InputPressed(6));
            Assert.True(w.Said("two", mark));
        }

        [Fact]
        public void ScanningStopsAfterThreeRoundsWithoutAPress()
        {
            // Kitchen has two buttons, so at 200 ms a step three rounds take 2 × 200 × 3 = 1200
            // ms; the 1600 ms sleep leaves margin before checking that no button is lit.
            w.Tab = 1;
            App.Instance.User.Interval = 200;
            w.Press(() => w.Form.input.InputPressed(6));
            Assert.True(Sandbox.WaitFor(() => w.Ui(() => w.Button(1).Highlighted)));
            Thread.Sleep(1600);
            Assert.False(w.Ui(() => w.Button(0).Highlighted || w.Button(1).Highlighted));
        }

        [Fact]
        public void TheScanSwitchReleasedAfterTheSceneChangedStopsNothing()
        {
            // access is fetched from the form's input by that name; switch 6 pressed on Kitchen
            // and released on Home must not print out of range.
            var access = Dialogs.Get<Access>(w.Form.input, "access");
            int mark = w.Mark;
            w.Tab = 1;
            access.Press(6);
            w.Tab = 0;
            access.Release(6);
            Assert.DoesNotContain("out of range", w.Output.Substring(mark));
        }

        /// <summary>
        /// Each message is one datagram to port 55555 on loopback, sent from a new client that is
        /// closed right after.
        /// </summary>
        private static void Udp(string message)
        {
            using (var client = new UdpClient())
            {
                byte[] data = Encoding.ASCII.GetBytes(message);
                client.Send(data, data.Length, "127.0.0.1", 55555);
            }
        }

        [Fact]
        public void EachUdpMessageKindReachesItsJob()
        {
            int mark = w.Mark;
            // scene 0, button 0 runs Home cell 0; Press keeps it clear of the bounce lock left by
            // earlier presses.
            w.Press(() => Udp("{\"scene\":0,\"button\":0}"));
            Assert.True(w.Said("hi", mark));
            // jump takes a tab index, jumpID a scene id and jumpCategory a category id; each is
            // checked through the tabs it leaves.
            Udp("{\"jump\":1}");
            Assert.True(Sandbox.WaitFor(() => w.Tab == 1));
            Udp("{\"jumpID\":\"" + w.Garden.Id + "\"}");
            Assert.True(Sandbox.WaitFor(() => w.Tab == 2));
            Udp("{\"jumpCategory\":\"" + w.Outside.Id + "\"}");
            Assert.True(Sandbox.WaitFor(() => w.TabNames.SequenceEqual(new[] { "Garden" })));
            // A scene outside the category: the message's thread has the tabs rebuilt on the UI thread.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                // With CheckForIllegalCrossThreadCalls on, touching a control from another thread
                // throws InvalidOperationException, so the rebuild has to run on the UI thread;
                // finally turns the check off again for the other tests.
                Udp("{\"jumpID\":\"" + w.Kitchen.Id + "\"}");
                // Kitchen is not in Outside, so all three tabs come back and Kitchen, at index 1,
                // is shown.
                Assert.True(Sandbox.WaitFor(() => w.TabNames.Length == 3 && w.Tab == 1));
            }
            finally { Control.CheckForIllegalCrossThreadCalls = false; }
            Udp("{\"jumpCategory\":\"" + w.Outside.Id + "\"}");
            Assert.True(Sandbox.WaitFor(() => w.TabNames.SequenceEqual(new[] { "Garden" })));
            // DEF brings every scene back, the same fallback the card and category tests store in
            // lastCategory.
            Udp("{\"jumpCategory\":\"DEF\"}");
            Assert.True(Sandbox.WaitFor(() => w.TabNames.Length == 3));
            mark = w.Mark;
            // A text message runs the phrase hello there, which belongs to Home cell 0.
            w.Press(() => Udp("{\"text\":\"hello there\"}"));
            Assert.True(w.Said("hi", mark));
        }

        [Fact]
        public void HttpServesTheFilesOfTheUserFolder()
        {
            using (var web = new WebClient())
            {
                // The same port number also serves HTTP over TCP: the user's configuration file is
                // fetched by its name, and a file that is not there must answer 404.
                Assert.Contains("<Name>Kitchen</Name>", web.DownloadString("http://127.0.0.1:55555/" + App.CFG_FILE));
                var missing = Assert.Throws<WebException>(() => web.DownloadString("http://127.0.0.1:55555/nothing.txt"));
                Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)missing.Response).StatusCode);
            }
        }

        private void Card(ulong id)
        {
            // The same layout as CardImage in MiFareTests: key A of six 0xFF bytes in every sector
            // trailer, and the id in the first 8 bytes of block 1.
            var image = new byte[1024];
            for (int sector = 0; sector < 16; sector++)
                for (int i = 0; i < 6; i++) image[(sector * 4 + 3) * 16 + i] = 0xFF;
            BitConverter.GetBytes(id).CopyTo(image, 16);
            // Writing the file places the card; it stays 1500 ms for the reader to raise it, then
            // is removed with 500 ms more, so the next call is a separate placement.
            w.Press(() => File.WriteAllBytes(w.Card, image));
            Thread.Sleep(1500);
            File.Delete(w.Card);
            Thread.Sleep(500);
        }

        [Fact]
        public void CardsPressSwitchesJumpToTheirSceneAndRunTheirCell()
        {
            int mark = w.Mark;
            // Id 4 matches no scene or cell card here, yet the card must run Home cell 0 and say
            // hi.
            Card(4);
            Assert.True(w.Said("hi", mark));
            Card(w.Kitchen.Rfid);
            Assert.True(Sandbox.WaitFor(() => w.Tab == 1));
            mark = w.Mark;
            // 3003 is the card of Garden's cell: it must run that cell, which says garden.
            Card(3003);
            Assert.True(w.Said("garden", mark));
            w.Tab = 0;
            mark = w.Mark;
            // Cell 4's 2500 ms wait starts, then card 1 is placed; Card takes about 2 s and Said
            // waits 1.5 s more, so late would have been said by then unless the card stopped it.
            w.Click(4);
            Card(1);
            Assert.False(w.Said("late", mark, 1500));
        }

        [Fact]
        public void ASceneCardOutsideTheCategoryShowsTheDefaultCategory()
        {
            // Outside shows only Garden, so Kitchen's card names a scene that is not shown.
            w.Ui(() => w.Form.JumpCategory(w.Outside.Id));
            Card(w.Kitchen.Rfid);
            Assert.True(Sandbox.WaitFor(() => w.TabNames.Length == 3 && w.Tab == 1));
            // The fallback is stored as well: lastCategory becomes DEF.
            Assert.Equal("DEF", Settings.Default.lastCategory);
        }

        [Fact]
        public void ACategoryHoldingADeletedSceneJumpsToTheTabOfTheScene()
        {
            var stale = new Categoria("Stale");
            // The stale category lists an id that matches no scene, ahead of Kitchen and Garden.
            stale.Escenas.AddRange(new[] { "deleted", w.Kitchen.Id, w.Garden.Id });
            App.Instance.User.Categorias.Add(stale);
            try
            {
                // Jumping to it must show a message box, answered OK, and then only the two scenes
                // that exist.
                w.Answer(w.MessageBox(() => w.Form.JumpCategory(stale.Id)), "OK");
                Assert.True(Sandbox.WaitFor(() => w.TabNames.SequenceEqual(new[] { "Kitchen", "Garden" })));
                // Jump goes by scene id to that scene's place among the shown tabs: Kitchen is tab
                // 0 here, not its index 1 in the user's list.
                w.Ui(() => w.Form.Jump(w.Kitchen.Id));
                Assert.Equal(0, w.Tab);
            }
            finally
            {
                // The category is removed and the window put back on DEF, so the shared window
                // shows every scene again.
                App.Instance.User.Categorias.Remove(stale);
                w.Ui(() => w.Form.JumpCategory("DEF"));
            }
        }

        [Fact]
        public void TextRunsGeneralThenShownSceneThenJumpThenCellPhrases()
        {
            int mark = w.Mark;
            // On Home, kitchen matches cell 2's phrase and says two without leaving the tab.
            w.Press(() => w.Form.RunText("kitchen"));
            Assert.True(w.Said("two", mark));
            Assert.Equal(0, w.Tab);
            w.Tab = 2;
            // On Garden no cell has the phrase, so the Kitchen scene's phrase jumps to tab 1.
            w.Press(() => w.Form.RunText("kitchen"));
            Assert.True(Sandbox.WaitFor(() => w.Tab == 1));
            mark = w.Mark;
            // hello there, a phrase of Home cell 0, still runs while Kitchen is shown.
            w.Press(() => w.Form.RunText("hello there"));
            Assert.True(w.Said("hi", mark));
            w.Tab = 0;
            w.Click(4);
            // The stop phrase from the settings is run as text while cell 4 waits; late must not
            // follow within 3 s.
            w.Ui(() => w.Form.RunText(Settings.Default.SpeechCommandParar));
            Assert.False(w.Said("late", mark, 3000));
        }

        [Fact]
        public void AfterEditCancelSceneCardsAndPhrasesStillWork()
        {
            TabPage home = w.Ui(() => w.Tabs.TabPages[0]);
            // The editor is opened from the menu and closed through its buttonCancelar.
            Form edit = w.Opens(() => w.Menu("editarToolStripMenuItem").PerformClick(), f => f is FormEdit);
            w.Ui(() => Dialogs.Press(edit, "buttonCancelar"));
            // The tabs are built anew from the reloaded scenes, and the card reader restarts after them.
            Assert.True(Sandbox.WaitFor(() => w.Ui(() => w.Tabs.TabPages[0]) != home));
            // A scene card and a cell phrase are then checked against the rebuilt tabs.
            Card(w.Kitchen.Rfid);
            Assert.True(Sandbox.WaitFor(() => w.Tab == 1));
            int mark = w.Mark;
            w.Press(() => w.Form.RunText("hello there"));
            Assert.True(w.Said("hi", mark));
        }

        [Fact]
        public void AnUnknownOrEmptyCategoryFallsBackToEveryScene()
        {
            // An id that no category has falls back to every scene and stores DEF.
            w.Ui(() => w.Form.JumpCategory("gone"));
            Assert.Equal(3, w.TabNames.Length);
            Assert.Equal("DEF", Settings.Default.lastCategory);
            // An existing category with no scenes shows a message naming it empty, and then all
            // scenes.
            Form message = w.MessageBox(() => w.Form.JumpCategory(w.Empty.Id));
            Assert.Contains("Empty category", MainWindow.Text(message));
            w.Answer(message, "OK");
            Assert.True(Sandbox.WaitFor(() => w.TabNames.Length == 3));
            // The window still lays out its content.
            var split = w.Find<SplitContainer>("splitContainer");
            int width = w.Ui(() => split.Width);
            // Widening the form by 40 must widen the split container by exactly 40, so the layout
            // still follows the window; the width is put back after.
            w.Ui(() => w.Form.Width += 40);
            Assert.Equal(width + 40, w.Ui(() => split.Width));
            w.Ui(() => w.Form.Width -= 40);

            // With no scenes at all, every scene is none: the message shows once.
            List<Escena> escenas = App.Instance.User.Escenas;
            // The scene list is swapped for an empty one and restored in finally; the empty
            // category's message must show once, no second box may appear within 1.5 s, and no tab
            // is left.
            App.Instance.User.Escenas = new List<Escena>();
            try
            {
                w.Answer(w.MessageBox(() => w.Form.JumpCategory(w.Empty.Id)), "OK");
                Assert.False(Sandbox.WaitFor(() => w.Ui(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm")), 1500));
                Assert.Empty(w.TabNames);
            }
            finally
            {
                App.Instance.User.Escenas = escenas;
                // Both jumps run in one UI call and end on DEF, with the restored scenes shown.
                w.Ui(() => { w.Form.JumpCategory(w.Outside.Id); w.Form.JumpCategory("DEF"); });
            }
        }

        [Fact]
        public void SaveAsAndOpenReplaceTheConfigurationOnlyAfterYes()
        {
            string saved = Path.Combine(Sandbox.Root, "saved.bjx");
            // Save As writes a .bjx file that is a zip archive; the test only requires an entry
            // ending in the configuration file name.
            w.Choose(() => w.Menu("saveAsToolStripMenuItem").PerformClick(), saved, "Save");
            Assert.True(Sandbox.WaitFor(() => File.Exists(saved)));
            using (var zip = Ionic.Zip.ZipFile.Read(saved)) Assert.Contains(zip.EntryFileNames, n => n.EndsWith(App.CFG_FILE));

            string other = Path.Combine(Sandbox.Root, "other.bjx");
            // other.bjx holds the same configuration with Garden renamed Patio, so a loaded file
            // shows through the last tab name.
            using (var zip = new Ionic.Zip.ZipFile())
            {
                string xml = File.ReadAllText(App.FILE_USER).Replace("<Name>Garden</Name>", "<Name>Patio</Name>");
                zip.AddEntry(App.CFG_FILE, xml);
                zip.Save(other);
            }
            Action open = () => w.Menu("openToolStripMenuItem").PerformClick();
            w.Choose(open, other, "Open");
            // An empty action here only waits for the question that Open shows by itself.
            Form question = w.MessageBox(() => { });
            // No must leave the current scenes in place: the last tab is still Garden.
            w.Answer(question, "No");
            Assert.Equal("Garden", w.TabNames[2]);
            // The switches are paused while the dialogs are up, and work again once the menu's job ends.
            int mark = w.Mark;
            // Each try presses input 0 and allows 1.5 s for hi; the loop gives up after 8 s.
            Assert.True(Sandbox.WaitFor(() =>
            {
                w.Press(() => w.Form.input.InputPressed(0));
                return w.Said("hi", mark, 1500);
            }, 8000));

            // Yes loads other.bjx, so Patio becomes the last tab; opening saved.bjx with Yes then
            // brings Garden back for later tests.
            w.Choose(open, other, "Open");
            w.Answer(w.MessageBox(() => { }), "Yes");
            Assert.True(Sandbox.WaitFor(() => w.TabNames.LastOrDefault() == "Patio"));
            w.Choose(open, saved, "Open");
            w.Answer(w.MessageBox(() => { }), "Yes");
            Assert.True(Sandbox.WaitFor(() => w.TabNames.LastOrDefault() == "Garden"));
        }

        [Fact]
        public void NavigationBarHidesAndShows()
        {
            ToolStripMenuItem bar = w.Menu("barraDeNavegaciónToolStripMenuItem");
            // Each click toggles: the first collapses the split container's second panel and
            // stores false in NavigationBar, the second reverses both.
            w.Ui(() => bar.PerformClick());
            Assert.True(w.Ui(() => w.Find<SplitContainer>("splitContainer").Panel2Collapsed));
            Assert.False(Settings.Default.NavigationBar);
            w.Ui(() => bar.PerformClick());
            Assert.False(w.Ui(() => w.Find<SplitContainer>("splitContainer").Panel2Collapsed));
            Assert.True(Settings.Default.NavigationBar);
        }

        [Fact]
        public void WhatsNewAndAboutShowTheVersionAndTheMissingMedia()
        {
            // The what's new dialog is modal as well and closes with OK.
            Form news = w.Opens(() => w.Menu("whatsNewInVELDAREX17ToolStripMenuItem1").PerformClick(), f => f is FormNovedades);
            w.Answer(news, "OK");

            Form about = w.Opens(() => w.Menu("acercaDeToolStripMenuItem").PerformClick(), f => f is FormAcerca);
            Assert.Contains(Program.Version, w.Ui(() => about.Controls.Find("labelVersion", true)[0].Text));
            var check = w.Ui(() => (LinkLabel)about.Controls.Find("llCheck", true)[0]);
            // The link is clicked by calling LinkLabel's protected OnLinkClicked through
            // reflection with its first link; the box that follows must list missing.mp3, the
            // sound file of Home cell 5.
            Form list = w.MessageBox(() => typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(check, new object[] { new LinkLabelLinkClickedEventArgs(check.Links[0]) }));
            Assert.Contains("missing.mp3", MainWindow.Text(list));
            w.Answer(list, "OK");
            w.Answer(about, "OK");
        }

        [Fact]
        public void TheUpdateCheckFindsNoUpdateAndTheButtonLaunchesTheUpdater()
        {
            // The update check must have printed its line since start; with no update found its
            // button stays hidden, and clicking it must still print the launch line.
            Assert.Contains("Update: check for VELDAREX", w.Output);
            var update = w.Ui(() => w.Form.MainMenuStrip.Parent.Controls.OfType<StatusStrip>().First().Items.OfType<ToolStripSplitButton>().First());
            Assert.False(w.Ui(() => update.Visible));
            int mark = w.Mark;
            w.Ui(() => update.PerformButtonClick());
            Assert.Contains("Update: launch updater", w.Output.Substring(mark));
        }

        /// <summary>
        /// The request that button presses send to the usage server, caught by a proxy. The
        /// request is sent on its own thread by a WebClient disposed at once, so under Mono one may
        /// be lost: the button is pressed up to the given times.
        /// </summary>
        private string UsageRequest(int registroDeUso, int presses)
        {
            Settings.Default.registroDeUso = registroDeUso;
            Form options = w.Opens(() => w.Menu("opcionesToolStripMenuItem").PerformClick(), f => f.GetType().Name == "FormOpciones");
            w.Ui(() => options.Close());
            Assert.True(Sandbox.WaitFor(() => w.Ui(() => !Application.OpenForms.Cast<Form>().Contains(options))));
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            IWebProxy old = WebRequest.DefaultWebProxy;
            // Every WebRequest without a proxy of its own now goes to this listener on a free
            // loopback port.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)proxy.LocalEndpoint).Port);
            try
            {
                var accept = proxy.AcceptTcpClientAsync();
                // Each press of cell 2 is given 3 s to bring a connection; the loop stops early
                // once one is accepted, and null means none came after every press.
                for (int i = 0; i < presses && !accept.IsCompleted; i++)
                {
                    w.Click(2);
                    accept.Wait(3000);
                }
                if (!accept.IsCompleted) return null;
                // Only the request line is read; nothing is written back before the client is
                // closed.
                using (var client = accept.Result)
                    return new StreamReader(client.GetStream()).ReadLine();
            }
            finally
            {
                WebRequest.DefaultWebProxy = old;
                proxy.Stop();
            }
        }

        [Fact]
        public void UsageIsLoggedOnlyWhenOptedIn()
        {
            Assert.True(w.Ui(() => w.Find<Panel>("panelRegistroDeUso").Visible));
            try
            {
                string request = UsageRequest(1, 3);
                // %3b is a URL-encoded semicolon, so msg must read ;1;Home; for the press of a
                // Home cell.
                Assert.Contains("msgtype=Scene", request);
                Assert.Contains("msg=%3b1%3bHome%3b", request);
                // Opting in hides the usage panel; with registroDeUso at 0 a single press must
                // send nothing.
                Assert.False(w.Ui(() => w.Find<Panel>("panelRegistroDeUso").Visible));
                Assert.Null(UsageRequest(0, 1));
            }
            finally
            {
                // Back to -1 on the shared settings, the value the fixture starts with.
                Settings.Default.registroDeUso = -1;
            }
        }

        [Fact]
        public void AnErrorIsLoggedAndItsReportSaved()
        {
            string logs = Path.Combine(Sandbox.AppData, "Logs");
            var before = Directory.GetFiles(logs, "error-*");
            // ShowError runs on the UI thread; exactly one new error-* file must appear, and both
            // it and log.txt must hold the message.
            w.Ui(() => Program.ShowError(new InvalidOperationException("broken on purpose")));
            string report = Directory.GetFiles(logs, "error-*").Except(before).Single();
            Assert.Contains("broken on purpose", File.ReadAllText(report));
            using (var reader = new StreamReader(new FileStream(Path.Combine(logs, "log.txt"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                Assert.Contains("broken on purpose", reader.ReadToEnd());
        }

        [Fact]
        public void EnglishIsAlwaysAmongTheLanguages()
        {
            // The en key must map to English.
            Assert.Equal("English", Lang.Availaible["en"]);
        }
    }
}
