/*
 * Changes the system volume by sending WM_APPCOMMAND volume commands to the window whose handle is
 * given at construction.
 */
using System;
using System.Runtime.InteropServices;

namespace NORDEREN.Perseo2.PerseoGui
{
    class Volume
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static public extern IntPtr SendMessageW(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// The app command sits in the high word of lParam, so each value is its command number
        /// shifted left by 16 bits.
        /// </summary>
        private const int APPCOMMAND_VOLUME_MUTE = 0x80000;
        private const int APPCOMMAND_VOLUME_UP = 0xA0000;
        private const int APPCOMMAND_VOLUME_DOWN = 0x90000;

        private const int WM_APPCOMMAND = 0x319;

        private IntPtr handle;

        public Volume(IntPtr handle)
        {
            this.handle = handle;
        }

        /// <summary>
        /// The mixer is reached through user32, which is Windows' own: elsewhere (Mono) the
        /// volume keys do nothing.
        /// </summary>
        private static bool HasMixer => Environment.OSVersion.Platform == PlatformID.Win32NT;

        private void Mute()
        {
            SendMessageW(this.handle, WM_APPCOMMAND, this.handle, (IntPtr)APPCOMMAND_VOLUME_MUTE);
        }

        public void Down()
        {
            // SendMessageW waits until the window has handled the message; a window that does not
            // handle it passes it on through DefWindowProc, which lets the system act on it.
            if (HasMixer)
                SendMessageW(this.handle, WM_APPCOMMAND, this.handle, (IntPtr)APPCOMMAND_VOLUME_DOWN);
        }
        public void Up()
        {
            if (HasMixer)
                SendMessageW(this.handle, WM_APPCOMMAND, this.handle, (IntPtr)APPCOMMAND_VOLUME_UP);
        }


    }
}
