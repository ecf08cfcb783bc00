// Stand-in for Vlc.DotNet.Forms / Vlc.DotNet.Core (VlcControl over libvlc), a video renderer that cannot be had here.
// The player control prints each media it is given and shows its name on its face. The media's length and
// picture size are read by TagLibSharp; Playing and VideoOutChanged are raised from a worker thread, as libvlc
// does, once the window is on screen, and the state turns to Ended when the length has run out.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Vlc.DotNet.Core;
using Vlc.DotNet.Core.Interops;
using Vlc.DotNet.Core.Interops.Signatures;

namespace Vlc.DotNet.Forms
{
    public class VlcLibDirectoryNeededEventArgs : EventArgs
    {
        public DirectoryInfo VlcLibDirectory { get; set; }
    }

    public class VlcControl : Control, ISupportInitialize
    {
        VlcMedia media;
        System.Threading.Timer endTimer;
        int run;

        public int Spu { get; set; }
        public DirectoryInfo VlcLibDirectory { get; set; }
        public string[] VlcMediaplayerOptions { get; set; }
        public AudioManagement Audio { get; } = new AudioManagement();
        public VideoManagement Video { get; } = new VideoManagement();
        public MediaStates State { get; private set; } = MediaStates.NothingSpecial;
        public bool IsPlaying => State == MediaStates.Playing;
        /// <summary>Length of the current media in milliseconds.</summary>
        public long Length => media == null ? 0 : (long)media.Duration.TotalMilliseconds;

        public event EventHandler<VlcLibDirectoryNeededEventArgs> VlcLibDirectoryNeeded;
        public event EventHandler<VlcMediaPlayerPlayingEventArgs> Playing;
        public event EventHandler<VlcMediaPlayerVideoOutChangedEventArgs> VideoOutChanged;
        public event EventHandler<VlcMediaPlayerLogEventArgs> Log;

        public VlcControl()
        {
            ForeColor = Color.White;
        }

        public void BeginInit() { }

        /// <summary>
        /// A directory that is still null after VlcLibDirectoryNeeded is accepted here;
        /// Vlc.DotNet's EndInit throws when no directory is given.
        /// </summary>
        public void EndInit()
        {
            if (VlcLibDirectory != null) return;
            var e = new VlcLibDirectoryNeededEventArgs();
            VlcLibDirectoryNeeded?.Invoke(this, e);
            VlcLibDirectory = e.VlcLibDirectory;
        }

        public VlcMedia GetCurrentMedia() => media;

        public void Play(Uri uri, params string[] options)
        {
            if (uri.IsFile && !File.Exists(uri.LocalPath))
                throw new FileNotFoundException("Media not found", uri.LocalPath);
            var current = ++run;
            endTimer?.Dispose();
            media = new VlcMedia(uri);
            State = MediaStates.Opening;
            Console.WriteLine($"VlcControl: play {uri.OriginalString}{(options == null ? "" : " " + string.Join(" ", options))} ({Length} ms)");
            Text = uri.IsFile ? Path.GetFileName(uri.LocalPath) : uri.OriginalString;
            Invalidate();
            ThreadPool.QueueUserWorkItem(o =>
            {
                // The picture can only be shown once the window is on screen.
                for (var i = 0; i < 500 && !(FindForm()?.IsHandleCreated ?? true); i++)
                    Thread.Sleep(10);
                if (current != run || IsDisposed) return;
                State = MediaStates.Playing;
                if (Length > 0)
                    endTimer = new System.Threading.Timer(t => { if (current == run) State = MediaStates.Ended; }, null, Length, Timeout.Infinite);
                Playing?.Invoke(this, new VlcMediaPlayerPlayingEventArgs());
                if (media.Tracks.Length > 0)
                    VideoOutChanged?.Invoke(this, new VlcMediaPlayerVideoOutChangedEventArgs());
            });
        }

        public void Stop()
        {
            // Stopping raises no event here; Vlc.DotNet's control raises Stopped.
            run++;
            endTimer?.Dispose();
            State = MediaStates.Stopped;
            Console.WriteLine($"VlcControl: stop {media?.Uri.OriginalString}");
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    public class AudioManagement
    {
        public bool IsMute { get; private set; }

        public void ToggleMute()
        {
            IsMute = !IsMute;
            Console.WriteLine($"VlcControl: mute {(IsMute ? "on" : "off")}");
        }
    }

    public class VideoManagement
    {
        string aspectRatio = "Default", cropGeometry = "Default";

        /// <summary>
        /// The aspect ratio and crop are only stored and printed, and the picture is never changed;
        /// libvlc applies them to the video.
        /// </summary>
        public string AspectRatio
        {
            get => aspectRatio;
            set { aspectRatio = value; Console.WriteLine($"VlcControl: aspect ratio {value}"); }
        }

        public string CropGeometry
        {
            get => cropGeometry;
            set { cropGeometry = value; Console.WriteLine($"VlcControl: crop {value}"); }
        }
    }
}

namespace Vlc.DotNet.Core
{
    public class VlcMediaPlayerLogEventArgs : EventArgs
    {
        public VlcLogLevel Level { get; set; }
        public string Module { get; set; }
        public string Message { get; set; }
    }

    public class VlcMediaPlayerPlayingEventArgs : EventArgs { }

    public class VlcMediaPlayerVideoOutChangedEventArgs : EventArgs { }

    public class VlcMediaPlayerEndReachedEventArgs : EventArgs { }

    /// <summary>A media given to the player: its length, and a video track when the file has a picture.</summary>
    public class VlcMedia
    {
        public Uri Uri { get; }
        public TimeSpan Duration { get; }
        public MediaTrack[] Tracks { get; } = new MediaTrack[0];

        internal VlcMedia(Uri uri)
        {
            Uri = uri;
            // Only local files are examined, through TagLib, so a network URI gets a zero Duration
            // and no tracks, and a file gets at most one video track and never an audio track;
            // libvlc reads every track from the media itself.
            if (!uri.IsFile) return;
            try
            {
                using (var file = TagLib.File.Create(uri.LocalPath))
                {
                    Duration = file.Properties.Duration;
                    if (file.Properties.VideoWidth > 0 && file.Properties.VideoHeight > 0)
                        Tracks = new[] { new MediaTrack { Type = MediaTrackTypes.Video, TrackInfo = new VideoTrack { Width = (uint)file.Properties.VideoWidth, Height = (uint)file.Properties.VideoHeight } } };
                }
            }
            catch (Exception)
            {
                // Unreadable media: no length and no picture size.
            }
        }
    }

    public class MediaTrack
    {
        public MediaTrackTypes Type { get; set; }
        public object TrackInfo { get; set; }
    }
}

namespace Vlc.DotNet.Core.Interops
{
    public class VideoTrack
    {
        public uint Height { get; set; }
        public uint Width { get; set; }
    }
}

namespace Vlc.DotNet.Core.Interops.Signatures
{
    public enum VlcLogLevel { Debug, Notice, Warning, Error }

    public enum MediaStates { NothingSpecial, Opening, Buffering, Playing, Paused, Stopped, Ended, Error }

    public enum MediaTrackTypes { Unknown = -1, Audio, Video, Text }
}
