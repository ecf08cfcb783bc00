// Stand-in for WMPLib, the Windows Media Player COM library, which Windows alone has.
// Only the members the program calls: a player whose controls can be stopped; it plays nothing.
using System;

namespace WMPLib
{
    public class WindowsMediaPlayer
    {
        public IWMPControls controls { get; } = new IWMPControls();
    }

    public class IWMPControls
    {
        public void stop()
        {
            Console.WriteLine("WMPLib: stop");
        }
    }
}
