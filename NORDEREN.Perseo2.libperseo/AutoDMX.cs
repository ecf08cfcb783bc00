/*
 * Mirrors the average colour of a screen region onto a DMX channel. Start stores the region,
 * options and target, creates the 50 ms timer if none exists and starts it; each tick hands
 * refreshDMX to the thread pool. refreshDMX captures the central 75 % of the region, samples a
 * pixel grid for an average colour, optionally boosts saturation and smooths it, and sends it with
 * DMX.RGB only when it differs from the last colour sent. The static fields are shared by every
 * tick, and the refreshing lock lets one refresh run at a time. Stop halts and drops the timer, so
 * the next Start creates a new one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using System.Timers;
using NORDEREN.libUtil;
using Timer = System.Timers.Timer;

namespace NORDEREN.Perseo2.libperseo
{
    public static class AutoDMX
    {
        const int INTERVAL = 50;
        const float MIN_SATURATION = 0.8f;
        const float GAMMA_SATURATION = 0.2f;

        #region ATTRIBUTES
        private static Rectangle _bounds = new Rectangle();
        private static bool _smooth = false;
        private static bool _saturate = false;
        private static int _channel = 1;
        private static List<String> _config = null;
        /// <summary>
        /// Last colour sent; a refresh producing the same colour sends nothing.
        /// </summary>
        private static Color colourn_1 = Color.Black;
        /// <summary>
        /// Smoothing state: the previous output of lowPassFilter, carried across ticks and across
        /// Start calls.
        /// </summary>
        private static Color yn_1 = Color.Black;
        private static Timer timer = null;
        private static readonly object refreshing = new object();
        #endregion
        #region PROPERTIES
        public static int Channel
        {
            get
            {
                return _channel;
            }
        }
        #endregion

        #region METHODS--API
        public static void Start(int channel, List<String> config, Rectangle bounds, bool smooth, bool saturate)
        {
            Logger.GetInstance().Debug("In");
            _bounds = bounds;
            _smooth = smooth;
            _saturate = saturate;
            _channel = channel;
            _config = config;
            if (timer == null)
            {
                timer = new Timer(INTERVAL);
                timer.Elapsed += timer_Elapsed;
            }
            DMX.ReOpen();
            timer.Start();
            Logger.GetInstance().Debug("Out");
        }
        public static void Stop()
        {
            Logger.GetInstance().Debug("In");
            if (timer == null) { Logger.GetInstance().Debug("Out"); return; }
            timer.Stop();
            // With timer null, a refresh already in progress still finishes but skips its DMX.RGB
            // call.
            timer = null;
            Logger.GetInstance().Debug("Out");
        }
        #endregion
        #region METHODS--INTERNAL

        private static void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Each tick runs on the thread pool, so slow captures could overlap; refreshDMX
                // skips a tick while the previous refresh still holds the shared fields.
                ThreadPool.QueueUserWorkItem(o => { refreshDMX(); });
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Error(ex.Message);
            }
        }

        private static void refreshDMX()
        {
            if (!Monitor.TryEnter(refreshing)) return;
            try
            {
                Color colourn = Color.Black;
                using (Bitmap bmp = captureScren(_bounds))
                {
                    colourn = getAverageColour(bmp);
                }
                float saturation = colourn.GetSaturation();
                if (_saturate)
                {
                    // Raising saturation to the power 0.2 lifts weak saturation strongly and
                    // strong saturation little: 0.3 becomes about 0.79, 0.9 about 0.98, and 0
                    // stays 0.
                    colourn = setSaturation(colourn, (float)Math.Pow(saturation, GAMMA_SATURATION));
                }

                if (_smooth)
                {
                    colourn = lowPassFilter(colourn);
                }
                if (colourn != colourn_1)
                {
                    if (timer != null)
                    {
                        DMX.RGB(_channel, _config, colourn.R, colourn.G, colourn.B, true, false);
                    }
                    colourn_1 = colourn;
                }
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Error(ex.Message);
            }
            finally
            {
                Monitor.Exit(refreshing);
            }
        }

        private static Bitmap captureScren(Rectangle bounds)
        {
            //we will intersect our bounds with that of 
            //virtual screen to make sure we don't overshoot
            //the bounds of the virual screen
            var intersection = Rectangle.Intersect(SystemInformation.VirtualScreen, bounds);

            //if they don't intersect we do nothing
            if (intersection.IsEmpty || intersection.Width == 0 || intersection.Height == 0)
            {
                // With no overlap with the virtual screen, the first screen's bounds are captured
                // instead.
                bounds = Screen.AllScreens[0].Bounds;
            }
            else
            {
                bounds = intersection;
            }
            // Trims 12.5 % from each side, keeping the central 75 %: a 1920×1080 region at 0,0
            // becomes 1440×810 starting at 240,135.
            bounds.X += (int)(bounds.Width * 0.125);
            bounds.Y += (int)(bounds.Height * 0.125);
            bounds.Width = (int)(bounds.Width * 0.75);
            bounds.Height = (int)(bounds.Height * 0.75);
            //make the bitmap we will capture our screen shot with
            Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height, PixelFormat.Format24bppRgb);

            //get a graphics for the bitmap and capture our screen shot
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.CopyFromScreen(bounds.X,
                                 bounds.Y,
                                 0, 0,
                                 bitmap.Size,
                                 CopyPixelOperation.SourceCopy);
            }

            return bitmap;
        }

        private static unsafe Color getAverageColour(Bitmap capture)
        {
            // Samples a grid instead of every pixel: rows 1–29 and columns 1–39 give 29 × 39 =
            // 1131 samples, spaced Width/41 and Height/31 apart; for 1440×810 that is every 35th
            // column and every 26th row.
            var columns = 40;
            var rows = 30;
            var columnSpacing = capture.Width / (columns + 1);
            var rowSpacing = capture.Height / (rows + 1);
            long totalRed = 0;
            long totalGreen = 0;
            long totalBlue = 0;
            var samples = 0;
            BitmapData srcData = capture.LockBits(
                new Rectangle(0, 0, capture.Width, capture.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            var stride = srcData.Stride;
            IntPtr Scan0 = srcData.Scan0;
            // Stride includes row padding, so rowPadding + Width×3 equals Stride and the pixel
            // offset below is y×Stride + x×3.
            int rowPadding = (stride - (capture.Width * 3));
            for (var row = 1; row < rows; row++)
            {
                for (var column = 1; column < columns; column++)
                {
                    var x = column * columnSpacing;
                    var y = row * rowSpacing;

                    byte* pixel = (byte*)(void*)Scan0 + (y * ((rowPadding) + ((capture.Width) * 3))) + (x * 3);

                    // 24bpp pixels are stored blue, green, red.
                    byte* blue = pixel + 0;
                    byte* green = pixel + 1;
                    byte* red = pixel + 2;

                    totalRed += *red;
                    totalGreen += *green;
                    totalBlue += *blue;
                    samples++;
                }
            }

            capture.UnlockBits(srcData);
            // Integer division truncates each average; samples is never zero because the loops run
            // fixed counts.
            totalRed = (totalRed / samples);
            totalGreen = (totalGreen / samples);
            totalBlue = (totalBlue / samples);

            return Color.FromArgb((int)totalRed, (int)totalGreen, (int)totalBlue);
        }

        /// <summary>
        /// the lower the value of saturation, the less saturated the colour will be
        /// values between 0-1(inclusive) will result in pastel colours
        /// eg only violet will result in a very pale lavender
        /// values between 1-x will result in oversaturated colours
        /// eg magenta will result in an extremely saturated pink if x is high
        /// </summary>
        /// <param name="color">the colour to be manipulated</param>
        /// <param name="saturation">value from 0 - x, 1 being 100% the original color</param>
        private static Color setSaturation(Color color, double saturation)
        {
            double[] col = new double[3];
            double temp1, temp2;
            // Keeps the input's hue and HSL lightness, substitutes the given saturation and
            // converts HSL back to RGB. Example: pure red (hue 0, lightness 0.5) with saturation 1
            // gives temp1 1 and temp2 0, and returns 255,0,0.
            var hue = color.GetHue() / 360;
            var sat = saturation;
            var brt = color.GetBrightness();
            temp1 = brt < 0.5 ? brt * (1 + sat) : (brt + sat) - (brt * sat);
            temp2 = (2 * brt) - temp1;
            col[0] = hue + (1.0F / 3);
            col[1] = hue;
            col[2] = hue - (1.0F / 3);
            for (byte b = 0; b < 3; b++)
            {
                // Wraps the shifted hue back into 0–1, then picks one of four HSL segments: a
                // rising ramp below 1/6, temp1 up to 1/2, a falling ramp up to 2/3, temp2 above.
                col[b] = col[b] < 0 ? col[b] + 1 : col[b] > 1 ? col[b] - 1 : col[b];
                if (col[b] * 6 < 1)
                    col[b] = temp2 + ((temp1 - temp2) * 6 * col[b]);
                else if (col[b] * 2 < 1)
                    col[b] = temp1;
                else if (col[b] * 3 < 2)
                    col[b] = (temp2 + ((temp1 - temp2) * 6 * ((2F / 3) - col[b])));
                else
                    col[b] = temp2;
            }
            return Color.FromArgb((int)(col[0] * 255), (int)(col[1] * 255), (int)(col[2] * 255));
        }

        private static Color lowPassFilter(Color xn)
        {
            // Moves the previous output 15 % of the way toward the new colour each tick: R 100
            // toward 200 gives 115. The int cast truncates, so differences of 6 or less give no
            // step and the output can rest up to 6 levels away from a steady input.
            return yn_1 = Color.FromArgb(
                yn_1.R + (int)((0.15f * (xn.R - yn_1.R))),
                yn_1.G + (int)((0.15f * (xn.G - yn_1.G))),
                yn_1.B + (int)((0.15f * (xn.B - yn_1.B)))
                );
        }
        #endregion
    }
}
