/*
 * Holds one controllable device, either a DMX channel or an IP address, with a display name. A
 * negative Code marks an IP device whose address is the first string in Extra. CopyFrom builds a
 * separate Device from an existing one.
 */
namespace NORDEREN.Perseo2.libperseo
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class Device
    {
        public string ID { get; set; }

        public string Name { get; set; }

        public int Code { get; set; }

        public object Extra { get; set; }

        public bool noTodos { get; set; }

        public bool isGeneral { get; set; }

        public override string ToString()
        {
            // For this branch Extra must be a List<string> with at least one element, or the
            // indexing throws.
            if (this.Code < 0)
            {
                string address = (this.Extra as List<string>)[0];
                return ("IP (" + address + ") - " + this.Name);
            }
            return ("DMX (" + this.Code.ToString() + ") - " + this.Name);
        }

        /// <summary>
        /// Extra is copied only when it is a List&lt;string&gt;, into a new list; any other Extra
        /// value gives null in the copy. isGeneral is not set, so the copy always has false.
        /// </summary>
        public static Device CopyFrom(Device device)
        {
            string id = (device.ID != null) ? ((string) device.ID.Clone()) : null;
            string name = (device.Name != null) ? ((string) device.Name.Clone()) : null;
            List<string> extra = null;
            List<string> sourceExtra = device.Extra as List<string>;
            if ((device.Extra is List<string>) && (sourceExtra != null))
            {
                extra = new List<string>(sourceExtra.Count);
                foreach (string item in sourceExtra)
                {
                    extra.Add((string) item.Clone());
                }
            }
            return new Device { 
                ID = id,
                Name = name,
                Code = device.Code,
                Extra = extra,
                noTodos = device.noTodos
            };
        }
    }
}
