/*
 * Derives a licence name from the connected controller and answers feature questions from that
 * name. Version 2 controllers are mapped by the first two letters of their serial. hasLicense is
 * true for every name except NONE and UNKNOWN. hasTwoScreens and hasDMXChannels list the known
 * names; UNKNOWN gives false, while a name not listed, such as NONE, falls to the default and
 * gives true.
 */
using System;
using System.IO;
using System.Windows;
using NORDEREN.CentralDeviceV2;

namespace NORDEREN.Perseo2.libperseo
{
    public class License
    {
        public const string NONE = "";
        public const string UNKNOWN = "<unknown>";
        public const string VELDAREX = "VELDAREX";
        public const string MYROOM = "MyRoom!";
        public const string VELDAREX_RACK = "VELDAREX Rack";
        public const string VELDAREX_COMPACT = "VELDAREX Compact";
        public const string VELDAREX_DEVICE = "VELDAREX Device";
        public const string VELDAREX_DEVICE_LITE = "VELDAREX Device Lite";

        private string license = NONE;

        /// <summary>
        /// Version 0 means no controller: the licence comes from prrvc.ini in the system folder,
        /// and an empty file gives no licence; version 1 always gives VELDAREX; version 2 reads the
        /// serial prefix. Any other version leaves NONE.
        /// </summary>
        public License(CDvX cdvx)
        {
            switch (cdvx.GetVersion())
            {
                case 0:
                    String prrvcIni = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86), "prrvc.ini");
                    // A missing file leaves the initial NONE, the same as an empty one.
                    if (File.Exists(prrvcIni))
                    {
                        if (new FileInfo(prrvcIni).Length <= 0)
                            license = NONE;
                        else
                            license = VELDAREX;
                    }
                    break;
                case 1:
                    license = VELDAREX;
                    break;
                case 2:
                    license = getLicenseFromSerial(cdvx);
                    break;
            }
        }

        public override string ToString()
        {
            return license;
        }

        public bool hasLicense()
        {
            return license != NONE && license != UNKNOWN;
        }

        public bool hasTwoScreens()
        {
            switch (license)
            {
                case VELDAREX:
                case VELDAREX_RACK:
                    return true;
                case MYROOM:
                case VELDAREX_COMPACT:
                case VELDAREX_DEVICE:
                case VELDAREX_DEVICE_LITE:
                    return false;
                case UNKNOWN:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Unlike hasTwoScreens, Compact and Device models get DMX channels; the Lite model gets
        /// neither feature.
        /// </summary>
        public bool hasDMXChannels()
        {
            switch (license)
            {
                case VELDAREX:
                case VELDAREX_RACK:
                case VELDAREX_COMPACT:
                case VELDAREX_DEVICE:
                    return true;
                case MYROOM:
                case VELDAREX_DEVICE_LITE:
                    return false;
                case UNKNOWN:
                    return false;
                default:
                    return true;
            }
        }

        private string getLicenseFromSerial(CDvX cdvx)
        {
            string serial = cdvx.GetSerial();

            // A null or empty serial means no licence, kept apart from UNKNOWN, which marks a
            // serial with an unrecognised prefix.
            if (String.IsNullOrEmpty(serial))
                return NONE;
         
            // StartsWith here is case-sensitive, so "BR1234" gives VELDAREX_RACK but "br1234"
            // gives UNKNOWN; the prefixes are distinct, so their order does not matter.
            if (serial.StartsWith("BS"))
                return VELDAREX;
            if (serial.StartsWith("BM"))
                return MYROOM;
            if (serial.StartsWith("BR"))
                return VELDAREX_RACK;
            if (serial.StartsWith("BC"))
                return VELDAREX_COMPACT;
            if (serial.StartsWith("BD"))
                return VELDAREX_DEVICE;
            if (serial.StartsWith("BL"))
                return VELDAREX_DEVICE_LITE;
            return UNKNOWN;
        }
    }
}
