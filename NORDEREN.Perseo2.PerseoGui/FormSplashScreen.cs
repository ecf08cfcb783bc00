using System;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// Borderless, top-most splash window. It is drawn as a layered window, using the per-pixel
    /// alpha of BackgroundImage.
    /// </summary>
    public class FormSplashScreen : Form
    {
        private IContainer components;

        public FormSplashScreen()
        {
            InitializeComponent();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // The layered style has to be present when the window is created, or
                // UpdateLayeredWindow will not accept Handle.
                cp.ExStyle = cp.ExStyle | 0x00080000; // WS_EX_LAYERED
                return cp;
            }
        }

        public void UpdateFormDisplay(Image backgroundImage)
        {
            // Layered windows are Windows' own: elsewhere (Mono) the form paints its
            // BackgroundImage as any form does.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            // The screen DC serves as the destination DC; passing a null window handle returns the
            // whole screen's DC.
            IntPtr desktopDC = API.GetDC(IntPtr.Zero);
            IntPtr memoryDC = API.CreateCompatibleDC(desktopDC);
            IntPtr hBitmap = IntPtr.Zero;
            IntPtr oldObject = IntPtr.Zero;
            try
            {
                // Copying into a Bitmap makes GetHbitmap available whatever Image subtype is
                // passed in.
                Bitmap bRedraw = new Bitmap(backgroundImage);
                hBitmap = bRedraw.GetHbitmap(Color.FromArgb(0));
                // The previous object is kept so it can be selected back before the bitmap is
                // deleted. GDI does not delete a bitmap that is still selected into a DC.
                oldObject = API.SelectObject(memoryDC, hBitmap);
                Size sizNew = bRedraw.Size;
                Point pNull = new Point(0, 0);
                // The window keeps its current screen position and takes the image's size. For
                // example, a 400x300 image resizes the window to 400x300.
                Point topLoc = new Point(this.Left, this.Top);
                API.BLENDFUNCTION blend = new API.BLENDFUNCTION();
                blend.BlendOp = API.AC_SRC_OVER;
                blend.BlendFlags = 0;
                // A constant alpha of 255 adds no fading over the whole window. AC_SRC_ALPHA makes
                // each pixel's own alpha decide its translucency.
                blend.SourceConstantAlpha = 255;
                blend.AlphaFormat = API.AC_SRC_ALPHA;
                // The color key of 0 plays no part, because ULW_ALPHA is the flag passed.
                API.UpdateLayeredWindow(Handle, desktopDC, ref topLoc, ref sizNew, memoryDC,
                    ref pNull, 0, ref blend, API.ULW_ALPHA);
                //clean up using the objects since they are not managed resources
                bRedraw.Dispose();
                API.ReleaseDC(IntPtr.Zero, desktopDC);
                if (hBitmap != IntPtr.Zero)
                {
                    API.SelectObject(memoryDC, oldObject);
                    API.DeleteObject(hBitmap);
                }
                API.DeleteDC(memoryDC);
            }
            catch (System.Exception)
            {
            }
        }

        private void FormSplashScreen_Load(object sender, EventArgs e)
        {
            UpdateFormDisplay(this.BackgroundImage);
        }

        /// <summary>
        /// The base paint is not called, so Paint handlers are never raised. Every repaint pushes
        /// the whole image again through UpdateLayeredWindow.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            UpdateFormDisplay(this.BackgroundImage);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSplashScreen));
            this.SuspendLayout();
            // 
            // FormSplashScreen
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackgroundImage = NORDEREN.Perseo2.PerseoGui.Properties.Resources.logo;
            this.ControlBox = false;
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSplashScreen";
            this.ShowIcon = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.TopMost = true;
            this.Load += new EventHandler(this.FormSplashScreen_Load);
            this.ResumeLayout(false);
        }

    }

    class API
    {
        /// <summary>
        /// These values come from the Win32 blend and layered-window definitions.
        /// </summary>
        public const Byte AC_SRC_OVER = 0x00;
        public const Byte AC_SRC_ALPHA = 0x01;
        public const Int32 ULW_ALPHA = 0x00000002;

        /// <summary>
        /// Pack = 1 keeps the four bytes in the order of the native BLENDFUNCTION, which is passed
        /// by reference.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BLENDFUNCTION
        {
            public byte BlendOp;
            public byte BlendFlags;
            public byte SourceConstantAlpha;
            public byte AlphaFormat;
        }

        /// <summary>
        /// Updates the position, size, shape, content, and translucency of a layered window.
        /// </summary>
        /// <param name="hwnd">[in] Handle to a layered window. A layered window is created by specifying WS_EX_LAYERED when creating the window with the CreateWindowEx function.</param>
        /// <param name="hdcDst">[in] Handle to a DC for the screen. This handle is obtained by specifying NULL when calling the function. It is used for palette color matching when the window contents are updated. If hdcDst is NULL, the default palette will be used. If hdcSrc is NULL, hdcDst must be NULL.</param>
        /// <param name="pptDst">[in, optional] Pointer to a POINT structure that specifies the new screen position of the layered window. If the current position is not changing, pptDst can be NULL.</param>
        /// <param name="psize">[in, optional] Pointer to a SIZE structure that specifies the new size of the layered window. If the size of the window is not changing, psize can be NULL. If hdcSrc is NULL, psize must be NULL.</param>
        /// <param name="hdcSrc">[in, optional] Handle to a DC for the surface that defines the layered window. This handle can be obtained by calling the CreateCompatibleDC function. If the shape and visual context of the window are not changing, hdcSrc can be NULL.</param>
        /// <param name="pprSrc">[in, optional] Pointer to a POINT structure that specifies the location of the layer in the device context. If hdcSrc is NULL, pprSrc should be NULL.</param>
        /// <param name="crKey">[in] Specifies a color key.</param>
        /// <param name="pblend">[in] Pointer to a BLENDFUNCTION structure that specifies the transparency value to be used when composing the layered window.</param>
        /// <param name="dwFlags">[in] Specifies an action to take.</param>
        [DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref Point pptDst,
                                                      ref Size psize, IntPtr hdcSrc, ref Point pprSrc, Int32 crKey,
                                                      ref BLENDFUNCTION pblend, Int32 dwFlags);

        [DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("gdi32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

        [DllImport("user32.dll", ExactSpelling = true)]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern bool DeleteDC(IntPtr hdc);

        [DllImport("gdi32.dll", ExactSpelling = true)]
        public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        [DllImport("gdi32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern bool DeleteObject(IntPtr hObject);

    }

}
