/*
 * Fades a DMX channel from its current colour to a target over a given time, stepping every 33 ms,
 * with running fades kept by id in a static dictionary and all work done under one static lock.
 * TransitionTo reads the start colour from DMX.GetColor and registers a fade only if the id has
 * none and the colour differs. Each tick works out its step from elapsed wall-clock time, writes
 * the blended colour and restarts the timer; within one interval of the end it writes the target,
 * removes itself and disposes. Stop ends the fades grouped under an id along with the id's own
 * fade.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Timers;

namespace NORDEREN.Perseo2.libperseo
{
    public class TransDMX
    {
        private const int INTERVAL = 33;
        private static Dictionary<string, TransDMX> currentTransitions = new Dictionary<string, TransDMX>();
        private static object locker = new object();
        private Color start;
        private Color end;
        private int channel;
        private string id;
        /// <summary>
        /// The id of the all-lights (channel 0) transition this device transition belongs to, so
        /// stopping that id stops it too.
        /// </summary>
        private string group;
        private List<string> config;
        private int timeMs;
        private Timer timerTrans;
        private int totalSteps;
        private DateTime startTime;

        public static void TransitionTo(Color end, int channel, List<string> config, int timeMs, string id, string group = null)
        {
            lock (locker)
            {
                // Channel 0 expands into one transition per DMX device, skipping those flagged
                // noTodos, plus one per Luminea device, each keyed by its own id and grouped under
                // this one's.
                if (channel == DMX.TODOS)
                {
                    foreach (Device dev in Perseo.Instance.User.DmxDevices)
                    {
                        if (!dev.noTodos)
                        {
                            TransitionTo(end, dev.Code, (List<string>)dev.Extra, timeMs, dev.Code.ToString(), id);
                        }
                    }
                    foreach (LumineaDevice dev in Perseo.Instance.User.LumineaDevices)
                    { 
                        TransitionTo(end, dev.getLightingDevice().Code, (List<string>)dev.getLightingDevice().Extra, timeMs, dev.Id, id);
                    }
                }
                else
                {
                    // An existing fade under this id wins and the new request is dropped, so
                    // callers stop the id first to replace it.
                    if (currentTransitions.ContainsKey(id)) return;
                    Color start = DMX.GetColor(channel, config);
                    if (start.Equals(end)) return;
                    TransDMX transition = new TransDMX(start, end, channel, config, timeMs, id) { group = group };
                    currentTransitions.Add(id, transition);
                    transition.Start();
                }
            }
        }

        public static void Stop(string id)
        {
            lock (locker)
            {
                // Grouped device fades go first, so Stop on an all-lights id ends each per-device
                // fade created under it.
                foreach (string key in currentTransitions.Where(t => t.Value.group == id).Select(t => t.Key).ToList())
                {
                    currentTransitions[key].Dispose();
                    currentTransitions.Remove(key);
                }
                if (currentTransitions.ContainsKey(id))
                {
                    currentTransitions[id].Dispose();
                    currentTransitions.Remove(id);
                }
                else if (currentTransitions.ContainsKey(0.ToString()))
                {
                    // When the id has no fade, a fade keyed "0" is ended instead.
                    currentTransitions[0.ToString()].Dispose();
                    currentTransitions.Remove(0.ToString());
                }
            }
        }

        public static void StopAll()
        {
            lock (locker)
            {
                // Stop takes the same lock again on this thread; C# locks are reentrant, so this
                // does not block.
                foreach (string key in currentTransitions.Keys.ToList())
                    Stop(key);
            }
        }

        private TransDMX(Color start, Color end, int channel, List<string> config, int timeMs, string id)
        {
            lock (locker)
            {
                // Integer division, so 1000 ms gives 30 steps; under 33 ms it gives 0, but the
                // first tick then already falls past timeMs minus INTERVAL and writes the target,
                // so no division by zero occurs.
                totalSteps = (timeMs / INTERVAL);
                timerTrans = new Timer(INTERVAL);
                timerTrans.Elapsed += TimerTrans_Elapsed;
                this.start = start;
                this.end = end;
                this.channel = channel;
                this.id = id;
                this.config = config;
                this.timeMs = timeMs;
            }
        }

        private void Start()
        {
            lock (locker)
            {
                startTime = DateTime.Now;
                timerTrans.Start();
            }
        }

        private void Dispose()
        {
            lock (locker)
            {
                timerTrans.Stop();
                timerTrans.Dispose();
            }
        }

        private void TimerTrans_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (locker)
            {

                // Stopped while the colour is written and restarted after, so ticks never overlap.
                timerTrans.Stop();
                // With 1000 ms, blended colours are written up to 967 ms after start, and the next
                // tick writes the exact target.
                if (DateTime.Now <= startTime.AddMilliseconds(timeMs - INTERVAL))
                {
                    TimeSpan diff = DateTime.Now.Subtract(startTime);
                    // The step comes from elapsed time, so a late tick skips ahead instead of
                    // slowing the fade: at 500 ms step is 15, and red from 0 to 255 over 30 steps
                    // gives 0 + 15*255/30 = 127.5, written as 127.
                    int step = (int)diff.TotalMilliseconds / INTERVAL;
                    double destR = start.R + ((double)(step * (end.R - start.R)) / totalSteps);
                    double destG = start.G + ((double)(step * (end.G - start.G)) / totalSteps);
                    double destB = start.B + ((double)(step * (end.B - start.B)) / totalSteps);
                    DMX.RGB(channel, config, (int)destR, (int)destG, (int)destB, true);
                    timerTrans.Start();
                }
                else
                {
                    DMX.RGB(channel, config, end.R, end.G, end.B, true);
                    // Removing the finished fade frees its id for the next TransitionTo call.
                    currentTransitions.Remove(id);
                    Dispose();
                }
            }
        }
    }
}
