/*
 * Shows a Celda with the same caption, colours and scaled icon or picture as the play button, but
 * no code here plays the cell. A padded panel holds a DCButton that cannot take focus and ignores
 * mouse enter, leave, down and up, so it never shows a hover or pressed look. Its clicks and
 * double-clicks are re-raised as the panel's own events. The panel paints markers around the
 * button: a dashed crossed box for hidden cells, a dotted box for flat ones, and a thick blue
 * frame when Selected. Images load lazily on the first paint and rescale on resize; a failed
 * picture load leaves no image instead of an error bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui
{
    public class DCButton : Button
    {
        public DCButton()
        {
            SetStyle(ControlStyles.Selectable, false);  // so the button cannot get focus 
            SetStyle(ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, true);    // so it can receive click.
        }

        /// <summary>
        /// The empty overrides skip Button's handlers, so no hover or pressed state is set, and
        /// MouseEnter, MouseLeave, MouseDown and MouseUp events are not raised by these overrides.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
        }

        protected override void OnMouseLeave(EventArgs e)
        {
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
        }
    }

    public class PerseoButtonEdit : Panel
    {
        bool selected;
        /// <summary>
        /// Refresh repaints at once, so the blue frame appears or disappears immediately.
        /// </summary>
        public bool Selected
        {
            get { return selected;
            }
            set
            {
                selected = value;
                Refresh();
            }
        }

        DCButton button;
        Celda celda;
        public Celda Celda
        {
            set
            {
                celda = value;
                // Unlike the play button, the previous image is disposed before being cleared; the
                // next OnPaint loads the new cell's picture.
                button.Text = celda.Name;
                button.Font = celda.Formato;
                button.ForeColor = celda.ColorTexto;
                button.BackColor = celda.ColorFondo;
                button.FlatAppearance.MouseOverBackColor = celda.ColorFondo;
                button.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(128, celda.ColorFondo);
                button.Visible = celda.Visible;
                if (celda.Flat)
                {
                    button.FlatAppearance.BorderSize = 0;
                    button.FlatAppearance.CheckedBackColor = celda.ColorFondo;
                }
                else
                {
                    button.FlatAppearance.BorderSize = 2;
                }
                button.TextAlign = ContentAlignment.BottomCenter;
                button.Image?.Dispose();
                button.Image = null;
                isImageLoaded = false;
            }
        }

        int index;
        /// <summary>
        /// The index is only stored; no code in this class reads it.
        /// </summary>
        public int Index
        {
            set
            {
                index = value;
            }
            get
            {
                return index;
            }
        }

        bool isImageLoaded;

        public PerseoButtonEdit()
        {
            InitializeComponent();

            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 2;
            button.FlatAppearance.BorderColor = System.Drawing.Color.LightGray;
            button.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            button.FlatAppearance.MouseOverBackColor = BackColor;   // Dejamos el mouseover anulado para q no flashee.
            button.TextAlign = ContentAlignment.BottomCenter;
            BackgroundImageLayout = ImageLayout.Center;
            Margin = new Padding(10);
            Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }

        /// <summary>
        /// Re-raises the inner button's click as the panel's MouseClick with the same arguments, so
        /// the coordinates stay relative to the inner button.
        /// </summary>
        private void button_MouseClick(object sender, MouseEventArgs e)
        {
            OnMouseClick(e);
            this.Invalidate();
        }
        private void button_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            OnMouseDoubleClick(e);
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The load runs once per Celda assignment, then ResizeContent fits it to the button.
            if (!isImageLoaded)
            {
                isImageLoaded = true;
                if (celda.IdIcono != 0)
                {
                    LoadIcon();
                }
                else
                {
                    if (!string.IsNullOrEmpty(celda.GetFullPathImage()))
                        LoadImage();
                    else
                        button.TextAlign = ContentAlignment.MiddleCenter;
                }
                ResizeContent();
            }

            // The paint event's Graphics belongs to the caller, who disposes it (under Mono it
            // goes on to paint other controls), so it is not disposed here.
            Graphics graph = e.Graphics;
            {
                // A hidden cell also hides the inner button, so the dashed box and the diagonal
                // cross show across the whole panel.
                if (!celda.Visible)
                {
                    using (Pen pen = new Pen(Color.Black, 1.5f))
                    {
                        pen.DashStyle = DashStyle.Dash;
                        graph.DrawRectangle(pen, new Rectangle(6, 6, this.ClientSize.Width - 12, this.ClientSize.Height - 12));
                        graph.DrawLine(pen, 6, 6, this.ClientSize.Width - 6, this.ClientSize.Height - 6);
                        graph.DrawLine(pen, 6, this.ClientSize.Height - 6, this.ClientSize.Width - 6, 6);
                    }
                }
                else  if(celda.Flat)
                {
                    // Dibujar borde para que se destaque que alrededor hay algo
                    using (Pen pen = new Pen(Color.Black, 1.5f))
                    {
                        pen.DashStyle = DashStyle.Dot;
                        // For a visible flat cell, only the 6 px padding band shows, so the dotted
                        // box traces the button's edge.
                        graph.DrawRectangle(pen, new Rectangle(6, 6, this.ClientSize.Width - 12, this.ClientSize.Height - 12));
                    }
                }
                if (Selected)
                {
                    // The 16 px pen is centred on the panel edge, so about 8 px falls inside and
                    // covers the 6 px padding.
                    using (Pen pen = new Pen(Color.FromArgb(0x01, 0x95, 0xc3), 16))
                    {
                        graph.DrawRectangle(pen, new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height));
                    }
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeContent();
        }

        /// <summary>
        /// Uses the same scaling as the play button, but against the inner button's client size.
        /// The caption is measured on a 1x1 bitmap, so no parent handle is needed.
        /// </summary>
        private void ResizeContent()
        {
            int iTextHeight = 16;

            if (button.Image == null)
                return;

            button.ImageAlign = ContentAlignment.MiddleCenter;

            if (!string.IsNullOrEmpty(celda.Name))
            {
                // reducimos el area de la imagen si hay texto que cabe
                try
                {
                    button.ImageAlign = ContentAlignment.TopCenter;
                    SizeF size = new SizeF(0, 0);
                    using (Bitmap bmp = new Bitmap(1, 1))
                        using (System.Drawing.Graphics graphics = Graphics.FromImage ( bmp))
                            size = graphics.MeasureString(celda.Name, celda.Formato, button.ClientSize.Width - iTextHeight);
                    iTextHeight += (int)size.Height;
                }
                catch{}
            }

            // The image replaced below is disposed at the end.
            Image old = button.Image;
            SuspendLayout();
            // When the margin and caption take the full height, a 1x1 bitmap keeps button.Image
            // non-null, so a later resize still rescales.
            if (iTextHeight >= button.ClientSize.Height)
            {
                // no cabe la imagen ni el texto, sacamos la imagen
                button.Image = new Bitmap(1, 1);
            }
            else
            {
                try
                {
                    Image img = null;
                    if (celda.IdIcono != 0)
                    {
                        img = DrawIcon(celda.IdIcono, celda.ColorIcono);
                    }
                    else
                    {
                        using (Bitmap originalImage = new Bitmap(celda.GetFullPathImage()))
                        {
                            img = new System.Drawing.Bitmap(originalImage);
                        }
                    }

                    float ratio = Math.Min((float)button.ClientSize.Width / img.Size.Width,
                                           (float)(button.ClientSize.Height - iTextHeight) / img.Size.Height);
                    button.Image = new Bitmap((int)(img.Size.Width * ratio), (int)(img.Size.Height * ratio));
                    using (System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(button.Image))
                        gr.DrawImage(img, 0, 0, img.Size.Width * ratio, img.Size.Height * ratio);
                    img.Dispose();
                }
                catch
                {
                    // The flag is cleared so the next paint reloads the source from scratch.
                    isImageLoaded = false;
                }
            }
            // old is never null here, because the method returned early on a null image.
            if (button.Image != old)
                old.Dispose();
            ResumeLayout();
        }

        /// <summary>
        /// On failure, button.Image is left null, so ResizeContent skips scaling and only the
        /// caption shows.
        /// </summary>
        private void LoadImage()
        {
            button.Image?.Dispose();
            try
            {
                // Con este tipo de creacion se puede redimensionar los bordes de la imagen sin generar borde gris.
                using (Bitmap originalImage = new Bitmap(celda.GetFullPathImage()))
                {
                    button.Image = new System.Drawing.Bitmap(originalImage);
                }
            }
            catch
            {
                button.Image = null;
            }
        }

        /// <summary>
        /// The 6 px padding forms the band where OnPaint draws the markers and the selection frame
        /// around the docked button.
        /// </summary>
        private void InitializeComponent()
        {
            this.button = new DCButton();
            this.SuspendLayout();
            // 
            // button
            // 
            this.button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button.FlatAppearance.BorderSize = 0;
            this.button.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button.Location = new System.Drawing.Point(6, 6);
            this.button.Name = "button";
            this.button.Size = new System.Drawing.Size(188, 88);
            this.button.TabIndex = 0;
            this.button.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.button.MouseClick += new System.Windows.Forms.MouseEventHandler(this.button_MouseClick);
            this.button.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.button_MouseDoubleClick);
            // 
            // PerseoButtonEdit
            // 
            this.Controls.Add(this.button);
            this.Padding = new System.Windows.Forms.Padding(6);
            this.ResumeLayout(true);

        }
        private void LoadIcon()
        {
            button.Image?.Dispose();
            try
            {
                button.Image = new Bitmap(GetType().Assembly.GetManifestResourceStream("NORDEREN.Perseo2.PerseoGui.res.botones.b" + celda.IdIcono.ToString() + ".png"));
            }
            catch
            {
                button.Image = null;
            }
            // This scales the newly loaded icon at once; OnPaint then calls ResizeContent again,
            // which rescales from the source.
            OnResize(null); // Fuerzo a que se redibuje la imagen para que se refresque
        }

        /// <summary>
        /// Same tint as the play button: with colorIcon red (255,0,0), a pixel stored as B,G,R,A =
        /// 10,20,30,200 becomes 0,0,255,200.
        /// </summary>
        unsafe private Bitmap DrawIcon(int idIcon, Color colorIcon)
        {
            if (idIcon == 0)
                return null;
            Bitmap bitmap = new Bitmap(GetType().Assembly.GetManifestResourceStream("NORDEREN.Perseo2.PerseoGui.res.botones.b" + celda.IdIcono.ToString() + ".png"));
            if (colorIcon == System.Drawing.Color.Black)
                return bitmap;

            System.Drawing.Imaging.BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                                                    System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            byte* scan0 = (byte*)data.Scan0;
            int nOffset = data.Stride - bitmap.Width * 4;
            for (int y = 0; y < bitmap.Height; ++y)
            {
                for (int x = 0; x < bitmap.Width; ++x)
                {
                    scan0[2] = colorIcon.R;
                    scan0[0] = colorIcon.B;
                    scan0[1] = colorIcon.G;
                    scan0 += 4;
                }

                scan0 += nOffset;
            }
            bitmap.UnlockBits(data);
            return bitmap;
        }
    }
}
