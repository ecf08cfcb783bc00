// Stand-in for the maker's joystick library (NORDEREN.Tools.Joystick), a device that cannot be had
// here: no joystick is attached, so SwitchPressed is never raised.
using System;

namespace NORDEREN.Tools
{
    public class SwitchEventArgs : EventArgs
    {
        public SwitchEventArgs(int @switch)
        {
            Switch = @switch;
        }

        public int Switch { get; }
    }

    public class Joystick
    {
        public event EventHandler<SwitchEventArgs> SwitchPressed;

        public bool Enabled { get; set; }
    }
}
