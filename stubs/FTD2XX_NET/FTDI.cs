// Stand-in for FTDI's D2XX driver wrapper (FTD2XX_NET), a device driver that cannot be had here.
// It is a machine with no FTDI device attached: no device is listed, opening fails and IsOpen stays false.
namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS { FT_OK, FT_INVALID_HANDLE, FT_DEVICE_NOT_FOUND, FT_DEVICE_NOT_OPENED, FT_IO_ERROR }

        public class FT_PURGE
        {
            public const byte FT_PURGE_RX = 0x01;
            public const byte FT_PURGE_TX = 0x02;
        }

        public class FT_DEVICE_INFO_NODE
        {
            public string Description;
        }

        public bool IsOpen { get; private set; }

        public FT_STATUS GetNumberOfDevices(ref uint count) { count = 0; return FT_STATUS.FT_OK; }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] list) { return FT_STATUS.FT_OK; }

        public FT_STATUS OpenByIndex(uint index) { return FT_STATUS.FT_DEVICE_NOT_FOUND; }

        public FT_STATUS SetBaudRate(uint rate) { return FT_STATUS.FT_DEVICE_NOT_OPENED; }

        public FT_STATUS Write(byte[] data, int size, ref uint written) { written = 0; return FT_STATUS.FT_DEVICE_NOT_OPENED; }

        public FT_STATUS Read(byte[] data, uint size, ref uint read) { read = 0; return FT_STATUS.FT_DEVICE_NOT_OPENED; }

        public FT_STATUS GetRxBytesAvailable(ref uint count) { count = 0; return FT_STATUS.FT_DEVICE_NOT_OPENED; }

        public FT_STATUS GetTxBytesWaiting(ref uint count) { count = 0; return FT_STATUS.FT_DEVICE_NOT_OPENED; }

        public FT_STATUS Purge(uint mask) { return FT_STATUS.FT_DEVICE_NOT_OPENED; }

        public FT_STATUS CyclePort() { return FT_STATUS.FT_DEVICE_NOT_OPENED; }

        public FT_STATUS Close() { IsOpen = false; return FT_STATUS.FT_OK; }
    }
}
