// Stand-in for the AudioDjStudio audio engine and its sound device, which can't be had here. It does
// the engine's work but for sending sound to a sound card: eight players open files and report their
// real state, and ranges, loops and playlists play on a clock in place of the card. Durations and
// tags are read by TagLibSharp, and samples for silence detection are decoded by NLayer (mp3) and
// NAudio (wav). Events are raised on the thread that created the engine.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using NAudio.Wave;

namespace AudioDjStudio
{
    public enum enumErrorCodes
    {
        ERR_NOERROR = 0,
        ERR_INVALID_PLAYER = -1,
        ERR_FILE_NOT_FOUND = -2,
        ERR_INVALID_FILE = -3,
        ERR_NO_SOUND = -4
    }

    public enum enumPlayerStatus
    {
        SOUND_NONE,
        SOUND_STOPPED,
        SOUND_PLAYING,
        SOUND_PAUSED
    }

    public enum enumVolumeScales
    {
        SCALE_LINEAR
    }

    public sealed class SilencePositionEventArgs : EventArgs
    {
        public short nPlayerIndex;

        public int nInitialSilencePos;

        public int nFinalSilencePos;
    }

    public sealed class SoundDoneEventArgs : EventArgs
    {
        public short nPlayerIndex;
    }

    /// <summary>
    /// One player: the loaded sound, its volumes and effects, its playlist, and the clock that
    /// stands for the sound card. Every field is used under a lock on the player.
    /// </summary>
    internal sealed class Player
    {
        public string Path;
        public int Duration;
        public enumPlayerStatus Status = enumPlayerStatus.SOUND_NONE;
        public float BufferVolume = 100f;
        public float StreamVolume = 100f;
        public bool PreAmplifier;
        public float PreAmplifierValue = 100f;
        public float Rate;
        public float Pitch;
        public float Tempo;
        public readonly List<string> PlayList = new List<string>();
        public int PlayListIndex = -1;
        public bool PlayListRunning;
        public int RangeStart;
        public int RangeEnd;
        public int LoopsLeft;
        public long Played;
        public readonly Stopwatch Clock = new Stopwatch();
        public Timer Timer;
        public int Generation;
    }

    public sealed class AudioDjStudio
    {
        public delegate void SilencePositionEventHandler(object sender, SilencePositionEventArgs e);

        public delegate void SoundDoneEventHandler(object sender, SoundDoneEventArgs e);

        private readonly Player[] players = new Player[8];

        private readonly SynchronizationContext context = SynchronizationContext.Current;

        public AudioDjStudio()
        {
            for (int i = 0; i < this.players.Length; i++)
            {
                this.players[i] = new Player();
            }
            this.Effects = new Effects(this);
            this.TagsReader = new TagsReader(this);
            this.Fader = new Fader();
        }

        public event SilencePositionEventHandler SilencePositionAvailable;

        /// <summary>
        /// Raised when a sound has played to the end of its range by itself.
        /// </summary>
        public event SoundDoneEventHandler SoundDone;

        public Effects Effects { get; }

        public TagsReader TagsReader { get; }

        public Fader Fader { get; }

        internal Player Get(short nPlayerIndex)
        {
            return nPlayerIndex >= 0 && nPlayerIndex < this.players.Length ? this.players[nPlayerIndex] : null;
        }

        /// <summary>
        /// Opens the file on the player, in place of what it held. Reading only the tags needs the
        /// same opening here, so bReadTagsOnly changes nothing.
        /// </summary>
        public enumErrorCodes LoadSound(short nPlayerIndex, string strFilePathname, bool bReadTagsOnly = false)
        {
            Player player = this.Get(nPlayerIndex);
            if (player == null)
            {
                return enumErrorCodes.ERR_INVALID_PLAYER;
            }
            if (!File.Exists(strFilePathname))
            {
                return enumErrorCodes.ERR_FILE_NOT_FOUND;
            }
            int duration = ReadDuration(strFilePathname);
            if (duration < 0)
            {
                return enumErrorCodes.ERR_INVALID_FILE;
            }
            lock (player)
            {
                Halt(player);
                player.Path = strFilePathname;
                player.Duration = duration;
                player.Status = enumPlayerStatus.SOUND_STOPPED;
            }
            return enumErrorCodes.ERR_NOERROR;
        }

        public enumErrorCodes LoadSoundFast(short nPlayerIndex, string strFilePathname)
        {
            return this.LoadSound(nPlayerIndex, strFilePathname);
        }

        public enumErrorCodes CloseSound(short nPlayerIndex)
        {
            return this.With(nPlayerIndex, player =>
            {
                Halt(player);
                player.Path = null;
                player.Duration = 0;
                player.Status = enumPlayerStatus.SOUND_NONE;
            });
        }

        public enumPlayerStatus GetPlayerStatus(short nPlayerIndex)
        {
            Player player = this.Get(nPlayerIndex);
            return player == null ? enumPlayerStatus.SOUND_NONE : player.Status;
        }

        /// <summary>
        /// The loaded sound's duration in ms.
        /// </summary>
        public int GetSoundDuration(short nPlayerIndex)
        {
            Player player = this.Get(nPlayerIndex);
            return player == null ? 0 : player.Duration;
        }

        /// <summary>
        /// The file's duration as "hh:mm:ss.fff", or an empty string when it can't be read.
        /// </summary>
        public string GetFormattedSoundFileDuration(string strFilePathname)
        {
            int duration = File.Exists(strFilePathname) ? ReadDuration(strFilePathname) : -1;
            return duration < 0 ? string.Empty : TimeSpan.FromMilliseconds(duration).ToString(@"hh\:mm\:ss\.fff");
        }

        public enumErrorCodes PlaySoundRange(short nPlayerIndex, int nStartPosition, int nEndPosition)
        {
            return this.PlaySoundRangeLoop(nPlayerIndex, nStartPosition, nEndPosition, 1);
        }

        /// <summary>
        /// Plays from nStartPosition to nEndPosition ms (-1: to the end) nLoops times (-1: until
        /// stopped).
        /// </summary>
        public enumErrorCodes PlaySoundRangeLoop(short nPlayerIndex, int nStartPosition, int nEndPosition, int nLoops)
        {
            Player player = this.Get(nPlayerIndex);
            if (player == null)
            {
                return enumErrorCodes.ERR_INVALID_PLAYER;
            }
            lock (player)
            {
                if (player.Path == null)
                {
                    return enumErrorCodes.ERR_NO_SOUND;
                }
                Halt(player);
                player.RangeStart = Math.Min(Math.Max(0, nStartPosition), player.Duration);
                player.RangeEnd = nEndPosition < 0 || nEndPosition > player.Duration ? player.Duration : Math.Max(nEndPosition, player.RangeStart);
                player.LoopsLeft = nLoops;
                player.Status = enumPlayerStatus.SOUND_PLAYING;
                this.Run(nPlayerIndex, player);
            }
            return enumErrorCodes.ERR_NOERROR;
        }

        public enumErrorCodes PauseSound(short nPlayerIndex)
        {
            return this.With(nPlayerIndex, player =>
            {
                if (player.Status == enumPlayerStatus.SOUND_PLAYING)
                {
                    player.Generation++;
                    player.Timer.Dispose();
                    player.Played += player.Clock.ElapsedMilliseconds;
                    player.Clock.Reset();
                    player.Status = enumPlayerStatus.SOUND_PAUSED;
                }
            });
        }

        public enumErrorCodes ResumeSound(short nPlayerIndex)
        {
            return this.With(nPlayerIndex, player =>
            {
                if (player.Status == enumPlayerStatus.SOUND_PAUSED)
                {
                    player.Status = enumPlayerStatus.SOUND_PLAYING;
                    this.Run(nPlayerIndex, player);
                }
            });
        }

        public enumErrorCodes StopSound(short nPlayerIndex)
        {
            return this.With(nPlayerIndex, Halt);
        }

        public float StreamVolumeDirectSoundBufferGet(short nPlayerIndex, enumVolumeScales nScaleType)
        {
            Player player = this.Get(nPlayerIndex);
            return player == null ? 0f : player.BufferVolume;
        }

        public enumErrorCodes StreamVolumeDirectSoundBufferSet(short nPlayerIndex, float fValue, enumVolumeScales nScaleType)
        {
            return this.With(nPlayerIndex, player => player.BufferVolume = fValue);
        }

        public enumErrorCodes StreamVolumeLevelSet(short nPlayerIndex, float fValue, enumVolumeScales nScaleType)
        {
            return this.With(nPlayerIndex, player => player.StreamVolume = fValue);
        }

        /// <summary>
        /// Adds the file at nPosition of the player's playlist (past the end: at the end). A running
        /// playlist that has played all it had goes on with it.
        /// </summary>
        public enumErrorCodes PlayListAddItem(short nPlayerIndex, string strFilePathname, int nPosition)
        {
            return this.With(nPlayerIndex, player =>
            {
                player.PlayList.Insert(Math.Min(Math.Max(0, nPosition), player.PlayList.Count), strFilePathname);
                if (player.PlayListRunning && !IsBusy(player))
                {
                    this.PlayNext(nPlayerIndex, player);
                }
            });
        }

        /// <summary>
        /// Plays the playlist's items one after the other, from the first when bFromStart is set.
        /// </summary>
        public enumErrorCodes PlayListExecute(short nPlayerIndex, bool bFromStart)
        {
            return this.With(nPlayerIndex, player =>
            {
                player.PlayListRunning = true;
                if (bFromStart)
                {
                    player.PlayListIndex = -1;
                }
                if (!IsBusy(player))
                {
                    this.PlayNext(nPlayerIndex, player);
                }
            });
        }

        /// <summary>
        /// Stops the playlist and its sound; bClearList empties it as well.
        /// </summary>
        public enumErrorCodes PlayListStop(short nPlayerIndex, bool bClearList)
        {
            return this.With(nPlayerIndex, player =>
            {
                player.PlayListRunning = false;
                Halt(player);
                if (bClearList)
                {
                    player.PlayList.Clear();
                    player.PlayListIndex = -1;
                }
            });
        }

        /// <summary>
        /// Finds where the loaded sound starts and ends: the first and last sample louder than
        /// nSilenceThreshold (on the 16-bit scale, 32767 being full), where the silence before or
        /// after it lasts at least nMinSilenceLength ms. The scan runs in the background and ends
        /// with SilencePositionAvailable; a sound that can't be decoded keeps its whole length.
        /// </summary>
        public enumErrorCodes SilenceDetectionOnPlayerRequest(short nPlayerIndex, int nSilenceThreshold, int nMinSilenceLength)
        {
            Player player = this.Get(nPlayerIndex);
            if (player == null)
            {
                return enumErrorCodes.ERR_INVALID_PLAYER;
            }
            string path;
            int duration;
            lock (player)
            {
                if (player.Path == null)
                {
                    return enumErrorCodes.ERR_NO_SOUND;
                }
                path = player.Path;
                duration = player.Duration;
            }
            ThreadPool.QueueUserWorkItem(state =>
            {
                SilencePositionEventArgs args = new SilencePositionEventArgs { nPlayerIndex = nPlayerIndex, nInitialSilencePos = 0, nFinalSilencePos = duration };
                try
                {
                    FindSound(path, nSilenceThreshold / 32768f, nMinSilenceLength, args);
                }
                catch (Exception)
                {
                    // Not decodable here: the whole length stays.
                }
                this.Raise(() => this.SilencePositionAvailable?.Invoke(this, args));
            });
            return enumErrorCodes.ERR_NOERROR;
        }

        internal enumErrorCodes With(short nPlayerIndex, Action<Player> change)
        {
            Player player = this.Get(nPlayerIndex);
            if (player == null)
            {
                return enumErrorCodes.ERR_INVALID_PLAYER;
            }
            lock (player)
            {
                change(player);
            }
            return enumErrorCodes.ERR_NOERROR;
        }

        private static int ReadDuration(string path)
        {
            try
            {
                using (TagLib.File file = TagLib.File.Create(path))
                {
                    return (int)file.Properties.Duration.TotalMilliseconds;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        private static bool IsBusy(Player player)
        {
            return player.Status == enumPlayerStatus.SOUND_PLAYING || player.Status == enumPlayerStatus.SOUND_PAUSED;
        }

        /// <summary>
        /// Ends whatever the player's clock is running; a playing or paused sound is then stopped.
        /// </summary>
        private static void Halt(Player player)
        {
            player.Generation++;
            player.Timer?.Dispose();
            player.Timer = null;
            player.Clock.Reset();
            player.Played = 0;
            if (IsBusy(player))
            {
                player.Status = enumPlayerStatus.SOUND_STOPPED;
            }
        }

        /// <summary>
        /// Starts the clock for what is left of the current pass through the range.
        /// </summary>
        private void Run(short nPlayerIndex, Player player)
        {
            int generation = player.Generation;
            long left = Math.Max(0, player.RangeEnd - player.RangeStart - player.Played);
            player.Clock.Start();
            player.Timer?.Dispose();
            player.Timer = new Timer(state => this.Elapsed(nPlayerIndex, player, generation), null, left, Timeout.Infinite);
        }

        private void Elapsed(short nPlayerIndex, Player player, int generation)
        {
            lock (player)
            {
                if (generation != player.Generation)
                {
                    return;
                }
                player.Played = 0;
                player.Clock.Reset();
                if (player.LoopsLeft == -1 || --player.LoopsLeft > 0)
                {
                    this.Run(nPlayerIndex, player);
                    return;
                }
                Halt(player);
                if (player.PlayListRunning)
                {
                    this.PlayNext(nPlayerIndex, player);
                }
            }
            this.Raise(() => this.SoundDone?.Invoke(this, new SoundDoneEventArgs { nPlayerIndex = nPlayerIndex }));
        }

        /// <summary>
        /// Plays the playlist's next item that opens; past the last one it waits for more.
        /// </summary>
        private void PlayNext(short nPlayerIndex, Player player)
        {
            while (++player.PlayListIndex < player.PlayList.Count)
            {
                if (this.LoadSound(nPlayerIndex, player.PlayList[player.PlayListIndex]) == enumErrorCodes.ERR_NOERROR)
                {
                    this.PlaySoundRange(nPlayerIndex, 0, -1);
                    return;
                }
            }
            player.PlayListIndex = player.PlayList.Count - 1;
        }

        private void Raise(Action raise)
        {
            if (this.context != null)
            {
                this.context.Post(state => raise(), null);
            }
            else
            {
                raise();
            }
        }

        private static void FindSound(string path, float threshold, int minSilence, SilencePositionEventArgs args)
        {
            int rate;
            int channels;
            Func<float[], int> read;
            IDisposable source;
            if (string.Equals(Path.GetExtension(path), ".mp3", StringComparison.OrdinalIgnoreCase))
            {
                NLayer.MpegFile mpeg = new NLayer.MpegFile(path);
                rate = mpeg.SampleRate;
                channels = mpeg.Channels;
                read = buffer => mpeg.ReadSamples(buffer, 0, buffer.Length);
                source = mpeg;
            }
            else
            {
                WaveFileReader wave = new WaveFileReader(path);
                ISampleProvider samples = wave.ToSampleProvider();
                rate = wave.WaveFormat.SampleRate;
                channels = wave.WaveFormat.Channels;
                read = buffer => samples.Read(buffer, 0, buffer.Length);
                source = wave;
            }
            using (source)
            {
                float[] buffer = new float[channels * 4096];
                long frame = 0;
                long first = -1;
                long last = -1;
                int count;
                while ((count = read(buffer)) > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        if (Math.Abs(buffer[i]) > threshold)
                        {
                            last = frame + i / channels;
                            first = first < 0 ? last : first;
                        }
                    }
                    frame += count / channels;
                }
                if (first < 0)
                {
                    return;
                }
                int soundStart = (int)(first * 1000 / rate);
                int soundEnd = (int)((last + 1) * 1000 / rate);
                if (soundStart >= minSilence)
                {
                    args.nInitialSilencePos = soundStart;
                }
                if (args.nFinalSilencePos - soundEnd >= minSilence)
                {
                    args.nFinalSilencePos = soundEnd;
                }
            }
        }
    }
}
