/*
 * Static entry point for the playback layer. Screen requests are passed to FormScreen, while
 * sounds play in-process on pooled WPF MediaPlayer objects. When only one screen is counted, the
 * screen methods drop requests for the secondary screen and send every other target to the
 * primary. Each started sound gets a new numeric key, and its player, loop flag and MediaEnded
 * handler are stored under that key in three parallel dictionaries. Ending, stopping and stopping
 * all look entries up by that key and give the player back to the pool.
 */
using NORDEREN.libUtil;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Media;
using System.Windows.Media;

namespace NORDEREN.Perseo2.libMM
{
    public static class Media
    {
        /// <summary>
        /// Passed around as an int, so blackbars is 0, stretch 1 and zoomAndCrop 2; Web always
        /// forces blackbars.
        /// </summary>
        public enum MultimediaAdjust
        {
            blackbars,
            stretch,
            zoomAndCrop
        }
        public enum MultimediaScreen
        {
            primary,
            secondary,
            left,
            right,
            all
        }
        /// <summary>
        /// Because stop is -1, the playable types are numbered from 0 (image) to 4 (web).
        /// </summary>
        public enum MultimediaType
        {
            stop = -1,
            image,
            videoFile,
            videoYoutube,
            slideshow,
            web,
        }

        /// <summary>
        /// Held by Sound, SoundStop and SoundStopAll; SoundPlay runs inside it when called from
        /// Sound.
        /// </summary>
        static object locker = new object();
        static bool isInitialised = false;
        /// <summary>
        /// Stays 0 until it is set through ScreenCount; only the value 1 changes how screen targets
        /// are resolved.
        /// </summary>
        static int screenCount = 0;

        #region Pantallas
        internal static int ScreenCount { get => screenCount; set => screenCount = value; }
        /// <summary>
        /// On a repeated call, the screens built earlier are closed and disposed before
        /// FormScreen.Init builds the new set.
        /// </summary>
        public static void CreateScreens(bool primaryOnTheLeft, int maxScreens)
        {
            if (isInitialised)
            {
                FormScreen.CloseDisposeAndClearAllScreens();
            }
            FormScreen.Init(primaryOnTheLeft, maxScreens);
            isInitialised = true;
        }
        public static Rectangle GetScreenBounds(MultimediaScreen screen)
        {
            // Here every target, secondary included, maps to the primary, whereas the play methods
            // below ignore secondary requests on a single screen.
            if (screenCount == 1)
                screen = MultimediaScreen.primary;
            return FormScreen.getScreenBounds(screen);
        }
        public static void StopAll() => FormScreen.StopAll();
        #endregion

        #region Sonido

        // MediaPlayer y SoundPlayer
        // https://social.msdn.microsoft.com/Forums/vstudio/en-US/ac40acae-47aa-4a9a-9333-5cc39771f401/difference-between-soundplayer-and-mediaplayer?forum=csharpgeneral
        // https://stackoverflow.com/questions/24432017/soundplayer-vs-mediaplayer

        public static void Sound(string fileName, bool loop, bool keepOthersAlive)
        {
            lock (locker)
            {
                // Stops every sound, looping ones included, before the new sound starts, unless
                // the new sound is meant to mix with the others.
                if (!keepOthersAlive)
                {
                    SoundStopAll();
                }
                // A null or empty name acts as a stop command: all sounds stop even when
                // keepOthersAlive is true.
                if (string.IsNullOrEmpty(fileName))
                {
                    SoundStopAll();
                    return;
                }
                // A missing file produces the system beep and a log entry instead of an exception.
                if (!File.Exists(fileName))
                {
                    System.Media.SystemSounds.Beep.Play();
                    Logger.GetInstance().Error($"\nFile: '{fileName}' not found.\n");
                    return;
                }
                SoundPlay(fileName, loop);
            }
        }

        /// <summary>
        /// A new AudioPlaylist is created on each call. Other sounds are stopped first unless they
        /// are to be kept, and the same flag is also passed on to the playlist.
        /// </summary>
        public static void AudioPlaylistStart(List<string> audioPlaylist, bool loop, bool keepOtherSoundsAlive)
        {
            AudioPlaylist ap = new AudioPlaylist();
            if (!keepOtherSoundsAlive)
            {
                SoundStopAll();
            }
            ap.Start(audioPlaylist, loop, keepOtherSoundsAlive);
        }

        /// <summary>
        /// These three dictionaries share keys taken from id: soundPlayer holds the active player,
        /// soundPlayerLoop records whether it restarts when it ends, and soundPlayerHandler keeps
        /// the MediaEnded delegate needed to unsubscribe it later.
        /// </summary>
        static Dictionary<long, bool> soundPlayerLoop = new Dictionary<long, bool>();
        static Dictionary<long, MediaPlayer> soundPlayer = new Dictionary<long, MediaPlayer>();
        static Dictionary<long, EventHandler> soundPlayerHandler = new Dictionary<long, EventHandler>();

        /// <summary>
        /// With the default capacity, at most 32 players can be in use at once; beyond that, Rent
        /// returns null.
        /// </summary>
        static Pool<MediaPlayer> pool = new Pool<MediaPlayer>();

        /// <summary>
        /// Incremented for each sound and never reset, so keys stay unique even after the
        /// dictionaries are cleared.
        /// </summary>
        static long id = 0;

        static void SoundPlay(string fileName, bool loop)
        {
            // A null player means the pool is at capacity, so the sound is skipped and only
            // logged.
            var newPlayer = pool.Rent();
            if (newPlayer == null)
            {
                Logger.GetInstance().Error("SoundPlayer: Pool max. capacity reached.");
                return;
            }
            long key = id++;
            // The handler captures key, so each player finds its own dictionary entries when
            // MediaEnded fires.
            EventHandler eh = (sender, e) =>
            {
                // A looping player is rewound to 1 ms and played again. A finished player is
                // unsubscribed, closed, returned to the pool and removed from soundPlayer.
                if (soundPlayerLoop[key])
                {
                    Logger.GetInstance().Info($"(Loop) -- key:{key}");
                    ((MediaPlayer)sender).Position = TimeSpan.FromMilliseconds(1);
                    ((MediaPlayer)sender).Play();
                }
                else
                {
                    Logger.GetInstance().Info($"(Ended) -- key:{key}");
                    soundPlayer[key].MediaEnded -= soundPlayerHandler[key];
                    soundPlayer[key].Close();
                    pool.Return(soundPlayer[key]);
                    soundPlayer.Remove(key);
                }
            };
            newPlayer.MediaEnded += eh;
            newPlayer.Open(new Uri(fileName));
            // The entries are stored before Play because the handler reads soundPlayerLoop[key]
            // and soundPlayer[key] when the media ends.
            soundPlayer.Add(key, newPlayer);
            soundPlayerLoop.Add(key, loop);
            soundPlayerHandler.Add(key, eh);
            Logger.GetInstance().Info($"(Play) -- key:{key}");
            newPlayer.Play();
        }

        public static void SoundPlayForPlaylist(string fileName)
        {
            // Rents a player the same way SoundPlay does, but stores no loop flag, so the ending
            // handler only unsubscribes the player and returns it to the pool.
            var newPlayer = pool.Rent();
            if (newPlayer == null)
            {
                Logger.GetInstance().Error("SoundPlayer: Pool max. capacity reached.");
                return;
            }
            long key = id++;
            EventHandler eh = (sender, e) =>
            {
                // The entry may already be gone if SoundStop or SoundStopAll released this player
                // first, so the handler checks before using it.
                if (soundPlayer.ContainsKey(key))
                {
                    if (soundPlayerHandler.ContainsKey(key))
                    {
                        soundPlayer[key].MediaEnded -= soundPlayerHandler[key];
                    }
                    pool.Return(soundPlayer[key]);
                    soundPlayer.Remove(key);
                }
            };
            newPlayer.MediaEnded += eh;
            newPlayer.Open(new Uri(fileName));
            soundPlayer.Add(key, newPlayer);
            soundPlayerHandler.Add(key, eh);
            Logger.GetInstance().Info($"(Play) -- key:{key}");
            newPlayer.Play();
        }

        public static void SoundStop(string filename)
        {
            lock (locker)
            {
                foreach (long key in soundPlayer.Keys)
                {
                    Logger.GetInstance().Info($"-- key:{key}");
                    // Compares against the exact string the Uri was built from, so the same file
                    // written with a different path spelling does not match; only the first match
                    // is stopped.
                    if (soundPlayer[key].Source.OriginalString.Equals(filename))
                    {
                        if (soundPlayerHandler.ContainsKey(key))
                        {
                            soundPlayer[key].MediaEnded -= soundPlayerHandler[key];
                        }
                        soundPlayer[key].Stop();
                        soundPlayer[key].Close();
                        pool.Return(soundPlayer[key]);
                        soundPlayer.Remove(key);
                        break;
                    }
                }
            }
        }

        static void SoundStopAll()
        {
            lock (locker)
            {
                foreach (long key in soundPlayer.Keys)
                {
                    Logger.GetInstance().Info($"-- key:{key}");
                    // The handler is detached before the player goes back to the pool, so a later
                    // end event cannot act on this key's entries.
                    soundPlayerLoop[key] = false;
                    soundPlayer[key].MediaEnded -= soundPlayerHandler[key];
                    soundPlayer[key].Stop();
                    soundPlayer[key].Close();
                    pool.Return(soundPlayer[key]);
                }
                // Audio playlists are stopped as well. The dictionaries are cleared only after the
                // loop, because the loop is still enumerating soundPlayer.Keys.
                AudioPlaylist.Stop();
                soundPlayer.Clear();
                soundPlayerLoop.Clear();
                soundPlayerHandler.Clear();
            }
        }
        #endregion

        public static void PlayAdjusted(MultimediaScreen screen, string content, bool mute, bool loop, bool noCentralDevice, int adjust, bool fadeToBlack, string bannerText, string bannerImageSource)
        {
            Logger.GetInstance().Info($"- {content}(mute:{mute}; loop:{loop}; adjust:{adjust})");
            // On a single screen, a secondary request is dropped and any other target becomes the
            // primary.
            if (screenCount == 1)
            {
                if (screen == MultimediaScreen.secondary) return;
                else screen = MultimediaScreen.primary;
            }
            // The uppercased extension chooses the path: "photo.jpeg" gives ".JPEG" and is shown
            // as an image, while "clip.mp4", or a name with no extension, goes to the video
            // player.
            string extension = Path.GetExtension(content).ToUpper();
            if (IMAGENES.Contains(extension))
            {
                FormScreen.ShowImage(screen, content, noCentralDevice, adjust, bannerText, bannerImageSource);
            }
            else // file is a video
            {
                FormScreen.ShowVideo(screen, content, null, mute, loop, noCentralDevice, adjust, fadeToBlack, bannerText, bannerImageSource);
            }
        }

        private static readonly List<string> IMAGENES = new List<string>() { ".BMP", ".JPG", ".JPEG", ".GIF", ".PNG" };

        /// <summary>
        /// Only Web reads this value; when it is true, the URL is always opened as a web page and
        /// no streams are requested.
        /// </summary>
        public static bool IsYEBanned { private get; set; } = false;

        public static void Web(MultimediaScreen screen, string url, bool noCentralDevice, bool loop, string bannerText, string bannerImageSource)
        {
            Logger.GetInstance().Info($"- {url}(loop:{loop})");
            if (screenCount == 1)
            {
                if (screen == MultimediaScreen.secondary) return;
                else screen = MultimediaScreen.primary;
            }
            bool mute = false;
            // The stream lookup returns nulls for non-YouTube links and on any failure, and that
            // case falls through to the ShowWeb branch.
            if (!IsYEBanned)
            {
                // The screen height (720 when it cannot be read) selects the stream resolution.
                int screenHeight = FormScreen.GetScreenHeight(screen, 720);
                (string video, string audio) = YouTubeHelper.GetStreams(url, screenHeight);
                if (!string.IsNullOrEmpty(audio))
                {
                    // When a separate audio stream exists, it is attached to the video as an
                    // input-slave media option so that both play together. Resolved streams are
                    // always shown with black bars and no fade.
                    string[] mediaOptions = new string[1] { ":input-slave=" + audio };
                    FormScreen.ShowVideo(screen, video, mediaOptions, mute, loop, noCentralDevice, (int)MultimediaAdjust.blackbars, false, bannerText, bannerImageSource);
                }
                else if (!string.IsNullOrEmpty(video))
                {
                    FormScreen.ShowVideo(screen, video, null, mute, loop, noCentralDevice, (int)MultimediaAdjust.blackbars, false, bannerText, bannerImageSource);
                }
                else
                {
                    FormScreen.ShowWeb(screen, url, noCentralDevice, loop, bannerText, bannerImageSource);
                }
            }
            else
            {
                FormScreen.ShowWeb(screen, url, noCentralDevice, loop, bannerText, bannerImageSource);
            }
        }

        public static void SlideShowStart(MultimediaScreen screen, List<string> playList, int timeMs, bool loop, int adjust, bool noCentralDevice, string bannerText, string bannerImageSource)
        {
            if (screenCount == 1)
            {
                if (screen == MultimediaScreen.secondary) return;
                else screen = MultimediaScreen.primary;
            }
            FormScreen.SlideShowStart(screen, playList, timeMs, loop, adjust, noCentralDevice, bannerText, bannerImageSource);
        }

        public static void VideoPlaylistStart(MultimediaScreen screen, List<string> videoPlaylist, bool mute, bool loop, bool noCentralDevice, int mediaAdjust, bool fadeToBlack, string bannerText, string bannerImageSource)
        {
            if (screenCount == 1)
            {
                if (screen == MultimediaScreen.secondary) return;
                else screen = MultimediaScreen.primary;
            }
            FormScreen.VideoPlayListStart(screen, videoPlaylist, mute, loop, noCentralDevice, mediaAdjust, fadeToBlack, bannerText, bannerImageSource);
        }

        /// <summary>
        /// The single-screen rule applies here too, so stopping the secondary screen on a single
        /// screen does nothing.
        /// </summary>
        public static void SlideShowStop(MultimediaScreen screen)
        {
            if (screenCount == 1)
            {
                if (screen == MultimediaScreen.secondary) return;
                else screen = MultimediaScreen.primary;
            }
            FormScreen.SlideShowStop(screen);
        }
        /// <summary>
        /// Passes no screen, leaving the choice of which slideshows stop to FormScreen.
        /// </summary>
        public static void SlideShowStop() { FormScreen.SlideShowStop(); }
    }
}
