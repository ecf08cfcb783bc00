/*
 * Clips the button to an ellipse inset by 4 pixels on each side, and rebuilds the region on every
 * paint so it follows size changes.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui
{
    public class RoundButton : Button
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            GraphicsPath g = new GraphicsPath();
            g.AddEllipse(4,4, this.ClientSize.Width - 8, this.ClientSize.Height - 8);
            this.Region = new Region(g);
            base.OnPaint(e);
        }
    }
}
