using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// Headers stay visible in the designer because DesignMode lets the message through.
    /// </summary>
    public class TablessControl : TabControl
    {
        public TablessControl()
        {
            this.Multiline = true;//avoids exception
        }

        protected override void WndProc(ref Message m)
        {
            // Hides tab headers on runtime. Based on windows messages.
            // Useful instead of Appearance = TabAppearance.FlatButton
            // because it doesn't change layout.
            if (m.Msg == 0x1328 && !DesignMode)
            {
                // The message is answered here without calling base, so its default handling never
                // runs.
                m.Result = (System.IntPtr)1;
            }
            else
                base.WndProc(ref m);
        }
    }
}
