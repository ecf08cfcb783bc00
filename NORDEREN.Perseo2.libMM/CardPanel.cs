/*
 * Panel whose visible area is clipped to a rounded rectangle. Each paint builds a closed path from
 * four corner arcs joined by four straight edges and assigns it as the control's Region, so the
 * parts outside the path are neither drawn nor receive mouse input. Edge sets the corner size, and
 * changing it triggers a repaint so that the new shape is built.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.libMM
{
    class CardPanel : Panel
    {
        /// <summary>
        /// Side, in pixels, of the square that each corner arc is inscribed in; the arc's radius is
        /// half of this value.
        /// </summary>
        private int edge = 20;
        public int Edge
        {
            get => edge; set
            {
                edge = value;
                this.Invalidate();
            }
        }

        public CardPanel() : base()
        {
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ExtendedDraw(e);
        }
        private void ExtendedDraw(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            using (GraphicsPath gp = new GraphicsPath())
            {
                gp.StartFigure();
                gp.StartFigure();
                // Corners are added clockwise from top-left. On a 200×100 panel with Edge 20, the
                // top-right square is (180, 0, 20, 20) and the bottom-left square is (0, 80, 20,
                // 20).
                gp.AddArc(GetLeftUpper(Edge), 180, 90);
                gp.AddLine(Edge, 0, Width - Edge, 0);
                gp.AddArc(GetRightUpper(Edge), 270, 90);
                gp.AddLine(Width, Edge, Width, Height - Edge);
                gp.AddArc(GetRightLower(Edge), 0, 90);
                gp.AddLine(Width - Edge, Height, Edge, Height);
                gp.AddArc(GetLeftLower(Edge), 90, 90);
                gp.AddLine(0, Height - Edge, 0, Edge);
                gp.CloseFigure();
                // The Region is rebuilt on every paint, so a resized panel takes its new shape the
                // next time it paints.
                this.Region = new Region(gp);
            }
        }
        private Rectangle GetLeftUpper(int e)
        {
            return new Rectangle(0, 0, e, e);
        }
        private Rectangle GetRightUpper(int e)
        {
            return new Rectangle(Width - e, 0, e, e);
        }
        private Rectangle GetRightLower(int e)
        {
            return new Rectangle(Width - e, Height - e, e, e);
        }
        private Rectangle GetLeftLower(int e)
        {
            return new Rectangle(0, Height - e, e, e);
        }
    }
}
