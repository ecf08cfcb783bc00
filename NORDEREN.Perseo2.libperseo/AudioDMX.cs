/*
 * Turns live microphone level into a DMX colour. Start opens a WaveIn capture on the device chosen
 * by Init, at 8000 Hz mono 16-bit, and feeds each buffer's samples to a SampleAggregator. The
 * aggregator raises MaximumCalculated once per 800 samples, about ten times a second. That handler
 * reduces the window to one peak between 0 and 1, maps it to a colour by the current mode, and
 * sends it with DMX.RGB to the channel and config given to Start. Stop ends the capture and drops
 * the aggregator, so each Start builds a fresh one.
 */
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace NORDEREN.Perseo2.libperseo
{
    public static class AudioDMX
    {
        #region CONSTANTS
        public const int MODE_WHITE = 0;
        public const int MODE_VUMETER = 1;
        public const int MODE_RANDOM = 2;
        public const int MODE_PEAKS = 3;
        private const int SAMPLE_RATE = 8000;
        private const int CHANNELS = 1;

        #endregion
        #region ATTRIBUTES
        /// <summary>
        /// Last colour sent; kept between windows so the random mode can repeat its colour while
        /// the peak stays at or below 0.5.
        /// </summary>
        private static Color color = Color.Black;
        private static WaveIn waveIn = null;
        private static SampleAggregator sampleAggregator;
        private static int _channel = 1;
        private static int _mode = MODE_WHITE;
        private static float lastPeak;
        private static int _deviceNumber = 0;
        private static List<string> _config = null;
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
        /// <summary>
        /// An unknown device name falls back to device 0, because getDeviceNumber returns 0 when
        /// nothing matches; a failed device lookup is logged and leaves the number as it was.
        /// </summary>
        public static void Init(string deviceName)
        {
            try
            {
                _deviceNumber = getDeviceNumber(deviceName);
            }
            catch (Exception ex)
            {
                libUtil.Logger.GetInstance().Error(ex.ToString());
            }
        }
        public static void Start(int channel, List<string> config, int mode)
        {
            // Stopping first releases any capture still open, so repeated Start calls leave one
            // WaveIn feeding the aggregator.
            Stop();
            _channel = channel;
            _mode = mode;
            _config = config;
            // Always true here because Stop has just cleared the aggregator; 800 samples at 8000
            // Hz gives one colour update every 0.1 s.
            if (sampleAggregator == null)
            {
                sampleAggregator = new SampleAggregator();
                sampleAggregator.NotificationCount = 800;
                sampleAggregator.MaximumCalculated += new EventHandler<MaxSampleEventArgs>(sampleAggregator_MaximumCalculated);
            }
            try
            {
                waveIn = new WaveIn();
                waveIn.WaveFormat = new WaveFormat(SAMPLE_RATE, CHANNELS);
                waveIn.DataAvailable += new EventHandler<WaveInEventArgs>(waveIn_DataAvailable);
                waveIn.DeviceNumber = _deviceNumber;
                waveIn.StartRecording();
            }
            catch (Exception ex)
            {
                // A failed open is torn down again so waveIn ends up null rather than half
                // configured.
                Stop();
                libUtil.Logger.GetInstance().Error(ex.ToString());
            }
        }
        public static void Stop()
        {
            if (waveIn != null)
            {
                waveIn.StopRecording();
                waveIn.DataAvailable -= new EventHandler<WaveInEventArgs>(waveIn_DataAvailable);
                waveIn.Dispose();
                waveIn = null;
            }
            sampleAggregator = null;
        }
        public static List<string> WaveInDevices()
        {
            List<string> output = new List<string>();
            try
            {
                for (int i = 0; i < WaveIn.DeviceCount; i++)
                {
                    WaveInCapabilities caps = WaveIn.GetCapabilities(i);
                    output.Add(caps.ProductName);
                }
            }
            catch (Exception ex)
            {
                libUtil.Logger.GetInstance().Error(ex.ToString());
            }
            return output;
        }
        #endregion
        #region METHODS--INTERNAL
        private static void waveIn_DataAvailable(object sender, WaveInEventArgs e)
        {
            // Buffers hold 16-bit little-endian PCM, so each byte pair is one sample, low byte
            // first; dividing by 32768 maps it into -1 to just under 1, e.g. 0x4000 becomes 0.5.
            for (int i = 0; i < e.BytesRecorded; i += 2)
            {
                short sample = (short)((e.Buffer[i + 1] << 8) | e.Buffer[i + 0]);
                var sample32 = sample / 32768f;
                // Guards against a buffer arriving after Stop has cleared the aggregator.
                if (sampleAggregator != null)
                {
                    sampleAggregator.Add(sample32);
                }
            }
        }

        private static void sampleAggregator_MaximumCalculated(object sender, MaxSampleEventArgs e)
        {
            // Each window starts at zero, so MaxSample is at least 0 and MinSample at most 0; the
            // larger magnitude is the peak, e.g. max 0.2 and min -0.6 give 0.6.
            lastPeak = Math.Max(e.MaxSample, Math.Abs(e.MinSample));
            switch (_mode)
            {
                case MODE_WHITE:
                    // Grey level follows the peak: 0.6 gives 153 on each of R, G and B.
                    color = Color.FromArgb((int)(255 * lastPeak), (int)(255 * lastPeak), (int)(255 * lastPeak));
                    break;
                case MODE_VUMETER:
                    color = GetTriColour(lastPeak, Color.Green, Color.Yellow, Color.Red);
                    break;
                case MODE_PEAKS:
                    color = Color.Black;
                    if (lastPeak > 0.33f)
                    {
                        color = Color.White;
                    }
                    break;
                default:
                    // Any other mode value, MODE_RANDOM included, lands here: a new random colour
                    // only when the peak passes 0.5, otherwise the previous colour is sent again;
                    // only the low three bytes of the random number reach R, G and B.
                    if (lastPeak > 0.5f)
                    {
                        color = Color.FromArgb(new Random().Next(Int32.MaxValue));
                    }
                    break;
            }
            DMX.RGB(_channel, _config, color.R, color.G, color.B, true,false);
        }

        /// <summary>
        /// Sin(percent·π) rises from 0 at 0 to 1 at 0.5 and falls back to 0 at 1, so the colour
        /// runs left to centre over the lower half and centre to right over the upper half.
        /// Example: 0.25 gives 0.707, taking Green (0,128,0) toward Yellow (255,255,0) to
        /// (180,217,0).
        /// </summary>
        private static Color GetTriColour(double percent, Color left, Color centre, Color right)
        {
            if (percent < 0 || percent > 1)
                throw new Exception("Percent must be between 0 and 1");
            return GetColourFromLinearGradient(Math.Sin(percent * Math.PI), percent < 0.5 ? left : right, centre);
        }

        /// <summary>
        /// Each channel is min + |difference| × (percent when end is larger, else 1 − percent),
        /// which equals start + (end − start) × percent, truncated; start R 0, end R 255 at 0.5
        /// gives 127.
        /// </summary>
        private static Color GetColourFromLinearGradient(double percent, Color start, Color end)
        {
            if (percent < 0 || percent > 1)
                throw new Exception("Percent must be between 0 and 1");

            var inversePercent = 1 - percent;

            //Get the alpha first
            var alpha = Math.Min(start.A, end.A) + (Math.Abs(start.A - end.A) * (start.A > end.A ? inversePercent : percent));
            //Get the red
            var red = Math.Min(start.R, end.R) + (Math.Abs(start.R - end.R) * (start.R > end.R ? inversePercent : percent));
            //Get the Green
            var green = Math.Min(start.G, end.G) + (Math.Abs(start.G - end.G) * (start.G > end.G ? inversePercent : percent));
            //Get the Blue
            var blue = Math.Min(start.B, end.B) + (Math.Abs(start.B - end.B) * (start.B > end.B ? inversePercent : percent));
            return Color.FromArgb((int)alpha, (int)red, (int)green, (int)blue);
        }

        /// <summary>
        /// The first exact ProductName match wins.
        /// </summary>
        private static int getDeviceNumber(string name)
        {
            for (int n = 0; n < WaveIn.DeviceCount; n++)
            {
                if (WaveIn.GetCapabilities(n).ProductName == name)
                {
                    return n;
                }
            }
            return 0;
        }
        #endregion
        #region NESTED TYPES
        /// <summary>
        /// Tracks the running max and min since the last notification and raises MaximumCalculated
        /// once NotificationCount samples have been added, then restarts the window from zero; a
        /// NotificationCount of 0 or less never notifies.
        /// </summary>
        private class SampleAggregator
        {
            private float maxValue;
            private float minValue;
            private int count;

            public event EventHandler<MaxSampleEventArgs> MaximumCalculated;

            public int NotificationCount { get; set; }

            private void Reset()
            {
                count = 0;
                maxValue = minValue = 0;
            }

            public void Add(float value)
            {
                maxValue = Math.Max(maxValue, value);
                minValue = Math.Min(minValue, value);
                count++;
                if (count >= NotificationCount && NotificationCount > 0)
                {
                    if (MaximumCalculated != null)
                    {
                        MaximumCalculated(this, new MaxSampleEventArgs(minValue, maxValue));
                    }
                    Reset();
                }
            }
        }

        private class MaxSampleEventArgs : EventArgs
        {
            public MaxSampleEventArgs(float minValue, float maxValue)
            {
                MaxSample = maxValue;
                MinSample = minValue;
            }

            public float MaxSample { get; private set; }

            public float MinSample { get; private set; }
        }
        #endregion
    }
}
