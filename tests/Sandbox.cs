using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Perseo.Tests
{
    /// <summary>
    /// Gives the test run its own temporary HOME and XDG folders (ApplicationData under Mono), and
    /// runs from the output folder, where Logger.config and the program's files are.
    /// </summary>
    public static class Sandbox
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "perseo-tests-" + Guid.NewGuid().ToString("N"));

        static Sandbox()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("HOME", Root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            // The stand-in v2 controller is connected and prints what reaches it (libperseo picks it at start).
            Environment.SetEnvironmentVariable("CDV2_STANDIN", Path.Combine(Root, "cdv2-ir.txt"));
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            using (var ready = new ManualResetEventSlim())
            {
                Control control = null;
                UiThread = new Thread(() =>
                {
                    // The process's first control: WinForms' synchronization context posts to this thread.
                    control = new Control();
                    control.CreateControl();
                    ready.Set();
                    Application.Run();
                }) { IsBackground = true };
                UiThread.SetApartmentState(ApartmentState.STA);
                UiThread.Start();
                ready.Wait();
                ui = control;
            }
            // As in the program, the entry assembly is the executable beside the program's files.
            if (System.Reflection.Assembly.GetEntryAssembly() == null)
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(Sandbox).Assembly.Location);
        }

        /// <summary>The test run's executable, run once in the test domain by the static constructor.</summary>
        public static void Main() { }

        public static string AppData => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NORDEREN Adaptaciones", "NORDEREN Control VELDAREX");

        public static void Init() { }

        /// <summary>
        /// The test run's one UI thread, as the program has one: its message loop serves every window
        /// and UI timer between and during the tests (Mono's X11 driver serves a window only on its
        /// own thread). File > Exit ends it (Application.Exit), so the main window's tests run last.
        /// </summary>
        public static readonly Thread UiThread;
        private static Control ui;

        /// <summary>Runs a test's body on the UI thread, and hands back its failure.</summary>
        public static void OnUi(Action body)
        {
            ExceptionDispatchInfo error = null;
            ui.Invoke(new Action(() =>
            {
                try { body(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
            }));
            error?.Throw();
        }

        /// <summary>Waits until the condition holds, for at most the given time; on the UI thread its messages and timers run meanwhile.</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                if (Thread.CurrentThread == UiThread) Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }
    }
}
