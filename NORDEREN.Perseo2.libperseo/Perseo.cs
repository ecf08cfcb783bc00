/*
 * Holds the single application object: on first use it makes sure the user data folder exists,
 * picks a controller, derives the licence from it and loads the user configuration. A version 2
 * controller is preferred over version 1, and a CDv0 is used when neither is connected. A user
 * file that fails to load for any reason is replaced in memory by Usuario.Default. Reload repeats
 * only the load, and the lookups search the loaded user's lists.
 */
using NORDEREN.CentralDeviceV2;
using System.IO;
using System;

namespace NORDEREN.Perseo2.libperseo
{
    public class Perseo
    {

        //Literales para licencias
        public const string MYROOM_LICENCE = "MyRoom!";
        public const string VELDAREX_LICENCE = "VELDAREX";


        public const string DIR_NAME = "NORDEREN Control VELDAREX";
        public const string CFG_FILE = "bjc-veldarex.usuario";
        /// <summary>
        /// Resolves to the roaming ApplicationData folder, then "NORDEREN Adaptaciones" and the
        /// DIR_NAME subfolder; user files live in its "User" subfolder.
        /// </summary>
        private static readonly string PATH_DATA = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NORDEREN Adaptaciones" + Path.DirectorySeparatorChar + DIR_NAME);
        public static readonly string PATH_USER = Path.Combine(PATH_DATA, "User");
        public static readonly string FILE_USER = Path.Combine(PATH_USER, CFG_FILE);

        private CDvX cdvx;
        public License License;
        private Usuario user;

        public CDvX CDvx { get { return cdvx; } }
        public Usuario User { get { return user; } }
        public IJump Jumper { get; set; }

        // Singleton: Nested class.  Thread safe.   
        private class Nested
        {
            /// <summary>
            /// The constructor below runs once, when Instance is first read.
            /// </summary>
            internal static readonly Perseo instance = new Perseo();
        }

        public static Perseo Instance
        {
            get { return Nested.instance; }
        }

        Perseo()
        {
            if (!Directory.Exists(PATH_USER))
            {
                Directory.CreateDirectory(PATH_USER);
            }

            // Checked in this order, so a connected version 2 controller wins even if a version 1
            // one is also connected.
            if (CDv2.Instance.isConnected)
                cdvx = CDv2.Instance;
            else if (CDv1.Instance.isConnected)
                cdvx = CDv1.Instance;
            else
                cdvx = new CDv0();

            License = new License(cdvx);

            try
            {
                // Any exception, such as a missing file or malformed XML, falls back to the
                // default user, which is not written to disk here.
                user = Usuario.Load(FILE_USER);
            }
            catch
            {
                user = Usuario.Default();
            }
        }

        public void Reload()
        {
            try
            {
                user = Usuario.Load(FILE_USER);
            }
            catch
            {
                user = Usuario.Default();
            }
        }

        public Escena GetEscenaById(string id)
        {
            // Returns null when no scene has this id.
            return user.Escenas.Find(esc => esc.Id == id);
        }

        public Escena GetEscenaByNEscena(int index)
        {
            // The index is zero-based and an out-of-range value throws
            // ArgumentOutOfRangeException.
            return user.Escenas[index];
        }

        public Categoria GetCategoryById(string id)
        {
            return user.Categorias.Find(cat => cat.Id == id);
        }
    }
}
