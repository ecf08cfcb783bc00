/*
 * Plays a list of audio files one after another, using a WinForms timer as the sequencer. Each
 * tick advances the index and sets the next interval to the current file's duration. It then
 * starts the file, so the following tick fires when that file should end. Start sets the index to
 * -1 with a 1 ms interval, so the first file begins almost at once. Start and Stop each set
 * newState and raise PlaystateChanged.
 */
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.libMM
{
    internal class AudioPlaylistFromEdit
    {
        readonly System.Windows.Forms.Timer timerPlaylist;
        bool KeepOtherSoundsAlive;
        List<string> playList;
        bool loop;
        int index;
        public int newState;
        public event EventHandler PlaystateChanged;


        public AudioPlaylistFromEdit()
        {
            timerPlaylist = new System.Windows.Forms.Timer();
            timerPlaylist.Tick += TimerPlaylist_Tick;
        }

        public void Start(List<string> playList, bool loop, bool KeepOtherSoundsAlive)
        {
            newState = 3;

            this.KeepOtherSoundsAlive = KeepOtherSoundsAlive;
            this.playList = playList;
            // The first tick comes after 1 ms and moves the index from -1 to 0.
            this.timerPlaylist.Interval = 1;
            this.loop = loop;
            index = -1;
            timerPlaylist.Start();
            PlaystateChanged(this, null);
        }
        public void Stop()
        {
            timerPlaylist.Stop();
            Media.Sound("", false, true);
            this.newState = 1;
            PlaystateChanged(this, null);
        }

        private void TimerPlaylist_Tick(object sender, EventArgs e)
        {
            // The timer is stopped here and restarted below with the new file's duration as the
            // interval.
            timerPlaylist.Stop();
            index++;
            // Past the end, loop wraps to the first entry; otherwise, or with an empty list, Stop
            // ends playback.
            if (index >= playList.Count)
            {
                if (loop && playList.Count > 0)
                    index = 0;
                else
                {
                    Stop();
                    return;
                }

            }

            int duration = (int)GetAudioDuration(playList[index]).TotalMilliseconds;
            // Timer.Interval rejects values below 1, and a duration may come out as 0.
            timerPlaylist.Interval = duration < 1 ? 1 : duration;
            timerPlaylist.Start();
            PlaySound(index);
        }

        private void PlaySound(int index)
        {
            Media.Sound(playList[index], false, KeepOtherSoundsAlive);
        }

        /// <summary>
        /// Reads the Shell media duration, which is stored as a ulong count of 100 ns ticks. A
        /// missing file or an absent duration gives 10000 ticks, which is 1 ms.
        /// </summary>
        private static TimeSpan GetAudioDuration(string filePath)
        {
            if (File.Exists(filePath))
            {
                using (ShellObject shell = ShellObject.FromParsingName(filePath))
                {
                    IShellProperty prop = shell.Properties.System.Media.Duration;
                    if (prop.ValueAsObject != null)
                        return TimeSpan.FromTicks((long)(ulong)prop.ValueAsObject);
                }
            }
            return TimeSpan.FromTicks(10000);
        }


    }
}
