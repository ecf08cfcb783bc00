// Stand-in for WPF's System.Windows.Media.MediaPlayer (the Windows media engine), which Mono does not have.
// It prints what it opens and plays; a played file "ends" after its real duration (read by TagLibSharp), and
// MediaEnded is raised on the thread that created the player, as WPF's dispatcher does.
using System;
using System.Threading;

namespace System.Windows.Media
{
    public class MediaPlayer
    {
        readonly SynchronizationContext context = SynchronizationContext.Current;
        Timer endTimer;
        TimeSpan duration;
        int run;

        public event EventHandler MediaEnded;

        public Uri Source { get; private set; }

        public TimeSpan Position { get; set; }

        public void Open(Uri source)
        {
            Source = source;
            Position = TimeSpan.Zero;
            duration = TimeSpan.Zero;
            try
            {
                using (var file = TagLib.File.Create(source.LocalPath))
                    duration = file.Properties.Duration;
            }
            catch (Exception)
            {
                // Unreadable media: it plays but never ends, as WPF reports a failure and no end.
            }
            Console.WriteLine($"MediaPlayer: open {source.OriginalString} ({duration.TotalMilliseconds:0} ms)");
        }

        public void Play()
        {
            if (Source == null) return;
            Console.WriteLine($"MediaPlayer: play {Source.OriginalString} from {Position.TotalMilliseconds:0} ms");
            endTimer?.Dispose();
            var current = ++run;
            if (duration > TimeSpan.Zero)
            {
                var left = duration - Position;
                endTimer = new Timer(_ => Ended(current), null, left > TimeSpan.Zero ? left : TimeSpan.Zero, Timeout.InfiniteTimeSpan);
            }
        }

        public void Stop()
        {
            Console.WriteLine($"MediaPlayer: stop {Source?.OriginalString}");
            run++;
            endTimer?.Dispose();
            endTimer = null;
            Position = TimeSpan.Zero;
        }

        public void Close()
        {
            run++;
            endTimer?.Dispose();
            endTimer = null;
            Source = null;
        }

        /// <summary>Raises MediaEnded unless the player was played, stopped or closed again meanwhile.</summary>
        void Ended(int current)
        {
            SendOrPostCallback end = _ =>
            {
                if (current != run) return;
                Position = duration;
                MediaEnded?.Invoke(this, EventArgs.Empty);
            };
            if (context != null)
                context.Post(end, null);
            else
                end(null);
        }
    }
}
