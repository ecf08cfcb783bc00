/*
 * Models one product as a list of Device entries and sends it effect commands. createFamilyDevices
 * rebuilds familyDevices for a mode: one light entry, plus five effect entries when hasBubbles is
 * set, with codes chosen by mode and, for DMX_RF, by Rango. The BaseDmx and Ips setters then keep
 * any existing light entry in step with those settings. The lookup methods find entries by the
 * padded markers in Device.Name and by the effect text in Extra. SendEffect reads configMode,
 * which only createFamilyDevices sets, so no effect is sent until that method has run with DMX or
 * WIFI.
 */
namespace NORDEREN.Perseo2.libperseo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;

    /// <summary>
    /// One physical product together with the Device entries it exposes. The padded marker strings
    /// in Device.Name tell its light and effect entries apart.
    /// </summary>
    public class LumineaDevice
    {
        /// <summary>
        /// The surrounding spaces are part of each marker; the Contains checks in this class depend
        /// on matching them exactly.
        /// </summary>
        private static string DMX_light = " DMX_light ";
        /// <summary>
        /// Appended to the product Name for DMX-mode effect entries. The marker checks use
        /// Contains, so a product Name that itself held a padded marker would make its entries
        /// match that marker too.
        /// </summary>
        private static string DMX_effects = " DMX_effects ";
        /// <summary>
        /// The bare Name of the light entry in Wi-Fi mode; the Ips setter finds that entry by this
        /// marker.
        /// </summary>
        private static string UDP_light = " UDP_light ";
        private static string UDP_effects = " UDP_effects ";
        /// <summary>
        /// The bare Name of every RF effect entry. GetIREffectCode and getFamilyEffectsDevices find
        /// these entries with Contains.
        /// </summary>
        private static string RF = " RF ";
        /// <summary>
        /// One instance is shared by every call to GetRandomString, across all LumineaDevice
        /// objects.
        /// </summary>
        private static Random rd = new Random();
        private int _baseDmx;
        private List<string> _ips;
        /// <summary>
        /// Holds its default DMX_RF (0) until createFamilyDevices assigns it, and SendEffect sends
        /// nothing in that mode.
        /// </summary>
        public ConfigMode configMode;
        /// <summary>
        /// The factories set the product kind; the parameterless constructor sets Luminea.
        /// </summary>
        public LumineaType tipo;

        /// <summary>
        /// The returned strings are the same resource values that SendEffect and
        /// createFamilyDevices compare against. Passing getEffectName(e) to SendEffect therefore
        /// sends the command for e.
        /// </summary>
        public static string getEffectName(Effect effect)
        {
            switch (effect)
            {
                case Effect.Toogle_burbujas:
                    return Properties.Resource.effect_ToogleBurbujas;

                case Effect.Flopeo:
                    return Properties.Resource.effect_flopeo;

                case Effect.On:
                    return Properties.Resource.effect_on;

                case Effect.Off:
                    return Properties.Resource.effect_off;

                case Effect.una_flopa:
                    return Properties.Resource.effect_flopa;
            }
            // Reached only for a value outside the enum, for example (Effect)7. The empty text
            // then sends nothing over DMX.
            return "";
        }

        /// <summary>
        /// Initialised here so that the BaseDmx and Ips setters, which the constructor calls, have
        /// a list to walk.
        /// </summary>
        public List<Device> familyDevices { get; set; } = new List<Device>();

        /// <summary>
        /// Order matters here: BaseDmx and Ips are assigned while familyDevices is still empty, so
        /// their setters update nothing. The values take effect only when createFamilyDevices
        /// copies them in. configMode is not set and stays DMX_RF.
        /// </summary>
        public LumineaDevice(string name, RangoRF rango, int baseDMX, bool hasBubbles, LumineaType lumineaType, List<string> ips)
        {
            this.Id = GetRandomID();
            this.Name = name;
            this.Rango = rango;
            this.hasBubbles = hasBubbles;
            this.BaseDmx = baseDMX;
            this.tipo = lumineaType;
            // Replaces the list made by the property initialiser. Both lists are empty at this
            // point, so no entry is lost.
            this.familyDevices = new List<Device>();
            this.noTodos = false;
            this.noTodos = false;
            // The list reference is stored as given, not copied, so the caller and this device
            // share it.
            this.Ips = ips;
        }

        /// <summary>
        /// Leaves BaseDmx 0, Ips null, Rango A and hasBubbles false. Ips must hold at least one
        /// address before a Wi-Fi light entry is shown, because Device.ToString reads the first
        /// element of its Extra list.
        /// </summary>
        public LumineaDevice()
        {
            this.Id = GetRandomID();
            this.Name = Properties.Resource.typeGeneric;
            this.familyDevices = new List<Device>();
            this.tipo = LumineaType.Luminea;
            this.noTodos = false;
        }

        /// <summary>
        /// The result is 14 timestamp digits followed by four random characters, 18 characters in
        /// all. Nothing checks it against ids that already exist.
        /// </summary>
        public static string GetRandomID()
        {
            return (DateTime.UtcNow.ToString("MMddyyyyHHssmm") + GetRandomString());
        }

        /// <summary>
        /// rd.Next with an exclusive upper bound picks an index from 0 to 59. Four positions give
        /// 60^4 = 12,960,000 possible suffixes for each timestamp.
        /// </summary>
        public static string GetRandomString()
        {
            string chars = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNOPQRSTUVWXYZ0123456789";
            int length = 4;
            char[] stringChars = new char[length];
            for (int i = 0; i < length; i++)
            {
                stringChars[i] = chars[rd.Next(0, chars.Length)];
            }
            return new string(stringChars);
        }

        /// <summary>
        /// Returns an empty Device, never null, when no light entry exists, for example before
        /// createFamilyDevices has run.
        /// </summary>
        public Device getLightingDevice()
        {
            // Entries are scanned in list order and the first light entry is returned, so with one
            // light entry per rebuild the result is unique.
            foreach (Device device in this.familyDevices)
            {
                // The match is exact on the marker, which fits light entries because their Name is
                // the bare marker, while effect entries prepend the device name.
                if ((device.Name == DMX_light) || (device.Name == UDP_light))
                {
                    return device;
                }
            }
            // The fallback is not added to familyDevices, so changes made to it are not kept. Its
            // Name is null and its Code is 0.
            return new Device();
        }

        /// <summary>
        /// Only bubble-capable devices react. effect must equal one of the localised effect
        /// resource strings; any other text sends DMX nothing and sends an empty CMD over Wi-Fi.
        /// </summary>
        public void SendEffect(string effect)
        {
            // Products without bubbles return at once and send nothing, whatever the mode.
            if (this.hasBubbles)
            {
                // In DMX_RF mode neither branch runs. The RF codes there can only be read through
                // GetIREffectCode.
                if (this.configMode == ConfigMode.DMX)
                {
                    // DMX values here are off 0, on 1, flopa 2, flopeo 3 and toggle 4. For
                    // example, effect_flopa with BaseDmx 127 calls DMX.Effect(127, 2).
                    if (effect == Properties.Resource.effect_off)
                    {
                        DMX.Effect(this.BaseDmx, 0);
                    }
                    else if (effect == Properties.Resource.effect_on)
                    {
                        DMX.Effect(this.BaseDmx, 1);
                    }
                    else if (effect == Properties.Resource.effect_flopa)
                    {
                        DMX.Effect(this.BaseDmx, 2);
                    }
                    else if (effect == Properties.Resource.effect_flopeo)
                    {
                        DMX.Effect(this.BaseDmx, 3);
                    }
                    else if (effect == Properties.Resource.effect_ToogleBurbujas)
                    {
                        DMX.Effect(this.BaseDmx, 4);
                    }
                }
                else if (this.configMode == ConfigMode.WIFI)
                {
                    // The codes are the consecutive hex values 08 to 0C: toggle 08, off 09, on 0A,
                    // flopeo 0B, flopa 0C. For example, effect_on yields "FFFF/CMD=0A" plus CRLF,
                    // 13 bytes.
                    string cmd = "";
                    if (effect == Properties.Resource.effect_off)
                    {
                        cmd = "09";
                    }
                    else if (effect == Properties.Resource.effect_on)
                    {
                        cmd = "0A";
                    }
                    else if (effect == Properties.Resource.effect_flopa)
                    {
                        cmd = "0C";
                    }
                    else if (effect == Properties.Resource.effect_flopeo)
                    {
                        cmd = "0B";
                    }
                    else if (effect == Properties.Resource.effect_ToogleBurbujas)
                    {
                        cmd = "08";
                    }
                    // Each datagram is "FFFF/CMD=" plus the two-character code and CRLF, sent to
                    // port 5555 on every configured address.
                    byte[] datagram = Encoding.ASCII.GetBytes("FFFF/CMD=" + cmd + "\r\n");
                    // Ips must not be null here. Each entry must be a literal IP address, because
                    // IPAddress.Parse throws FormatException on anything else, and the remaining
                    // addresses are then skipped.
                    foreach (string ip in this.Ips)
                    {
                        // Each address gets its own client, so one send finishing or failing does
                        // not affect the others.
                        UdpClient client = new UdpClient();
                        IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(ip), 5555);
                        // For UDP, Connect only fixes the default remote endpoint; there is no
                        // handshake. That lets SendAsync be called without an endpoint.
                        client.Connect(endPoint);
                        // The send is not awaited, so the method returns before any datagram
                        // leaves. The continuation disposes each client once its send completes,
                        // whether the send succeeded or faulted.
                        client.SendAsync(datagram, datagram.Length).ContinueWith(t => client.Dispose());
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the RF entry whose effect name equals the argument. It returns 0 when there is
        /// none, so 0 cannot be told apart from a missing code.
        /// </summary>
        public int GetIREffectCode(string effect)
        {
            // All three tests are needed. The Name must contain the RF marker, and Extra must be a
            // string, which excludes light entries because they hold a list. That string must
            // equal the argument. For example, with Rango B in DMX_RF mode, effect_on returns 88.
            Device device = this.familyDevices.Find(d =>
            (((d.Name.Contains(RF) && (d.Extra is string)) && (d.Extra.ToString() == effect)))
           );
            if (device != null)
            {
                return device.Code;
            }
            // Also reached when familyDevices was built for DMX or Wi-Fi, because those modes
            // create no RF entries.
            return 0;
        }

        /// <summary>
        /// Returns a new list, but the Device objects in it are the ones in familyDevices, so
        /// editing them changes the stored entries. Light entries never match, and the order
        /// follows familyDevices.
        /// </summary>
        public List<Device> getFamilyEffectsDevices()
        {
            List<Device> list = new List<Device>();
            foreach (Device device in this.familyDevices)
            {
                if (((device.Name.Contains(RF) || device.Name.Contains(UDP_effects)) || device.Name.Contains(DMX_effects)))
                {
                    list.Add(device);
                }
            }
            return list;
        }

        /// <summary>
        /// Effect entries already built keep the old name as their prefix until createFamilyDevices
        /// runs again.
        /// </summary>
        public void SetName(string name)
        {
            this.Name = name;
        }

        public string GetName()
        {
            return this.Name;
        }

        /// <summary>
        /// Any mode other than DMX_RF and DMX, including WIFI, maps to the Wi-Fi label.
        /// </summary>
        public string getMode()
        {
            switch (this.configMode)
            {
                case ConfigMode.DMX_RF:
                    return Properties.Resource.modeRF_DMX;

                case ConfigMode.DMX:
                    return Properties.Resource.modeDMX;
            }
            return Properties.Resource.modeWIFi;
        }

        /// <summary>
        /// Rebuilds all entries from scratch for the given mode, so any entry edited earlier is
        /// lost. It must run after BaseDmx, Ips and Rango are set, because their values are copied
        /// in here.
        /// </summary>
        public void createFamilyDevices(ConfigMode mode)
        {
            // Clearing first means repeated calls replace the entries instead of adding
            // duplicates.
            this.familyDevices.Clear();
            // The only assignment of configMode in this class. SendEffect depends on it.
            this.configMode = mode;
            switch (mode)
            {
                case ConfigMode.DMX_RF:
                case ConfigMode.DMX:
                {
                    // Both DMX modes share this light entry. Its Code is the current BaseDmx, and
                    // it gets a fresh Extra list on each call, so entries never share that list.
                    Device light = new Device {
                        ID = this.Id,
                        Name = DMX_light,
                        Code = this.BaseDmx,
                        Extra = new List<string> { "70", "R", "G", "B", "-1", "-1", "-1", "-1" }
                    };
                    this.familyDevices.Add(light);
                    break;
                }
                case ConfigMode.WIFI:
                {
                    // A Code of -2 makes Device.ToString treat this entry as a network device.
                    // Extra is the same reference as Ips, not a copy.
                    Device light = new Device {
                        ID = this.Id,
                        Name = UDP_light,
                        Code = -2,
                        Extra = this.Ips
                    };
                    this.familyDevices.Add(light);
                    break;
                }
            }
            // A product without bubbles ends up with the light entry alone. A bubble product whose
            // Rango is one of the four defined values gets six entries.
            if (this.hasBubbles)
            {
                switch (mode)
                {
                    case ConfigMode.DMX_RF:
                        // Each range uses its own set of RF codes, and within each effect the code
                        // drops by one from A to C. For example, the off code is 73 in A, 72
                        // in B, 71 in C, and 70 in ABC.
                        switch (this.Rango)
                        {
                            case RangoRF.A:
                            {
                                // RF entries get no ID, unlike DMX and Wi-Fi effect entries. They
                                // are added in the order toggle, off, on, flopeo, flopa, which
                                // getFamilyEffectsDevices keeps.
                                Device effectToggleBubbles = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_ToogleBurbujas,
                                    Code = 43
                                };
                                this.familyDevices.Add(effectToggleBubbles);
                                Device effectOff = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_off,
                                    Code = 73
                                };
                                this.familyDevices.Add(effectOff);
                                Device effectOn = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_on,
                                    Code = 89
                                };
                                this.familyDevices.Add(effectOn);
                                Device effectFlopeo = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_flopeo,
                                    Code = 96
                                };
                                this.familyDevices.Add(effectFlopeo);
                                Device effectFlopa = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_flopa,
                                    Code = 112
                                };
                                this.familyDevices.Add(effectFlopa);
                                break;
                            }
                            case RangoRF.B:
                            {
                                Device effectToggleBubbles = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_ToogleBurbujas,
                                    Code = 42
                                };
                                this.familyDevices.Add(effectToggleBubbles);
                                Device effectOff = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_off,
                                    Code = 72
                                };
                                this.familyDevices.Add(effectOff);
                                Device effectOn = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_on,
                                    Code = 88
                                };
                                this.familyDevices.Add(effectOn);
                                Device effectFlopeo = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_flopeo,
                                    Code = 95
                                };
                                this.familyDevices.Add(effectFlopeo);
                                Device effectFlopa = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_flopa,
                                    Code = 111
                                };
                                this.familyDevices.Add(effectFlopa);
                                break;
                            }
                            case RangoRF.C:
                            {
                                Device effectToggleBubbles = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_ToogleBurbujas,
                                    Code = 41
                                };
                                this.familyDevices.Add(effectToggleBubbles);
                                Device effectOff = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_off,
                                    Code = 71
                                };
                                this.familyDevices.Add(effectOff);
                                Device effectOn = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_on,
                                    Code = 87
                                };
                                this.familyDevices.Add(effectOn);
                                Device effectFlopeo = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_flopeo,
                                    Code = 94
                                };
                                this.familyDevices.Add(effectFlopeo);
                                Device effectFlopa = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_flopa,
                                    Code = 110
                                };
                                this.familyDevices.Add(effectFlopa);
                                break;
                            }
                            // ABC has the lowest code in each group: toggle 40, off 70, on 86,
                            // flopeo 93, flopa 109.
                            case RangoRF.ABC:
                            {
                                Device effectToggleBubbles = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_ToogleBurbujas,
                                    Code = 40
                                };
                                this.familyDevices.Add(effectToggleBubbles);
                                Device effectOff = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_off,
                                    Code = 70
                                };
                                this.familyDevices.Add(effectOff);
                                Device effectOn = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_on,
                                    Code = 86
                                };
                                this.familyDevices.Add(effectOn);
                                Device effectFlopeo = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_flopeo,
                                    Code = 93
                                };
                                this.familyDevices.Add(effectFlopeo);
                                Device effectFlopa = new Device {
                                    Name = RF,
                                    Extra = Properties.Resource.effect_flopa,
                                    Code = 109
                                };
                                this.familyDevices.Add(effectFlopa);
                                break;
                            }
                        }
                        break;

                    case ConfigMode.DMX:
                    {
                        // The numbers used here in DMX and Wi-Fi modes follow the Effect enum
                        // values (off 1, on 2, flopeo 3, flopa 4, toggle 0), not the values
                        // SendEffect writes to DMX.
                        Device effectOff = new Device();
                        effectOff.ID = this.Id;
                        // The Name is the product Name at this moment followed by the marker; for
                        // example, "Kitchen" gives "Kitchen DMX_effects ". These entries are added
                        // in the order off, on, flopa, flopeo, toggle, which differs from the RF
                        // order.
                        effectOff.Name = this.Name + DMX_effects;
                        effectOff.Extra = Properties.Resource.effect_off;
                        effectOff.Code = 1;
                        this.familyDevices.Add(effectOff);
                        Device effectOn = new Device();
                        effectOn.ID = this.Id;
                        effectOn.Name = this.Name + DMX_effects;
                        effectOn.Extra = Properties.Resource.effect_on;
                        effectOn.Code = 2;
                        this.familyDevices.Add(effectOn);
                        Device effectFlopa = new Device();
                        effectFlopa.ID = this.Id;
                        effectFlopa.Name = this.Name + DMX_effects;
                        effectFlopa.Extra = Properties.Resource.effect_flopa;
                        effectFlopa.Code = 4;
                        this.familyDevices.Add(effectFlopa);
                        Device effectFlopeo = new Device();
                        effectFlopeo.ID = this.Id;
                        effectFlopeo.Name = this.Name + DMX_effects;
                        effectFlopeo.Extra = Properties.Resource.effect_flopeo;
                        effectFlopeo.Code = 3;
                        this.familyDevices.Add(effectFlopeo);
                        Device effectToggleBubbles = new Device();
                        effectToggleBubbles.ID = this.Id;
                        effectToggleBubbles.Name = this.Name + DMX_effects;
                        effectToggleBubbles.Extra = Properties.Resource.effect_ToogleBurbujas;
                        effectToggleBubbles.Code = 0;
                        this.familyDevices.Add(effectToggleBubbles);
                        break;
                    }
                    case ConfigMode.WIFI:
                    {
                        // These entries mirror the DMX ones in Code, Extra and order, so only the
                        // marker in Name tells the two modes apart.
                        Device effectOff = new Device();
                        effectOff.ID = this.Id;
                        effectOff.Name = this.Name + UDP_effects;
                        effectOff.Extra = Properties.Resource.effect_off;
                        effectOff.Code = 1;
                        this.familyDevices.Add(effectOff);
                        Device effectOn = new Device();
                        effectOn.ID = this.Id;
                        effectOn.Name = this.Name + UDP_effects;
                        effectOn.Extra = Properties.Resource.effect_on;
                        effectOn.Code = 2;
                        this.familyDevices.Add(effectOn);
                        Device effectFlopa = new Device();
                        effectFlopa.ID = this.Id;
                        effectFlopa.Name = this.Name + UDP_effects;
                        effectFlopa.Extra = Properties.Resource.effect_flopa;
                        effectFlopa.Code = 4;
                        this.familyDevices.Add(effectFlopa);
                        Device effectFlopeo = new Device();
                        effectFlopeo.ID = this.Id;
                        effectFlopeo.Name = this.Name + UDP_effects;
                        effectFlopeo.Extra = Properties.Resource.effect_flopeo;
                        effectFlopeo.Code = 3;
                        this.familyDevices.Add(effectFlopeo);
                        Device effectToggleBubbles = new Device();
                        effectToggleBubbles.ID = this.Id;
                        effectToggleBubbles.Name = this.Name + UDP_effects;
                        effectToggleBubbles.Extra = Properties.Resource.effect_ToogleBurbujas;
                        effectToggleBubbles.Code = 0;
                        this.familyDevices.Add(effectToggleBubbles);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Each factory fixes the default range, base DMX address and network address for its type.
        /// Only the tube has bubbles. The tube takes its name from the lamp resource.
        /// </summary>
        public static LumineaDevice newTube()
        {
            // Each factory builds its own address list, so no two products share an Ips list.
            List<string> list = new List<string>();
            list.Add("192.168.11.110");
            // The only factory with bubbles, and it uses range A; in DMX_RF mode its on code is
            // therefore 89.
            return new LumineaDevice(Properties.Resource.typeLamp, RangoRF.A, 127, true, LumineaType.Tube, list);
        }

        public static LumineaDevice newFibreOptics()
        {
            List<string> list = new List<string>();
            list.Add("192.168.11.120");
            // The only factory with range B. The remaining factories, apart from the tube, use
            // range C.
            return new LumineaDevice(Properties.Resource.typeFibreOptics, RangoRF.B, 192, false, LumineaType.FibreOptics, list);
        }

        public static LumineaDevice newLamp()
        {
            List<string> list = new List<string>();
            list.Add("192.168.11.150");
            return new LumineaDevice(Properties.Resource.typeLamp, RangoRF.C, 320, false, LumineaType.Lamp, list);
        }

        public static LumineaDevice newPlanet()
        {
            List<string> list = new List<string>();
            list.Add("192.168.11.170");
            return new LumineaDevice(Properties.Resource.typePlanet, RangoRF.C, 255, false, LumineaType.Planet, list);
        }

        public static LumineaDevice newCarpet()
        {
            List<string> list = new List<string>();
            list.Add("192.168.11.190");
            return new LumineaDevice(Properties.Resource.typeCarpet, RangoRF.C, 400, false, LumineaType.Carpet, list);
        }

        public static LumineaDevice newFountain()
        {
            List<string> list = new List<string>();
            list.Add("192.168.11.140");
            return new LumineaDevice(Properties.Resource.typeFountain, RangoRF.C, 148, false, LumineaType.Fountain, list);
        }

        public static LumineaDevice newCourtain()
        {
            List<string> list = new List<string>();
            list.Add("192.168.11.130");
            return new LumineaDevice(Properties.Resource.typeCourtain, RangoRF.C, 384, false, LumineaType.Courtain, list);
        }

        public static LumineaDevice newSky()
        {
            List<string> list = new List<string>();
            list.Add("192.168.11.180");
            return new LumineaDevice(Properties.Resource.typeSky, RangoRF.C, 224, false, LumineaType.Sky, list);
        }

        public static LumineaDevice newPool()
        {
            List<string> list = new List<string>();
            list.Add("192.168.11.160");
            return new LumineaDevice(Properties.Resource.typePool, RangoRF.C, 117, false, LumineaType.Pool, list);
        }

        public static LumineaDevice newLedLine()
        {
            List<string> list = new List<string>();
            list.Add("192.168.11.100");
            // Base address 1 is the lowest of the factory defaults.
            return new LumineaDevice(Properties.Resource.typeLedLine, RangoRF.C, 1, false, LumineaType.LedLine, list);
        }

        /// <summary>
        /// Copied into the ID of DMX and Wi-Fi entries when they are built. Changing it later does
        /// not update entries that already exist.
        /// </summary>
        public string Id { get; set; }

        public string Name { get; set; }

        public int BaseDmx
        {
            get
            {
                return this._baseDmx;
            }
            // Also updates the Code of any existing light entry, so the entries stay consistent
            // with the base address after createFamilyDevices has run.
            set
            {
                this._baseDmx = value;
                foreach (Device device in this.familyDevices)
                {
                    // Matches only the light entry of the DMX modes, so the Wi-Fi light keeps Code
                    // -2. For example, setting 200 after createFamilyDevices(DMX) sets that
                    // entry's Code to 200. There is no range check, and a negative value would
                    // make Device.ToString treat the light as a network device.
                    if (device.Name.Contains(DMX_light))
                    {
                        device.Code = value;
                    }
                }
            }
        }

        public List<string> Ips
        {
            get
            {
                return this._ips;
            }
            // Existing network light entries are given the same list reference, so later changes
            // to the list are visible through both.
            set
            {
                this._ips = value;
                foreach (Device device in this.familyDevices)
                {
                    // Only the Wi-Fi light entry carries this marker, so DMX and effect entries
                    // are untouched.
                    if (device.Name.Contains(UDP_light))
                    {
                        device.Extra = value;
                    }
                }
            }
        }

        /// <summary>
        /// Not copied into any family entry, which keeps the Device default of false.
        /// </summary>
        public bool noTodos { get; set; }

        public bool hasBubbles { get; set; }

        /// <summary>
        /// Not read or assigned anywhere in this class.
        /// </summary>
        public bool isGeneral { get; set; }

        /// <summary>
        /// Read only by createFamilyDevices, and only for a bubble product in DMX_RF mode. A value
        /// outside the four defined ranges adds no RF entries.
        /// </summary>
        public RangoRF Rango { get; set; }

        /// <summary>
        /// DMX_RF is 0, so it is also the value configMode has before any assignment.
        /// </summary>
        public enum ConfigMode
        {
            DMX_RF = 0,
            DMX = 1,
            WIFI = 2
        }

        /// <summary>
        /// The enum values match the effect Codes given to DMX and Wi-Fi effect entries in
        /// createFamilyDevices.
        /// </summary>
        public enum Effect
        {
            Toogle_burbujas = 0,
            Off = 1, 
            On = 2, 
            Flopeo = 3,
            una_flopa = 4
        }

        /// <summary>
        /// No factory produces Luminea; only the parameterless constructor uses it.
        /// </summary>
        public enum LumineaType
        {
            Tube = 0,
            FibreOptics = 1,
            Lamp = 2,
            Planet = 3,
            Carpet = 4,
            Fountain = 5,
            Courtain = 6,
            Sky = 7,
            Pool = 8,
            LedLine = 9,
            Luminea = 10
        }

        /// <summary>
        /// A is 0, so it is the Rango of a device built by the parameterless constructor.
        /// </summary>
        public enum RangoRF
        {
            A = 0,
            B = 1,
            C = 2,
            ABC = 3
        }
    }
}
