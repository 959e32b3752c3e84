/*
 * Singleton that drives an AudioDjStudio engine. Playback takes a free player out of eight from
 * NextPlayer, and LoadAndPlay starts the item with its range, loop, gain and effects; fades and
 * ducking run in the background via BeginInvoke, so those calls return before the volume change
 * ends. ResetFader binds players 0 and 1 and playlist 0 to the engine's fader, and StopAllPlayers
 * tears it down. Static fields hold shared settings and cached lists, while the instance holds the
 * engine and handler chains, so SetAudioEngine must run before any playback call. Static helpers
 * also query the stored license and walk the main form's tab pages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AudioDjStudio;
using Jingle.Enums;
using LogicNP.CryptoLicensing;
using Newtonsoft.Json;
using NLog;
using Settings = Jingle.Properties.Settings;

public sealed partial class DjController
{
    /// <summary>
    /// Created on the first GetInstance call under syncRoot and kept from then on; the constructor
    /// is private, so this is the only instance.
    /// </summary>
    private static DjController instance;

    /// <summary>
    /// Lock object for GetInstance, set in the static constructor before any static member can be
    /// reached.
    /// </summary>
    private static readonly object syncRoot;

    private static Logger logger;

    private static bool isInitialized;

    /// <summary>
    /// Multicast chain of playback subscribers, changed only through the compare-exchange loops in
    /// Add/RemovePlaybackHandler, so two threads subscribing at once don't drop each other.
    /// </summary>
    private PlaybackEventHandler playbackHandler;

    /// <summary>
    /// Subscribers to TrackRequest notices such as the one PlayNow raises; updated the same way as
    /// playbackHandler.
    /// </summary>
    private TrackRequestHandler trackRequestHandler;

    /// <summary>
    /// Set through SetAudioEngine; every playback, fade and tag method reaches the engine through
    /// GetAudioEngine, so while this is null those calls throw NullReferenceException.
    /// </summary>
    private AudioDjStudio.AudioDjStudio audioEngine;

    /// <summary>
    /// Items ArmTracks walks; the static constructor gives it an empty list so the Clone there
    /// never runs on null.
    /// </summary>
    private static ArrayList playlistItems;

    private static bool fadeInOnPlay;

    /// <summary>
    /// Passed to an item's Stop when TryPlayTrack or LoadAndPlay gets player -1 because no player
    /// was free.
    /// </summary>
    private static bool fadeOutOnStop;

    private static nint fontHandle;

    /// <summary>
    /// Built by the first LoadFont call and reused by every later one; it reads the unmanaged copy
    /// of the font bytes for as long as it exists.
    /// </summary>
    private static PrivateFontCollection fontCollection;

    private static bool stopOthersOnPlay;

    /// <summary>
    /// Per-step delay in ms that PlayTrackOnDeck hands to RampUp, which takes 101 steps: 10 gives
    /// about one second of fade-in.
    /// </summary>
    private static int fadeInStepTime;

    private static int fadeOutTime;

    private static bool isFaderActive;

    /// <summary>
    /// Busy players skipped so far in the current NextPlayer search; reset to 0 whenever the search
    /// returns.
    /// </summary>
    private int retryCount;

    /// <summary>
    /// Set to -1 by ResetFader; otherwise read and written only through Get/SetPendingTabIndex.
    /// </summary>
    private int pendingTabIndex;

    /// <summary>
    /// True from the moment ResetFader starts playlist 0 until StopAllPlayers tears the fader down;
    /// StopAllPlayers does nothing while it is false.
    /// </summary>
    private bool isFaderRunning;

    /// <summary>
    /// Player index NextPlayer handed out last; it cycles 0 to 7 and wraps back to 0.
    /// </summary>
    private static short currentPlayer;

    /// <summary>
    /// Player RampUp is raising right now, or -1 when no ramp is running; a later ramp overwrites
    /// it and then sets it back to -1 when it ends.
    /// </summary>
    internal short FadingPlayer = -1;

    private static bool isClipEnabled;

    private static int fadeLength;

    private static bool isCrossfading;

    private static bool isLicensed;

    public static readonly short ProductCode;

    private static int fadingDeckTime;

    private static bool showClipInfo;

    /// <summary>
    /// Buttons of all tabs, replaced each time GetAllClips runs.
    /// </summary>
    private static List<SoundButton> tracks;

    /// <summary>
    /// Items of all tabs in tab order, replaced each time GetAllTracks runs, and so also by
    /// BuildFileSummary.
    /// </summary>
    private static List<IJingleItem> decks;

    /// <summary>
    /// Cleared by RefreshTabs just before its background accumulation starts.
    /// </summary>
    private static Dictionary<string, long> fileSizeTotals;

    private static FaderSettings fader;

    private static bool highlightPlaying;

    private static int activeTabIndex;

    public static bool IsEnabled;

    private static bool isModified;

    /// <summary>
    /// Gives the shared state its starting values before first use: empty lists, a new
    /// FaderSettings, player 0, enabled, unmodified and no font loaded yet.
    /// </summary>
    static DjController()
    {
        syncRoot = new object();
        DjController.logger = NLog.LogManager.GetLogger(StringTable.oh(-2068240151));
        ProductCode = 8;
        DjController.isLicensed = false;
        DjController.showClipInfo = false;
        DjController.tracks = new List<SoundButton>();
        DjController.decks = new List<IJingleItem>();
        DjController.fileSizeTotals = new Dictionary<string, long>();
        DjController.fader = new FaderSettings();
        DjController.currentPlayer = 0;
        DjController.IsEnabled = true;
        DjController.isModified = false;
        DjController.fontHandle = IntPtr.Zero;
        DjController.fontCollection = null;
        SetPlaylistItems(new ArrayList());
    }

    private DjController()
    {
    }

    public static bool GetIsInitialized()
    {
        return DjController.isInitialized;
    }

    public static void SetIsInitialized(bool value)
    {
        DjController.isInitialized = value;
    }

    public AudioDjStudio.AudioDjStudio GetAudioEngine()
    {
        return audioEngine;
    }

    public void SetAudioEngine(AudioDjStudio.AudioDjStudio engine)
    {
        audioEngine = engine;
    }

    public static ArrayList GetPlaylistItems()
    {
        return DjController.playlistItems;
    }

    public static void SetPlaylistItems(ArrayList items)
    {
        DjController.playlistItems = items;
    }

    public static bool GetFadeInOnPlay()
    {
        return DjController.fadeInOnPlay;
    }

    public static void SetFadeInOnPlay(bool value)
    {
        DjController.fadeInOnPlay = value;
    }

    public static bool GetFadeOutOnStop()
    {
        return DjController.fadeOutOnStop;
    }

    public static void SetFadeOutOnStop(bool value)
    {
        DjController.fadeOutOnStop = value;
    }

    public static bool GetStopOthersOnPlay()
    {
        return DjController.stopOthersOnPlay;
    }

    public static void SetStopOthersOnPlay(bool value)
    {
        DjController.stopOthersOnPlay = value;
    }

    public static int GetFadeInStepTime()
    {
        return DjController.fadeInStepTime;
    }

    public static void SetFadeInStepTime(int value)
    {
        DjController.fadeInStepTime = value;
    }

    public static int GetFadeOutTime()
    {
        return DjController.fadeOutTime;
    }

    public static void SetFadeOutTime(int value)
    {
        DjController.fadeOutTime = value;
    }

    public static bool GetIsFaderActive()
    {
        return DjController.isFaderActive;
    }

    public static void SetIsFaderActive(bool value)
    {
        DjController.isFaderActive = value;
    }

    public static bool GetIsClipEnabled()
    {
        return DjController.isClipEnabled;
    }

    public static void SetIsClipEnabled(bool value)
    {
        DjController.isClipEnabled = value;
    }

    public static int GetFadeLength()
    {
        return DjController.fadeLength;
    }

    public static void SetFadeLength(int value)
    {
        DjController.fadeLength = value;
    }

    public static bool GetIsCrossfading()
    {
        return DjController.isCrossfading;
    }

    public static void SetIsCrossfading(bool value)
    {
        DjController.isCrossfading = value;
    }

    public static bool GetIsLicensed()
    {
        return DjController.isLicensed;
    }

    public static void SetIsLicensed(bool value)
    {
        DjController.isLicensed = value;
    }

    public static int GetFadingDeckTime()
    {
        return DjController.fadingDeckTime;
    }

    public static void SetFadingDeckTime(int value)
    {
        DjController.fadingDeckTime = value;
    }

    public static bool GetShowClipInfo()
    {
        return DjController.showClipInfo;
    }

    public static void SetShowClipInfo(bool value)
    {
        DjController.showClipInfo = value;
    }

    public static bool IsFeatureAvailable()
    {
        return true;
    }

    public static List<SoundButton> GetTracks()
    {
        return DjController.tracks;
    }

    public static void SetTracks(List<SoundButton> value)
    {
        DjController.tracks = value;
    }

    public static List<IJingleItem> GetDecks()
    {
        return DjController.decks;
    }

    public static void SetDecks(List<IJingleItem> value)
    {
        DjController.decks = value;
    }

    public static Dictionary<string, long> GetFileSizeTotals()
    {
        return DjController.fileSizeTotals;
    }

    public static void SetFileSizeTotals(Dictionary<string, long> value)
    {
        DjController.fileSizeTotals = value;
    }

    public static FaderSettings GetFader()
    {
        return DjController.fader;
    }

    public static void SetFader(FaderSettings value)
    {
        DjController.fader = value;
    }

    public static bool GetHighlightPlaying()
    {
        return DjController.highlightPlaying;
    }

    public static void SetHighlightPlaying(bool value)
    {
        DjController.highlightPlaying = value;
    }

    /// <summary>
    /// Key given to every license object here before Load, through CreateLicense, GetRegisteredUser
    /// and GetLicenseOwner.
    /// </summary>
    public static string GetValidationKey()
    {
        return StringTable.oh(-2068240154);
    }

    /// <summary>
    /// Builds a license object with the key, the service URL and settings file path from the table
    /// and storage mode 2. Nothing is loaded yet; the caller owns the object and disposes it.
    /// </summary>
    public static LogicNP.CryptoLicensing.CryptoLicense CreateLicense()
    {
        return new LogicNP.CryptoLicensing.CryptoLicense()
        {
            ValidationKey = DjController.GetValidationKey(),
            LicenseServiceURL = StringTable.oh(-2068240271),
            LicenseServiceSettingsFilePath = StringTable.oh(-2068239484),
            StorageMode = (LicenseStorageMode)2
        };
    }

    /// <summary>
    /// Loads the stored license and reports whether it is an evaluation one; the object is disposed
    /// before the result is returned.
    /// </summary>
    public static bool IsEvaluationLicense()
    {
        LogicNP.CryptoLicensing.CryptoLicense cryptoLicense = DjController.CreateLicense();
        cryptoLicense.Load();
        bool flag = cryptoLicense.IsEvaluationLicense();
        cryptoLicense.Dispose();
        return flag;
    }

    /// <summary>
    /// Loads the stored license, checks its signature, logs the machine code and then asks the
    /// license to deactivate. A null or empty reply counts as failure: the status exception for
    /// flag 0x40000 is logged and false returned. Otherwise the machine code and the reply are
    /// logged and true returned.
    /// </summary>
    public static bool ValidateAndDeactivate()
    {
        LogicNP.CryptoLicensing.CryptoLicense cryptoLicense = DjController.CreateLicense();
        cryptoLicense.Load();
        LicenseStatus status = cryptoLicense.Status;
        cryptoLicense.ValidateSignature();
        DjController.logger.Info(StringTable.oh(-2068239414) + cryptoLicense.MachineCodeAsString);
        string str = cryptoLicense.Deactivate();
        if (string.IsNullOrEmpty(str))
        {
            Exception statusException = cryptoLicense.GetStatusException((LicenseStatus)0x40000);
            DjController.logger.Warn(string.Format(StringTable.oh(-2068239589), statusException));
            return false;
        }
        DjController.logger.Info(string.Concat(new string[] { StringTable.oh(-2068239564), cryptoLicense.MachineCodeAsString, StringTable.oh(-2068239577), str }));
        cryptoLicense.Dispose();
        return true;
    }

    public static int GetActiveTabIndex()
    {
        return DjController.activeTabIndex;
    }

    public static void SetActiveTabIndex(int value)
    {
        DjController.activeTabIndex = value;
    }

    private static short GetCurrentPlayer()
    {
        return DjController.currentPlayer;
    }

    private static void SetCurrentPlayer(short value)
    {
        DjController.currentPlayer = value;
    }

    public static bool GetIsModified()
    {
        return DjController.isModified;
    }

    public static void SetIsModified(bool value)
    {
        DjController.isModified = value;
    }

    /// <summary>
    /// Adds a subscriber without a lock: read the chain, build a combined copy, and swap it in only
    /// if the field still holds what was read. If another thread changed it in between,
    /// CompareExchange returns that newer chain, which differs from previous, so the loop retries
    /// on it.
    /// </summary>
    public void AddPlaybackHandler(PlaybackEventHandler handler)
    {
        PlaybackEventHandler current = this.playbackHandler;
        PlaybackEventHandler previous;
        do
        {
            previous = current;
            PlaybackEventHandler combined = (PlaybackEventHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref this.playbackHandler, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Registers font bytes with GDI for this process; fontCount receives how many faces were
    /// added.
    /// </summary>
    [DllImport("gdi32.dll", EntryPoint = "AddFontMemResourceEx", ExactSpelling = true)]
    private static extern nint AddFontMemResourceEx(byte[] fontData, int length, nint reserved, out uint fontCount);

    [DllImport("gdi32.dll", EntryPoint = "RemoveFontMemResourceEx", ExactSpelling = true)]
    internal static extern bool RemoveFontMemResourceEx(nint handle);

    /// <summary>
    /// Same compare-exchange loop with Delegate.Remove; removing a handler that isn't subscribed
    /// returns the same chain, so the loop exits at once with nothing changed.
    /// </summary>
    public void RemovePlaybackHandler(PlaybackEventHandler handler)
    {
        PlaybackEventHandler current = this.playbackHandler;
        PlaybackEventHandler previous;
        do
        {
            previous = current;
            PlaybackEventHandler remaining = (PlaybackEventHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref this.playbackHandler, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    public void RaisePlaybackEvent(PlaybackEventArgs args)
    {
        // Copies the chain to a local first, so a concurrent removal between the null check and
        // the call can't leave it null.
        PlaybackEventHandler handler = this.playbackHandler;
        if (handler != null)
        {
            handler(this, args);
        }
    }

    /// <summary>
    /// Same compare-exchange add loop as AddPlaybackHandler, for track request subscribers.
    /// </summary>
    public void AddTrackHandler(TrackRequestHandler handler)
    {
        TrackRequestHandler current = this.trackRequestHandler;
        TrackRequestHandler previous;
        do
        {
            previous = current;
            TrackRequestHandler combined = (TrackRequestHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref this.trackRequestHandler, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    public void RemoveTrackHandler(TrackRequestHandler handler)
    {
        TrackRequestHandler current = this.trackRequestHandler;
        TrackRequestHandler previous;
        do
        {
            previous = current;
            TrackRequestHandler remaining = (TrackRequestHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref this.trackRequestHandler, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    public void RaiseTrackRequest(TrackRequest request)
    {
        // Subscribers run one by one on the caller's thread; one that throws stops the rest of the
        // chain.
        TrackRequestHandler handler = this.trackRequestHandler;
        if (handler != null)
        {
            handler(this, request);
        }
    }

    /// <summary>
    /// Every call takes the lock, not just the first; the instance is created once and the same one
    /// is returned afterwards.
    /// </summary>
    public static DjController GetInstance()
    {
        object obj = DjController.syncRoot;
        Monitor.Enter(obj);
        try
        {
            if (DjController.instance == null)
            {
                DjController.instance = new DjController();
            }
            return DjController.instance;
        }
        finally
        {
            Monitor.Exit(obj);
        }
    }

    /// <summary>
    /// Returns a Font of the given size from the first family of the embedded font, or null if the
    /// collection has no families. The font bytes are read only on the first call. Later calls
    /// reuse fontCollection and build a new Font each time, which the caller owns.
    /// </summary>
    public static Font LoadFont(float size)
    {
        byte[] fontData;
        nint fontMemory;
        Font font = null;
        if (DjController.fontCollection == null)
        {
            Stream memoryStream = new MemoryStream(ResourceLoader.ayn());
            if (memoryStream != null)
            {
                fontData = new byte[memoryStream.Length];
                // Reads the whole stream in one call into a buffer sized to its length.
                memoryStream.Read(fontData, 0, fontData.Length);
                uint fontCount = 0;
                // Registers the same bytes with GDI as a process font, separately from the
                // PrivateFontCollection built below.
                DjController.AddFontMemResourceEx(fontData, fontData.Length, IntPtr.Zero, out fontCount);
                // AddMemoryFont takes a native pointer, so the managed bytes are copied into
                // unmanaged memory first. The collection reads that block for as long as it is
                // used, so the block stays allocated with it.
                fontMemory = Marshal.AllocCoTaskMem(fontData.Length);
                Marshal.Copy(fontData, 0, fontMemory, fontData.Length);
                DjController.fontCollection = new PrivateFontCollection();
                DjController.fontCollection.AddMemoryFont(fontMemory, fontData.Length);
            }
        }
        if (DjController.fontCollection.Families.Length != 0)
        {
            font = new Font(DjController.fontCollection.Families[0], size);
        }
        return font;
    }

    /// <summary>
    /// Finds a free player round-robin: it advances currentPlayer, wrapping from 7 to 0, and
    /// returns it if the engine reports it stopped or empty. A busy player bumps retryCount and the
    /// method recurses; once retryCount is over 6 it returns -1. With currentPlayer at 3 and all
    /// eight busy it tries 4, 5, 6, 7, 0, 1, 2, 3 and returns -1, leaving currentPlayer at 3.
    /// </summary>
    public short NextPlayer()
    {
        if (DjController.GetCurrentPlayer() != 7)
        {
            DjController.SetCurrentPlayer((short)(DjController.GetCurrentPlayer() + 1));
        }
        else
        {
            DjController.SetCurrentPlayer(0);
        }
        enumPlayerStatus playerStatus = this.GetAudioEngine().GetPlayerStatus(DjController.GetCurrentPlayer());
        if (playerStatus == enumPlayerStatus.SOUND_STOPPED || playerStatus == enumPlayerStatus.SOUND_NONE)
        {
            this.retryCount = 0;
            return DjController.GetCurrentPlayer();
        }
        if (this.retryCount > 6)
        {
            this.retryCount = 0;
            return -1;
        }
        this.retryCount++;
        return this.NextPlayer();
    }

    /// <summary>
    /// Fades in steps of 1 with a delay of 500 / volume ms, so the fade takes about half a second
    /// from any start level: at 100 it is 101 steps of 5 ms. The buffer stays faded after the
    /// pause; ResumeWithFade raises it again, ResumeTrack does not.
    /// </summary>
    private void FadeAndPause(short player, IJingleItem track)
    {
        float volume = this.GetAudioEngine().StreamVolumeDirectSoundBufferGet(player, enumVolumeScales.SCALE_LINEAR);
        if (volume > 0f)
        {
            int delay = (int)(500f / volume);
            for (float j = volume; j >= 0f; j--)
            {
                Thread.Sleep(delay);
                this.GetAudioEngine().StreamVolumeDirectSoundBufferSet(player, j, enumVolumeScales.SCALE_LINEAR);
            }
        }
        this.GetAudioEngine().PauseSound(player);
    }

    /// <summary>
    /// Lowers the buffer volume to Settings.Default.DuckLevel over about 500 ms, using the same 500
    /// / volume step delay as FadeAndPause, and does nothing if the volume is already at or below
    /// that level.
    /// </summary>
    private void DuckTrack(IJingleItem track)
    {
        float volume = this.GetAudioEngine().StreamVolumeDirectSoundBufferGet(track.PlayerID, enumVolumeScales.SCALE_LINEAR);
        if (volume <= Settings.Default.DuckLevel)
        {
            return;
        }
        int delay = (int)(500f / volume);
        for (float j = volume; j >= Settings.Default.DuckLevel; j--)
        {
            Thread.Sleep(delay);
            this.GetAudioEngine().StreamVolumeDirectSoundBufferSet(track.PlayerID, j, enumVolumeScales.SCALE_LINEAR);
        }
        // Steps of 1 from a fractional start stop above the level, for example 50.5 ends at 30.5
        // for a level of 30, so the exact level is set last.
        this.GetAudioEngine().StreamVolumeDirectSoundBufferSet(track.PlayerID, Settings.Default.DuckLevel, enumVolumeScales.SCALE_LINEAR);
    }

    /// <summary>
    /// Marks the item not ducked at once and raises its volume in the background; the call returns
    /// before UnduckTrack ends.
    /// </summary>
    public void FadeInTrack(IJingleItem track)
    {
        track.IsDucked = false;
        (new DjController.TrackAction(this.UnduckTrack)).BeginInvoke(track, null, null);
    }

    /// <summary>
    /// Marks the item ducked at once and lowers it to the duck level in the background through
    /// DuckTrack.
    /// </summary>
    public void FadeOutTrack(IJingleItem track)
    {
        track.IsDucked = true;
        (new DjController.TrackAction(this.DuckTrack)).BeginInvoke(track, null, null);
    }

    /// <summary>
    /// Raises the volume from the duck level to 100 in steps of 1 every 5 ms. It starts from the
    /// level, not the current volume: with a level of 30 that is 71 steps, about 355 ms.
    /// </summary>
    private void UnduckTrack(IJingleItem track)
    {
        for (int i = Settings.Default.DuckLevel; i <= 100; i++)
        {
            Thread.Sleep(5);
            this.GetAudioEngine().StreamVolumeDirectSoundBufferSet(track.PlayerID, i, enumVolumeScales.SCALE_LINEAR);
        }
        // Sets 100 even if the loop never ran, which happens when the duck level is above 100.
        this.GetAudioEngine().StreamVolumeDirectSoundBufferSet(track.PlayerID, 100f, enumVolumeScales.SCALE_LINEAR);
    }

    /// <summary>
    /// Fades from the current volume to 0 with a delay of fadeStep * 100 / volume ms per step of 1,
    /// so the fade lasts about fadeStep * 100 ms: fadeStep 20 at volume 100 gives 101 steps of 20
    /// ms, about two seconds. It then stops the player, puts its buffer back at 100 and stops the
    /// item.
    /// </summary>
    private void FadeAndStop(short player, IJingleItem track, int fadeStep)
    {
        float volume = this.GetAudioEngine().StreamVolumeDirectSoundBufferGet(player, enumVolumeScales.SCALE_LINEAR);
        if (volume > 0f)
        {
            int delay = (int)(fadeStep * 100 / volume);
            for (float j = volume; j >= 0f; j--)
            {
                Thread.Sleep(delay);
                this.GetAudioEngine().StreamVolumeDirectSoundBufferSet(player, j, enumVolumeScales.SCALE_LINEAR);
            }
        }
        this.GetAudioEngine().StopSound(player);
        this.GetAudioEngine().StreamVolumeDirectSoundBufferSet(player, 100f, enumVolumeScales.SCALE_LINEAR);
        track.Stop();
    }

    /// <summary>
    /// Ramps the player's buffer volume from 0 to 100 in 101 steps, sleeping fadeStep ms before
    /// each, and shows the player in FadingPlayer while the ramp runs. Callers set the buffer to 0
    /// before starting the ramp.
    /// </summary>
    private void RampUp(short player, IJingleItem track, int fadeStep)
    {
        this.FadingPlayer = player;
        for (int i = 0; i <= 100; i++)
        {
            Thread.Sleep(fadeStep);
            this.GetAudioEngine().StreamVolumeDirectSoundBufferSet(player, i, enumVolumeScales.SCALE_LINEAR);
        }
        this.GetAudioEngine().StreamVolumeDirectSoundBufferSet(player, 100f, enumVolumeScales.SCALE_LINEAR);
        this.FadingPlayer = -1;
    }

    /// <summary>
    /// With a free player, the load and start run in the background, and true comes back before the
    /// result is known; a failed load shows up only in LoadAndPlay's log and message box. With -1
    /// the item is stopped, passing the fadeOutOnStop setting. Both paths return true.
    /// </summary>
    public bool TryPlayTrack(IJingleItem track, short player)
    {
        if (player != -1)
        {
            (new DjController.TryLoadAction(this.PlayTrackOnDeck)).BeginInvoke(track, player, null, null);
            return true;
        }
        track.Stop(DjController.GetFadeOutOnStop());
        return true;
    }

    public bool PlayTrackOnDeck(IJingleItem track, short player)
    {
        // FadeInOnPlay decides whether to fade in, and the fade-in step time is passed as the RampUp
        // step delay in ms.
        return this.LoadAndPlay(track, DjController.GetFadeInOnPlay(), DjController.GetFadeInStepTime(), player);
    }

    /// <summary>
    /// Loads the item's file onto the player and starts it with the item's range, loop flag, gain
    /// and effects. It returns false only when the load fails, after logging and showing a message
    /// box. Preamp, rate, pitch and tempo are written on every load, and the preamp is turned off
    /// when Amplify is 100, so the result doesn't depend on what an earlier item set on the same
    /// player.
    /// </summary>
    public bool LoadAndPlay(IJingleItem track, bool fadeIn, int fadeStep, short player)
    {
        if (player != -1)
        {
            enumErrorCodes errorCode = this.GetAudioEngine().LoadSoundFast(player, track.Path);
            if (errorCode != enumErrorCodes.ERR_NOERROR)
            {
                DjController.logger.Error(string.Format(StringTable.oh(-2068239494), track.Path, errorCode));
                MessageBox.Show(string.Format(StringTable.oh(-2068239742), track.Path, errorCode), StringTable.oh(-2068239668));
                return false;
            }
            // A StartPosition of -1 means from the beginning and is passed on as 0.
            int startPosition = (track.StartPosition == -1 ? 0 : track.StartPosition);
            int endPosition = (track.EndPosition == -1 ? -1 : track.EndPosition);
            // When the stored duration text equals a fixed table string, it is filled in from the
            // loaded sound. GetSoundDuration is read as milliseconds: 185000 becomes 3 min 5 s,
            // which FormatDuration then formats.
            if (track.ClipDuration == StringTable.oh(-2068239636))
            {
                TimeSpan timeSpan = new TimeSpan(0, 0, 0, 0, this.GetAudioEngine().GetSoundDuration(player));
                track.ClipDuration = DjController.FormatDuration(timeSpan);
            }
            // The stream level is set to full; fades work on the separate DirectSound buffer
            // volume set below.
            this.GetAudioEngine().StreamVolumeLevelSet(player, 100f, enumVolumeScales.SCALE_LINEAR);
            if (fadeIn)
            {
                // The buffer starts at 0 and RampUp raises it in the background, sleeping before
                // its first step, so playback started below begins silent and rises.
                this.GetAudioEngine().StreamVolumeDirectSoundBufferSet(player, 0f, enumVolumeScales.SCALE_LINEAR);
                (new DjController.FadeAction(this.RampUp)).BeginInvoke(player, track, fadeStep, null, null);
            }
            else
            {
                this.GetAudioEngine().StreamVolumeDirectSoundBufferSet(player, 100f, enumVolumeScales.SCALE_LINEAR);
            }
            // A value of 100 means unchanged gain, so the preamp is switched off; any other value
            // enables it with that value.
            if (track.Amplify != 100)
            {
                this.GetAudioEngine().Effects.PreAmplifierEnable(player, true);
                this.GetAudioEngine().Effects.PreAmplifierValueSet(player, track.Amplify, enumVolumeScales.SCALE_LINEAR);
            }
            else
            {
                this.GetAudioEngine().Effects.PreAmplifierEnable(player, false);
            }
            this.GetAudioEngine().Effects.PlaybackRateSet(player, track.Rate);
            this.GetAudioEngine().Effects.PlaybackPitchSet(player, track.Pitch);
            this.GetAudioEngine().Effects.PlaybackTempoSet(player, track.Tempo);
            if (!track.Loop)
            {
                this.GetAudioEngine().PlaySoundRange(player, startPosition, endPosition);
            }
            else
            {
                this.GetAudioEngine().PlaySoundRangeLoop(player, startPosition, endPosition, -1);
            }
            // PlayerID is set only after playback starts; the stop, pause and resume methods read
            // it and treat -1 as not on any player.
            track.PlayerID = player;
        }
        else
        {
            track.Stop(DjController.GetFadeOutOnStop());
        }
        return true;
    }

    /// <summary>
    /// Does nothing for an item whose PlayerID is -1. With fadeOut, the fade, the stop and the
    /// item's own Stop all happen in the background through FadeAndStop. Without it, only the
    /// engine player is stopped, and the item's Stop is not called here.
    /// </summary>
    public void StopOrFade(IJingleItem track, bool fadeOut, int fadeStep)
    {
        if (track.PlayerID != -1)
        {
            if (fadeOut)
            {
                (new DjController.StopFadeAction(this.FadeAndStop)).BeginInvoke(track.PlayerID, track, fadeStep, null, null);
                return;
            }
            this.GetAudioEngine().StopSound(track.PlayerID);
        }
    }

    /// <summary>
    /// Pauses at once at the current volume; ResumeTrack is its counterpart.
    /// </summary>
    public void PauseTrack(IJingleItem track)
    {
        if (track.PlayerID != -1)
        {
            this.GetAudioEngine().PauseSound(track.PlayerID);
        }
    }

    /// <summary>
    /// Fades the track out and then pauses it.
    /// </summary>
    public void PauseWithFade(IJingleItem track)
    {
        // FadeAndPause runs in the background, so this returns before the pause; the buffer is
        // left faded for ResumeWithFade to raise.
        if (track.PlayerID != -1)
        {
            (new DjController.PauseAction(this.FadeAndPause)).BeginInvoke(track.PlayerID, track, null, null);
        }
    }

    /// <summary>
    /// Resumes at whatever buffer volume the player has; after PauseWithFade that is near 0.
    /// </summary>
    public void ResumeTrack(IJingleItem track)
    {
        if (track.PlayerID != -1)
        {
            this.GetAudioEngine().ResumeSound(track.PlayerID);
        }
    }

    /// <summary>
    /// Sets the buffer to 0, starts a ramp of 5 ms per step, about half a second, and then resumes.
    /// The ramp sleeps before its first step, so the sound resumes at 0 and rises.
    /// </summary>
    public void ResumeWithFade(IJingleItem track)
    {
        if (track.PlayerID != -1)
        {
            this.GetAudioEngine().StreamVolumeDirectSoundBufferSet(track.PlayerID, 0f, enumVolumeScales.SCALE_LINEAR);
            (new DjController.FadeAction(this.RampUp)).BeginInvoke(track.PlayerID, track, 5, null, null);
            this.GetAudioEngine().ResumeSound(track.PlayerID);
        }
    }

    /// <summary>
    /// Checks the lower-cased extension against a fixed list of table strings that is rebuilt on
    /// every call. The match is exact, so the extension must come in the same form as the list
    /// entries, and a null extension throws.
    /// </summary>
    public static bool IsAudioFile(string extension)
    {
        return (new ArrayList() { StringTable.oh(-2068239846), StringTable.oh(-2068239851), StringTable.oh(-2068239872), StringTable.oh(-2068239813), StringTable.oh(-2068239818), StringTable.oh(-2068239838), StringTable.oh(-2068239779), StringTable.oh(-2068239800), StringTable.oh(-2068239805), StringTable.oh(-2068239746), StringTable.oh(-2068239767), StringTable.oh(-2068239772), StringTable.oh(-2068238960), StringTable.oh(-2068238965), StringTable.oh(-2068238970), StringTable.oh(-2068238928), StringTable.oh(-2068238934), StringTable.oh(-2068238940), StringTable.oh(-2068238881), StringTable.oh(-2068238902), StringTable.oh(-2068238907), StringTable.oh(-2068238864) }).Contains(extension.ToLower());
    }

    /// <summary>
    /// File name without folder or extension, with underscores turned into spaces:
    /// music/My_Song.mp3 gives My Song.
    /// </summary>
    public static string GetDisplayTitle(string path)
    {
        return Path.GetFileNameWithoutExtension(path).Replace('_', ' ');
    }

    /// <summary>
    /// Always uses player 0: it puts the item on player 0, adds its path to engine playlist 0 and
    /// tells track request subscribers synchronously with DeckKind.Jingle and player 0. It doesn't
    /// go through NextPlayer, so player 0's status is not checked.
    /// </summary>
    public void PlayNow(IJingleItem track)
    {
        track.PlayerID = 0;
        DjController.GetInstance().GetAudioEngine().PlayListAddItem(0, track.Path, 32767);
        this.RaiseTrackRequest(new TrackRequest(DeckKind.Jingle, track, 0));
    }

    /// <summary>
    /// Rebuilds the fader for players 0 and 1 on playlist 0: fade-out only, starting 10 s before
    /// the end and lasting 5 s. Both players are stopped first so nothing is left playing when the
    /// fader is restarted. The running flag is cleared while the fader is rebuilt and set again
    /// after the playlist starts.
    /// </summary>
    public void ResetFader()
    {
        DjController.GetInstance().GetAudioEngine().StopSound(0);
        DjController.GetInstance().GetAudioEngine().StopSound(1);
        this.SetIsFaderRunning(false);
        // The old fader is shut down before Init, so every setting below starts afresh.
        DjController.GetInstance().GetAudioEngine().Fader.Exit();
        DjController.GetInstance().GetAudioEngine().Fader.PlayListUseSingle(0);
        // Init with fade type value 2 on players 0 and 1; the lengths and offsets below are in ms.
        DjController.GetInstance().GetAudioEngine().Fader.Init((enumFadeTypes)2, 0, 1);
        DjController.GetInstance().GetAudioEngine().Fader.FadeInEnabled = false;
        DjController.GetInstance().GetAudioEngine().Fader.FadeInLength = 0;
        DjController.GetInstance().GetAudioEngine().Fader.FadeOutEnabled = true;
        DjController.GetInstance().GetAudioEngine().Fader.FadeStartFromEnd = 10000;
        DjController.GetInstance().GetAudioEngine().Fader.FadeOutLength = 5000;
        DjController.GetInstance().GetAudioEngine().Fader.FadeInSeekPos = 0;
        DjController.GetInstance().GetAudioEngine().Fader.FadeOutDelayFromMixStart = 0;
        DjController.GetInstance().GetAudioEngine().Fader.FadeInDelayFromMixStart = 0;
        this.SetPendingTabIndex(-1);
        DjController.GetInstance().GetAudioEngine().PlayListExecute(0, true);
        this.SetIsFaderRunning(true);
    }

    public int GetPendingTabIndex()
    {
        return this.pendingTabIndex;
    }

    public void SetPendingTabIndex(int value)
    {
        this.pendingTabIndex = value;
    }

    public bool GetIsFaderRunning()
    {
        return this.isFaderRunning;
    }

    public void SetIsFaderRunning(bool value)
    {
        this.isFaderRunning = value;
    }

    /// <summary>
    /// Returns the registered user from the stored license: a fixed table string for an evaluation
    /// license, and empty when there is no user data. With user data, a specific key's value wins;
    /// otherwise each value without the marker string is appended through a format string. Any
    /// exception is logged and whatever was built so far is returned; the license is disposed in
    /// every case.
    /// </summary>
    public static string GetRegisteredUser()
    {
        string str = string.Empty;
        LogicNP.CryptoLicensing.CryptoLicense cryptoLicense = new LogicNP.CryptoLicensing.CryptoLicense();
        try
        {
            try
            {
                // Unlike CreateLicense, no service URL or settings path is set before Load.
                cryptoLicense.ValidationKey = DjController.GetValidationKey();
                cryptoLicense.StorageMode = (LicenseStorageMode)2;
                cryptoLicense.Load();
                if (!cryptoLicense.IsEvaluationLicense())
                {
                    if (cryptoLicense.HasUserData)
                    {
                        Hashtable hashtables = cryptoLicense.ParseUserData(StringTable.oh(-2068239084));
                        if (!hashtables.Contains(StringTable.oh(-2068238100)))
                        {
                            IDictionaryEnumerator enumerator = hashtables.GetEnumerator();
                            try
                            {
                                while (enumerator.MoveNext())
                                {
                                    DictionaryEntry current = (DictionaryEntry)enumerator.Current;
                                    // Values containing the marker are the ones GetLicenseOwner
                                    // picks, so they are left out of the user name.
                                    if (current.Value.ToString().Contains(StringTable.oh(-2068239092)))
                                    {
                                        continue;
                                    }
                                    string[] parts = new string[] { str, string.Format(StringTable.oh(-2068239100), current.Value) };
                                    str = string.Concat(parts);
                                    // Trim runs after each append, so only the outer whitespace of
                                    // the running result is removed.
                                    str = str.Trim();
                                }
                            }
                            finally
                            {
                                if (enumerator is IDisposable disposable)
                                {
                                    disposable.Dispose();
                                }
                            }
                        }
                        else
                        {
                            str = cryptoLicense.ParseUserData(StringTable.oh(-2068239084))[StringTable.oh(-2068238100)].ToString();
                        }
                    }
                }
                else
                {
                    str = StringTable.oh(-2068238869);
                }
            }
            catch (Exception exception)
            {
                DjController.logger.Error(exception);
            }
        }
        finally
        {
            cryptoLicense.Dispose();
        }
        return str;
    }

    /// <summary>
    /// Mirror of GetRegisteredUser with a different key: if that key is present its value is
    /// returned, otherwise a value containing the marker string. Hashtable order is unspecified, so
    /// when several values contain the marker, which one wins is not fixed.
    /// </summary>
    public static string GetLicenseOwner()
    {
        string str = string.Empty;
        LogicNP.CryptoLicensing.CryptoLicense cryptoLicense = new LogicNP.CryptoLicensing.CryptoLicense();
        try
        {
            try
            {
                cryptoLicense.ValidationKey = DjController.GetValidationKey();
                cryptoLicense.StorageMode = (LicenseStorageMode)2;
                cryptoLicense.Load();
                if (!cryptoLicense.IsEvaluationLicense())
                {
                    if (cryptoLicense.HasUserData)
                    {
                        Hashtable hashtables = cryptoLicense.ParseUserData(StringTable.oh(-2068239084));
                        if (!hashtables.Contains(StringTable.oh(-2068239041)))
                        {
                            IDictionaryEnumerator enumerator = hashtables.GetEnumerator();
                            try
                            {
                                while (enumerator.MoveNext())
                                {
                                    DictionaryEntry current = (DictionaryEntry)enumerator.Current;
                                    if (!current.Value.ToString().Contains(StringTable.oh(-2068239092)))
                                    {
                                        continue;
                                    }
                                    // No break: a later match overwrites an earlier one.
                                    str = current.Value.ToString();
                                }
                            }
                            finally
                            {
                                if (enumerator is IDisposable disposable)
                                {
                                    disposable.Dispose();
                                }
                            }
                        }
                        else
                        {
                            str = cryptoLicense.ParseUserData(StringTable.oh(-2068239084))[StringTable.oh(-2068239041)].ToString();
                        }
                    }
                }
                else
                {
                    str = StringTable.oh(-2068238869);
                }
            }
            catch (Exception exception)
            {
                DjController.logger.Error(exception);
            }
        }
        finally
        {
            cryptoLicense.Dispose();
        }
        return str;
    }

    /// <summary>
    /// Reads this machine's code from a fresh license object, without loading a stored license or
    /// setting a key.
    /// </summary>
    public static string GetMachineCode()
    {
        LogicNP.CryptoLicensing.CryptoLicense cryptoLicense = new LogicNP.CryptoLicensing.CryptoLicense();
        string localMachineCodeAsString = cryptoLicense.GetLocalMachineCodeAsString();
        cryptoLicense.Dispose();
        return localMachineCodeAsString;
    }

    /// <summary>
    /// Acts only while the flag set by ResetFader is true: it stops players 0 and 1 and playlist 0,
    /// clears the flag and shuts the fader down. Players 2 to 7 keep playing.
    /// </summary>
    public void StopAllPlayers()
    {
        if (this.GetIsFaderRunning())
        {
            DjController.GetInstance().GetAudioEngine().StopSound(0);
            DjController.GetInstance().GetAudioEngine().StopSound(1);
            DjController.GetInstance().GetAudioEngine().PlayListStop(0, true);
            this.SetIsFaderRunning(false);
            DjController.GetInstance().GetAudioEngine().Fader.Exit();
        }
    }

    /// <summary>
    /// Uses the three-field format when the Hours component is above 0 and the two-field one
    /// otherwise: 1 h 2 min 3 s passes 1, 2, 3, and 3 min 5 s passes 3, 5. Days are not passed, so
    /// 25 hours shows as 1 hour.
    /// </summary>
    public static string FormatDuration(TimeSpan duration)
    {
        if (duration.Hours > 0)
        {
            return string.Format(StringTable.oh(-2068239061), duration.Hours, duration.Minutes, duration.Seconds);
        }
        return string.Format(StringTable.oh(-2068239018), duration.Minutes, duration.Seconds);
    }

    public static void LogInfo(string message)
    {
        DjController.logger.Info(message);
    }

    /// <summary>
    /// A format that doesn't fit args throws FormatException before anything is logged.
    /// </summary>
    public static void LogFormat(string format, object[] args)
    {
        DjController.LogInfo(string.Format(format, args));
    }

    /// <summary>
    /// Works on a clone of the playlist, so items can change the shared list while they are being
    /// armed. Returns true if at least one playing item was armed.
    /// </summary>
    public bool ArmTracks(bool fadeOut, int fadeStep)
    {
        bool armed = false;
        foreach (IJingleItem item in (ArrayList)DjController.GetPlaylistItems().Clone())
        {
            // Only items in the Playing state are stopped and count towards the result.
            if (item.State != JingleState.Playing)
            {
                continue;
            }
            item.Stop(fadeOut, fadeStep);
            armed = true;
        }
        return armed;
    }

    /// <summary>
    /// Maps each of the first NumberOfTabs tab pages' titles to its panel's items. The main form
    /// and its tab control are looked up by name, taking the first match, and each page's first
    /// control must be a JingleDeckPanel. Two tabs with the same title make Add throw; a missing
    /// form, a missing control or too few pages also throw.
    /// </summary>
    public static Dictionary<string, List<IJingleItem>> GetTracksByTab()
    {
        Dictionary<string, List<IJingleItem>> tracksByTab = new Dictionary<string, List<IJingleItem>>();
        TabControl tabControl = Application.OpenForms[StringTable.oh(-2068250109)].Controls.Find(StringTable.oh(-2068248497), true)[0] as TabControl;
        for (int i = 0; Settings.Default.NumberOfTabs > i; i++)
        {
            JingleDeckPanel panel = tabControl.TabPages[i].Controls[0] as JingleDeckPanel;
            tracksByTab.Add(tabControl.TabPages[i].Text, panel.GetButtonItems());
        }
        return tracksByTab;
    }

    /// <summary>
    /// Collects the items of all tabs in tab order and also stores the list as the shared decks
    /// list.
    /// </summary>
    public static List<IJingleItem> GetAllTracks()
    {
        TabControl tabControl = Application.OpenForms[StringTable.oh(-2068250109)].Controls.Find(StringTable.oh(-2068248497), true)[0] as TabControl;
        List<IJingleItem> tracks = new List<IJingleItem>();
        for (int i = 0; Settings.Default.NumberOfTabs > i; i++)
        {
            JingleDeckPanel panel = tabControl.TabPages[i].Controls[0] as JingleDeckPanel;
            tracks.AddRange(panel.GetButtonItems());
        }
        DjController.SetDecks(tracks);
        return tracks;
    }

    /// <summary>
    /// Same walk as GetAllTracks, collecting the buttons; the result replaces the shared tracks
    /// list.
    /// </summary>
    public static List<SoundButton> GetAllClips()
    {
        TabControl tabControl = Application.OpenForms[StringTable.oh(-2068250109)].Controls.Find(StringTable.oh(-2068248497), true)[0] as TabControl;
        List<SoundButton> buttons = new List<SoundButton>();
        for (int i = 0; Settings.Default.NumberOfTabs > i; i++)
        {
            JingleDeckPanel panel = tabControl.TabPages[i].Controls[0] as JingleDeckPanel;
            buttons.AddRange(panel.GetButtons());
        }
        DjController.SetTracks(buttons);
        return buttons;
    }

    /// <summary>
    /// The index is a tab page position, as with an item's DeckIndex in BuildFileSummary.
    /// </summary>
    public static string GetTabTitle(int index)
    {
        return (Application.OpenForms[StringTable.oh(-2068250109)].Controls.Find(StringTable.oh(-2068248497), true)[0] as TabControl).TabPages[index].Text;
    }

    /// <summary>
    /// Copies the collection file and every item's file into targetDirectory, with one subfolder
    /// per tab. Existing targets are skipped with a log line unless overwrite is set; missing
    /// source files are logged and skipped.
    /// </summary>
    public static void ExportCollection(string targetDirectory, bool overwrite)
    {
        Directory.CreateDirectory(targetDirectory);
        // The collection path comes from the main form, cast to MainForm; if that file is missing,
        // only this copy is skipped and the per-tab export still runs.
        string path = (Application.OpenForms[StringTable.oh(-2068250109)] as MainForm).CollectionPath;
        if (File.Exists(path))
        {
            string collectionCopy = System.IO.Path.Combine(targetDirectory, System.IO.Path.GetFileName(path));
            if (File.Exists(collectionCopy) && !overwrite)
            {
                DjController.logger.Info(StringTable.oh(-2068238982) + collectionCopy);
            }
            else
            {
                File.Copy(path, collectionCopy, overwrite);
            }
        }
        // Tabs come from GetTracksByTab, so duplicate tab titles throw before any item is copied.
        foreach (KeyValuePair<string, List<IJingleItem>> tab in DjController.GetTracksByTab())
        {
            foreach (IJingleItem track in tab.Value)
            {
                // Folder name from the tab title, with invalid file-name characters removed and
                // spaces and dots turned into underscores: Intro. Jingles? becomes Intro__Jingles.
                string tabFolder = System.IO.Path.Combine(targetDirectory, string.Join(string.Empty, tab.Key.Split(System.IO.Path.GetInvalidFileNameChars())).Replace(' ', '_').Replace('.', '_'));
                if (string.IsNullOrEmpty(track.Path))
                {
                    continue;
                }
                // Created only for items with a path, so a tab without such items gets no folder.
                Directory.CreateDirectory(tabFolder);
                if (File.Exists(track.Path))
                {
                    string fileName = System.IO.Path.GetFileName(track.Path);
                    string destFileName = System.IO.Path.Combine(tabFolder, fileName);
                    // Two items on one tab with the same file name from different folders map to
                    // one target: the second is skipped, or overwrites the first when overwrite is
                    // set.
                    if (File.Exists(destFileName) && !overwrite)
                    {
                        DjController.logger.Info(StringTable.oh(-2068238982) + destFileName);
                    }
                    else
                    {
                        DjController.logger.Info(string.Concat(new string[] { StringTable.oh(-2068239211), track.Path, StringTable.oh(-2068239231), destFileName }));
                        File.Copy(track.Path, destFileName, overwrite);
                    }
                }
                else
                {
                    DjController.logger.Info(StringTable.oh(-2068239172) + track.Path);
                }
            }
        }
    }

    /// <summary>
    /// Clears the shared totals, then runs AccumulateFileSizes on the thread pool and blocks until
    /// it ends; an exception there surfaces from Wait as an AggregateException.
    /// </summary>
    public static void RefreshTabs()
    {
        DjController.TabHolder holder = new DjController.TabHolder();
        holder.Tabs = Application.OpenForms[StringTable.oh(-2068250109)].Controls.Find(StringTable.oh(-2068248497), true)[0] as TabControl;
        DjController.GetFileSizeTotals().Clear();
        Task.Run(new Action(holder.AccumulateFileSizes)).Wait();
    }

    /// <summary>
    /// Builds a summary keyed by lower-cased extension, plus a total-size key, a count key, a
    /// missing-count key and one key per missing file built from its tab title, item title and
    /// path. Two existing .mp3 files of 1000 and 2000 bytes give .mp3 = 3000, a total size of 3000
    /// and a count of 2. Calling GetAllTracks also refreshes the shared decks list.
    /// </summary>
    public static Dictionary<string, object> BuildFileSummary()
    {
        Dictionary<string, object> summary = new Dictionary<string, object>();
        foreach (IJingleItem track in DjController.GetAllTracks())
        {
            if (string.IsNullOrEmpty(track.Path))
            {
                continue;
            }
            if (File.Exists(track.Path))
            {
                string extension = System.IO.Path.GetExtension(track.Path).ToLower();
                DjController.AddToTotal(summary, extension, new FileInfo(track.Path).Length);
                DjController.AddToTotal(summary, StringTable.oh(-2068239196), new FileInfo(track.Path).Length);
                DjController.AddToTotal(summary, StringTable.oh(-2068239147), 1);
            }
            else
            {
                DjController.AddToTotal(summary, StringTable.oh(-2068239112), 1);
                // The tab title is looked up with DeckIndex as a tab page position.
                DjController.AddToTotal(summary, StringTable.oh(-2068239136) + DjController.GetTabTitle(track.DeckIndex) + StringTable.oh(-2068239339) + track.Title + StringTable.oh(-2068239339) + track.Path, 1);
            }
        }
        return summary;
    }

    /// <summary>
    /// Adds the amount to the running total for the key, or starts a new one. Every stored value is
    /// a boxed long, because amount is a long even for the literal 1, which is what lets the (long)
    /// unboxing cast succeed.
    /// </summary>
    private static void AddToTotal(Dictionary<string, object> totals, string key, long amount)
    {
        if (totals.ContainsKey(key))
        {
            totals.TryGetValue(key, out var value);
            totals[key] = (long)value + amount;
            return;
        }
        totals.Add(key, amount);
    }

    /// <summary>
    /// Sums, over the first NumberOfTabs tabs, what each panel's RelinkMissingFiles returns for
    /// path and relink.
    /// </summary>
    public static int CountMatches(string path, bool relink)
    {
        int totalItems = 0;
        TabControl tabControl = Application.OpenForms[StringTable.oh(-2068250109)].Controls.Find(StringTable.oh(-2068248497), true)[0] as TabControl;
        for (int i = 0; Settings.Default.NumberOfTabs > i; i++)
        {
            JingleDeckPanel panel = tabControl.TabPages[i].Controls[0] as JingleDeckPanel;
            totalItems += panel.RelinkMissingFiles(path, relink);
        }
        return totalItems;
    }

    /// <summary>
    /// Asks each tab's panel to refresh its button states, in tab order.
    /// </summary>
    public static void ReloadAllTabs()
    {
        TabControl tabControl = Application.OpenForms[StringTable.oh(-2068250109)].Controls.Find(StringTable.oh(-2068248497), true)[0] as TabControl;
        for (int i = 0; Settings.Default.NumberOfTabs > i; i++)
        {
            (tabControl.TabPages[i].Controls[0] as JingleDeckPanel).RefreshButtonStates();
        }
    }

    /// <summary>
    /// True when the clipboard text parses as ButtonSettings; invalid JSON or any clipboard error
    /// gives false.
    /// </summary>
    public static bool IsClipboardJson()
    {
        bool flag;
        try
        {
            // Empty text gives no settings without a parse error.
            flag = JsonConvert.DeserializeObject<ButtonSettings>(Clipboard.GetText()) != null;
        }
        catch (Exception)
        {
            flag = false;
        }
        return flag;
    }

    /// <summary>
    /// Reads artist, album and title by loading the file onto a player from NextPlayer and
    /// analysing its tags. It then reads the three common frames and closes the sound, so the
    /// player is free again. Keys are the AudioFileMetaData names.
    /// </summary>
    public static Dictionary<string, string> ReadTags(string path)
    {
        Dictionary<string, string> tags = new Dictionary<string, string>();
        short player = DjController.GetInstance().NextPlayer();
        DjController.GetInstance().GetAudioEngine().LoadSound(player, path, true);
        DjController.GetInstance().GetAudioEngine().TagsReader.ALL_AnalyzeSoundOnPlayer(player);
        tags.Add(AudioFileMetaData.Artist, DjController.GetInstance().GetAudioEngine().TagsReader.ALL_CommonFrameGet(enumTagFields.TAG_FIELD_ARTIST));
        tags.Add(AudioFileMetaData.Album, DjController.GetInstance().GetAudioEngine().TagsReader.ALL_CommonFrameGet(enumTagFields.TAG_FIELD_ALBUM));
        tags.Add(AudioFileMetaData.Title, DjController.GetInstance().GetAudioEngine().TagsReader.ALL_CommonFrameGet(enumTagFields.TAG_FIELD_TITLE));
        DjController.GetInstance().GetAudioEngine().CloseSound(player);
        return tags;
    }

    private sealed partial class TabHolder
    {
        /// <summary>
        /// Set by RefreshTabs before AccumulateFileSizes starts on another thread.
        /// </summary>
        public TabControl Tabs;

        public TabHolder()
        {
        }
    }

    /// <summary>
    /// Signatures for the fade, duck and load methods started with BeginInvoke; EndInvoke is never
    /// called, so their return values and exceptions are not collected.
    /// </summary>
    private delegate void TrackAction(IJingleItem track);

    private delegate void FadeAction(short player, IJingleItem track, int fadeStep);

    private delegate void StopFadeAction(short player, IJingleItem track, int fadeStep);

    private delegate void PauseAction(short player, IJingleItem track);

    private delegate bool TryLoadAction(IJingleItem track, short player);
}
