using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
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
            var thread = new Thread(() => { foreach (var action in ui.GetConsumingEnumerable()) action(); }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // As in the program, the entry assembly is the executable beside the program's files.
            if (System.Reflection.Assembly.GetEntryAssembly() == null)
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(Sandbox).Assembly.Location);
        }

        /// <summary>The test run's executable, run once in the test domain by the static constructor.</summary>
        public static void Main() { }

        public static string AppData => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NORDEREN Adaptaciones", "NORDEREN Control VELDAREX");

        public static void Init() { }

        private static readonly BlockingCollection<Action> ui = new BlockingCollection<Action>();

        /// <summary>
        /// Runs a test's body on the test run's one UI thread, which owns every window and UI timer
        /// (Mono's X11 driver serves a window only on its own thread), and hands back its failure.
        /// </summary>
        public static void OnUi(Action body)
        {
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                ui.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    done.Set();
                });
                done.Wait();
            }
            error?.Throw();
        }

        /// <summary>Waits until the condition holds, for at most the given time.</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }
    }
}
