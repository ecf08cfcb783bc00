/*
 * Lets a System.Drawing.Font be stored in XML as a single string. FontValue is skipped by the
 * serializer, and SerializeFontAttribute converts it through FontXmlConverter in both directions.
 * Conversion failures give null instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Xml.Serialization;

namespace NORDEREN.Perseo2.libperseo
{
    [Serializable]
    public class FontEx
    {
        public FontEx()
        {
            FontValue = null;
        }

        /// <summary>
        /// Construct a new Serializable font from a regular System.Drawing.Font
        /// </summary>
        /// <param name="font">Font to wrap</param>
        public FontEx(Font font)
        {
            FontValue = font;
        }

        /// <summary>
        /// The internal font value minus the weird bit of crap microsoft added to 
        /// allow tricky binding.
        /// </summary>
        [XmlIgnore]
        public Font FontValue { get; set; }

        [XmlElement("FontValue")]
        public string SerializeFontAttribute
        {
            get
            {
                // Written with the invariant culture.
                return FontXmlConverter.ConvertToString(FontValue);
            }
            set
            {
                FontValue = FontXmlConverter.ConvertToFont(value);
            }
        }

        /// <summary>
        /// A null FontEx converts to a null Font.
        /// </summary>
        public static implicit operator Font(FontEx serializeableFont)
        {
            return serializeableFont == null
                ? null
                : serializeableFont.FontValue;
        }

        public static implicit operator FontEx(Font font)
        {
            return new FontEx(font);
        }
    }

    public static class FontXmlConverter
    {
        public static string ConvertToString(Font font)
        {
            try
            {
                if (font != null) return TypeDescriptor.GetConverter(typeof(Font)).ConvertToString(null, CultureInfo.InvariantCulture, font);
                else return null;
            }
            catch
            {
            }
            return null;
        }
        public static Font ConvertToFont(string fontString)
        {
            try
            {
                TypeConverter fontConverter = TypeDescriptor.GetConverter(typeof(Font));
                // Strings containing ';' are read with the es-ES culture, whose list separator is
                // ';'; all others are read with the invariant culture that ConvertToString writes.
                // A null string throws inside the try and yields null.
                if (fontString.Contains(";"))
                {
                    CultureInfo culture = new CultureInfo("es-ES");
                    return (Font)fontConverter.ConvertFromString(null, culture, fontString);
                }
                else
                {
                    return (Font)fontConverter.ConvertFromString(null, CultureInfo.InvariantCulture, fontString);
                }
            }
            catch
            {
            }
            return null;
        }
    }
}
