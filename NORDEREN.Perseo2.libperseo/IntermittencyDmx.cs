/*
 * Alternates a DMX channel between two colours, each held for its own time and reached by a fade
 * of its own length, tracking running cycles by id in a static dictionary. Intermittency stops
 * earlier cycles, registers the new one and starts it: Start fades to the first colour, then the
 * timer fires after the first hold time. Each tick ends the id's fade, switches to the other
 * colour and, once that colour's fade has run, restarts the timer with its hold time. All fades
 * run through TransDMX under the same id, so stopping a cycle also ends its fade.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;

namespace NORDEREN.Perseo2.libperseo
{
    public class IntermittencyDMX
    {
        private static Dictionary<string, IntermittencyDMX> currentIntermittencies = new Dictionary<string, IntermittencyDMX>();
        private Timer timerRotate;
        private int channel;
        private string id;
        private List<string> config;
        private int index;
        bool isTimerStopped;

        public static void Intermittency(int channel, List<string> config, Color Color1, Color Color2, decimal ColorTime1, decimal ColorTime2, decimal TransTime1, decimal TransTime2, string id)
        {
            if (channel == DMX.TODOS) StopAll();
            else Stop(id);

            // Decimal.ToInt32 truncates toward zero, so 1500.9 ms becomes 1500, and throws
            // OverflowException outside the int range.
            IntermittencyDMX intermittency = new IntermittencyDMX(channel, config, Color1, Color2, Decimal.ToInt32(ColorTime1), Decimal.ToInt32(ColorTime2), Decimal.ToInt32(TransTime1), Decimal.ToInt32(TransTime2), id);
            // The Stop calls above have removed this id, so Add, which throws on a key already
            // present, finds it free.
            currentIntermittencies.Add(id, intermittency);
            intermittency.Start();
        }

        public static void Stop(string id)
        {
            if (currentIntermittencies.ContainsKey(id))
            {
                currentIntermittencies[id].timerRotate?.Stop();
                // Set so a tick still awaiting its fade does not restart the timer after the cycle
                // was stopped.
                currentIntermittencies[id].isTimerStopped = true;
                TransDMX.Stop(id);
                currentIntermittencies[id].Dispose();
                currentIntermittencies.Remove(id);
            }
            else if (currentIntermittencies.ContainsKey(0.ToString()))
            {
                // When this id has no cycle but one keyed "0" exists, that one is stopped and then
                // every remaining cycle too.
                currentIntermittencies[0.ToString()].timerRotate?.Stop();
                currentIntermittencies[0.ToString()].isTimerStopped = true;
                TransDMX.Stop(0.ToString());
                currentIntermittencies[0.ToString()].Dispose();
                currentIntermittencies.Remove(0.ToString());
                StopAll();
            }
        }

        public static void StopAll()
        {
            foreach (string key in currentIntermittencies.Keys.ToList())
                Stop(key);
        }
        /// <summary>
        /// Index 0 holds the first colour's values and index 1 the second's, matching the toggled
        /// index field.
        /// </summary>
        private Color[] colors = new Color[2];
        private int[] ColorsTime = new int[2];
        private int[] TransTime = new int[2];
        private IntermittencyDMX(int channel, List<string> config, Color Color1, Color Color2, int ColorTime1, int ColorTime2, int TransTime1, int TransTime2, string id)
        {
            this.channel = channel;
            this.config = config;
            colors[0] = Color1;
            colors[1] = Color2;
            ColorsTime[0] = ColorTime1;
            ColorsTime[1] = ColorTime2;
            TransTime[0] = TransTime1;
            TransTime[1] = TransTime2;
            this.id = id;



            timerRotate = new Timer(ColorTime1);
            timerRotate.Elapsed += TimerRotate_Elapsed;
        }

        /// <summary>
        /// Fades to the first colour, then starts the timer only after that fade's time has passed,
        /// so the hold time counts from the end of the fade; a negative fade time waits nothing.
        /// </summary>
        private async void Start()
        {
            TransDMX.TransitionTo(colors[0], channel, config, TransTime[0], id);
            await Task.Delay(Math.Max(0, TransTime[0]));
            if (timerRotate != null) timerRotate.Start();
        }

        private void Dispose()
        {
            if (timerRotate != null)
            {
                timerRotate.Stop();
                timerRotate.Dispose();
                timerRotate = null;
            }
            TransDMX.Stop(id);
        }

        private async void TimerRotate_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Ticks run on pool threads, so the lock keeps two from switching colour at once.
            lock (this)
            {
                if (timerRotate != null)
                    timerRotate.Stop();
                // TransDMX.TransitionTo ignores an id that still has a fade, so the old fade is
                // ended first.
                TransDMX.Stop(id);
                // Toggles 0 to 1 and 1 back to 0; the first tick moves to the second colour, since
                // Start showed the first.
                index = ++index % 2;
                // A fade time of zero or less sets the colour at once instead of starting a fade.
                if (TransTime[index] <= 0) DMX.RGB(channel, config, colors[index].R, colors[index].G, colors[index].B, true);
                else TransDMX.TransitionTo(colors[index], channel, config, TransTime[index], id);
            }
            // Waits out the fade before restarting, so the next interval is the hold time of the
            // colour just reached; a colour set at once waits nothing.
            await Task.Delay(Math.Max(0, TransTime[index]));
            if (!isTimerStopped && timerRotate != null)
            {
                timerRotate.Interval = ColorsTime[index];
                timerRotate.Start();
            }
        }
    }
}
