using System;
using System.Drawing;
using System.Xml.Serialization;

/// <summary>
/// Wrapper around Color that supports serialization in a way that minimizes the amount
/// of space needed to save and load files. Also supports dynamically adjustable opacity.
/// </summary>
/// 
namespace NORDEREN.Perseo2.libperseo
{
    [Serializable]
    public struct ColorEx
    {
        /// <summary>
        /// The stored Color keeps its alpha; ColorHtml holds only RGB, so Alpha is kept separately
        /// on load.
        /// </summary>
        Color m_color;

        public ColorEx(Color color)
        {
            this.m_color = color;
        }

        [XmlIgnore]
        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        [XmlAttribute]
        public string ColorHtml
        {
            get { return ColorTranslator.ToHtml(this.Color); }
            // Keeps the current alpha when the RGB value is replaced; XML attribute order decides
            // which alpha is applied.
            set { this.Color = Color.FromArgb(this.Alpha, ColorTranslator.FromHtml(value)); }
        }

        public int Alpha
        {
            get { return this.Color.A; }
            set { this.Color = Color.FromArgb(value, ColorTranslator.FromHtml(this.ColorHtml)); }
        }

        public static implicit operator Color(ColorEx colorEx)
        {
            return colorEx.Color;
        }

        public static implicit operator ColorEx(Color color)
        {
            return new ColorEx(color);
        }
    }
}
