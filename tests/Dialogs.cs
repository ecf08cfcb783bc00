using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NORDEREN.Perseo2.PerseoGui;
using Xunit;

namespace Perseo.Tests
{
    /// <summary>
    /// Drives modal dialogs as a user does: each is shown modally, and its controls are set and its
    /// buttons pressed from inside its own message loop; a failure there closes the dialogs and is
    /// thrown by Run.
    /// </summary>
    public static class Dialogs
    {
        private static Exception failure;

        static Dialogs()
        {
            Application.ThreadException += (s, e) =>
            {
                failure = failure ?? e.Exception;
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
            };
        }

        public static T Get<T>(object o, string field) =>
            (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        public static object Call(object o, string method, params object[] args) =>
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);

        /// <summary>Presses a button as a user does: its tab brought to the front, and only if enabled.</summary>
        public static void Press(Form form, string button)
        {
            var b = Get<Button>(form, button);
            for (Control c = b; c != null; c = c.Parent)
            {
                if (c is TabPage page && !(page.Parent is PerseoTabControl)) ((TabControl)page.Parent).SelectedTab = page;
            }
            Assert.True(b.Enabled, button + " is disabled");
            b.PerformClick();
        }

        /// <summary>Runs act on the next shown form that matches, from its own modal loop.</summary>
        public static void When(Func<Form, bool> match, Action<Form> act)
        {
            var timer = new Timer { Interval = 50 };
            DateTime end = DateTime.Now.AddSeconds(15);
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && match(f));
                if (form == null && DateTime.Now < end) return;
                timer.Dispose();
                if (form == null) act = f => throw new TimeoutException("The awaited dialog did not show.");
                try { act(form); }
                catch (Exception ex)
                {
                    failure = failure ?? ex;
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
                }
            };
            timer.Start();
        }

        public static void When<T>(Action<T> act) where T : Form => When(f => f is T, f => act((T)f));

        /// <summary>Shows the dialog modally while act drives it, and gives its result.</summary>
        public static DialogResult Run<T>(T form, Action<T> act) where T : Form
        {
            failure = null;
            When<T>(act);
            DialogResult result = form.ShowDialog();
            if (failure != null) throw new Exception("The dialog failed", failure);
            return result;
        }
    }
}
