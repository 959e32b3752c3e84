/*
 * Each instance is a WinForms button tile that holds one audio clip, or a trigger for the
 * controller's global fade, and starts, pauses, resumes and stops it through the shared
 * DjController and its audio engine. Play chooses its action from the current State and PlayMode.
 * A stopped tile takes the next player index and is loaded with an optional fade, and in Duck,
 * Solo or stop-others setups the other items in the controller's shared playlist are faded or
 * stopped. Every State assignment goes through the setter, which raises StateChanged, while back
 * colours driven by timers show playing (blink) and a global-fade pulse. Clip settings come from
 * files and their tags, from the engine's silence detection, and from JSON produced by Serialize
 * and read back by LoadSettings; most of these changes mark the controller as modified.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using AudioDjStudio;
using Jingle.Enums;
using Jingle.Properties;
using Newtonsoft.Json;
using NLog;

/// <summary>
/// Implementing IJingleItem lets the controller's playlist hold this tile and call State, Stop,
/// IsDucked and the fade-out settings on it like any other item.
/// </summary>
public sealed class SoundButton : DialogButton, IJingleItem
{
    private static readonly Logger _logger = LogManager.GetLogger("ButtonBase");

    private Color _playButtonColor = Color.Firebrick;
    private Color _pauseButtonColor = Color.Green;
    private Color _blinkButtonColor = Color.Red;
    /// <summary>
    /// Backing field of IdleColor: the colour the tile returns to after blinking, stopping or a
    /// pulse. PlayWithFade, PlayOnPlayer and StartPulse capture it from ButtonColor when they
    /// begin.
    /// </summary>
    private Color _lastColor;
    private int _gridPosition;
    private string path;
    /// <summary>
    /// Written on every mouse down by SoundButton_MouseDown; Play reads it to tell a middle click
    /// (pause) from any other click (stop).
    /// </summary>
    private MouseButtons _mouseButtons;
    /// <summary>
    /// Created in InitializeComponent and owned by components, with a 300 ms interval and
    /// FadeBlink_Tick as its handler.
    /// </summary>
    private System.Windows.Forms.Timer mouseHeldTimer;
    /// <summary>
    /// Set to this tile on right button down and cleared on right button up, so OnMouseMove only
    /// starts a drag while a right press that began on this tile is still held.
    /// </summary>
    private SoundButton rightDragSource;
    /// <summary>
    /// Backing delegate for the StateChanged event; it is null while there are no subscribers.
    /// </summary>
    private ButtonActionCallback _stateChanged;
    private IContainer components;
    private string lengthString;
    private string statusText;
    private string id;
    private JinglePlayType _internalPlayMode;
    private int _pitch;
    private int _tempo;
    private int _rate;
    private bool loop;
    private bool alternate;
    private bool fadeInOverride;
    private bool fadeOutOverride;
    private bool isDucked;
    private int _fadeInOverrideDuration;
    private int _fadeOutOverrideDuration;
    private Keys _shortCut;
    private bool useForGlobalFade;
    private bool highlighted;
    /// <summary>
    /// Starts as Stopped so that a freshly created tile takes the start branch of Play.
    /// </summary>
    private JingleState currentStatus = JingleState.Stopped;
    /// <summary>
    /// -1 means no player is assigned; Stop sets it back to -1 after handing the tile to the
    /// controller.
    /// </summary>
    private short playerId = -1;
    /// <summary>
    /// -1 means unset for both positions. LoadFile sets StartPosition to 0, ClearTags puts both
    /// back to -1, and UpdateClipInfo uses only EndPosition &gt; 0 to choose the trimmed length.
    /// </summary>
    private int startPosition = -1;
    private int endPosition = -1;
    private System.Timers.Timer fadeBlinkTimer = new System.Timers.Timer();
    /// <summary>
    /// pulseTimer limits how long fadeBlinkTimer runs: StartPulse sets its interval, and
    /// PulseTimer_Tick ends the pulse on its second tick.
    /// </summary>
    private System.Timers.Timer pulseTimer = new System.Timers.Timer();
    /// <summary>
    /// Lets PulseTimer_Tick skip its first tick; it is true again whenever no pulse is running.
    /// </summary>
    private bool toggleFade = true;
    private readonly DjController PlayerMgr = DjController.GetInstance();
    /// <summary>
    /// 100 is the neutral volume: ClipDuration adds a "Vol:" entry only when Amplify differs from
    /// it, and ClearTags resets it to 100.
    /// </summary>
    private int _amplify = 100;
    private int _deckIndex = -1;
    /// <summary>
    /// The label always exists so that the ClipDuration and UseForGlobalFade setters can write to
    /// it, but OnCreateControl adds it to the tile only when clip info is shown.
    /// </summary>
    private Label lblLength = new Label();
    private System.Timers.Timer blinkTimer = new System.Timers.Timer();

    public SoundButton()
    {
        DoubleBuffered = true;
        InitializeComponent();
        // Each instance gets a new GUID. Serialize does not store Id and LoadSettings does not set
        // it, so a reloaded tile gets a different Id.
        this.Id = Guid.NewGuid().ToString();
        base.AllowDrop = true;
        // The play blink and the pulse blink both alternate every 300 ms; pulseTimer gets its
        // interval later, in StartPulse.
        blinkTimer.Interval = 300;
        blinkTimer.Elapsed += new ElapsedEventHandler(BlinkTimer_Tick);
        fadeBlinkTimer.Interval = 300;
        fadeBlinkTimer.Elapsed += new ElapsedEventHandler(FadeBlinkTimer_Tick);
        pulseTimer.Elapsed += new ElapsedEventHandler(PulseTimer_Tick);
        // The ticks change the colour, so they run on the button's own thread.
        blinkTimer.SynchronizingObject = this;
        fadeBlinkTimer.SynchronizingObject = this;
        pulseTimer.SynchronizingObject = this;
    }

    public Color PlayColor
    {
        get
        {
            return this._playButtonColor;
        }
        set
        {
            this._playButtonColor = value;
        }
    }

    public Color PauseColor
    {
        get
        {
            return this._pauseButtonColor;
        }
        set
        {
            this._pauseButtonColor = value;
        }
    }

    public Color IdleColor
    {
        get
        {
            return this._lastColor;
        }
        set
        {
            this._lastColor = value;
        }
    }

    protected override void OnMouseDown(MouseEventArgs mevent)
    {
        if (mevent.Button == System.Windows.Forms.MouseButtons.Right)
        {
            this.rightDragSource = this;
        }
        base.OnMouseDown(mevent);
    }

    protected override void OnMouseUp(MouseEventArgs mevent)
    {
        if (mevent.Button == System.Windows.Forms.MouseButtons.Right)
        {
            this.rightDragSource = null;
        }
        base.OnMouseUp(mevent);
    }

    /// <summary>
    /// A drag starts only while the right button is held, the tile is Stopped, and there is
    /// something to move: a path or the global-fade role.
    /// </summary>
    protected override void OnMouseMove(MouseEventArgs mevent)
    {
        if (mevent.Button == System.Windows.Forms.MouseButtons.Right && this.rightDragSource != null && this.State == JingleState.Stopped && (!string.IsNullOrEmpty(this.Path) || this.UseForGlobalFade))
        {
            // The tile itself is the drag data, so the drop target receives the whole SoundButton;
            // DoDragDrop does not return until the drop finishes.
            base.DoDragDrop(this.rightDragSource, DragDropEffects.Move);
        }
        base.OnMouseMove(mevent);
    }

    public event ButtonActionCallback StateChanged
    {
        // MethodImplOptions.Synchronized locks on the instance, so concurrent subscribe and
        // unsubscribe calls do not lose each other's changes to the delegate.
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            this._stateChanged = (ButtonActionCallback)Delegate.Combine(this._stateChanged, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            this._stateChanged = (ButtonActionCallback)Delegate.Remove(this._stateChanged, value);
        }
    }

    /// <summary>
    /// If there are no subscribers, nothing is stored here. The State setter has stored the value
    /// itself right before this call.
    /// </summary>
    private void OnStateChanged(PlaybackStateEventArgs e)
    {
        if (this._stateChanged != null)
        {
            this.currentStatus = e.PlayState;
            this._stateChanged(this, e);
        }
    }

    /// <summary>
    /// Only files whose extension IsAudioFile accepts are loaded; any other file is logged and the
    /// tile is left as it was.
    /// </summary>
    public void LoadFile(string sPath)
    {
        try
        {
            var fi = new FileInfo(sPath);
            if (!DjController.IsAudioFile(fi.Extension))
            {
                _logger.Warn("Invalid file {0} dropped", sPath);
                return;
            }

            // ClearTags resets every setting first, so a loaded file starts with Default play
            // mode, no loop, and neutral pitch, tempo, rate and volume. Because of that reset, the
            // ClipDuration set below gets no "[ ... ]" prefix.
            ClearTags();
            Font = DjController.LoadFont((float)Settings.Default.ButtonFontSize);
            TextColor = Color.Black;
            ButtonColor = Color.White;
            Path = sPath;
            Title = DjController.GetDisplayTitle(sPath);
            UseForGlobalFade = false;
            // StartPosition becomes 0 while EndPosition stays at -1 from ClearTags, so
            // UpdateClipInfo later shows the full engine duration rather than a trimmed length.
            StartPosition = 0;
            string duration = PlayerMgr.GetAudioEngine().GetFormattedSoundFileDuration(sPath);

            // The regex removes a dot and the digits that follow it, so an input of "03:25.48"
            // becomes "03:25".
            ClipDuration = Regex.Replace(duration, "\\.[0-9]*", string.Empty);

            // Tag reading borrows the next player index, loads the file on it, analyses the file,
            // reads the frames and closes the player again. The title becomes "artist - title"
            // only when some tag was found; otherwise the display title from GetDisplayTitle
            // stays.
            if (Settings.Default.UseMp3ID3v1Title)
            {
                short nPlayerIndex = PlayerMgr.NextPlayer();
                PlayerMgr.GetAudioEngine().LoadSound(nPlayerIndex, Path, true);
                enumTagAvailable result = PlayerMgr.GetAudioEngine().TagsReader.ALL_AnalyzeSoundOnPlayer(nPlayerIndex);
                string artist = PlayerMgr.GetAudioEngine().TagsReader.ALL_CommonFrameGet(enumTagFields.TAG_FIELD_ARTIST);
                PlayerMgr.GetAudioEngine().TagsReader.ALL_CommonFrameGet(enumTagFields.TAG_FIELD_ALBUM);
                string title = PlayerMgr.GetAudioEngine().TagsReader.ALL_CommonFrameGet(enumTagFields.TAG_FIELD_TITLE);
                PlayerMgr.GetAudioEngine().CloseSound(nPlayerIndex);
                if (result != enumTagAvailable.TAG_FLAG_NONE)
                {
                    Title = string.Format("{0} - {1}", artist, title);
                }
            }
            Refresh();
        }
        catch (Exception ex)
        {
            _logger.Error(ex);
            ClearTags();
        }
    }

    /// <summary>
    /// Play runs on the button's own thread: the thread-pool thread only hands it over.
    /// </summary>
    public async void PlayAsync()
    {
        await Task.Run(new Action(PlayInBackground));
    }

    /// <summary>
    /// The action depends on State. Playing: a middle click pauses, any other click stops with the
    /// fade-out settings and, for a Duck tile, fades ducked items back in. Paused: resume. Stopped:
    /// start on the next player according to PlayMode. The fade settings are the controller
    /// defaults unless the tile's override flag is set, and an override duration of 0 turns the
    /// fade off.
    /// </summary>
    public void Play()
    {
        //Check if file is Global 
        if (UseForGlobalFade)
        {
            // A global-fade tile plays no clip of its own. It asks the controller to arm tracks
            // with the fading deck time, pulses only if that call returns true, and never touches
            // the playlist.
            if (DjController.GetInstance().ArmTracks(true, DjController.GetFadingDeckTime()))
            {
                StartPulse();
            }
            return;
        }
        else if (string.IsNullOrEmpty(Path))
        {
            return;
        }

        bool isFadingIn = DjController.GetFadeInOnPlay();
        bool isFadingOut;


        int fadeInTime = DjController.GetFadeInStepTime();
        if (FadeInOverride)
        {
            // For example, an override duration of 0 gives no fade-in, and 500 gives a fade-in
            // with fadeInTime 500 in whatever unit the controller's fade-in step time uses.
            isFadingIn = FadeInOverrideDuration > 0 ? true : false;
            fadeInTime = FadeInOverrideDuration;
        }

        // isFadingOut and fadeOutTime are passed to Stop.
        isFadingOut = DjController.GetFadeOutOnStop();
        int fadeOutTime = DjController.GetFadeOutTime();
        if (FadeOutOverride)
        {
            isFadingOut = FadeOutOverrideDuration > 0 ? true : false;
            fadeOutTime = FadeOutOverrideDuration;
        }

        if (this.Path != null)
        {
            // The tile joins the shared playlist before any branch runs, so the duck and
            // stop-others loops can see it; every failed start removes it again.
            if (!DjController.GetPlaylistItems().Contains(this))
            {
                DjController.GetPlaylistItems().Add(this);
            }

            if (this.State == JingleState.Playing)
            {
                if (_mouseButtons == MouseButtons.Middle)
                {
                    if (this.State == JingleState.Paused)
                    {
                        this.Resume(false);
                    }
                    else
                    {
                        this.Pause(false);
                    }
                }
                else
                {
                    // isFadingOut and fadeOutTime here already include this tile's own override.
                    this.Stop(isFadingOut, fadeOutTime);
                    if (this.PlayMode == JinglePlayType.Duck)
                    {
                        // The loop runs over a copy, so a change to the shared ArrayList during
                        // the loop does not invalidate its enumerator.
                        foreach (IJingleItem item in (ArrayList)DjController.GetPlaylistItems().Clone())
                        {
                            if (!item.Equals(this) && item.State == JingleState.Playing && item.IsDucked)
                            {
                                DjController.GetInstance().FadeInTrack(item);
                            }
                        }
                    }
                }
            }
            else if (this.State == JingleState.Paused)
            {
                this.Resume(false);
            }
            else if (this.State == JingleState.Stopped)
            {
                // A pId of -1 is treated as "no player" in the Solo/stop-others branch and in the
                // default branch; the Mix and Duck branches pass it straight to PlayWithFade.
                short pId = DjController.GetInstance().NextPlayer();
                if (PlayMode == JinglePlayType.Mix)
                {
                    // Mix starts this tile without affecting any other item; if the start fails,
                    // the tile leaves the playlist.
                    if (PlayWithFade(isFadingIn, fadeInTime, pId))
                    {
                        if (DjController.GetHighlightPlaying())
                        {
                            SetHighlighted(true);
                            return;
                        }
                    }
                    else
                    {
                        DjController.GetPlaylistItems().Remove(this);
                    }
                    return;
                }
                else if (this.PlayMode == JinglePlayType.Duck)
                {
                    if (!this.PlayWithFade(isFadingIn, fadeInTime, pId))
                    {
                        DjController.GetPlaylistItems().Remove(this);
                        return;
                    }
                    if (DjController.GetHighlightPlaying())
                    {
                        this.SetHighlighted(true);
                    }
                    // Once a Duck tile is playing, every other playing item in the playlist is
                    // handed to FadeOutTrack.
                    foreach (IJingleItem item2 in (ArrayList)DjController.GetPlaylistItems().Clone())
                    {
                        if (!item2.Equals(this) && item2.State == JingleState.Playing)
                        {
                            DjController.GetInstance().FadeOutTrack(item2);
                        }
                    }
                    return;
                }
                // This path runs when StopOthersOnPlay is on or the tile is Solo. It starts this tile
                // and then stops the others.
                if (DjController.GetStopOthersOnPlay() || PlayMode == JinglePlayType.Solo)
                {
                    if (pId != -1)
                    {
                        if (PlayMode == JinglePlayType.Solo)
                        {
                            // Solo ignores each item's own settings: every item it stops fades out
                            // with a time of 30.
                            isFadingOut = true;
                            fadeOutTime = 30;
                        }
                        // The copy is taken before this tile starts. It contains this tile (added
                        // above), which the Equals check skips.
                        ArrayList currentPlayList = (ArrayList)DjController.GetPlaylistItems().Clone();
                        if (!PlayWithFade(isFadingIn, fadeInTime, pId))
                        {
                            DjController.GetPlaylistItems().Remove(this);
                            return;
                        }
                        if (DjController.GetHighlightPlaying())
                        {
                            SetHighlighted(true);
                        }

                        foreach (IJingleItem playList in currentPlayList)
                        {
                            // Mix tiles keep playing through stop-others or Solo starts.
                            if (!playList.Equals(this) && playList.State == JingleState.Playing && playList.PlayMode != JinglePlayType.Mix)
                            {
                                // In stop-others mode, each stopped item uses its own fade-out
                                // settings from GetFadeOutSettings. This overwrites the locals
                                // item by item.
                                if (PlayMode != JinglePlayType.Solo)
                                {
                                    List<KeyValuePair<string, object>> value = GetFadeOutSettings(playList);
                                    isFadingOut = (bool)value[0].Value;
                                    fadeOutTime = (int)value[1].Value;
                                }
                                playList.Stop(isFadingOut, fadeOutTime);
                            }
                        }
                    }
                    else
                    {
                        DjController.GetPlaylistItems().Remove(this);
                        return;
                    }
                }
                else if (pId != -1)
                {
                    if (!PlayWithFade(isFadingIn, fadeInTime, pId))
                    {
                        _logger.Info("PlayerManager error Starting button on player {0}", pId);
                        DjController.GetPlaylistItems().Remove(this);
                        return;
                    }
                    if (DjController.GetHighlightPlaying())
                    {
                        SetHighlighted(true);
                        return;
                    }
                }
                else
                {
                    DjController.GetPlaylistItems().Remove(this);
                }
            }
        }
    }

    /// <summary>
    /// Returns two pairs in fixed order: index 0 is the bool "Fadeout" and index 1 is the int
    /// "FadeoutTime". Play reads them by index, so the order must stay. With an override duration
    /// of 0, the fade is off but the time stays at the controller default, whereas Play sets the
    /// time to 0 in that case.
    /// </summary>
    private List<KeyValuePair<string, object>> GetFadeOutSettings(IJingleItem item)
    {
        List<KeyValuePair<string, object>> result = new List<KeyValuePair<string, object>>();
        bool isFadingOut = DjController.GetFadeOutOnStop();
        int fadeOutTime = DjController.GetFadeOutTime();
        if (item.FadeOutOverride)
        {
            if (item.FadeOutOverrideDuration > 0)
            {
                isFadingOut = true;
                fadeOutTime = item.FadeOutOverrideDuration;
            }
            else
            {
                isFadingOut = false;
            }
        }
        result.Add(new KeyValuePair<string, object>("Fadeout", isFadingOut));
        result.Add(new KeyValuePair<string, object>("FadeoutTime", fadeOutTime));
        return result;
    }

    /// <summary>
    /// On success the State becomes Playing, which raises StateChanged. The current colour is kept
    /// as IdleColor, the tile turns PlayColor and starts blinking. On failure the tile is left
    /// unchanged and false is returned.
    /// </summary>
    public bool PlayWithFade(bool isFadeIn, int fadeInTime, short pId)
    {
        if (this.PlayerMgr.LoadAndPlay(this, isFadeIn, fadeInTime, pId))
        {
            this.State = JingleState.Playing;
            this.IdleColor = this.ButtonColor;
            this.ButtonColor = this.PlayColor;
            this.blinkTimer.Enabled = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Makes the same state and colour changes as PlayWithFade, but the track is started through
    /// PlayTrackOnDeck on player pId.
    /// </summary>
    public bool PlayOnPlayer(bool isFadeIn, short pId)
    {
        if (this.PlayerMgr.PlayTrackOnDeck(this, pId))
        {
            this.State = JingleState.Playing;
            this.IdleColor = this.ButtonColor;
            this.ButtonColor = this.PlayColor;
            this.blinkTimer.Enabled = true;
            return true;
        }
        return false;
    }

    public void Stop(bool isFadeOut)
    {
        // A fade time of 0 is passed on to the controller unchanged.
        this.Stop(isFadeOut, 0);
    }

    public void Stop(bool isFadeOut, int fadeOutTime)
    {
        // The blink stops before the colour is set, so the stop colour is not toggled away
        // afterwards.
        this.blinkTimer.Enabled = false;
        if (isFadeOut)
        {
            // With a fade the tile shows pink and the FadingOut state; without one it goes
            // straight back to IdleColor and Stopped.
            this.ButtonColor = Color.Pink;
            this.State = JingleState.FadingOut;
        }
        else
        {
            this.ButtonColor = this.IdleColor;
            this.State = JingleState.Stopped;
        }
        this.PlayerMgr.StopOrFade(this, isFadeOut, fadeOutTime);
        // PlayerID is cleared only after StopOrFade, so the controller still sees the tile's
        // player during the call.
        this.PlayerID = -1;
    }

    /// <summary>
    /// With withFade, the track fades out and pauses and the State is left unchanged. Only the
    /// colour changes to the pause colour.
    /// </summary>
    public void Pause(bool withFade)
    {
        this.blinkTimer.Stop();
        this.ButtonColor = this.PauseColor;
        if (withFade)
        {
            this.PlayerMgr.PauseWithFade(this);
            return;
        }
        this.State = JingleState.Paused;
        this.PlayerMgr.PauseTrack(this);
    }

    /// <summary>
    /// This turns the play colour and blinking back on before the audio resumes. withFade picks a
    /// fade-in resume.
    /// </summary>
    public void Resume(bool withFade)
    {
        this.ButtonColor = this.PlayColor;
        this.State = JingleState.Playing;
        this.blinkTimer.Start();
        if (withFade)
        {
            this.PlayerMgr.ResumeWithFade(this);
            return;
        }
        this.PlayerMgr.ResumeTrack(this);
    }

    /// <summary>
    /// Changes only the State (raising StateChanged) and the colour. No controller call is made, so
    /// any audio on the player is left as it is.
    /// </summary>
    public void Stop()
    {
        this.State = JingleState.Stopped;
        this.ButtonColor = this.IdleColor;
    }

    public void ClearTags()
    {
        // A null Path makes Play return early and prevents a right-drag, unless the tile is later
        // given the global-fade role.
        this.Path = null;
        this.TextColor = Color.Silver;
        this.ButtonColor = Color.White;
        this.Font = DjController.LoadFont(8f);
        this.StartPosition = -1;
        this.EndPosition = -1;
        this.Title = Resources.ButtonText;
        this.ClipDuration = null;
        this.StatusText = null;
        // The field is set directly, bypassing the State setter, so clearing raises no
        // StateChanged.
        this.currentStatus = JingleState.Stopped;
        this.UseForGlobalFade = false;
        this.Loop = false;
        this.PlayMode = JinglePlayType.Default;
        this.FadeInOverride = false;
        this.FadeInOverrideDuration = 0;
        this.FadeOutOverride = false;
        this.FadeOutOverrideDuration = 0;
        this.Shortcut = Keys.None;
        this.Pitch = 0;
        this.Tempo = 0;
        this.Rate = 0;
        this.Amplify = 100;
        this.StatusIconIndex = -1;
        this.StatusIconAlignment = ContentAlignment.TopRight;
        Refresh();
        DjController.SetIsModified(true);
    }

    public void ShowProperties()
    {
        // The edit dialog receives this tile and is shown modally, so this call returns only after
        // the dialog closes.
        JingleEditDialog dialog = new JingleEditDialog(this);
        dialog.ShowDialog();
    }

    [Category("Appearance"), Bindable(true), DefaultValue("Color.Black")]
    public Color TextColor
    {
        get
        {
            return base.ForeColor;
        }
        set
        {
            base.ForeColor = value;
        }
    }

    [DefaultValue("Color.Gray"), Bindable(true), Category("Appearance")]
    public Color ButtonColor
    {
        get
        {
            return BackColor;
        }
        set
        {
            BackColor = value;
        }
    }

    [DefaultValue("-1"), Bindable(true), Category("Appearance")]
    public int GridPosition
    {
        get
        {
            return this._gridPosition;
        }
        set
        {
            this._gridPosition = value;
        }
    }

    [DefaultValue("Title"), Bindable(true), Category("Appearance")]
    public string Title
    {
        get
        {
            return this.Text;
        }
        set
        {
            this.Text = value;
        }
    }

    /// <summary>
    /// The setter builds the label text from the flags as they are at the moment it is set, so set
    /// ClipDuration after them. For example, Loop on, PlayMode Duck, Amplify 80 and value "03:25"
    /// give the label "[ Looping | Duck | Vol: 80 | ] 03:25". The getter returns only the raw
    /// value.
    /// </summary>
    public string ClipDuration
    {
        get
        {
            return this.lengthString;
        }
        set
        {
            this.lengthString = value;
            string state = string.Empty;
            state += (Loop) ? "Looping | " : string.Empty;
            state += (PlayMode == JinglePlayType.Duck) ? "Duck | " : string.Empty;
            state += (PlayMode == JinglePlayType.Mix) ? "Mix | " : string.Empty;
            state += (PlayMode == JinglePlayType.Solo) ? "Solo | " : string.Empty;
            state += (Pitch != 0) ? "Pitch: " + Pitch.ToString() + " | " : string.Empty;
            state += (Amplify != 100) ? "Vol: " + Amplify.ToString() + " | " : string.Empty;
            state += (Tempo != 0) ? "Tempo: " + Tempo.ToString() + " | " : string.Empty;
            state += (Rate != 0) ? "Rate: " + Rate.ToString() + " | " : string.Empty;
            if (!string.IsNullOrEmpty(state))
            {
                // TrimEnd removes only the trailing space, so the last " |" separator stays inside
                // the brackets.
                state = "[ " + state.TrimEnd() + " ] ";
            }
            lblLength.Text = state + value;
        }
    }

    public string StatusText
    {
        get
        {
            return this.statusText;
        }
        set
        {
            this.statusText = value;
        }
    }

    public string Path
    {
        get
        {
            return this.path;
        }
        set
        {
            this.path = value;
        }
    }

    public short PlayerID { get { return playerId; } set { playerId = value; } }

    public JingleState State
    {
        get
        {
            return this.currentStatus;
        }
        set
        {
            // The new state is stored before the handlers run, so subscribers read the new State
            // and a state that a handler sets in turn (Ending to Stopped) is the one that stays.
            this.currentStatus = value;
            this.OnStateChanged(new PlaybackStateEventArgs(value));
        }
    }

    public double Duration { get { return 0; } }

    public double Position { get { return 0; } }

    public int StartPosition
    {
        get
        {
            return this.startPosition;
        }
        set
        {
            this.startPosition = value;
        }
    }

    public int EndPosition
    {
        get
        {
            return this.endPosition;
        }
        set
        {
            this.endPosition = value;
        }
    }

    public MouseButtons LastMouseButton
    {
        get
        {
            return this._mouseButtons;
        }
        set
        {
            this._mouseButtons = value;
        }
    }

    public Font TitleFont
    {
        get
        {
            return this.Font;
        }
        set
        {
            this.Font = value;
        }
    }

    public string Id
    {
        get
        {
            return this.id;
        }
        set
        {
            this.id = value;
        }
    }

    public JinglePlayType PlayMode
    {
        get
        {
            return this._internalPlayMode;
        }
        set
        {
            this._internalPlayMode = value;
        }
    }

    public int Pitch
    {
        get
        {
            return this._pitch;
        }
        set
        {
            this._pitch = value;
        }
    }

    public int Tempo
    {
        get
        {
            return this._tempo;
        }
        set
        {
            this._tempo = value;
        }
    }

    public int Rate
    {
        get
        {
            return this._rate;
        }
        set
        {
            this._rate = value;
        }
    }

    public int Amplify
    {
        get
        {
            return this._amplify;
        }
        set
        {
            this._amplify = value;
        }
    }

    public bool Loop
    {
        get
        {
            return this.loop;
        }
        set
        {
            this.loop = value;
        }
    }

    public bool Alternate
    {
        get
        {
            return this.alternate;
        }
        set
        {
            this.alternate = value;
        }
    }

    public bool FadeInOverride
    {
        get
        {
            return this.fadeInOverride;
        }
        set
        {
            this.fadeInOverride = value;
        }
    }

    public bool FadeOutOverride
    {
        get
        {
            return this.fadeOutOverride;
        }
        set
        {
            this.fadeOutOverride = value;
        }
    }

    public bool UseForGlobalFade
    {
        get
        {
            return this.useForGlobalFade;
        }
        set
        {
            this.useForGlobalFade = value;
            // A global-fade tile has no clip, so its length label is hidden; any other tile shows
            // it.
            if (value)
            {
                lblLength.Visible = false;
                return;
            }
            lblLength.Visible = true;
        }
    }

    public bool IsDucked
    {
        get
        {
            return this.isDucked;
        }
        set
        {
            this.isDucked = value;
        }
    }

    public int FadeInOverrideDuration
    {
        get
        {
            return this._fadeInOverrideDuration;
        }
        set
        {
            this._fadeInOverrideDuration = value;
        }
    }

    public int FadeOutOverrideDuration
    {
        get
        {
            return this._fadeOutOverrideDuration;
        }
        set
        {
            this._fadeOutOverrideDuration = value;
        }
    }

    public Keys Shortcut
    {
        get
        {
            return this._shortCut;
        }
        set
        {
            this._shortCut = value;
        }
    }

    public int DeckIndex
    {
        get
        {
            return this._deckIndex;
        }
        set
        {
            this._deckIndex = value;
        }
    }

    public bool IsHighlighted
    {
        get
        {
            return this.highlighted;
        }
    }

    /// <summary>
    /// Icon index 1 marks the highlight. Clearing resets the icon only if it is still 1, so another
    /// icon, such as index 0 from UpdateClipInfo, is kept.
    /// </summary>
    public void SetHighlighted(bool value)
    {
        this.highlighted = value;
        if (value)
        {
            this.StatusIconIndex = 1;
            this.StatusIconAlignment = ContentAlignment.TopRight;
            return;
        }
        if (this.StatusIconIndex == 1)
        {
            this.StatusIconIndex = -1;
        }
    }

    /// <summary>
    /// The length label is built and added only when the controller shows clip info.
    /// </summary>
    protected override void OnCreateControl()
    {
        // When the controller shows clip info, the length label is configured and added to the
        // tile; otherwise it is never added.
        if (DjController.GetShowClipInfo())
        {
            lblLength.AutoSize = false;
            lblLength.Size = new Size(250, 15);
            lblLength.TextAlign = ContentAlignment.MiddleRight;
            // The 250-pixel label sits 6 pixels in from the right edge and 20 pixels up from the
            // bottom. The bottom-right anchor keeps it there when the tile is resized.
            lblLength.Location = new Point(this.Size.Width - 256, this.Size.Height - 20);
            lblLength.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lblLength.BackColor = Color.Transparent;
            lblLength.Font = DjController.LoadFont(8f);
            // The label covers part of the tile, so its mouse-enter and mouse-leave events are
            // passed on to the tile's own handlers, and a left click on it is treated as a click
            // on the tile.
            lblLength.MouseDown += new MouseEventHandler(LblLength_MouseDown);
            lblLength.MouseEnter += new EventHandler(Ctrl_MouseEnter);
            lblLength.MouseLeave += new EventHandler(Ctrl_MouseLeave);
            base.Controls.Add(lblLength);
        }
        base.OnCreateControl();
    }

    private void Ctrl_MouseLeave(object sender, EventArgs e)
    {
        base.OnMouseLeave(e);
    }

    private void Ctrl_MouseEnter(object sender, EventArgs e)
    {
        base.OnMouseEnter(e);
    }

    private void LblLength_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            this.Focus();
            // Focus comes first, so the tile holds focus when its click runs, just as it would
            // after a direct click.
            this.PerformClick();
        }
    }

    /// <summary>
    /// Alternates between PlayColor and IdleColor on each tick; from any other colour it goes to
    /// PlayColor.
    /// </summary>
    private void BlinkTimer_Tick(object sender, ElapsedEventArgs e)
    {
        if (this.ButtonColor == this.PlayColor)
        {
            this.ButtonColor = this.IdleColor;
        }
        else
        {
            this.ButtonColor = this.PlayColor;
        }
    }

    public override string ToString()
    {
        return string.Format("Button-Title: {0}, ID: {1}, PlayerID: {2}, State: {3}", new object[] { this.Title, this.Id, this.PlayerID, this.State });
    }

    public string Serialize()
    {
        // Id, State, PlayerID, DeckIndex, IsDucked and Alternate are not stored, so a reloaded
        // tile starts Stopped with a new Id.
        ButtonSettings b = new ButtonSettings()
        {
            Title = this.Title,
            Path = this.Path,
            ButtonColor = this.ButtonColor,
            StartPosition = this.StartPosition,
            EndPosition = this.EndPosition,
            TitleFont = this.TitleFont,
            TextColor = this.TextColor,
            UseForGlobalFade = this.UseForGlobalFade,
            Pitch = this.Pitch,
            Rate = this.Rate,
            Tempo = this.Tempo,
            Amplify = this.Amplify,
            PlayMode = this.PlayMode,
            Loop = this.Loop,
            ClipDuration = this.ClipDuration,
            Shortcut = this.Shortcut,
            FadeInOverride = this.FadeInOverride,
            FadeInOverrideDuration = this.FadeInOverrideDuration,
            FadeOutOverride = this.FadeOutOverride,
            FadeOutOverrideDuration = this.FadeOutOverrideDuration
        };
        return JsonConvert.SerializeObject(b);
    }

    public void LoadSettings(string data)
    {
        ButtonSettings b = JsonConvert.DeserializeObject<ButtonSettings>(data);
        this.Title = b.Title;
        this.Path = b.Path;
        this.ButtonColor = b.ButtonColor;
        this.StartPosition = b.StartPosition;
        this.EndPosition = b.EndPosition;
        // Only the stored font's size is used; DjController.LoadFont builds the font from that
        // size.
        this.TitleFont = DjController.LoadFont(b.TitleFont.Size);
        this.TextColor = b.TextColor;
        this.UseForGlobalFade = b.UseForGlobalFade;
        this.Pitch = b.Pitch;
        this.Rate = b.Rate;
        this.Tempo = b.Tempo;
        this.Amplify = b.Amplify;
        this.PlayMode = b.PlayMode;
        this.Loop = b.Loop;
        // ClipDuration is set after Loop, PlayMode, Pitch, Rate, Tempo and Amplify, so the label
        // prefix reflects the loaded values.
        this.ClipDuration = b.ClipDuration;
        this.Shortcut = b.Shortcut;
        this.FadeInOverride = b.FadeInOverride;
        this.FadeInOverrideDuration = b.FadeInOverrideDuration;
        this.FadeOutOverride = b.FadeOutOverride;
        this.FadeOutOverrideDuration = b.FadeOutOverrideDuration;
        Refresh();
        DjController.SetIsModified(true);
    }

    protected override void Dispose(bool disposing)
    {
        // The three System.Timers timers are created with new and never added to components, so
        // they are disposed here one by one.
        if (disposing && (components != null))
        {
            components.Dispose();
            blinkTimer.Dispose();
            fadeBlinkTimer.Dispose();
            pulseTimer.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.mouseHeldTimer = new System.Windows.Forms.Timer(this.components);
        this.SuspendLayout();
        // 
        // mouseHeldTimer
        // 
        this.mouseHeldTimer.Interval = 300;
        this.mouseHeldTimer.Tick += new System.EventHandler(this.FadeBlink_Tick);
        // 
        // SoundButton
        // 
        this.BackColor = System.Drawing.Color.Gainsboro;
        this.Size = new System.Drawing.Size(250, 200);
        this.Text = "Button Title";
        this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SoundButton_MouseDown);
        this.ResumeLayout(false);
    }

    private void SoundButton_MouseDown(object sender, MouseEventArgs e)
    {
        // Keeps the last pressed button for Play, which may run later through PlayAsync after the
        // click.
        this._mouseButtons = e.Button;
    }

    /// <summary>
    /// The tag read runs on a pool thread, and the await resumes on the UI context before Title is
    /// set. Unlike LoadFile, the title becomes "artist - title" even when no tags were found.
    /// </summary>
    public async void RefreshTitleAsync()
    {
        if (!string.IsNullOrEmpty(Path))
        {
            string t = await Task.Run(new Func<string>(ReadTagTitle));
            this.Title = t;
        }
    }

    /// <summary>
    /// Handles the engine's SilencePositionAvailable event. It unsubscribes itself and closes the
    /// analysing player, so one subscription is handled once.
    /// </summary>
    public void OnSilencePosition(object source, SilencePositionEventArgs e)
    {
        StartPosition = e.nInitialSilencePos;
        EndPosition = e.nFinalSilencePos;
        // The positions are used as milliseconds; for example, 500 and 3500 give a 3000 ms clip,
        // which is then formatted by DjController.FormatDuration.
        TimeSpan timeSpan = new TimeSpan(0, 0, 0, 0, EndPosition - StartPosition);
        ClipDuration = DjController.FormatDuration(timeSpan);
        Refresh();
        PlayerMgr.GetAudioEngine().CloseSound(e.nPlayerIndex);
        PlayerMgr.GetAudioEngine().SilencePositionAvailable -= OnSilencePosition;
        DjController.SetIsModified(true);
    }

    public void UpdateClipInfo()
    {
        if (string.IsNullOrEmpty(Path))
        {
            return;
        }

        // Icon index 0 marks a missing file and -1 clears the icon, which also removes a highlight
        // icon (index 1).
        if (File.Exists(Path))
        {
            StatusIconIndex = -1;
        }
        else
        {
            StatusIconIndex = 0;
        }

        // A positive EndPosition means the clip was trimmed, so the length shown is EndPosition
        // minus StartPosition; otherwise the engine's full file duration is shown, with its
        // fractional part removed.
        if (EndPosition > 0)
        {
            TimeSpan timeSpan = new TimeSpan(0, 0, 0, 0, EndPosition - StartPosition);
            ClipDuration = DjController.FormatDuration(timeSpan);
        }
        else
        {
            string result2 = PlayerMgr.GetAudioEngine().GetFormattedSoundFileDuration(Path);
            ClipDuration = Regex.Replace(result2, "\\.[0-9]*", string.Empty);
        }
        Refresh();
        DjController.SetIsModified(true);
    }

    /// <summary>
    /// Runs on mouseHeldTimer's ticks and alternates between the blink red and IdleColor.
    /// </summary>
    private void FadeBlink_Tick(object sender, EventArgs e)
    {
        if (this.ButtonColor == _blinkButtonColor)
        {
            this.ButtonColor = IdleColor;
        }
        else
        {
            this.ButtonColor = _blinkButtonColor;
        }
    }

    /// <summary>
    /// The first tick only flips toggleFade. The second tick ends the pulse, so the blink runs for
    /// about two intervals: 4 s with a fading deck time of 40. Resetting toggleFade to true makes the next
    /// pulse behave the same way.
    /// </summary>
    private void PulseTimer_Tick(object sender, ElapsedEventArgs e)
    {
        if (toggleFade)
        {
            toggleFade = false;
            return;
        }

        StopPulse();
        toggleFade = true;
        pulseTimer.Enabled = false;
    }

    private void FadeBlinkTimer_Tick(object sender, ElapsedEventArgs e)
    {
        if (ButtonColor == _blinkButtonColor)
        {
            // ToArgb compares only colour values. When the idle colour is the blink red itself,
            // the pulse alternates red with black so that it stays visible.
            if (IdleColor.ToArgb() == _blinkButtonColor.ToArgb())
            {
                ButtonColor = Color.Black;
            }
            else
            {
                ButtonColor = IdleColor;
            }
        }
        else
        {
            ButtonColor = _blinkButtonColor;
        }
    }

    /// <summary>
    /// The current colour is kept as IdleColor before blinking starts, so StopPulse can restore it.
    /// A fading deck time of 0 would give a pulse interval of 0, which System.Timers.Timer does not
    /// accept.
    /// </summary>
    public void StartPulse()
    {
        IdleColor = ButtonColor;
        fadeBlinkTimer.Enabled = true;
        // The result is in milliseconds, and integer division truncates it. For example, a
        // fading deck time of 40 gives 40 * 100 / 2 = 2000 ms.
        pulseTimer.Interval = (DjController.GetFadingDeckTime() * 100) / 2;
        pulseTimer.Enabled = true;
    }

    private void StopPulse()
    {
        // The blink stops before the colour is restored, so the tile ends the pulse on IdleColor.
        fadeBlinkTimer.Enabled = false;
        ButtonColor = IdleColor;
    }

    private void PlayInBackground()
    {
        // Invoke runs Play on the tile's UI thread and blocks the pool thread until Play returns.
        Invoke(new Action(Play));
    }

    /// <summary>
    /// Runs on a pool thread through RefreshTitleAsync. It borrows the next player index for the
    /// tag read and closes the player again before returning "artist - title".
    /// </summary>
    private string ReadTagTitle()
    {
        short nPlayerIndex = PlayerMgr.NextPlayer();
        PlayerMgr.GetAudioEngine().LoadSound(nPlayerIndex, Path, true);
        PlayerMgr.GetAudioEngine().TagsReader.ALL_AnalyzeSoundOnPlayer(nPlayerIndex);
        string artist = PlayerMgr.GetAudioEngine().TagsReader.ALL_CommonFrameGet(enumTagFields.TAG_FIELD_ARTIST);
        string title = PlayerMgr.GetAudioEngine().TagsReader.ALL_CommonFrameGet(enumTagFields.TAG_FIELD_TITLE);
        PlayerMgr.GetAudioEngine().CloseSound(nPlayerIndex);
        DjController.SetIsModified(true);
        return string.Format("{0} - {1}", artist, title);
    }

}
