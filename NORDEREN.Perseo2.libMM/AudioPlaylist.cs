/*
 * Plays a list of audio files in sequence on a WinForms timer: each tick plays the next file and
 * sets the timer interval to that file's duration, read from its shell media properties, so the
 * next tick comes when it should end. Started playlists are kept in a shared static list. Starting
 * the same list object again with KeepOtherSoundsAlive true stops and unregisters the running one
 * instead of starting. The static Stop halts every registered timer and empties the list.
 */
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.libMM
{
    internal class AudioPlaylist
    {
        private Timer TimerPlaylist;
        private List<String> PlayList;
        private bool loop;
        private int index;

        public AudioPlaylist()
        {
            TimerPlaylist = new Timer();
            TimerPlaylist.Tick += new EventHandler(TimerPlaylist_Tick);
        }

        public void Start(List<String> playList, bool loop, bool KeepOtherSoundsAlive)
        {
            PlayList = playList;
            // A 1 ms interval makes the first tick, which plays the first file, fire almost at
            // once.
            TimerPlaylist.Interval = 1;
            this.loop = loop;
            // The first tick increments this to 0.
            this.index = -1;
            int i = getPlayListIndexIfExists();
            if (KeepOtherSoundsAlive && i!=-1)
            {
                AudioPlayListSonando[i].TimerPlaylist.Stop();
                // Before its first tick that list has played nothing yet (index -1).
                if (AudioPlayListSonando[i].index >= 0)
                    Media.SoundStop(AudioPlayListSonando[i].PlayList[AudioPlayListSonando[i].index]);
                AudioPlayListSonando.RemoveAt(i);
            } 
            else
            {
                AudioPlayListSonando.Add(this);
                TimerPlaylist.Start();
            }
        }

        private int getPlayListIndexIfExists()
        {
            for (int i = 0; i < AudioPlayListSonando.Count; i++)
                if (AudioPlayListSonando[i].PlayList.Equals(this.PlayList))  return i; 
            return -1;
        }

        public static void Stop()
        {
            foreach (AudioPlaylist a in AudioPlayListSonando) a.TimerPlaylist.Stop();
            AudioPlayListSonando.Clear();
        }

        private void TimerPlaylist_Tick(object sender, EventArgs e)
        {
            // The timer stays stopped while the next file's duration is read, so no tick fires in
            // between.
            TimerPlaylist.Stop();
            index++;
            // With 3 files, the tick after the third raises index to 3; looping restarts at 0, and
            // the Count check keeps an empty list from being indexed.
            if (index == PlayList.Count) // ultimo playList
            {
                if (loop && PlayList.Count > 0)
                    index = 0;  // reempieza playList
                else
                {
                    TimerPlaylist.Stop();
                    AudioPlayListSonando.Remove(this);
                    return;   
                }
            }
            int interval = (int)GetAudioDuration(PlayList[index]).TotalMilliseconds;
            // A file that is missing or has no duration gives 0, so this clamps to 1 ms and the
            // next file follows at once; a 2.5 s file gives 2500.
            TimerPlaylist.Interval=(interval<1)? 1: interval;
            playSound(index);
            TimerPlaylist.Start();
        }
        private void playSound(int index)
        {
            Media.SoundPlayForPlaylist(PlayList[index]);
        }

        private static TimeSpan GetAudioDuration(string filePath)
        {
            if (File.Exists(filePath))
            {
                using (ShellObject shellObject = ShellObject.FromParsingName(filePath))
                {
                    IShellProperty property = shellObject.Properties.System.Media.Duration;
                    // The duration value is in 100-nanosecond units, the same unit as TimeSpan
                    // ticks.
                    if (property.ValueAsObject != null) return TimeSpan.FromTicks((long)(ulong)property.ValueAsObject);
                }
            }
            return TimeSpan.FromTicks(0);
        }

        /// <summary>
        /// Shared by all instances; holds every playlist currently registered as playing.
        /// </summary>
        private static List<AudioPlaylist> AudioPlayListSonando= new List<AudioPlaylist>();

    }
}
