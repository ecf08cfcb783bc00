/*
 * Plays a list of videos one after another on the owning FormScreen, timing each step by the
 * file's duration as read from the Windows shell. Start plays the first entry at once. Next arms a
 * WinForms timer for the current video's length and hands the file to the screen. Each tick then
 * moves to the next entry, wraps to the start when looping, or stops at the end.
 */
using Microsoft.WindowsAPICodePack.Shell;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.libMM
{
    internal class VideoPlaylist
    {
        private readonly FormScreen parent;
        private readonly Timer timerPlaylist;
        private List<String> playList;
        private bool loop;
        private int adjust;
        private bool mute;
        private bool fadeToBlack;
        private String bannerText;
        private String bannerImageSource;
        private int index;
        private bool noCentralDevice = true;

        public VideoPlaylist(FormScreen parent)
        {
            this.parent = parent;
            this.timerPlaylist = new Timer();
            this.timerPlaylist.Tick += TimerPlaylist_Tick;
        }

        public void Start(List<string> playList, bool mute, bool loop, bool noCentralDevice, int adjust, bool fadeToBlack, String bannerText, String bannerImageSource)
        {
            this.playList = playList;
            this.mute = mute;
            this.loop = loop;
            this.noCentralDevice = noCentralDevice;
            this.adjust = adjust;
            // Fading to black is kept only for playlists that do not loop.
            this.fadeToBlack = fadeToBlack && !loop;
            this.bannerText = bannerText;
            this.bannerImageSource = bannerImageSource;
            this.index = 0;
            Next();
        }
        public void Stop()
        {
            if (timerPlaylist != null)
                timerPlaylist.Stop();
        }

        private void TimerPlaylist_Tick(object sender, EventArgs e)
        {
            timerPlaylist.Stop();
            index++;
            // Index is at least 1 at this point, so a closed screen always halts the playlist and
            // the timer is not restarted.
            if (index > 0 && !parent.IsOpened) return;     // para não avanzar se non está aberto o formImage
            if (index >= playList.Count)
            {
                if (this.loop) index = 0;
                else
                {
                    Stop();
                    return;
                }
            }
            Next();
        }
        private void Next()
        {
            // A 90 s clip gives a 90000 ms interval. A missing file or an unknown duration gives
            // 0, which is raised to 1 ms because a WinForms timer interval must be positive, so
            // the next entry follows almost at once.
            int timeSpanMs = (int) GetVideoDuration(playList[index]).TotalMilliseconds;
            timerPlaylist.Interval = timeSpanMs < 1 ? 1: timeSpanMs;
            timerPlaylist.Start();
            parent.showVideoPlaylist(playList[index], noCentralDevice, adjust, mute, fadeToBlack, bannerText, bannerImageSource);
        }

        private static TimeSpan GetVideoDuration(string filePath)
        {
            if (File.Exists(filePath))
            {
                using (ShellObject shell = ShellObject.FromParsingName(filePath))
                {
                    Microsoft.WindowsAPICodePack.Shell.PropertySystem.IShellProperty prop = shell.Properties.System.Media.Duration;
                    if(prop.ValueAsObject != null)
                    {
                        // The shell's duration value is in 100-nanosecond units, the same unit
                        // that TimeSpan ticks use.
                        return TimeSpan.FromTicks((long)(ulong)prop.ValueAsObject);
                    }
                }
            }
            return TimeSpan.FromTicks(0);
        }
    }
}
