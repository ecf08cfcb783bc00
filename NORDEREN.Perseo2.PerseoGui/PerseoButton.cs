/*
 * Shows one Celda as a flat button that plays the cell on press and stops it on release, driven
 * either by the mouse or by a scanning loop through IScanningElement. Assigning Celda resets the
 * caption, colours and border and clears the image. The next paint loads the icon or picture once,
 * and ResizeContent scales it to fit above the measured caption; later resizes rescale from the
 * source again. Estado drives a red frame drawn over the base paint. Celda and registro must be
 * set before the first paint or press, since both are used without a null check.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using System.Drawing;
using System.Media;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui
{
    class PerseoButton : Button, IScanningElement
    {
        /// <summary>
        /// Only Seleccionado adds a drawn frame in OnPaint; Normal and Apretado look the same here.
        /// </summary>
        protected enum EstadosBoton { Normal, Seleccionado, Apretado };

        protected EstadosBoton estado = EstadosBoton.Normal;

        /// <summary>
        /// Every assignment invalidates, so the frame is drawn or removed on the next paint.
        /// </summary>
        protected EstadosBoton Estado
        {
            get
            {
                return estado;
            }
            set
            {
                estado = value;
                Invalidate();
            }
        }

        /// <summary>
        /// These default to 1 and, with escenaName and idEscena, are only used to build the usage
        /// record line in Down.
        /// </summary>
        public int nCelda = 1;
        public int nEscena = 1;

        Celda celda;
        public string escenaName;
        public string idEscena;
        public libbjregistrouso.RegistroUso registro;
        /// <summary>
        /// False after each Celda assignment, so the image is loaded lazily on the next paint, once
        /// the size is known.
        /// </summary>
        bool isImageLoaded;
        /// <summary>
        /// Shared by every button, and skipped when ResizeContent frees the previous image.
        /// </summary>
        private static Bitmap imageError;

        public Celda Celda
        {
            set
            {
                celda = value;
                Text = celda.Name;
                Font = celda.Formato;
                ForeColor = celda.ColorTexto;
                BackColor = celda.ColorFondo;
                FlatAppearance.MouseOverBackColor = celda.ColorFondo;
                // A non-flat cell gets its background at alpha 128 as the checked colour; a flat
                // cell uses the full background colour and no border.
                FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(128, celda.ColorFondo);
                Visible = celda.Visible;
                if (celda.Flat)
                {
                    FlatAppearance.BorderSize = 0;
                    FlatAppearance.CheckedBackColor = celda.ColorFondo;
                }
                else
                {
                    FlatAppearance.BorderSize = 2;
                }
                TextAlign = ContentAlignment.BottomCenter;
                // The flag is reset so OnPaint reloads the picture for the new cell.
                Image = null;
                isImageLoaded = false;
            }
        }

        public PerseoButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 2;
            FlatAppearance.BorderColor = System.Drawing.Color.LightGray;
            FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            FlatAppearance.MouseOverBackColor = BackColor; // Dejamos el mouseover anulado para q no flashee.
            TextAlign = ContentAlignment.BottomCenter;
            Margin = new Padding(10);
            Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }

        public void Down()
        {
            // The record has fields bracketed by ';'. With the defaults, scene "S", id "x" and
            // cell "Hola", it reads ";1;S;x;1;Hola;".
            registro.Save("Scene and button", ";" + nEscena.ToString() + ";" + escenaName + ";" + idEscena + ";" + nCelda.ToString() + ";" + celda.Name + ";");
            NORDEREN.libUtil.Logger.GetInstance().Debug("In");
            try
            {
                // Play failures are logged and shown instead of thrown, so the mouse or scanning
                // caller keeps running.
                if (celda != null)
                    celda.Play();
            }
            catch (Exception ex)
            {
                NORDEREN.libUtil.Logger.GetInstance().Error(ex.ToString());
                Program.ShowError(ex);
            }
            NORDEREN.libUtil.Logger.GetInstance().Debug("Out");
        }

        public void Up()
        {
            NORDEREN.libUtil.Logger.GetInstance().Debug("In");
            // The default cursor is restored after the catch, so it resets even when Stop throws.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (celda != null)
                    celda.Stop();
            }
            catch (Exception ex)
            {
                NORDEREN.libUtil.Logger.GetInstance().Error(ex.ToString());
                Console.WriteLine(ex.ToString());
                Program.ShowError(ex);
            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            NORDEREN.libUtil.Logger.GetInstance().Debug("Out");
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            Down();
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            Up();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeContent();
        }

        /// <summary>
        /// Reserves 16 px plus the measured caption height below the picture. It then rebuilds
        /// Image from the source, scaled by the smaller of the width and height ratios. Example: a
        /// 100x120 client with a 20 px caption reserves 36 px. A 200x100 source then gets min(0.5,
        /// 0.84) = 0.5 and becomes 100x50.
        /// </summary>
        private void ResizeContent()
        {
            int iTextHeight = 16;
            // Nothing is scaled until OnPaint has loaded an image; a failed icon load leaves Image
            // null, so scaling is skipped.
            if (Image == null)
                return;

            ImageAlign = ContentAlignment.MiddleCenter;

            if (!string.IsNullOrEmpty(celda.Name))
            {
                ImageAlign = ContentAlignment.TopCenter;
                try
                {
                    SizeF size = new SizeF(0, 0);
                    // The wrap width is the client width minus 16. Any failure, such as a null
                    // Parent, keeps only the 16 px margin.
                    using (System.Drawing.Graphics graphics = Graphics.FromHwnd(Parent.Handle))
                        size = graphics.MeasureString(celda.Name, celda.Formato, ClientSize.Width - iTextHeight);
                    iTextHeight += (int)size.Height;
                }
                catch { }
            }

            SuspendLayout();
            // The picture it had is freed once replaced below, unless it is the shared error image.
            Image old = Image;
            // When the margin and caption take the full height, a 1x1 bitmap keeps Image non-null,
            // so a later larger resize still rescales.
            if (iTextHeight >= ClientSize.Height)
            {
                // no cabe la imagen ni el texto, sacamos la imagen
                Image = new Bitmap(1, 1);
            }
            else
            {
                try
                {
                    Image img = null;
                    // The image is rebuilt from the icon or file, not from the current Image, so
                    // repeated resizes do not lose quality.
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

                    float ratio = Math.Min((float)ClientSize.Width / img.Size.Width,
                                           (float)(ClientSize.Height - iTextHeight) / img.Size.Height);
                    Image = new Bitmap((int)(img.Size.Width * ratio), (int)(img.Size.Height * ratio));
                    using (System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(Image))
                        gr.DrawImage(img, 0, 0, img.Size.Width * ratio, img.Size.Height * ratio);
                    img.Dispose();
                }
                catch
                {
                    // Any load or scale failure falls back to the shared error bitmap.
                    Image = DrawError();
                }
            }
            if (old != imageError && old != Image) old.Dispose();
            ResumeLayout();
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            // The load runs once per Celda assignment, then ResizeContent fits it to the current
            // size.
            if (!isImageLoaded)
            {
                isImageLoaded = true;
                if (celda.IdIcono != 0)
                {
                    LoadIcon();
                }
                else
                {
                    // With no icon and no picture path, the caption is centred instead of sitting
                    // under an image.
                    if (!string.IsNullOrEmpty(celda.GetFullPathImage()))
                        LoadImage();
                    else
                        TextAlign = ContentAlignment.MiddleCenter;
                }
                ResizeContent();
            }

            // Dibujar el controlador normal.
            base.OnPaint(pevent);

            // Dibujar cualquier adorno.
            if (Estado == EstadosBoton.Seleccionado)
                using (Pen pen = new Pen(Brushes.Red, 50))
                    pevent.Graphics.DrawRectangle(pen, 1, 1, this.ClientSize.Width - 2, this.ClientSize.Height - 2);
        }

        /// <summary>
        /// The copy is taken inside the using, so the file-backed original is released before the
        /// method returns.
        /// </summary>
        private void LoadImage()
        {
            try
            {
                // Con este tipo de creacion se puede redimensionar los bordes de la imagen sin generar borde gris.
                using (Bitmap originalImage = new Bitmap(celda.GetFullPathImage()))
                {
                    Image = new System.Drawing.Bitmap(originalImage);
                }
            }
            catch
            {
                Image = DrawError();
            }
        }

        /// <summary>
        /// Icons are embedded resources named by IdIcono; for example, IdIcono 7 reads
        /// res.botones.b7.png. A missing resource throws and leaves Image null.
        /// </summary>
        private void LoadIcon()
        {
            try
            {
                Image = new Bitmap(GetType().Assembly.GetManifestResourceStream(
                                   "NORDEREN.Perseo2.PerseoGui.res.botones.b" + celda.IdIcono.ToString() + ".png"));
            }
            catch
            {
                Image = null;
            }
        }

        /// <summary>
        /// The error bitmap is loaded from resources on first use, and the same instance is
        /// returned to every button.
        /// </summary>
        Bitmap DrawError()
        {
            if (imageError == null)
                imageError = new Bitmap(GetType().Assembly.GetManifestResourceStream(
                             "NORDEREN.Perseo2.PerseoGui.res.imageError.png"));
            return imageError;
        }

        /// <summary>
        /// Tints the embedded icon by overwriting each pixel's colour bytes with colorIcon while
        /// keeping its alpha, so the icon's shape comes only from its transparency. Black returns
        /// the resource unchanged.
        /// </summary>
        unsafe private Bitmap DrawIcon(int idIcon, Color colorIcon)
        {
            if (idIcon == 0)
                return null;
            Bitmap bitmap = new Bitmap(GetType().Assembly.GetManifestResourceStream(
                             "NORDEREN.Perseo2.PerseoGui.res.botones.b" + celda.IdIcono.ToString() + ".png"));
            if (colorIcon == System.Drawing.Color.Black)
                return bitmap;

            System.Drawing.Imaging.BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                                                    System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                                    System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            byte* scan0 = (byte*)data.Scan0;
            // Stride can exceed width*4; nOffset skips that padding at the end of each row.
            int nOffset = data.Stride - bitmap.Width * 4;
            for (int y = 0; y < bitmap.Height; ++y)
            {
                for (int x = 0; x < bitmap.Width; ++x)
                {
                    // Format32bppArgb stores bytes as B, G, R, A, so byte 3, the alpha, is left as
                    // it was.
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

        #region Implementacion IScanningElement
        bool highlighted;
        /// <summary>
        /// The scanning highlight maps to the Seleccionado state and its red frame; clearing it
        /// returns to Normal.
        /// </summary>
        public bool Highlighted
        {
            set
            {
                highlighted = value;
                if (highlighted == true)
                    Estado = EstadosBoton.Seleccionado;
                else
                    Estado = EstadosBoton.Normal;
            }
            get { return highlighted; }
        }

        /// <summary>
        /// Mirrors a mouse press: the pressed state is set first, then the cell plays.
        /// </summary>
        public void Start()
        {
            Estado = EstadosBoton.Apretado;
            Down();
        }

        /// <summary>
        /// Mirrors a release: playback stops first, then the state returns to Normal, which drops
        /// any frame.
        /// </summary>
        public void Stop()
        {
            Up();
            Estado = EstadosBoton.Normal;
        }
        #endregion

    }
}
