/*
 * Turns two input sources into the same press-and-release calls on an Access object built over a
 * TabControl. The CDv2 singleton calls InputPressed with an input number, and joystick switches
 * are translated to an input number through joySwitches. Pause and Resume switch Access on and
 * off, and Refresh hands it a new TabControl.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using NORDEREN.Perseo2.libperseo;
using NORDEREN.CentralDeviceV2;
using NORDEREN.Tools;

namespace NORDEREN.Perseo2.PerseoGui
{
    // This class is simple adapter using NORDEREN.CentralDeviceV2.CDv2 and the joystick
    // But, please don't remove this class!
    // This facilitates control via other interfaces, adapters, etc.

    public class Input
    {
        private Access access;
        private Joystick joystick;

        /// <summary>
        /// A switch's position in this list is the input it sends; for example, switch 7 sends
        /// input 0 and switch 3 sends input 1. Switches not in the list are ignored.
        /// </summary>
        public List<int> joySwitches = new List<int>() { 7, 3, 5, 6, 0, 4, 10, 11, 12 };

        public Input(TabControl tabControl)
        {
            access = new Access(tabControl);
            joystick = new Joystick();
            CDv2.Instance.SetInputEvent(new CDv2.InputEventHandler(InputPressed));
            joystick.SwitchPressed += new EventHandler<SwitchEventArgs>(joystick_SwitchPressed);
            joystick.Enabled = true;
        }

        public void Pause()
        {
            access.Enabled = false;
        }
        public void Resume()
        {
            access.Enabled = true;
        }

        public void Refresh(TabControl tabControl)
        {
            access.Refresh(tabControl);
        }
        
        public void InputPressed(int input)
        {
            access.Press(input);
            // The 25 ms gap between press and release blocks the calling thread for that whole
            // time.
            Thread.Sleep(25);
            access.Release(input);
        }

        private void joystick_SwitchPressed(object sender, SwitchEventArgs e)
        {
            if (joySwitches.Contains(e.Switch))
            {
                int input = joySwitches.IndexOf(e.Switch);
                access.Press(input);
                Thread.Sleep(25);
                access.Release(input);
            }
        }

    }

}
