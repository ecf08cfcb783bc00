/*
 * Keeps one FTDI device for the ENTTEC DMX USB PRO path used by DmxPro. Open first checks that
 * FTD2XX.DLL exists in the system folder. It then closes any earlier device, opens the first
 * device whose description equals DESC, and sets its baud rate. Write, Read, the status getters
 * and Purge all share the static ftdiDevice field, and most of them call Open when it is null or
 * closed. Failures are caught and dropped, so callers see 0 bytes or no effect rather than an
 * exception.
 */
using FTD2XX_NET;

namespace NORDEREN.Perseo2.libDMX
{
    internal static class USB
    {
        private const string DESC = "DMX USB PRO";
        private const uint BAUD_RATE = 921600;

        private static bool driver = false;
        private static bool CheckDriver()
        {
            // Only a true result is cached, so a missing DLL is looked for again on every call.
            if (driver == true) return true;

            // Only the folder from Environment.SpecialFolder.System is checked; if the file is not
            // there, Open returns without touching ftdiDevice.
            string libraryPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System), "FTD2XX.DLL");

            driver = System.IO.File.Exists(libraryPath);
            return driver;
        }

        private static FTDI ftdiDevice;

        #region Public methods

        public static void Reset()
        {
            try
            {
                if (ftdiDevice != null && ftdiDevice.IsOpen)
                {
                    ftdiDevice.Purge(FTDI.FT_PURGE.FT_PURGE_TX);
                    ftdiDevice.CyclePort();
                }
            }
            finally
            {
                // Runs even if Purge or CyclePort throws, so a reopen is always tried. Setting the
                // field to null first leaves Close inside Open with nothing to close.
                ftdiDevice = null;
                Open();
            }
        }

        public static void Open()
        {
            try
            {
                if (!CheckDriver()) return;

                Close();

                ftdiDevice = new FTDI();
    
                uint ftdiDeviceCount = 0;
                ftdiDevice.GetNumberOfDevices(ref ftdiDeviceCount);

                // Stays FT_DEVICE_NOT_FOUND when no listed device matches DESC. The check below
                // then returns before the baud rate is set, leaving an unopened FTDI object, so
                // the IsOpen checks elsewhere call Open again.
                FTDI.FT_STATUS ftStatus = FTDI.FT_STATUS.FT_DEVICE_NOT_FOUND;
               
                // Allocate storage for device info list
                FTDI.FT_DEVICE_INFO_NODE[] ftdiDeviceList = new FTDI.FT_DEVICE_INFO_NODE[ftdiDeviceCount];

                // Populate our device list
                ftdiDevice.GetDeviceList(ftdiDeviceList);

                for (int i = 0; i < ftdiDeviceCount; i++)
                {
                    if (ftdiDeviceList[i].Description == DESC)
                    {
                        ftStatus = ftdiDevice.OpenByIndex((uint)i);
                        break;
                    }
                }

                if (ftStatus != FTDI.FT_STATUS.FT_OK) return;
                ftStatus = ftdiDevice.SetBaudRate(BAUD_RATE);
            }
            catch
            {
            }
        }


        public static int Write(byte[] data, int size)
        {
            uint byteswritten = 0;
            try
            {
                // Check for owerflow
                try
                {
                    // If any bytes are still queued for sending, both queues are cleared so the
                    // new packet is not sent behind stale ones. If the check throws, the device is
                    // reopened instead.
                    if (GetWriteBufferStatus() != 0)
                        Purge();
                }
                catch { Open(); }
                
                // If ftdiDevice is still null, the exception is caught below, byteswritten stays 0
                // and 0 is returned.
                if (ftdiDevice.Write(data, size, ref byteswritten) != FTDI.FT_STATUS.FT_OK)
                    return 0;
            }
            catch
            {
            }
            return (int)byteswritten;
        }


        public static int Read(byte[] data, int size)
        {
            uint bytesread = 0;
            try
            {
                if (ftdiDevice == null || !ftdiDevice.IsOpen)
                    Open();

                if (ftdiDevice.Read(data, (uint)size, ref bytesread) != FTDI.FT_STATUS.FT_OK)
                    return 0;
            }
            catch
            {
            }
            return (int)bytesread;
        }


        public static int GetReadBufferStatus()
        {
            uint waiting = 0;
            try
            {
                if (ftdiDevice == null || !ftdiDevice.IsOpen)
                    Open();

                if (ftdiDevice.GetRxBytesAvailable(ref waiting) != FTDI.FT_STATUS.FT_OK)
                    return 0;
            }
            catch
            {
            }
            return (int)waiting;
        }


        public static int GetWriteBufferStatus()
        {
            uint waiting = 0;
            try
            {
                if (ftdiDevice == null || !ftdiDevice.IsOpen)
                    Open();

                if (ftdiDevice.GetTxBytesWaiting(ref waiting) != FTDI.FT_STATUS.FT_OK)
                    return 0;
            }
            catch
            {
            }
            return (int)waiting;
        }


        public static void CleanReadBuffer()
        {
            int bytesRead = 0;
            try
            {
                // Reads exactly the reported count until the status reports 0. Because
                // GetReadBufferStatus also returns 0 on any error, an error ends the loop too.
                do
                {
                    bytesRead = GetReadBufferStatus();
                    if (bytesRead != 0)
                        Read(new byte[bytesRead], bytesRead);
                } while (bytesRead != 0);
            }
            catch
            {
            }
        }


        public static void Purge()
        {
            try
            {
                if (ftdiDevice == null || !ftdiDevice.IsOpen)
                    Open();

                ftdiDevice.Purge(FTDI.FT_PURGE.FT_PURGE_RX);
                ftdiDevice.Purge(FTDI.FT_PURGE.FT_PURGE_TX);
            }
            catch
            {
            }
        }

        #endregion // Public methods

        #region Private methods

        private static void Close()
        {
            if (ftdiDevice != null && ftdiDevice.IsOpen)
                ftdiDevice.Close();

            // Cleared even when the device was not open, so Open always builds a fresh FTDI
            // object.
            ftdiDevice = null;
        }

    #endregion // Private methods
    }
}
