/*
 * Builds one deck panel per configured tab, links the audio engine's end-of-sound event to the
 * shared DjController, and keeps the collection file in step with the tabs. Opening reads a JSON
 * object whose Items each carry a tab index, name and track list, and pushes each track into the
 * matching button; saving writes the same shape back. Both clear the controller's modified flag
 * and retitle the window, and closing asks about saving only while that flag is set. A shortcut
 * key goes to the selected tab's deck before normal command-key handling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AudioDjStudio;
using Jingle.Enums;
using Newtonsoft.Json.Linq;
using Settings = Jingle.Properties.Settings;

/// <summary>
/// The main window: a tab of sound buttons for each of Settings.NumberOfTabs decks, and the menus
/// that open, save and export the collection and open the other windows.
/// </summary>
public sealed partial class MainForm : Form
{
    /// <summary>
    /// The path of the open collection file; empty until one is opened or saved.
    /// </summary>
    public string CollectionPath = string.Empty;

    /// <summary>
    /// The single engine instance; the constructor hands it to DjController before any deck is
    /// built, and Dispose unhooks its event.
    /// </summary>
    private readonly AudioDjStudio.AudioDjStudio audioEngine;

    public MainForm()
    {
        this.InitializeComponent();
        this.audioEngine = new AudioDjStudio.AudioDjStudio();
        this.audioEngine.SoundDone += new AudioDjStudio.AudioDjStudio.SoundDoneEventHandler(this.AudioEngine_SoundDone);
        DjController.GetInstance().SetAudioEngine(this.audioEngine);
        // Dispose removes this handler again.
        DjController.GetInstance().AddPlaybackHandler(new PlaybackEventHandler(this.Controller_PlaybackEnded));
        // The options reach the controller before any button is built or activated.
        ApplyStartOptions();
        for (int i = 0; i < Settings.Default.NumberOfTabs; i++)
        {
            JingleDeckPanel deck = new JingleDeckPanel { Dock = DockStyle.Fill };
            deck.SetRows(Settings.Default.Rows);
            deck.SetColumns(Settings.Default.Columns);
            // Each deck gets its tab index, the same value the page keeps in Tag and the
            // collection file stores as Index.
            deck.RebuildButtons(i, false);
            deck.ActivateButtons();
            // Tabs start as Deck 1, Deck 2 and so on; an opened file or Rename can replace those
            // names.
            TabPage page = new TabPage("Deck " + (i + 1)) { Tag = i, BackColor = Color.FromArgb(64, 64, 64), ForeColor = Color.White };
            page.Controls.Add(deck);
            this.deckTabs.TabPages.Add(page);
        }
        this.UpdateTitle();
    }

    /// <summary>
    /// The DjController options that the buttons read, from the user's settings.
    /// </summary>
    private static void ApplyStartOptions()
    {
        DjController.SetFadeInOnPlay(Settings.Default.FadeInOnPlay);
        DjController.SetFadeInStepTime(Settings.Default.FadeInStepTime);
        DjController.SetFadeOutOnStop(Settings.Default.FadeOutOnStop);
        DjController.SetFadeOutTime(Settings.Default.FadeOutTime);
        DjController.SetFadingDeckTime(Settings.Default.FadingDeckTime);
        DjController.SetShowClipInfo(Settings.Default.ShowClipInfo);
        DjController.SetHighlightPlaying(Settings.Default.HighlightPlaying);
        DjController.SetStopOthersOnPlay(Settings.Default.StopOthersOnPlay);
    }

    private void UpdateTitle()
    {
        // With no file open the title is just Jingle; after saving to a path, that path follows a
        // dash.
        this.Text = string.IsNullOrEmpty(this.CollectionPath) ? "Jingle" : "Jingle - " + this.CollectionPath;
    }

    /// <summary>
    /// Reads a collection file: each saved tab gives its name to the tab at its index and its tracks
    /// to that tab's buttons in order.
    /// </summary>
    public void OpenCollection(string path)
    {
        // The file must be a JSON object with an Items array; a file of any other shape throws
        // here, before any tab has changed.
        SavedTabs saved = new SavedTabs { Items = new ArrayList((ICollection)JObject.Parse(File.ReadAllText(path))["Items"]) };
        foreach (JObject entry in saved.Items)
        {
            int index = (int)entry["Index"];
            // Entries for tabs beyond those built from NumberOfTabs are skipped; tabs the file
            // does not name keep their name and buttons.
            if (index >= this.deckTabs.TabPages.Count)
            {
                continue;
            }
            TabPage page = this.deckTabs.TabPages[index];
            page.Text = (string)entry["Name"];
            List<SoundButton> buttons = ((JingleDeckPanel)page.Controls[0]).GetButtons();
            JArray tracks = (JArray)entry["Tracks"];
            // Tracks pair with buttons by position, up to the shorter list. With 30 tracks and 24
            // buttons the last 6 tracks are dropped; with 10 tracks, buttons 11 onward keep their
            // settings.
            for (int i = 0; i < tracks.Count && i < buttons.Count; i++)
            {
                buttons[i].LoadSettings(tracks[i].ToString());
                buttons[i].UpdateClipInfo();
            }
        }
        // The modified flag is cleared only after every button is loaded and the tabs are
        // reloaded, so a freshly opened collection starts unmodified.
        DjController.ReloadAllTabs();
        DjController.SetIsModified(false);
        this.CollectionPath = path;
        this.UpdateTitle();
    }

    /// <summary>
    /// Writes every tab, with its index, name and each button's settings, to the collection file.
    /// </summary>
    public void SaveCollection(string path)
    {
        SavedTabs saved = new SavedTabs { Items = new ArrayList() };
        JArray items = new JArray();
        // One entry per built tab, in tab order, so an entry's Index is the tab's position at save
        // time.
        for (int i = 0; i < this.deckTabs.TabPages.Count; i++)
        {
            DeckTab tab = new DeckTab();
            tab.SetTabIndex(i);
            tab.SetTabName(this.deckTabs.TabPages[i].Text);
            tab.SetTabTracks(((JingleDeckPanel)this.deckTabs.TabPages[i].Controls[0]).GetButtonItems());
            saved.Items.Add(tab);
            JArray tracks = new JArray();
            foreach (IJingleItem track in tab.GetTabTracks())
            {
                // Each track is stored as the parsed object of the button's Serialize output, the
                // same text LoadSettings reads on open; the cast requires every item to be a
                // SoundButton.
                tracks.Add(JObject.Parse(((SoundButton)track).Serialize()));
            }
            items.Add(new JObject { ["Index"] = tab.GetTabIndex(), ["Name"] = tab.GetTabName(), ["Tracks"] = tracks });
        }
        // A throw from the write ends the method, so the flag and the path change only after the
        // file is written.
        File.WriteAllText(path, new JObject { ["Items"] = items }.ToString());
        DjController.SetIsModified(false);
        this.CollectionPath = path;
        this.UpdateTitle();
    }

    /// <summary>
    /// Saves to the open file, or asks for one; false when the user cancels.
    /// </summary>
    private bool Save(bool askForFile)
    {
        // Save As always asks; plain Save asks only while no file is open.
        if (askForFile || string.IsNullOrEmpty(this.CollectionPath))
        {
            if (this.collectionSaveFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return false;
            }
            // SaveCollection also sets CollectionPath, so later plain saves reuse the chosen file.
            this.SaveCollection(this.collectionSaveFileDialog.FileName);
            return true;
        }
        this.SaveCollection(this.CollectionPath);
        return true;
    }

    private void OpenMenuItem_Click(object sender, EventArgs e)
    {
        if (this.collectionOpenFileDialog.ShowDialog(this) == DialogResult.OK)
        {
            this.OpenCollection(this.collectionOpenFileDialog.FileName);
        }
    }

    private void SaveMenuItem_Click(object sender, EventArgs e)
    {
        this.Save(false);
    }

    private void SaveAsMenuItem_Click(object sender, EventArgs e)
    {
        this.Save(true);
    }

    private void FilesMenuItem_Click(object sender, EventArgs e)
    {
        using (FileCopyForm form = new FileCopyForm())
        {
            form.ShowDialog(this);
        }
    }

    private void RecordMenuItem_Click(object sender, EventArgs e)
    {
        using (RecorderForm form = new RecorderForm())
        {
            form.ShowDialog(this);
        }
    }

    private void ExitMenuItem_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void RenameTabMenuItem_Click(object sender, EventArgs e)
    {
        string name = this.deckTabs.SelectedTab.Text;
        // The name starts as the tab's current text and comes back through ref; only OK applies it
        // and marks the collection modified.
        if (InputDialog.ShowInputDialog("Rename Tab", "Name of the tab:", ref name) == DialogResult.OK)
        {
            this.deckTabs.SelectedTab.Text = name;
            this.deckTabs.Invalidate();
            DjController.SetIsModified(true);
        }
    }

    private void FaderModeMenuItem_Click(object sender, EventArgs e)
    {
        // CheckOnClick has already flipped Checked by the time this runs, so Checked holds the new
        // mode. Turning the mode on resets the fader; turning it off stops every player.
        DjController.SetIsFaderActive(this.faderModeMenuItem.Checked);
        if (this.faderModeMenuItem.Checked)
        {
            DjController.GetInstance().ResetFader();
        }
        else
        {
            DjController.GetInstance().StopAllPlayers();
        }
    }

    private void AboutMenuItem_Click(object sender, EventArgs e)
    {
        using (Form about = new Form())
        {
            about.Text = "About";
            about.ClientSize = new Size(676, 393);
            about.FormBorderStyle = FormBorderStyle.FixedDialog;
            about.MaximizeBox = false;
            about.MinimizeBox = false;
            about.ShowInTaskbar = false;
            about.StartPosition = FormStartPosition.CenterParent;
            about.Controls.Add(new InfoPanel { Dock = DockStyle.Fill });
            about.ShowDialog(this);
        }
    }

    private void LicenceMenuItem_Click(object sender, EventArgs e)
    {
        string licence = "Registered user: " + DjController.GetRegisteredUser() + Environment.NewLine
            + "Licence owner: " + DjController.GetLicenseOwner() + Environment.NewLine
            + "Machine code: " + DjController.GetMachineCode() + Environment.NewLine
            + "Evaluation licence: " + (DjController.IsEvaluationLicense() ? "yes" : "no");
        if (MessageBox.Show(this, licence + Environment.NewLine + Environment.NewLine + "Deactivate the licence on this machine?", "Licence", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
        {
            MessageBox.Show(this, DjController.ValidateAndDeactivate() ? "The licence was deactivated." : "The licence could not be deactivated.", "Licence");
        }
    }

    /// <summary>
    /// A key that a button of the selected tab has as its shortcut plays that button.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // With no selected tab, or a page whose first control is not a deck, the key goes on to
        // normal handling.
        JingleDeckPanel deck = this.deckTabs.SelectedTab == null ? null : this.deckTabs.SelectedTab.Controls[0] as JingleDeckPanel;
        if (deck != null && deck.HasShortcut(keyData))
        {
            // For a key that a button claims, base handling is skipped, whatever the deck returns.
            return deck.TriggerShortcut(keyData);
        }
        return base.ProcessCmdKey(ref msg, keyData);
    }

    private void AudioEngine_SoundDone(object sender, SoundDoneEventArgs e)
    {
        // Hands the engine's player index to the controller, which raises its playback event for
        // the handler added in the constructor.
        DjController.GetInstance().RaisePlaybackEvent(new PlaybackEventArgs(e.nPlayerIndex));
    }

    /// <summary>
    /// Runs on the UI thread, where the engine raises its events: the item that was playing on the
    /// player whose sound ended goes to Ending, and its deck then stops it.
    /// </summary>
    private void Controller_PlaybackEnded(object sender, PlaybackEventArgs args)
    {
        // The loop runs over a clone, so a change to the playlist while states change cannot
        // disturb it.
        foreach (IJingleItem item in (ArrayList)DjController.GetPlaylistItems().Clone())
        {
            // Only an item still Playing changes; a paused or stopped item on the same player
            // stays as it is.
            if (item.PlayerID == args.PlayerID && item.State == JingleState.Playing)
            {
                item.State = JingleState.Ending;
            }
        }
    }

    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (!DjController.GetIsModified())
        {
            return;
        }
        DialogResult answer = MessageBox.Show(this, "Save the changes to the collection?", "Jingle", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        // Closing is called off on Cancel, or on Yes when the save dialog is cancelled; No closes
        // without saving.
        e.Cancel = answer == DialogResult.Cancel || (answer == DialogResult.Yes && !this.Save(false));
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Once these are unhooked, the engine and the shared controller no longer hold this
            // form's handlers after it is disposed.
            this.audioEngine.SoundDone -= new AudioDjStudio.AudioDjStudio.SoundDoneEventHandler(this.AudioEngine_SoundDone);
            DjController.GetInstance().RemovePlaybackHandler(new PlaybackEventHandler(this.Controller_PlaybackEnded));
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
}
