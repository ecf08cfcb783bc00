using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using NORDEREN.libUtil;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.libperseo.Properties;

namespace NORDEREN.Perseo2.libperseo
{
    /// <summary>
    /// Keeps a mirror of the DMX universe, indexed by the 1-based address up to 512, and a colour
    /// per IP for network lamps. Writes to the mirror happen under locker.
    /// </summary>
    public static class DMX
    {

        #region ATTRIBUTES
        private static byte[] status = new byte[DMX_SIZE + 1];
        private static readonly Object locker = new Object();
        private static Dictionary<String, Color> IpColor = new Dictionary<String, Color>();

        #endregion

        #region CONSTANTS

        public const int TODOS = 0;
        public const int UDPCODE = -1;
        public const int DEVICE = -1;
        public const int DMX_SIZE = 512;
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Counter behind UpdateLuminea; each read returns the current value modulo 10 and then
        /// increments it, so reads cycle 0 to 9 and back to 0.
        /// </summary>
        static int updateLuminea = 0;
        private static int UpdateLuminea
        {
            get
            {
                return updateLuminea++ % 10;
            }
        }
        #endregion
        #region METHODS--API

        public static void ReOpen()
        {
            // Only the first-version device is reopened; other CDvx types are left as they are.
            if (Perseo.Instance.CDvx.GetType() == typeof(CDv1))
            {
                CDv1.Instance.ReOpen();
            }
        }

        public static void Effect(int channel, int modo)
        {
            lock (locker)
            {
                // Writes two bytes at channel: 0xA0 followed by the mode number.
                Set(channel, new byte[] { 0xA0, (byte)modo });
            }
        }

        public static void RGB(int channel, List<String> config, int red, int green, int blue, bool checkLicense,bool stop = false)
        {
            if (channel <= UDPCODE)
            {
                if (config == null || config.Count == 0) { return; }
                
                // Each component is two uppercase hex digits: red 255, green 128, blue 0 gives
                // FFFF/RGB=FF8000 plus CRLF, sent to port 5555 of each listed IP.
                Byte[] datos = System.Text.Encoding.ASCII.GetBytes("FFFF/RGB=" + red.ToString("X2") + green.ToString("X2") + blue.ToString("X2") + "\r\n");
                foreach (String ip in config)
                {
                    UdpClient socket = new UdpClient();
                    IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(ip), 5555);
                    socket.Connect(endPoint);
                    // Each datagram gets its own client, disposed when its send task finishes.
                    socket.SendAsync(datos, datos.Length).ContinueWith(t => socket.Dispose());
                }
                // Only the first IP is remembered, the same key GetColor looks up.
                Set(config[0], Color.FromArgb(red, green, blue));
                return;
            }

            // The recursive calls below pass checkLicense false, so a missing licence does not
            // route them back into this branch.
            if (channel == TODOS || (checkLicense && !Perseo.Instance.License.hasDMXChannels()))
            {
                bool hasGeneralDevice = false;
                foreach (Device d in Perseo.Instance.User.DmxDevices)
                {
                    if (d.Code == 1) { hasGeneralDevice = true; }
                    // With stop set, devices marked noTodos are included too.
                    if (!d.noTodos || stop)
                    {
                        RGB(d.Code, (List<String>)d.Extra, red, green, blue, false,stop);
                    }
                }

                foreach (LumineaDevice ld in Perseo.Instance.User.LumineaDevices)
                {
                    if (ld.isGeneral) { hasGeneralDevice = true; }
                    if (!ld.noTodos || stop)
                    {
                        RGB(ld.getLightingDevice().Code, (List<String>)ld.getLightingDevice().Extra, red, green, blue, false, stop);
                    }
                }
                // When no listed device is the general one, the general channel (1 by default) and
                // its config get the colour as well.
                if (!hasGeneralDevice)
                {
                    RGB(getDmxChannelFromGeneralDevice(), GetGeneralConfig(), red, green, blue, false, stop);
                }
                return;
            }
            
            lock (locker)
            {
                if (config == null || config.Count == 0)
                {
                    config = GetGeneralConfig();
                }
                // Trailing "-1" entries are not sent: R,G,B,-1,-1 gives last 2 and a three-byte
                // block.
                int last = LastConfig(config);
                Byte[] raw = new Byte[last + 1];
                for (int i = 0; i <= last; i++)
                {
                    if (config[i] == "R")
                    {
                        raw[i] = (byte)(red);
                    }
                    else if (config[i] == "G")
                    {
                        raw[i] = (byte)(green);
                    }
                    else if (config[i] == "B")
                    {
                        raw[i] = (byte)(blue);
                    }
                    else if (config[i] == "L")
                    {
                        // L is the HSL lightness of the colour: 200,100,50 gives (200+50)/2 = 125.
                        raw[i] =
                            (byte)(
                            (
                            Math.Max(red, Math.Max(green, blue))
                            + Math.Min(red, Math.Min(green, blue))
                            ) / 2);
                    }
                    else
                    {
                        // Any other entry is a fixed value; zero, negative or non-numeric text
                        // leaves the byte at 0.
                        int value = 0;
                        int.TryParse(config[i], out value);
                        if (value > 0)
                        {
                            raw[i] = (byte)(value);
                        }
                        else
                        {
                            value = 0;
                        }
                    }
                }
                Set(channel, raw);
            }
        }
        public static Color GetColor(int channel, List<String> config)
        {
            lock (locker)
            {
                if (config == null || config.Count == 0)
                {
                    config = GetGeneralConfig();
                }
                // A first entry containing a dot is taken as an IP, so the colour comes from the
                // last UDP send; an IP never sent to yields black.
                if (config.Count > 0 && config[0].Contains("."))
                {
                    if (!IpColor.ContainsKey(config[0]))
                    {
                        return Color.Black;
                    }
                    return IpColor[config[0]];
                }
                else
                {
                    Color c = Color.Black;
                    // Entry i maps to address channel + i, as RGB wrote it: channel 10 with
                    // L,R,G,B reads red from 11, green from 12 and blue from 13. Letters other
                    // than R, G and B are skipped.
                    for (int i = 0; i < config.Count; i++)
                    {
                        if (config[i] == "R")
                        {
                            c = Color.FromArgb(status[channel + i], c.G, c.B);
                        }
                        if (config[i] == "G")
                        {
                            c = Color.FromArgb(c.R, status[channel + i], c.B);
                        }
                        if (config[i] == "B")
                        {
                            c = Color.FromArgb(c.R, c.G, status[channel + i]);
                        }
                    }
                    return c;
                }
            }
        }

        /// <summary>
        /// Search order: the general Luminea device, then the general DMX device, then a DMX device
        /// with the legacy default name whose Extra is a string list, and finally a plain R,G,B
        /// list.
        /// </summary>
        public static List<String> GetGeneralConfig()
        {
            foreach (LumineaDevice ld in Perseo.Instance.User.LumineaDevices)
            {
                if (ld.isGeneral)
                {
                    return (List<String>)ld.getLightingDevice().Extra;
                }
            }
            foreach (Device d in Perseo.Instance.User.DmxDevices)
            {
                if (d.isGeneral)
                {
                    return (List<String>)d.Extra;
                }
            }
            //TODOS para legacy
            foreach (Device d in Perseo.Instance.User.DmxDevices)
            {
                if (d.Name == "General (default)" || d.Name == Resource.DMXDeviceDefault)
                {
                    if (d.Extra != null && d.Extra is List<String>)
                    {
                        return (List<String>)d.Extra;
                    }
                }
            }
            //no existe
            return new List<string>() { "R", "G", "B" };
        }

        /// <summary>
        /// Same search order as GetGeneralConfig, but the legacy match needs no config; with no
        /// match the channel is 1.
        /// </summary>
        public static int getDmxChannelFromGeneralDevice()
        {
            foreach (LumineaDevice ld in Perseo.Instance.User.LumineaDevices)
            {
                if (ld.isGeneral)
                {
                    return ld.getLightingDevice().Code;
                }
            }
            foreach (Device d in Perseo.Instance.User.DmxDevices)
            {
                if (d.isGeneral)
                {
                    return d.Code;
                }
            }
            //TODOS para legacy
            foreach (Device d in Perseo.Instance.User.DmxDevices)
            {
                if (d.Name == "General (default)" || d.Name == Resource.DMXDeviceDefault)
                {
                    return d.Code;
                }
            }
            //no existe
            return 1;
        }

        /// <summary>
        /// Same search order; null when no general device is found.
        /// </summary>
        public static String getNameFromGeneralDevice()
        {
            foreach (LumineaDevice ld in Perseo.Instance.User.LumineaDevices)
            {
                if (ld.isGeneral)
                {
                    return ld.Name;
                }
            }
            foreach (Device d in Perseo.Instance.User.DmxDevices)
            {
                if (d.isGeneral)
                {
                    return d.Name;
                }
            }
            //TODOS para legacy
            foreach (Device d in Perseo.Instance.User.DmxDevices)
            {
                if (d.Name == "General (default)" || d.Name == Resource.DMXDeviceDefault)
                {
                    return d.Name;
                }
            }
            //no existe
            return null;
        }
        #endregion

        #region METHODS--INTERNAL

        /// <summary>
        /// The mirror receives raw as given, and channel + raw.Length − 1 must stay within 512. The
        /// copy sent to the device gets the UpdateLuminea counter appended as an extra trailing
        /// byte; Array.Resize allocates a new array, so the caller's array keeps its length.
        /// </summary>
        static void Set(int channel, Byte[] raw)
        {
            lock (locker)
            {
                for (int i = 0; i < raw.Length; i++)
                {
                    status[channel + i] = raw[i];
                }
                Array.Resize<Byte>(ref raw, raw.Length + 1);
                raw[(raw.Length - 1)] = (byte)UpdateLuminea;
                Perseo.Instance.CDvx.Dmx(channel, raw);
            }
        }

        private static void Set(String ip, Color c)
        {
            // Replaces any earlier colour stored for this IP.
            if (IpColor.ContainsKey(ip))
            {
                IpColor.Remove(ip);
            }
            IpColor.Add(ip, c);
        }

        private static int LastConfig(List<String> conf)
        {
            // A null list counts as last index 0; a list of only "-1" entries gives -1, so RGB
            // builds an empty block.
            if (conf == null) { return 0; }
            int last = conf.Count - 1;
            for (; last >= 0 && conf[last] == "-1"; last--) ;
            return last;
        }
        public static String getElement(int channel)
        {
            String element = null;

            // Canales and Elementos are parallel lists: the first position of channel selects its
            // element, and null comes back when the channel is absent or Elementos is shorter.
            if (Perseo.Instance.User.Canales.Contains(channel))
            {
                int index = Perseo.Instance.User.Canales.IndexOf(channel);
                if (index < Perseo.Instance.User.Elementos.Count)
                    element = Perseo.Instance.User.Elementos[index];
            }
            return element;
        }

        public static int getChannel(String element)
        {
            // Reverse lookup over the same parallel lists; an unknown element, or one past the end
            // of Canales, gives channel 1.
            int channel = 1;

            if (Perseo.Instance.User.Elementos.Contains(element))
            {
                int index = Perseo.Instance.User.Elementos.IndexOf(element);
                if (index < Perseo.Instance.User.Canales.Count)
                    channel = Perseo.Instance.User.Canales[index];
            }
            return channel;
        }
        #endregion
    }
}
