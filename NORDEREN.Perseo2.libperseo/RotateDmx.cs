/*
 * Cycles a DMX channel through red, lime and blue, fading to each over ten seconds, with running
 * rotations kept by id in a static dictionary. Rotate stops earlier rotations, registers the new
 * one and starts it: the first fade goes to red and the timer fires every ten seconds. Each tick
 * ends the id's fade and starts the fade to the next colour. The fades run through TransDMX under
 * the rotation's id, so Stop ends both the timer and its fade.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Timers;

namespace NORDEREN.Perseo2.libperseo
{
    public class RotateDMX
    {
        private const int TIME_MS = 10000;
        private static Dictionary<string, RotateDMX> currentRotations = new Dictionary<string, RotateDMX>();
        private static Color[] colorR = new Color[] { Color.Red, Color.Lime, Color.Blue };
        private Timer timerRotate;
        private int channel;
        private string id;
        private List<string> config;
        private int index;

        public static void Rotate(int channel, List<string> config, string id)
        {
            if (channel == DMX.TODOS)
                StopAll();
            else
                Stop(id);

            // The earlier Stop calls have freed this id, so the following Add finds no entry with
            // it.
            RotateDMX rd = new RotateDMX(channel, config, id);
            currentRotations.Add(id, rd);
            rd.Start();
        }

        public static void Stop(string id)
        {
            if (currentRotations.ContainsKey(id))
            {
                currentRotations[id].Dispose();
                currentRotations.Remove(id);
            }
            else if (currentRotations.ContainsKey(0.ToString()))
            {
                // When this id has no rotation, one keyed "0" is stopped instead; other rotations
                // keep running.
                currentRotations[0.ToString()].Dispose();
                currentRotations.Remove(0.ToString());
            }
        }

        public static void StopAll()
        {
            string[] keys = currentRotations.Keys.ToArray();
            foreach (string key in keys)
                Stop(key);
        }

        private RotateDMX(int channel, List<string> config, string id)
        {
            timerRotate = new Timer(TIME_MS);
            timerRotate.Elapsed += TimerRotate_Elapsed;
            this.channel = channel;
            this.config = config;
            this.id = id;
        }

        private void Start()
        {
            TransDMX.TransitionTo(colorR[0], channel, config, TIME_MS, id);
            timerRotate.Start();
        }

        private void Dispose()
        {
            timerRotate.Stop();
            timerRotate.Dispose();
            TransDMX.Stop(id);
        }

        private void TimerRotate_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (this)
            {
                timerRotate.Stop();
                // A fade lasts as long as the timer interval, so the previous one may still be
                // finishing; it is ended because TransitionTo ignores an id that still has a fade.
                TransDMX.Stop(id);
                // Steps 0 to 1 to 2 and back to 0 through the three colours.
                index = ++index % 3; 
                TransDMX.TransitionTo(colorR[index], channel, config, TIME_MS, id);
                timerRotate.Start();
            }
        }
    }
}
