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

namespace Perseo.Tests
{
    /// <summary>
    /// The main window as Program.Main runs it, on its own UI thread, over a user of three scenes:
    /// Home (3x2, its fourth cell two columns wide), Kitchen (2x1) and Garden (1x1, alone in the
    /// category Outside). Its ports open once per process, so MainWindowTests share it; File > Exit
    /// closes it at the end.
    /// </summary>
    public sealed class MainWindow : IDisposable
    {
        public FormPpal Form { get; private set; }
        public readonly StringWriter Output = new StringWriter();
        public readonly string Card = Path.Combine(Sandbox.Root, "main-card.bin");
        public readonly Escena Home, Kitchen, Garden;
        public readonly Categoria Outside, Empty;
        private readonly Thread ui;
        private DateTime lastPress;

        public MainWindow()
        {
            Sandbox.Init();
            Console.SetOut(TextWriter.Synchronized(Output));
            Environment.SetEnvironmentVariable("PCSC_STANDIN_CARD", Card);
            Settings.Default.is1_7New = false;
            Settings.Default.ScanningEnabled = true;
            Settings.Default.lastCategory = "";

            Usuario user = Usuario.Default();
            string picture = Path.Combine(Sandbox.Root, "picture.png");
            using (var bitmap = new Bitmap(40, 30)) bitmap.Save(picture);
            Home = new Escena("Home", 3, 2, new List<Celda> {
                Cell("Hi", Speak("hi")), Cell("Go kitchen", new Accion("jump", Accion.CODE_JUMP, 0) { JumpCell = 1 }),
                Cell("Two", Speak("two")), Cell("Three", Speak("three")), Cell("Later", new Accion("wait", Accion.CODE_WAIT, 1500), Speak("late")),
                Cell("Five", Speak("five"), new Accion("sound", Accion.CODE_SOUND, 0) { Playlist = "/nowhere/missing.mp3" }) });
            Home.Celdas[0].ComandosVoz.Add("hello there");
            Home.Celdas[2].ComandosVoz.Add("kitchen");
            Home.Celdas[3].Anchura = 2;
            Home.Celdas[3].IdIcono = 3;
            Home.Celdas[5].PathImagen = picture;
            Kitchen = new Escena("Kitchen", 2, 1, new List<Celda> { Cell("Kitchen", Speak("in the kitchen")), Cell("Back", new Accion("jump", Accion.CODE_JUMP, 0)) });
            Kitchen.ComandosVoz.Add("kitchen");
            Kitchen.Rfid = 2002;
            Garden = new Escena("Garden", 1, 1, new List<Celda> { Cell("Garden", Speak("garden")) });
            Garden.Celdas[0].Rfid = 3003;
            user.Escenas = new List<Escena> { Home, Kitchen, Garden };
            Outside = new Categoria("Outside");
            Outside.Escenas.Add(Garden.Id);
            Empty = new Categoria("Empty");
            user.Categorias.Add(Outside);
            user.Categorias.Add(Empty);
            user.Interval = 1500;
            Directory.CreateDirectory(App.PATH_USER);
            user.Save(App.FILE_USER);
            App.Instance.Reload();

            var shown = new ManualResetEvent(false);
            Exception failed = null;
            ui = new Thread(() =>
            {
                try
                {
                    Form = new FormPpal();
                }
                catch (Exception ex)
                {
                    failed = ex;
                    shown.Set();
                    return;
                }
                Form.Shown += (s, e) => shown.Set();
                Application.Run(Form);
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(shown.WaitOne(30000));
            Assert.Null(failed);
        }

        private static Celda Cell(string name, params Accion[] acciones) => new Celda { Name = name, Acciones = acciones.ToList() };

        private static Accion Speak(string text) => new Accion("speech", Accion.CODE_SPEECH, 0) { Text2Speech = text };

        public T Ui<T>(Func<T> f) => (T)Form.Invoke(f);

        public void Ui(Action a) => Form.Invoke(a);

        public T Find<T>(string name) where T : Control => Ui(() => (T)Form.Controls.Find(name, true).First());

        public TabControl Tabs => Find<TabControl>("tabControl");

        public int Tab
        {
            get => Ui(() => Tabs.SelectedIndex);
            set => Ui(() => Tabs.SelectedIndex = value);
        }

        public string[] TabNames => Ui(() => Tabs.TabPages.Cast<TabPage>().Select(t => t.Text).ToArray());

        public ToolStripMenuItem Menu(string name) => Ui(() => (ToolStripMenuItem)Form.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
            .SelectMany(i => i.DropDownItems.OfType<ToolStripMenuItem>().Prepend(i)).First(i => i.Name == name));

        internal PerseoButton Button(int index) => Ui(() => (PerseoButton)Tabs.SelectedTab.Controls[0].Controls[index]);

        /// <summary>Waits out the cells' 500 ms lock against bounces, then runs the press.</summary>
        public void Press(Action press)
        {
            double wait = 600 - (DateTime.Now - lastPress).TotalMilliseconds;
            if (wait > 0) Thread.Sleep((int)wait);
            press();
            lastPress = DateTime.Now;
        }

        public void Click(int index) => Press(() => Ui(() => { Button(index).Down(); Button(index).Up(); }));

        public int Mark => Output.ToString().Length;

        /// <summary>Whether the speech stand-in says the text after the mark, within the time.</summary>
        public bool Said(string text, int mark, int milliseconds = 4000) =>
            Sandbox.WaitFor(() => Output.ToString().Substring(mark).Contains("says \"" + text + "\""), milliseconds);

        /// <summary>Starts what opens a modal dialog, and returns the dialog once it shows.</summary>
        public Form Opens(Action open, Func<Form, bool> which)
        {
            Form.BeginInvoke(open);
            Form dialog = null;
            Assert.True(Sandbox.WaitFor(() => (dialog = Ui(() => Application.OpenForms.Cast<Form>().LastOrDefault(which))) != null, 10000));
            return dialog;
        }

        public Form MessageBox(Action open) => Opens(open, f => f.GetType().Name == "MessageBoxForm");

        public static string Text(Form messageBox) =>
            (string)messageBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(messageBox);

        public void Answer(Form dialog, string button)
        {
            Ui(() => AllControls(dialog).OfType<System.Windows.Forms.Button>().First(b => b.Text.Replace("&", "") == button).PerformClick());
            Assert.True(Sandbox.WaitFor(() => Ui(() => !Application.OpenForms.Cast<Form>().Contains(dialog))));
        }

        /// <summary>Types the path into an open or save dialog and confirms it.</summary>
        public void Choose(Action open, string path, string button)
        {
            Form dialog = Opens(open, f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            Ui(() => AllControls(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path);
            Answer(dialog, button);
        }

        public static IEnumerable<Control> AllControls(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => AllControls(c).Prepend(c));

        /// <summary>File > Exit: the window saves its state and the message loop ends.</summary>
        public void Dispose()
        {
            Settings.Default.LastTab = -1;
            Tab = 1;
            Ui(() => Menu("salirToolStripMenuItem").PerformClick());
            Assert.True(ui.Join(10000));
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
            w.Tab = 0;
        }

        [Fact]
        public void StartShowsTheScenesAsButtonGridsWithTheBarsAndBanners()
        {
            Assert.Equal(new[] { "Home", "Kitchen", "Garden" }, w.TabNames);
            var buttons = w.Ui(() => w.Tabs.TabPages[0].Controls[0].Controls.Cast<PerseoButton>().ToList());
            Assert.Equal(new[] { "Hi", "Go kitchen", "Two", "Three", "Later", "Five" }, buttons.Select(b => b.Text));
            var grid = w.Ui(() => (TableLayoutPanel)w.Tabs.TabPages[0].Controls[0]);
            Assert.Equal(2, w.Ui(() => grid.GetColumnSpan(buttons[3])));
            Assert.False(w.Ui(() => buttons[4].Visible));
            Assert.True(Sandbox.WaitFor(() => w.Ui(() => buttons[3].Image != null && buttons[5].Image != null)));
            Assert.False(w.Ui(() => w.Find<SplitContainer>("splitContainer").Panel2Collapsed));
            Assert.Contains("v" + Program.Version, w.Ui(() => w.Form.MainMenuStrip.Parent.Controls.OfType<StatusStrip>().First().Items[0].Text));
            Assert.True(w.Ui(() => w.Find<Panel>("panelNoCD").Visible));
            Assert.True(w.Ui(() => w.Find<Panel>("panelRegistroDeUso").Visible));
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
            Nav("buttonPrev");
            Assert.Equal(2, w.Tab);
            Nav("buttonNext");
            Assert.Equal(0, w.Tab);
            Nav("buttonNext");
            Assert.Equal(1, w.Tab);
            Nav("buttonHome");
            Assert.Equal(0, w.Tab);
            w.Click(1);
            Assert.True(Sandbox.WaitFor(() => w.Tab == 1));
        }

        [Fact]
        public void TheCategoryDialogShowsTheChosenCategory()
        {
            void Choose(string name)
            {
                var dialog = (FormSelectCategory)w.Opens(() => w.Find<System.Windows.Forms.Button>("buttonCategorias").PerformClick(), f => f is FormSelectCategory);
                w.Ui(() => { var list = MainWindow.AllControls(dialog).OfType<ListBox>().First(); list.SelectedItem = list.Items.Cast<Categoria>().First(c => c.Name == name); });
                w.Answer(dialog, "OK");
            }
            Choose("Outside");
            Assert.True(Sandbox.WaitFor(() => w.TabNames.SequenceEqual(new[] { "Garden" })));
            Assert.Equal(w.Outside.Id, Settings.Default.lastCategory);
            Choose(App.Instance.User.Categorias[0].Name);
            Assert.True(Sandbox.WaitFor(() => w.TabNames.Length == 3));
        }
    }
}
