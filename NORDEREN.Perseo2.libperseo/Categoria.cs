/*
 * Builds and compares named categories, each with an ID and a list of scene strings. New
 * categories get an ID made of the current UTC time plus four random characters from a shared
 * Random. The fixed ID "DEF" marks the default category, which Default creates with a name from
 * the resources. The class also offers an order-insensitive scene comparison and a copy that keeps
 * the same ID.
 */
namespace NORDEREN.Perseo2.libperseo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class Categoria
    {
        public string Id;
        public string Name;
        public List<string> Escenas;
        private static string DefaultID = "DEF";
        /// <summary>
        /// Shared by every GetRandomString call, so IDs made in the same second still differ in
        /// their random suffix.
        /// </summary>
        private static Random rd = new Random();

        public Categoria()
        {
            this.Id = GetRandomID();
            this.Name = "";
            this.Escenas = new List<string>();
        }

        public Categoria(string name)
        {
            this.Id = GetRandomID();
            this.Name = name;
            this.Escenas = new List<string>();
        }

        /// <summary>
        /// The Escenas list stays the empty one set by the parameterless constructor, and the
        /// random ID it generated is replaced by "DEF".
        /// </summary>
        public static Categoria Default() => 
            new Categoria { 
                Id = DefaultID,
                Name = Properties.Resource.defaultCat
            };

        public bool isDefault() => 
            this.Id == DefaultID;

        /// <summary>
        /// Unlike isDefault, an empty ID also counts as default here, so a category with no ID set
        /// is treated as the default one.
        /// </summary>
        public static bool isDefaultID(string id) => 
            ((id == DefaultID) || (id == string.Empty));

        public override string ToString() => 
            this.Name;

        /// <summary>
        /// Format order is month, day, year, hour, second, minute, giving 14 digits plus the
        /// 4-character suffix, for example "0315202414" + "0530" + "aB3x" (18 characters).
        /// </summary>
        public static string GetRandomID() => 
            (DateTime.UtcNow.ToString("MMddyyyyHHssmm") + GetRandomString());

        /// <summary>
        /// Ignores order: it checks that the counts match and that every entry of escenas2 is in
        /// Escenas. With duplicates, [a,a,b] and [a,b,b] still compare equal.
        /// </summary>
        public bool hasEqualEscenas(string[] escenas2)
        {
            if (this.Escenas.Count != escenas2.Length)
            {
                return false;
            }
            for (int i = 0; i < this.Escenas.Count; i++)
            {
                if (!this.Escenas.Contains(escenas2[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The clone gets its own list, so adding or removing scenes on one category does not
        /// change the other; Id is copied, so both compare as the same category.
        /// </summary>
        public Categoria clone()
        {
            Categoria categoria = new Categoria();
            string[] escenas = new string[this.Escenas.Count];
            this.Escenas.CopyTo(escenas);
            categoria.Escenas.AddRange(escenas);
            categoria.Id = this.Id;
            categoria.Name = this.Name;
            return categoria;
        }

        public static string GetRandomString()
        {
            // The alphabet leaves out lowercase l and uppercase I, giving 60 symbols per position.
            string chars = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNOPQRSTUVWXYZ0123456789";
            // With 60 symbols and 4 positions there are 60^4 = 12,960,000 possible suffixes.
            int length = 4;
            char[] stringChars = new char[length];
            for (int i = 0; i < length; i++)
            {
                stringChars[i] = chars[rd.Next(0, chars.Length)];
            }
            return new string(stringChars);
        }
    }
}
