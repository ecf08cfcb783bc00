/*
 * Turns a YouTube link into direct URLs for a separate video stream and audio stream sized for a
 * given screen height, using YoutubeExplode. Results are cached per video and height for five
 * hours under a lock. On a cache miss, the stream manifest is fetched synchronously, then a WebM
 * video-only stream near a standard height is chosen together with the best audio in the same
 * container. Any failure, or a URL that does not parse as a video id, yields (null, null).
 */
using YoutubeExplode;
using YoutubeExplode.Common;
using YoutubeExplode.Videos;
using YoutubeExplode.Videos.Streams;
using System.Collections.Generic;
using System.Linq;
using NORDEREN.libUtil;
using System.Threading.Tasks;
using System;

namespace NORDEREN.Perseo2.libMM
{
    static class YouTubeHelper
    {
        private static YoutubeClient youTube = null;
        /// <summary>
        /// Created on first use and reused for every later request.
        /// </summary>
        private static YoutubeClient YouTube
        {
            get
            {
                if (youTube == null)
                {
                    youTube = new YoutubeClient();
                }
                return youTube;
            }
        }
        private static readonly object cacheLock = new object();
        private static readonly Dictionary<string, CachedStreams> streamCache = new Dictionary<string, CachedStreams>();
        /// <summary>
        /// An entry older than this is removed the next time it is looked up, and the streams are
        /// fetched again.
        /// </summary>
        private static readonly TimeSpan streamCacheLifetime = TimeSpan.FromHours(5);

        public static (string video, string audio) GetStreams(string url, int screenHeight)
        {
            try
            {
                VideoId? ytid = VideoId.TryParse(url);
                if (ytid == null)
                {
                    return (null, null);
                }
                // Height is part of the key, so the same video requested for screens of different
                // heights is resolved separately.
                string cacheKey = $"{ytid.Value}:{screenHeight}";
                lock (cacheLock)
                {
                    if (streamCache.TryGetValue(cacheKey, out CachedStreams cachedEntry))
                    {
                        if (DateTime.UtcNow - cachedEntry.CreatedUtc < streamCacheLifetime)
                        {
                            return (cachedEntry.Video, cachedEntry.Audio);
                        }
                        streamCache.Remove(cacheKey);
                    }
                }
                // Task.Run starts the async call on the thread pool, where there is no UI
                // synchronization context to resume on; GetResult then blocks the caller until the
                // manifest arrives.
                var streamManifest = Task.Run(async () => { return await YouTube.Videos.Streams.GetManifestAsync(ytid.Value); }).ConfigureAwait(false).GetAwaiter().GetResult();
                List<int> standardHeights = new List<int>() { 4320, 2160, 1440, 1080, 720, 480, 360, 240 };
                // Ties go to the earlier entry in the list, so a 900-pixel screen, which is 180
                // pixels from both 1080 and 720, targets 1080.
                var nearestHeight = (from r in standardHeights orderby Math.Abs(r - screenHeight) select r).First();
                var videoStreamInfo = (from si in streamManifest.GetVideoOnlyStreams()
                                       where si.Container.Name == "webm"
                                       orderby Math.Abs(si.VideoResolution.Height - nearestHeight)
                                       select si).FirstOrDefault();
                // If there is no WebM video-only stream at all, the nearest stream in any
                // container is taken instead.
                if (videoStreamInfo == null)
                {
                    videoStreamInfo = (from si in streamManifest.GetVideoOnlyStreams()
                                       orderby Math.Abs(si.VideoResolution.Height - nearestHeight)
                                       select si).FirstOrDefault();
                }
                // Audio in the video's container is preferred; the fallback is the highest-bitrate
                // stream among all audio-only streams.
                var audioStreamInfo = from si in streamManifest.GetAudioOnlyStreams()
                                      where si.Container.Name == videoStreamInfo.Container.Name
                                      select si;
                var audio = (AudioOnlyStreamInfo)audioStreamInfo.TryGetWithHighestBitrate()
                    ?? (AudioOnlyStreamInfo)streamManifest.GetAudioOnlyStreams().TryGetWithHighestBitrate();

                // Only a complete pair is cached, so a failed lookup is attempted again on the
                // next call.
                if (audio != null && videoStreamInfo != null)
                {
                    Logger.GetInstance().Debug(videoStreamInfo.ToString());
                    Console.WriteLine(string.Format("{0} {1} {2}", videoStreamInfo, videoStreamInfo.VideoCodec, videoStreamInfo.Bitrate));
                    Logger.GetInstance().Debug(audio.ToString());
                    Console.WriteLine(string.Format("{0} {1} {2}", audio, audio.AudioCodec, audio.Bitrate));
                    var result = (videoStreamInfo.Url, audio.Url);
                    lock (cacheLock)
                    {
                        streamCache[cacheKey] = new CachedStreams(result.Item1, result.Item2, DateTime.UtcNow);
                    }
                    return result;
                }
            }
            catch (Exception error)
            {
                Console.WriteLine(error);
                Logger.GetInstance().Error(error.ToString());
            }
            return (null, null);
        }

        /// <summary>
        /// Immutable cache entry. The creation time is stored in UTC so that the age check is not
        /// affected by local clock shifts such as daylight saving.
        /// </summary>
        private sealed class CachedStreams
        {
            public CachedStreams(string video, string audio, DateTime createdUtc)
            {
                Video = video;
                Audio = audio;
                CreatedUtc = createdUtc;
            }

            public string Video { get; }
            public string Audio { get; }
            public DateTime CreatedUtc { get; }
        }
    }
}
