/*
 * Lists the interface languages that have resources and stores the chosen one. Availaible builds a
 * map from culture name to display name on first read and caches it. Current reads and writes the
 * Lang setting and saves it on each assignment.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;

using  NORDEREN.Perseo2.PerseoGui.Properties;

namespace NORDEREN.Perseo2.PerseoGui
{
    public static class Lang
    {
        private static Dictionary<string, string> availaible;
        public static Dictionary<string, string> Availaible
        {
            get 
            {
                // The map is built only once per process, so satellite assemblies added later are
                // not seen until restart.
                if (availaible == null)
                {
                    availaible = getAvailable();
                }
                return Lang.availaible;
            }
        }

        public static string Current
        {
            get
            {
                return Settings.Default.Lang;
            }
            set 
            {
                Properties.Settings.Default.Lang = value;
                Settings.Default.Save();
            }
        }

        private static Dictionary<string, string> getAvailable()
        {
            Dictionary<string, string> r = new Dictionary<string, string>();

            var assembly = Assembly.GetAssembly(typeof(Lang));

            foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
            {
                // English is added with a fixed display name and without probing for a satellite
                // assembly.
                if (ci.Name == "en")
                {
                    r.Add("en", "English");
                    continue;
                }

                try
                {
                    // GetSatelliteAssembly throws FileNotFoundException when the culture has no
                    // satellite, which skips that culture. On success, the native name is
                    // capitalized and lower-cased after the first letter; for example, "español"
                    // becomes "Español".
                    assembly.GetSatelliteAssembly(ci);
                    // Add language
                    r.Add(ci.Name, ci.NativeName.Substring(0, 1).ToUpper() + ci.NativeName.Substring(1).ToLower());
                }
                catch (FileNotFoundException)
                {
                    //just continue
                }

            }
            return r;
        }

    }
}
