/*
 * Holds one scene: a grid of cells with its column and row counts, voice commands, category names
 * and a random 64-bit RFID value. Default builds a 3 by 2 grid holding six new cells. Clone passes
 * the cells and voice commands through Util.DeepClone, then gives the copy a new Id, new RFID
 * values for itself and each of its cells, and an empty category list. Ids are a UTC timestamp
 * followed by four random characters.
 */
using NORDEREN.libUtil;
using System;
using System.Collections.Generic;

namespace NORDEREN.Perseo2.libperseo
{
    public class Escena
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public int Columnas { get; set; }
        public int Filas { get; set; }
        public List<Celda> Celdas { get; set; }
        public ulong Rfid { get; set; }
         public List<string> ComandosVoz { get; set; }

        public List<String> Categorias;

        static Random rd = new Random();


        public static Escena Default()
        {
            Escena esc = new Escena("", 3, 2, new List<Celda>());
            for (int i = 0; i < 6; i++)
            {
                esc.Celdas.Add(new Celda());
            }
            return esc;
        }


        public Escena(string name, int columnas, int filas, List<Celda> celdas)
        {
            Id = GetRandomID();
            Name = name;
            Columnas = columnas;
            Filas = filas;
            Celdas = celdas;
            Rfid = GetLongAleat();
            ComandosVoz = new List<string>();

            Categorias  = new List<string>();
        }

        /// <summary>
        /// Leaves every member null or zero, as XmlSerializer needs for reading scenes from a user
        /// file; Usuario.defaultSettingsAndIds then fills a missing Id and category list.
        /// </summary>
        public Escena()
        {

        }

        public Escena Clone()
        {
            Escena copy = (Escena)MemberwiseClone();
            copy.Celdas = (List<Celda>)Util.DeepClone(Celdas);
            copy.ComandosVoz = (List<string>)Util.DeepClone(ComandosVoz);
            // The copy takes a fresh Id and RFIDs, so it can be told apart from its source by
            // either.
            copy.Id = GetRandomID();
            copy.Categorias = new List<string>();
            
            copy.Rfid = GetLongAleat();
            foreach (Celda celda in copy.Celdas)
            {
                celda.Rfid = GetLongAleat();
            }
 
            return copy;
        }

        public override string ToString()
        {
            return Name;
        }
        private static ulong GetLongAleat()
        {
            byte[] bytes = new byte[8];
            // Each call seeds its own Random from a new Guid's hash, so values drawn in quick
            // succession do not share a time-based seed.
            new Random(Guid.NewGuid().GetHashCode()).NextBytes(bytes);
            return BitConverter.ToUInt64(bytes, 0);
        }


        public static string GetRandomID()
        {
            // Fourteen digits of UTC time plus the random suffix; two ids made within the same
            // second differ only in those four characters.
            return DateTime.UtcNow.ToString("MMddyyyyHHssmm") + GetRandomString();
        }
        public static string GetRandomString()
        {
            string chars = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNOPQRSTUVWXYZ0123456789";

            int length = 4;
            var stringChars = new char[length];

            for (int i = 0; i < length; i++)
            {
                // Next's upper bound is exclusive, so the index runs from 0 to the last character
                // of the 60-character set.
                stringChars[i] = chars[rd.Next(0, chars.Length)];
            }

            return new String(stringChars);
        }
    }
}
