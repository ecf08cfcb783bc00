using System;
using System.Threading;
using System.Runtime.InteropServices;// For reading DLL file

namespace NORDEREN.Perseo2.libDMX
{
    /// <summary>
    /// This class is used to control the ENTTEC Open DMX USB device directly.
    /// It talks to the device through the FTD2XX driver and refreshes the output from a background thread.
    /// </summary>
    public static class DmxOpen
    {
        /// <summary>
        /// Channel numbers index into buffer; slot 0 is the DMX start code and stays zero.
        /// </summary>
        private const int RED = 1;
        private const int GREEN = 2;
        private const int BLUE = 3;

        private const short FT_OK = 0;
        private const short FT_INVALID_HANDLE = 1;
        private const short FT_DEVICE_NOT_FOUND = 2;
        private const short FT_DEVICE_NOT_OPENED = 3;
        private const short FT_IO_ERROR = 4;
        private const short FT_INSUFFICIENT_RESOURCES = 5;
        private const byte FT_BITS_8 = 8;
        private const byte FT_STOP_BITS_2 = 2;
        private const byte FT_PARITY_NONE = 0;
        private const byte FT_FLOW_NONE = 0;
        private const byte FT_PURGE_RX = 1;
        private const byte FT_PURGE_TX = 2;
        private const byte FT_OPEN_BY_DESCRIPTION = 2;

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_Open(short intDeviceNumber, ref int lngHandle);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_Close(int lngHandle);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_SetDivisor(int lngHandle, int div);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_Read(int lngHandle, string lpszBuffer, int lngBufferSize, ref int lngBytesReturned);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_Write(int lngHandle, byte[] lpBuffer, int lngBufferSize, ref int lngBytesWritten);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_Write(int lngHandle, IntPtr lpBuffer, int lngBufferSize, ref int lngBytesWritten);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_SetBaudRate(int lngHandle, int lngBaudRate);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_SetDataCharacteristics(int lngHandle, byte byWordLength, byte byStopBits, byte byParity);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_SetFlowControl(int lngHandle, short intFlowControl, byte byXonChar, byte byXoffChar);
        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_ResetDevice(int lngHandle);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_SetDtr(int lngHandle);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_ClrDtr(int lngHandle);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_SetRts(int lngHandle);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_ClrRts(int lngHandle);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_GetModemStatus(int lngHandle, ref int lngModemStatus);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_Purge(int lngHandle, int lngMask);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_GetStatus(int lngHandle, ref int lngRxBytes, ref int lngTxBytes, ref int lngEventsDWord);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_GetQueueStatus(int lngHandle, ref int lngRxBytes);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_GetEventStatus(int lngHandle, ref int lngEventsDWord);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_SetChars(int lngHandle, byte byEventChar, byte byEventCharEnabled, byte byErrorChar, byte byErrorCharEnabled);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_SetTimeouts(int lngHandle, int lngReadTimeout, int lngWriteTimeout);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_SetBreakOn(int lngHandle);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_SetBreakOff(int lngHandle);

        [DllImport("FTD2XX.DLL", ExactSpelling = true, CharSet = CharSet.Ansi,
             SetLastError = true)]
        private static extern int FT_OpenEx(string devstring, byte dwFlags, ref int lngHandle);

        public static int handle = 0;

        /// <summary>
        /// One start-code slot plus the three colour channels. The whole array goes out each frame,
        /// so buffer.Length (4) sets the frame size.
        /// </summary>
        public static byte[] buffer = new byte[3 + 1];

        /// <summary>
        /// Copy of buffer that the writer thread sends, byte for byte. setDmxValue replaces it with
        /// a new copy after every channel change.
        /// </summary>
        private static byte[] frame = new byte[3 + 1];

        private static bool init = false;
        private static bool done = false;

        private static Object locker = new Object();

        /// <summary>
        /// Call this to set the red, green and blue channel values.
        /// The device is opened on the first call.
        /// </summary>
        public static void RGB(int red, int green, int blue)
        {
            // Serializes callers, so only one of them can run the first-time Init and buffer
            // updates happen one at a time.
            lock (locker)
            {
                // The status string from Init is discarded. On any failure init stays false, so
                // the next call tries to open the device again.
                if (init == false)
                    Init();

                // The casts keep only the low 8 bits, so 256 sends 0 and 300 sends 44.
                setDmxValue(RED, (byte)red);
                setDmxValue(GREEN, (byte)green);
                setDmxValue(BLUE, (byte)blue);

                // The value setting is done asynchronously
            }
        }
    

        /// <summary>
        /// Call this to stop the output thread
        /// </summary>
        public static void Exit()
        {
            // The loop sees this only after its current sleep, up to about 20 ms later. init stays
            // true, so a later RGB call does not start a new thread.
            done = true;
        }


        /// <summary>
        /// Opens and configures the connection to the USB device
        /// and starts the output thread
        /// @return Ok if device is present and ready, else Cause of failure
        /// </summary>
        private static String Init()
        {
            // Guards against a second open and a second writer thread.
            if (init == true)
                return "Ok";

            // A handle left open by an earlier attempt that failed after opening is closed first.
            if (handle != 0) { FT_Close(handle); handle = 0; }

            // Opens the first device whose description is "OPENDMX". Every later step needs this
            // handle.
            if (FT_OpenEx("OPENDMX", FT_OPEN_BY_DESCRIPTION, ref handle) != FT_OK)
            {
                return "OPEN DMX USB Not Found";
            }

            if (FT_ResetDevice(handle) != FT_OK)
            {
                return "OPEN DMX USB: Failed To Reset Device!";
            }

            if (FT_SetDivisor(handle, 12) != FT_OK)
            {
                return "OPEN DMX USB: Failed To Set Baud Rate!";
            }

            if (FT_SetDataCharacteristics(handle, FT_BITS_8, FT_STOP_BITS_2, FT_PARITY_NONE) != FT_OK)
            {
                return "OPEN DMX USB: Failed To Set Data Characteristics!";
            }

            if (FT_SetFlowControl(handle, FT_FLOW_NONE, 0, 0) != FT_OK)
            {
                return "OPEN DMX USB: Failed to set flow control!";
            }

            // Setting this sets the line to receive, so we have to clear it!
            if (FT_ClrRts(handle) != FT_OK)
            {
                return "OPEN DMX USB: Failed to set RS485 to send!";
            }

            // Both queues are emptied before the first frame so that leftover bytes are not sent
            // ahead of it.
            if (FT_Purge(handle, FT_PURGE_TX) != FT_OK)
            {
                return "OPEN DMX USB: Failed to purge TX buffer!";
            }

            if (FT_Purge(handle, FT_PURGE_RX) != FT_OK)
            {
                return "OPEN DMX USB: Failed to purge RX buffer!";
            }
            // Zeroes the start code and the three colour channels before the thread starts, so the
            // first frame sends all zeros and frame matches buffer.
            setDmxValue(0, 0);
            setDmxValue(RED, 0);
            setDmxValue(GREEN, 0);
            setDmxValue(BLUE, 0);

            // Load thread to do output
            Thread t = new Thread(writeDataThread);
            // Threads are foreground by default, so this loop keeps the process alive until Exit
            // is called.
            t.Start();

            // Set status and return
            init = true;
            return "Ok";
        }

        /// <summary>
        /// channel must be 0..3, otherwise an IndexOutOfRangeException is thrown. The new copy
        /// replaces frame in one step, so the writer thread never sends a half-built frame.
        /// </summary>
        private static void setDmxValue(int channel, byte value)
        {
            buffer[channel] = value;

            // Copy the array into the frame
            frame = (byte[])buffer.Clone();
        }

        private static void writeDataThread()
        {
            int NumBytesWritten = 0;
            while (done == false)
            {
                // A break, then the line released, marks the start of each DMX packet. Receivers
                // sync on it, so it must come before every write.
                FT_SetBreakOn(handle);
                FT_SetBreakOff(handle);
                // Write results are ignored, so the loop keeps going even if the device fails.
                FT_Write(handle, frame, buffer.Length, ref NumBytesWritten);
                // About 50 refreshes per second at most, plus the time the write takes.
                Thread.Sleep(20);
            }
        }
    }
}
