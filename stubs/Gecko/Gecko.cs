// Stand-in for GeckoFx (Gecko), a browser engine that cannot be had here.
// GeckoWebBrowser is a plain web view: it prints each URL it is sent to and shows it on its face.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Gecko
{
    public static class Xpcom
    {
        public static void Initialize(string binDirectory)
        {
            Console.WriteLine($"Gecko: initialize {binDirectory}");
        }
    }

    public static class GeckoPreferences
    {
        public static readonly Dictionary<string, object> User = new Dictionary<string, object>();
    }

    public class DomMouseEventArgs : EventArgs
    {
    }

    public class GeckoWebBrowser : Control
    {
        public bool FrameEventsPropagateToMainWindow { get; set; }
        public bool NoDefaultContextMenu { get; set; }
        public bool UseHttpActivityObserver { get; set; }

        public event EventHandler<DomMouseEventArgs> DomClick;

        public GeckoWebBrowser()
        {
            BackColor = Color.Black;
            ForeColor = Color.White;
        }

        public void Navigate(string url)
        {
            Console.WriteLine($"GeckoWebBrowser: navigate {url}");
            Text = url;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            DomClick?.Invoke(this, new DomMouseEventArgs());
        }
    }
}
