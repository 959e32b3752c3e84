using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using Jingle.Enums;
using Jingle.Controls;
using Jingle.Properties;
using NLog;

public sealed class JingleDeckPanel : UserControl
{
    private IContainer components;
    private ButtonGrid CurrentTableButtonLayoutPanel;
    private ImageList _ImageList;
    private ContextMenuStrip ContextMenuStrip1;
    private ToolStripMenuItem MenuItemShowProperties;
    private ToolStripSeparator ToolStripSeparator1;
    private ToolStripMenuItem MenuItemPath;
    private ToolStripSeparator ToolStripSeparator2;
    private ToolStripMenuItem MenuItemCopy;
    private ToolStripMenuItem MenuItemPaste;
    private ToolStripSeparator ToolStripSeparator3;
    private ToolStripMenuItem MenuItemChangeColor;
    private ToolStripMenuItem editTextColourToolStripMenuItem;
    private ToolStripMenuItem MenuItemFillPageColor;
    private ToolStripMenuItem MenuItemFillPage;
    private ToolStripSeparator ToolStripSeparator4;
    private ToolStripMenuItem MenuItemPasteTitle;
    private ToolStripMenuItem useArtistToolStripMenuItem;
    private ToolStripMenuItem MenuItemSilence;
    private ToolStripSeparator ToolStripSeparator5;
    private ToolStripMenuItem MenuItemEmptyTitle;
    private ToolStripSeparator ToolStripSeparator6;
    private ToolStripMenuItem MenuItemFading;
    private ToolStripMenuItem useTitleToolStripMenuItem;
    private ToolStripMenuItem useAlbumToolStripMenuItem;
    private ToolStripMenuItem useAlbumArtistToolStripMenuItem;
    private ToolStripMenuItem useAlbumTitleArtistToolStripMenuItem;
    private ToolStripMenuItem useFileNameToolStripMenuItem;
    private OpenFileDialog jingleOpenFileDialog;
    private ColorDialog ColorDialog1;
    private ToolStripMenuItem MenuItemFadeOut;
    private ToolStripMenuItem PlayModeToolStripMenuItem;
    private ToolStripMenuItem MenuRestart;
    private ToolStripMenuItem MenuMix;
    private ToolStripMenuItem MenuIgnoreDeckSettings;
    private ToolStripMenuItem MenuDuck;
    private int _maxButtonsPerPage;
    private readonly DjController _djController = DjController.GetInstance();
    private int _columns = 7;

    public JingleDeckPanel()
    {
        InitializeComponent();
    }

    private static Logger _Logger = LogManager.GetLogger("TableLayout.Designer");

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JingleDeckPanel));
        this._ImageList = new System.Windows.Forms.ImageList(this.components);
        this.CurrentTableButtonLayoutPanel = new ButtonGrid();
        this.ContextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.MenuItemShowProperties = new System.Windows.Forms.ToolStripMenuItem();
        this.ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.MenuItemPath = new System.Windows.Forms.ToolStripMenuItem();
        this.ToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.MenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
        this.MenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
        this.ToolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
        this.MenuItemChangeColor = new System.Windows.Forms.ToolStripMenuItem();
        this.editTextColourToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.MenuItemFillPageColor = new System.Windows.Forms.ToolStripMenuItem();
        this.MenuItemFillPage = new System.Windows.Forms.ToolStripMenuItem();
        this.ToolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
        this.PlayModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.MenuRestart = new System.Windows.Forms.ToolStripMenuItem();
        this.MenuMix = new System.Windows.Forms.ToolStripMenuItem();
        this.MenuIgnoreDeckSettings = new System.Windows.Forms.ToolStripMenuItem();
        this.MenuDuck = new System.Windows.Forms.ToolStripMenuItem();
        this.MenuItemPasteTitle = new System.Windows.Forms.ToolStripMenuItem();
        this.useArtistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.useTitleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.useAlbumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.useAlbumArtistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.useAlbumTitleArtistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.useFileNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.MenuItemSilence = new System.Windows.Forms.ToolStripMenuItem();
        this.ToolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
        this.MenuItemFadeOut = new System.Windows.Forms.ToolStripMenuItem();
        this.MenuItemEmptyTitle = new System.Windows.Forms.ToolStripMenuItem();
        this.ToolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
        this.MenuItemFading = new System.Windows.Forms.ToolStripMenuItem();
        this.jingleOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
        this.ColorDialog1 = new System.Windows.Forms.ColorDialog();
        this.ContextMenuStrip1.SuspendLayout();
        this.SuspendLayout();
        // 
        // _ImageList
        // 
        this._ImageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("_ImageList.ImageStream");
        this._ImageList.TransparentColor = System.Drawing.Color.Transparent;
        this._ImageList.Images.SetKeyName(0, "Image0");
        this._ImageList.Images.SetKeyName(1, "Image1");
        this._ImageList.Images.SetKeyName(2, "Image2");
        // 
        // CurrentTableButtonLayoutPanel
        // 
        this.CurrentTableButtonLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.CurrentTableButtonLayoutPanel.Location = new System.Drawing.Point(10, 10);
        this.CurrentTableButtonLayoutPanel.Name = "CurrentTableButtonLayoutPanel";
        this.CurrentTableButtonLayoutPanel.Size = new System.Drawing.Size(511, 360);
        this.CurrentTableButtonLayoutPanel.TabIndex = 0;
        // 
        // ContextMenuStrip1
        // 
        this.ContextMenuStrip1.ImageScalingSize = new System.Drawing.Size(28, 28);
        this.ContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.MenuItemShowProperties,
        this.ToolStripSeparator1,
        this.MenuItemPath,
        this.ToolStripSeparator2,
        this.MenuItemCopy,
        this.MenuItemPaste,
        this.ToolStripSeparator3,
        this.MenuItemChangeColor,
        this.editTextColourToolStripMenuItem,
        this.MenuItemFillPageColor,
        this.MenuItemFillPage,
        this.ToolStripSeparator4,
        this.PlayModeToolStripMenuItem,
        this.MenuItemPasteTitle,
        this.MenuItemSilence,
        this.ToolStripSeparator5,
        this.MenuItemFadeOut,
        this.MenuItemEmptyTitle,
        this.ToolStripSeparator6,
        this.MenuItemFading});
        this.ContextMenuStrip1.Name = "ContextMenuStrip1";
        this.ContextMenuStrip1.Size = new System.Drawing.Size(198, 370);
        this.ContextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenu_Opening);
        // 
        // MenuItemShowProperties
        // 
        this.MenuItemShowProperties.Name = "MenuItemShowProperties";
        this.MenuItemShowProperties.Size = new System.Drawing.Size(197, 22);
        this.MenuItemShowProperties.Text = "&Properties";
        this.MenuItemShowProperties.Click += new System.EventHandler(this.ContextMenu_Properties);
        // 
        // ToolStripSeparator1
        // 
        this.ToolStripSeparator1.Name = "ToolStripSeparator1";
        this.ToolStripSeparator1.Size = new System.Drawing.Size(194, 6);
        // 
        // MenuItemPath
        // 
        this.MenuItemPath.Name = "MenuItemPath";
        this.MenuItemPath.Size = new System.Drawing.Size(197, 22);
        this.MenuItemPath.Text = "&Path...";
        this.MenuItemPath.Click += new System.EventHandler(this.MenuItemPath_Click);
        // 
        // ToolStripSeparator2
        // 
        this.ToolStripSeparator2.Name = "ToolStripSeparator2";
        this.ToolStripSeparator2.Size = new System.Drawing.Size(194, 6);
        // 
        // MenuItemCopy
        // 
        this.MenuItemCopy.Name = "MenuItemCopy";
        this.MenuItemCopy.Size = new System.Drawing.Size(197, 22);
        this.MenuItemCopy.Text = "&Copy";
        this.MenuItemCopy.Click += new System.EventHandler(this.ContextMenu_Copy);
        // 
        // MenuItemPaste
        // 
        this.MenuItemPaste.Name = "MenuItemPaste";
        this.MenuItemPaste.Size = new System.Drawing.Size(197, 22);
        this.MenuItemPaste.Text = "Paste &Button";
        this.MenuItemPaste.Click += new System.EventHandler(this.ContextMenu_Paste);
        // 
        // ToolStripSeparator3
        // 
        this.ToolStripSeparator3.Name = "ToolStripSeparator3";
        this.ToolStripSeparator3.Size = new System.Drawing.Size(194, 6);
        // 
        // MenuItemChangeColor
        // 
        this.MenuItemChangeColor.Name = "MenuItemChangeColor";
        this.MenuItemChangeColor.Size = new System.Drawing.Size(197, 22);
        this.MenuItemChangeColor.Text = "Edit &Background Colour";
        this.MenuItemChangeColor.Click += new System.EventHandler(this.ContextMenu_ChangeColor);
        // 
        // editTextColourToolStripMenuItem
        // 
        this.editTextColourToolStripMenuItem.Name = "editTextColourToolStripMenuItem";
        this.editTextColourToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
        this.editTextColourToolStripMenuItem.Text = "&Edit Text Colour";
        this.editTextColourToolStripMenuItem.Click += new System.EventHandler(this.ContextMenu_EditTextColor);
        // 
        // MenuItemFillPageColor
        // 
        this.MenuItemFillPageColor.Name = "MenuItemFillPageColor";
        this.MenuItemFillPageColor.Size = new System.Drawing.Size(197, 22);
        this.MenuItemFillPageColor.Text = "Fill &Page Backgrounds";
        this.MenuItemFillPageColor.Click += new System.EventHandler(this.MenuItemFillPageColor_Click);
        // 
        // MenuItemFillPage
        // 
        this.MenuItemFillPage.Name = "MenuItemFillPage";
        this.MenuItemFillPage.Size = new System.Drawing.Size(197, 22);
        this.MenuItemFillPage.Text = "Fill &Page Text";
        this.MenuItemFillPage.Click += new System.EventHandler(this.MenuItemFillPage_Click);
        // 
        // ToolStripSeparator4
        // 
        this.ToolStripSeparator4.Name = "ToolStripSeparator4";
        this.ToolStripSeparator4.Size = new System.Drawing.Size(194, 6);
        // 
        // PlayModeToolStripMenuItem
        // 
        this.PlayModeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.MenuRestart,
        this.MenuMix,
        this.MenuIgnoreDeckSettings,
        this.MenuDuck});
        this.PlayModeToolStripMenuItem.Name = "PlayModeToolStripMenuItem";
        this.PlayModeToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
        this.PlayModeToolStripMenuItem.Text = "Play Mode";
        // 
        // MenuRestart
        // 
        this.MenuRestart.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.MenuRestart.Name = "MenuRestart";
        this.MenuRestart.Size = new System.Drawing.Size(180, 22);
        this.MenuRestart.Text = "Default (Restart)";
        this.MenuRestart.Click += new System.EventHandler(this.PlayMode_Default);
        // 
        // MenuMix
        // 
        this.MenuMix.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.MenuMix.Name = "MenuMix";
        this.MenuMix.Size = new System.Drawing.Size(180, 22);
        this.MenuMix.Text = "Mix";
        this.MenuMix.Click += new System.EventHandler(this.PlayMode_Mix);
        // 
        // MenuIgnoreDeckSettings
        // 
        this.MenuIgnoreDeckSettings.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.MenuIgnoreDeckSettings.Name = "MenuIgnoreDeckSettings";
        this.MenuIgnoreDeckSettings.Size = new System.Drawing.Size(180, 22);
        this.MenuIgnoreDeckSettings.Text = "Solo";
        this.MenuIgnoreDeckSettings.Click += new System.EventHandler(this.PlayMode_Solo);
        // 
        // MenuDuck
        // 
        this.MenuDuck.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.MenuDuck.Name = "MenuDuck";
        this.MenuDuck.Size = new System.Drawing.Size(180, 22);
        this.MenuDuck.Text = "Duck";
        this.MenuDuck.Click += new System.EventHandler(this.PlayMode_Duck);
        // 
        // MenuItemPasteTitle
        // 
        this.MenuItemPasteTitle.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.useArtistToolStripMenuItem,
        this.useTitleToolStripMenuItem,
        this.useAlbumToolStripMenuItem,
        this.useAlbumArtistToolStripMenuItem,
        this.useAlbumTitleArtistToolStripMenuItem,
        this.useFileNameToolStripMenuItem});
        this.MenuItemPasteTitle.Name = "MenuItemPasteTitle";
        this.MenuItemPasteTitle.Size = new System.Drawing.Size(197, 22);
        this.MenuItemPasteTitle.Text = "&Paste";
        // 
        // useArtistToolStripMenuItem
        // 
        this.useArtistToolStripMenuItem.Name = "useArtistToolStripMenuItem";
        this.useArtistToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
        this.useArtistToolStripMenuItem.Text = "Use &Artist";
        this.useArtistToolStripMenuItem.Click += new System.EventHandler(this.UseArtist_Click);
        // 
        // useTitleToolStripMenuItem
        // 
        this.useTitleToolStripMenuItem.Name = "useTitleToolStripMenuItem";
        this.useTitleToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
        this.useTitleToolStripMenuItem.Text = "Use &Title";
        this.useTitleToolStripMenuItem.Click += new System.EventHandler(this.UseTitle_Click);
        // 
        // useAlbumToolStripMenuItem
        // 
        this.useAlbumToolStripMenuItem.Name = "useAlbumToolStripMenuItem";
        this.useAlbumToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
        this.useAlbumToolStripMenuItem.Text = "Use Al&bum";
        this.useAlbumToolStripMenuItem.Click += new System.EventHandler(this.UseAlbum_Click);
        // 
        // useAlbumArtistToolStripMenuItem
        // 
        this.useAlbumArtistToolStripMenuItem.Name = "useAlbumArtistToolStripMenuItem";
        this.useAlbumArtistToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
        this.useAlbumArtistToolStripMenuItem.Text = "Use Album - Artist";
        this.useAlbumArtistToolStripMenuItem.Click += new System.EventHandler(this.UseAlbumArtist_Click);
        // 
        // useAlbumTitleArtistToolStripMenuItem
        // 
        this.useAlbumTitleArtistToolStripMenuItem.Name = "useAlbumTitleArtistToolStripMenuItem";
        this.useAlbumTitleArtistToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
        this.useAlbumTitleArtistToolStripMenuItem.Text = "Use Album - Title - Artist";
        this.useAlbumTitleArtistToolStripMenuItem.Click += new System.EventHandler(this.UseAlbumTitleArtist_Click);
        // 
        // useFileNameToolStripMenuItem
        // 
        this.useFileNameToolStripMenuItem.Name = "useFileNameToolStripMenuItem";
        this.useFileNameToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
        this.useFileNameToolStripMenuItem.Text = "Use &Filename";
        this.useFileNameToolStripMenuItem.Click += new System.EventHandler(this.UseFileName_Click);
        // 
        // MenuItemSilence
        // 
        this.MenuItemSilence.Name = "MenuItemSilence";
        this.MenuItemSilence.Size = new System.Drawing.Size(197, 22);
        this.MenuItemSilence.Text = "Detect Intro and Outro &Duration";
        this.MenuItemSilence.Click += new System.EventHandler(this.ContextMenu_DetectAndSetSilence);
        // 
        // ToolStripSeparator5
        // 
        this.ToolStripSeparator5.Name = "ToolStripSeparator5";
        this.ToolStripSeparator5.Size = new System.Drawing.Size(194, 6);
        // 
        // MenuItemFadeOut
        // 
        this.MenuItemFadeOut.Name = "MenuItemFadeOut";
        this.MenuItemFadeOut.Size = new System.Drawing.Size(197, 22);
        this.MenuItemFadeOut.Text = "St&op";
        this.MenuItemFadeOut.Click += new System.EventHandler(this.ContextMenu_Stop);
        // 
        // MenuItemEmptyTitle
        // 
        this.MenuItemEmptyTitle.Name = "MenuItemEmptyTitle";
        this.MenuItemEmptyTitle.Size = new System.Drawing.Size(197, 22);
        this.MenuItemEmptyTitle.Text = "&Empty Button";
        this.MenuItemEmptyTitle.Click += new System.EventHandler(this.MenuItemEmptyTitle_Click);
        // 
        // ToolStripSeparator6
        // 
        this.ToolStripSeparator6.Name = "ToolStripSeparator6";
        this.ToolStripSeparator6.Size = new System.Drawing.Size(194, 6);
        // 
        // MenuItemFading
        // 
        this.MenuItemFading.Name = "MenuItemFading";
        this.MenuItemFading.Size = new System.Drawing.Size(197, 22);
        this.MenuItemFading.Text = "Fading &Deck";
        this.MenuItemFading.Click += new System.EventHandler(this.MenuItemFading_Click);
        // 
        // JingleDeckPanel
        // 
        this.Controls.Add(this.CurrentTableButtonLayoutPanel);
        this.Name = "JingleDeckPanel";
        this.Padding = new System.Windows.Forms.Padding(10);
        this.Size = new System.Drawing.Size(531, 380);
        this.ContextMenuStrip1.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    public void TrimToDeckSize()
    {
        int numberOfButtons = CurrentTableButtonLayoutPanel.Controls.Count;
        int maxButtonsPerPage = _maxButtonsPerPage;

        if (numberOfButtons > maxButtonsPerPage)
        {
            for (int i = numberOfButtons; i > maxButtonsPerPage; i--)
            {
                CurrentTableButtonLayoutPanel.Controls.RemoveAt(i - 1);
            }

            CurrentTableButtonLayoutPanel.RebuildLayout();
            CurrentTableButtonLayoutPanel.Refresh();
        }
    }

    public void RefreshButtonStates()
    {
        foreach (SoundButton DeckButton in CurrentTableButtonLayoutPanel.Controls)
        {
            if (!string.IsNullOrEmpty(DeckButton.Path))
            {
                if (File.Exists(DeckButton.Path))
                {
                    DeckButton.Status = JingleStatus.Normal;
                }
                else
                {
                    DeckButton.TextAlignment = ContentAlignment.TopRight;
                    DeckButton.Status = JingleStatus.Missing;
                }
            }
        }
    }

    public int RelinkMissingFiles(string folderPath, bool forceSearchForAllFiles)
    {

        var count = 0;

        foreach (SoundButton DeckButton in CurrentTableButtonLayoutPanel.Controls)
        {
            if (!string.IsNullOrEmpty(DeckButton.Path) &&
                (!File.Exists(DeckButton.Path) | forceSearchForAllFiles))
            {
                var foundFile = Directory.GetFiles(folderPath,
                    Path.GetFileName(DeckButton.Path),
                    SearchOption.AllDirectories);

                if (foundFile.Length != 0)
                {
                    _Logger.Info("Found " + foundFile[0]);
                    DeckButton.Path = foundFile[0];
                    DjController.SetIsModified(true);

                    count++;

                    DeckButton.Status = JingleStatus.Normal;
                }
                else
                {
                    DeckButton.TextAlignment = ContentAlignment.TopRight;
                    DeckButton.Status = JingleStatus.Missing;
                    _Logger.Info("File " + Path.GetFileName(DeckButton.Path) + " not found in folder: " +
                                 folderPath);
                }
            }
        }

        return count;
    }

    public List<SoundButton> GetButtons()
    {
        var deckButtons = new List<SoundButton>();

        foreach (SoundButton FlyControl in CurrentTableButtonLayoutPanel.Controls)
            deckButtons.Add(FlyControl);

        return deckButtons;
    }

    public List<IJingleItem> GetButtonItems()
    {
        var jingleData = new List<IJingleItem>();

        foreach (IJingleItem FlyControl in CurrentTableButtonLayoutPanel.Controls)
            jingleData.Add(FlyControl);

        return jingleData;
    }

    public void AccumulateFileSizes()
    {
        string fileExtension;

        foreach (SoundButton DeckButton in CurrentTableButtonLayoutPanel.Controls)
        {
            if (!string.IsNullOrEmpty(DeckButton.Path))
            {
                if (File.Exists(DeckButton.Path))
                {
                    fileExtension = Path.GetExtension(DeckButton.Path).ToLower();
                    if (DjController.GetFileSizeTotals().ContainsKey(fileExtension))
                    {
                        _ = DjController.GetFileSizeTotals().TryGetValue(fileExtension, out var currentValue);
                        DjController.GetFileSizeTotals()[fileExtension] =
                            currentValue + new FileInfo(DeckButton.Path).Length;
                    }
                    else
                    {
                        DjController.GetFileSizeTotals().Add(fileExtension, new FileInfo(DeckButton.Path).Length);
                    }
                }
                else if (DjController.GetFileSizeTotals().ContainsKey(Resources.MissingJingle))
                {
                    _ = DjController.GetFileSizeTotals().TryGetValue(Resources.MissingJingle, out var currentValue);
                    DjController.GetFileSizeTotals()[Resources.MissingJingle] = currentValue + 1;
                }
                else
                {
                    DjController.GetFileSizeTotals().Add(Resources.MissingJingle, 1);
                }
            }
        }
    }

    public void ActivateButtons()
    {
        foreach (SoundButton DeckButton in CurrentTableButtonLayoutPanel.Controls)
        {
            DjController.GetDecks().Add(DeckButton);

            if (!string.IsNullOrEmpty(DeckButton.Path) || DeckButton.UseForGlobalFade)
                DeckButton.Font = DjController.LoadFont((float)Settings.Default.ButtonFontSize);
        }

        CurrentTableButtonLayoutPanel.Refresh();
    }

    public bool HasShortcut(Keys KeyData)
    {
        foreach (var DeckButton in CurrentTableButtonLayoutPanel.Controls)
        {
            if (((IJingleItem)DeckButton).Shortcut == KeyData)
                return true;
        }

        return false;
    }

    public bool TriggerShortcut(Keys KeyData)
    {
        foreach (IJingleItem DeckButton in CurrentTableButtonLayoutPanel.Controls)
        {
            if (DeckButton.Shortcut == KeyData)
            {
                DeckButton.Play();
                return true;
            }
        }

        return false;
    }

    public void RebuildButtons(int deckIndex, bool dontClear)
    {
        CurrentTableButtonLayoutPanel.SuspendLayout();

        if (!dontClear)
        {
            CurrentTableButtonLayoutPanel.Controls.Clear();
        }

        for (var i = 0; i < _maxButtonsPerPage; i++)
        {
            var toAdd = new List<Control>();

            if (CurrentTableButtonLayoutPanel.Controls.Count < _maxButtonsPerPage)
            {
                var deckButton = new SoundButton
                {
                    DeckIndex = deckIndex,
                    Title = Resources.DragHere,
                    Font = DjController.LoadFont(8.0F),
                    GridPosition = CurrentTableButtonLayoutPanel.Controls.Count,
                    TextColor = System.Drawing.Color.Silver,
                    ButtonColor = System.Drawing.Color.White,
                    RoundedCorners = Corners.All,
                    Opacity = 10,
                    ClipDuration = string.Empty,
                    StatusText = string.Empty,
                    ImageList = _ImageList,
                    AllowDrop = true
                };
                deckButton.Click += TableButton_Click;
                deckButton.StateChanged += new ButtonActionCallback(DeckButton_StatusUpdate);
                deckButton.DragDrop += TableButton_DragDrop;
                deckButton.DragEnter += TableButton_DragEnter;
                deckButton.DragOver += TableButton_DragOver;
                deckButton.ContextMenuStrip = ContextMenuStrip1;
                toAdd.Add(deckButton);
            }

            CurrentTableButtonLayoutPanel.Controls.AddRange(toAdd.ToArray());
        }

        CurrentTableButtonLayoutPanel.ResumeLayout();
        if (dontClear)
            CurrentTableButtonLayoutPanel.RebuildLayout();
        CurrentTableButtonLayoutPanel.Refresh();
    }

    public int GetColumns()
    {
        return _columns;
    }

    public void SetColumns(int columnCount)
    {
        _columns = columnCount;
        _maxButtonsPerPage = columnCount * CurrentTableButtonLayoutPanel.GetRowCount();
    }

    public int GetRows()
    {
        return CurrentTableButtonLayoutPanel.GetRowCount();
    }

    public void SetRows(int rowCount)
    {
        CurrentTableButtonLayoutPanel.SetRowCount(rowCount);
        _maxButtonsPerPage = rowCount * _columns;
    }


    private void TableButton_DragEnter(System.Object sender,
        System.Windows.Forms.DragEventArgs e)
    {
        if (((IJingleItem)sender).State == JingleState.Stopped)
        {
            e.Effect = e.AllowedEffect;
            if (e.Data.GetData(DataFormats.FileDrop) != null)
            {
                var Path = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (FileSystemHelper.IsDirectory(Path[0]) ||
                    DjController.IsAudioFile(System.IO.Path.GetExtension(Path[0])))
                {
                    e.Effect = e.AllowedEffect;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }
        else
        {
            e.Effect = DragDropEffects.None;
        }
    }

    private int BuildDragDrop(string path, int startPosition)
    {
        var currentPosition = startPosition;

        if (FileSystemHelper.IsDirectory(path))
        {
            var position = startPosition;
            foreach (var file in Directory.GetFiles(path, "*.*", SearchOption.TopDirectoryOnly))
            {
                if (DjController.IsAudioFile(System.IO.Path.GetExtension(file)))
                {
                    if (position == CurrentTableButtonLayoutPanel.Controls.Count)
                        break;
                    AssignDroppedFile(file, position);
                    position += 1;
                }
            }

            currentPosition = position;
        }
        else if (startPosition < CurrentTableButtonLayoutPanel.Controls.Count)
        {
            AssignDroppedFile(path, startPosition);
            currentPosition += 1;
        }

        return currentPosition;
    }

    private void AssignDroppedFile(string filePath, int position)
    {
        Application.DoEvents();
        ((IJingleItem)CurrentTableButtonLayoutPanel.Controls[position]).LoadFile(filePath);
    }

    private void TableButton_DragOver(System.Object sender,
         System.Windows.Forms.DragEventArgs e)
    {
        var deckButton = (IJingleItem)sender;
        var data = e.Data.GetData(typeof(SoundButton));

        if (data != null)
        {
            if (deckButton.Id == ((SoundButton)data).Id)
                e.Effect = DragDropEffects.None;
        }
    }

    private void TableButton_DragDrop(System.Object sender,
        System.Windows.Forms.DragEventArgs e)
    {

        var dropDeckButton = (SoundButton)sender;

        // Don't clear when dragged to itself, w8 for drag event
        var data = e.Data.GetData(typeof(SoundButton));
        if (data != null)
        {
            if (dropDeckButton.Id == ((SoundButton)data).Id)
                return;
        }

        // Clear if button has been previously used.
        if (!string.IsNullOrEmpty(dropDeckButton.Path) || dropDeckButton.UseForGlobalFade)
        {
            var messageBoxResult = MessageBox.Show(Resources.ClearJingleConfirmation,
                Resources.ConfirmClearJingle, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            // Cancelled
            if (messageBoxResult == DialogResult.Cancel)
                return;
        }

        // Do the drag and drop
        try
        {
            dropDeckButton.Path = null;

            // By treeview
            if (e.Data.GetData("System.Windows.Forms.TreeNode") != null)
            {
                var node = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                BuildDragDrop(node.Tag.ToString(), dropDeckButton.GridPosition);
            }
            // Internal dragging 
            else if (e.Data.GetData(typeof(SoundButton)) != null)
            {
                var source = (SoundButton)e.Data.GetData(typeof(SoundButton));

                dropDeckButton.Title = source.Title;
                dropDeckButton.Path = source.Path;
                dropDeckButton.ButtonColor = source.ButtonColor;
                dropDeckButton.StartPosition = source.StartPosition;
                dropDeckButton.EndPosition = source.EndPosition;
                dropDeckButton.TitleFont = source.TitleFont;
                dropDeckButton.TextColor = source.TextColor;
                dropDeckButton.UseForGlobalFade = source.UseForGlobalFade;
                dropDeckButton.Pitch = source.Pitch;
                dropDeckButton.Rate = source.Rate;
                dropDeckButton.Tempo = source.Tempo;
                dropDeckButton.Amplify = source.Amplify;
                dropDeckButton.PlayMode = source.PlayMode;
                dropDeckButton.Loop = source.Loop;
                dropDeckButton.ClipDuration = source.ClipDuration;
                dropDeckButton.Shortcut = source.Shortcut;
                dropDeckButton.FadeInOverride = source.FadeInOverride;
                dropDeckButton.FadeInOverrideDuration = source.FadeInOverrideDuration;
                dropDeckButton.FadeOutOverride = source.FadeOutOverride;
                dropDeckButton.FadeOutOverrideDuration = source.FadeOutOverrideDuration;
                dropDeckButton.TextAlignment = source.TextAlignment;
                dropDeckButton.Status = source.Status;

                source.ClearTags();
            }
            // From desktop
            else if (e.Data.GetData(DataFormats.FileDrop) != null)
            {
                FindForm().UseWaitCursor = true;
                Application.DoEvents();

                Enumerable.Aggregate((string[])e.Data.GetData(DataFormats.FileDrop),
                                     dropDeckButton.GridPosition,
                                     BuildDragDrop);

                FindForm().UseWaitCursor = false;
            }

            DjController.SetIsModified(true);
        }
        catch (Exception ex)
        {
            MessageBox.Show(string.Format("{0}{0}Reason: {1}", Environment.NewLine, ex.Message),
                Resources.PlaybackErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            dropDeckButton.ClearTags();

            var form = FindForm();
            if (form != null)
            {
                form.UseWaitCursor = false;
            }
        }
    }

    private void TableButton_Click(System.Object sender,
        System.EventArgs e)
    {
        try
        {
            var DeckButton = (IJingleItem)sender;
            if (DjController.GetIsFaderActive())
            {
                if (DeckButton.Path != null)
                    DjController.GetInstance().PlayNow(DeckButton);
            }
            else
            {
                DeckButton.Play();
            }
        }
        catch (Exception ex)
        {
            _Logger.Error(ex, "Failed to play the selected file.");
            MessageBox.Show("Failed to play the selected file: " + ex.Message,
                Resources.PlaybackErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private static void DeckButton_StatusUpdate(System.Object sender,
        PlaybackStateEventArgs args)
    {
        try
        {
            switch (args.PlayState)
            {
                case JingleState.Playing:
                    {
                        var DeckButton = (IJingleItem)sender;
                        DeckButton.StatusText = Resources.Playing;
                        break;
                    }

                case JingleState.Paused:
                    {
                        var DeckButton = (IJingleItem)sender;
                        DeckButton.StatusText = Resources.Paused;
                        break;
                    }

                case JingleState.Stopped:
                    {
                        var DeckButton = (IJingleItem)sender;
                        DeckButton.StatusText = string.Empty;
                        DeckButton.IsDucked = false;
                        DjController.GetPlaylistItems().Remove(sender);

                        if (DeckButton.PlayMode == JinglePlayType.Duck)
                        {
                            foreach (IJingleItem deckButton in DjController.GetPlaylistItems())
                            {
                                if (deckButton.State == JingleState.Stopped && deckButton.IsDucked)
                                {
                                    DjController.GetInstance().FadeInTrack(deckButton);
                                }
                            }
                        }

                        break;
                    }

                case JingleState.Ending:
                    {
                        var DeckButton = (IJingleItem)sender;
                        DeckButton.StatusText = string.Empty;
                        DjController.GetPlaylistItems().Remove(sender);
                        DeckButton.Stop(false);
                        break;
                    }

                case JingleState.FadingOut:
                    {
                        var DeckButton = (IJingleItem)sender;
                        DeckButton.StatusText = Resources.Fading;
                        break;
                    }
            }
        }
        catch (Exception ex)
        {
            _Logger.Error(ex);
            MessageBox.Show("There was an error updating the Status: " + ex.Message);
        }
    }

    private void ContextMenu_ChangeColor(System.Object sender, System.EventArgs e)
    {
        var DeckButton = (IJingleItem)ContextMenuStrip1.SourceControl;

        if (ColorDialog1.ShowDialog() != DialogResult.Cancel)
        {
            if (DeckButton.State == JingleState.Stopped || DeckButton.State == JingleState.Paused)
            {
                DeckButton.IdleColor = ColorDialog1.Color;
            }
            else
            {
                DeckButton.ButtonColor = ColorDialog1.Color;
            }

            DjController.SetIsModified(true);
        }
    }

    private void ContextMenu_Properties(System.Object sender, System.EventArgs e)
    {
        var dialog = new JingleEditDialog((SoundButton)ContextMenuStrip1.SourceControl);

        dialog.ShowDialog();
    }

    private void ContextMenu_Opening(System.Object sender, CancelEventArgs e)
    {
        var DeckButton = (IJingleItem)ContextMenuStrip1.SourceControl;

        if (DeckButton.State == JingleState.Stopped)
        {
            if (DeckButton.Path == null)
            {
                // Disable all 
                foreach (var item in ContextMenuStrip1.Items)
                {
                    if (item.GetType() == typeof(ToolStripMenuItem))
                        ((ToolStripMenuItem)item).Enabled = false;
                }

                // Enable clearing & colours
                if (DeckButton.UseForGlobalFade)
                {
                    MenuItemEmptyTitle.Enabled = true;
                    MenuItemChangeColor.Enabled = true;
                    editTextColourToolStripMenuItem.Enabled = true;
                }

                MenuItemPath.Enabled = true;
                MenuItemFading.Enabled = true;
            }
            else
            {
                // Enable all 
                foreach (var item in ContextMenuStrip1.Items)
                {
                    if (item.GetType() == typeof(ToolStripMenuItem))
                        ((ToolStripMenuItem)item).Enabled = true;
                }

                if (DeckButton.IsHighlighted)
                {
                    MenuItemFadeOut.Enabled = true;
                }
                else
                {
                    MenuItemFadeOut.Enabled = false;
                }

                foreach (ToolStripMenuItem item in PlayModeToolStripMenuItem.DropDownItems)
                    item.Checked = false;

                switch (DeckButton.PlayMode)
                {
                    case JinglePlayType.Default:
                        MenuRestart.Checked = true;
                        break;
                    case JinglePlayType.Mix:
                        MenuMix.Checked = true;
                        break;
                    case JinglePlayType.Solo:
                        MenuIgnoreDeckSettings.Checked = true;
                        break;
                    case JinglePlayType.Duck:
                        MenuDuck.Checked = true;
                        break;
                }
            }

            // Disable paste when the clipboard holds no button
            if (DjController.IsClipboardJson())
                MenuItemPaste.Enabled = true;
            else
                MenuItemPaste.Enabled = false;
        }
        else
        {
            // Disable all 
            foreach (var item in ContextMenuStrip1.Items)
            {
                if (item.GetType() == typeof(ToolStripMenuItem))
                    ((ToolStripMenuItem)item).Enabled = false;
            }
        }
    }

    private void MenuItemPath_Click(System.Object sender, System.EventArgs e)
    {
        var DeckButton = (SoundButton)ContextMenuStrip1.SourceControl;

        try
        {
            jingleOpenFileDialog.Filter = "Supported Files (*.mp3, *.wma, *.wav, *.flac)|*.mp3;*.wma;*.wav;*.flac|" +
                               "MP3 Format|*.mp3|" +
                               "WMA Format|*.wma|" +
                               "WAV Format|*.wav|" +
                               "FLAC Format|*.flac|" +
                               "All files (*.*)|*.*";
            if (jingleOpenFileDialog.ShowDialog() == DialogResult.OK && jingleOpenFileDialog.FileName != string.Empty)
            {
                Cursor.Current = Cursors.WaitCursor;
                DeckButton.LoadFile(jingleOpenFileDialog.FileName);
                Cursor.Current = Cursors.Default;

                DjController.SetIsModified(true);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show("Failed to select audio file. Please try again with a different file!",
                "Error while selecting audio file: " + ex.Message);
            DeckButton.ClearTags();
        }
    }

    private void ContextMenu_Copy(System.Object sender, System.EventArgs e)
    {
        Clipboard.SetText(((SoundButton)ContextMenuStrip1.SourceControl).Serialize());
    }


    private void ContextMenu_Paste(System.Object sender, System.EventArgs e)
    {
        var DeckButton = (SoundButton)ContextMenuStrip1.SourceControl;

        if (!string.IsNullOrEmpty(DeckButton.Path) || DeckButton.UseForGlobalFade)
        {
            var messageBoxResult = MessageBox.Show(Resources.ClearJingleConfirmation,
                Resources.ConfirmClearJingle, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            // Cancelled
            if (messageBoxResult == DialogResult.Cancel)
                return;
        }

        var settings = Clipboard.GetText();

        DeckButton.LoadSettings(settings);
    }

    private void ContextMenu_DetectAndSetSilence(System.Object sender, System.EventArgs e)
    {
        var DeckButton = (SoundButton)ContextMenuStrip1.SourceControl;
        var playerId = DjController.GetInstance().NextPlayer();

        // Setup audio player
        DjController.GetInstance().GetAudioEngine().SilencePositionAvailable +=
            new AudioDjStudio.AudioDjStudio.SilencePositionEventHandler(DeckButton.OnSilencePosition);
        DjController.GetInstance().GetAudioEngine().LoadSound(playerId, DeckButton.Path);
        DjController.GetInstance().GetAudioEngine().SilenceDetectionOnPlayerRequest(playerId, 1000, 1000);
    }

    private void ContextMenu_EditTextColor(System.Object sender, System.EventArgs e)
    {
        var DeckButton = (SoundButton)ContextMenuStrip1.SourceControl;

        if (ColorDialog1.ShowDialog() != DialogResult.Cancel)
        {
            DeckButton.TextColor = ColorDialog1.Color;

            DjController.SetIsModified(true);
        }
    }

    private void MenuItemFillPage_Click(System.Object sender, System.EventArgs e)
    {
        var DeckButton = (SoundButton)ContextMenuStrip1.SourceControl;

        if (ColorDialog1.ShowDialog() != DialogResult.Cancel)
        {
            ButtonGrid TablePanel = (ButtonGrid)DeckButton.Parent;
            var Position = DeckButton.GridPosition;
            var rows = GetRows();
            var FirstDeckButton = Position / rows * rows;
            for (var i = FirstDeckButton; i < FirstDeckButton + rows; i++)
            {
                if (((IJingleItem)TablePanel.Controls[i]).Path != null)
                    ((IJingleItem)TablePanel.Controls[i]).TextColor = ColorDialog1.Color;
            }

            DjController.SetIsModified(true);
        }
    }

    private void MenuItemEmptyTitle_Click(System.Object sender, System.EventArgs e)
    {
        ((SoundButton)ContextMenuStrip1.SourceControl).ClearTags();
        DjController.SetIsModified(true);
    }

    private void MenuItemFading_Click(System.Object sender, System.EventArgs e)
    {
        var DeckButton = (SoundButton)ContextMenuStrip1.SourceControl;
        DeckButton.ClearTags();
        DeckButton.UseForGlobalFade = true;

        DeckButton.Title = Resources.Fading;
        DeckButton.BackColor = System.Drawing.Color.Red;
        DeckButton.ForeColor = System.Drawing.Color.White;
        DeckButton.Font = DjController.LoadFont((float)Settings.Default.ButtonFontSize);
    }

    private void UseArtist_Click(System.Object sender, System.EventArgs e)
    {
        var DeckButton = (SoundButton)ContextMenuStrip1.SourceControl;
        var metaData = DjController.ReadTags(DeckButton.Path);

        DeckButton.Title = metaData[AudioFileMetaData.Artist];
        DjController.SetIsModified(true);
    }

    private void UseTitle_Click(System.Object sender, System.EventArgs e)
    {
        var DeckButton = (SoundButton)ContextMenuStrip1.SourceControl;
        var metaData = DjController.ReadTags(DeckButton.Path);

        DeckButton.Title = metaData[AudioFileMetaData.Title];
        DjController.SetIsModified(true);
    }

    private void UseAlbum_Click(System.Object sender, System.EventArgs e)
    {
        var DeckButton = (SoundButton)ContextMenuStrip1.SourceControl;
        var metaData = DjController.ReadTags(DeckButton.Path);

        DeckButton.Title = metaData[AudioFileMetaData.Album];
        DjController.SetIsModified(true);
    }

    private void UseAlbumArtist_Click(System.Object sender, System.EventArgs e)
    {
        var DeckButton = (SoundButton)ContextMenuStrip1.SourceControl;
        var metaData = DjController.ReadTags(DeckButton.Path);

        DeckButton.Title = metaData[AudioFileMetaData.Album] + " - " + metaData[AudioFileMetaData.Artist];
        DjController.SetIsModified(true);
    }

    private void UseAlbumTitleArtist_Click(System.Object sender, System.EventArgs e)
    {
        var DeckButton = (SoundButton)ContextMenuStrip1.SourceControl;
        var metaData = DjController.ReadTags(DeckButton.Path);

        DeckButton.Title = metaData[AudioFileMetaData.Album] + " - " + metaData[AudioFileMetaData.Title] + " - " +
                              metaData[AudioFileMetaData.Artist];
        DjController.SetIsModified(true);
    }

    private void UseFileName_Click(System.Object sender, System.EventArgs e)
    {
        var DeckButton = (SoundButton)ContextMenuStrip1.SourceControl;
        DeckButton.Title = DjController.GetDisplayTitle(DeckButton.Path);
    }

    private void MenuItemFillPageColor_Click(System.Object sender, System.EventArgs e)
    {
        ButtonGrid TablePanel;

        var DeckButton = (SoundButton)ContextMenuStrip1.SourceControl;
        if (ColorDialog1.ShowDialog() != DialogResult.Cancel)
        {
            var Position = DeckButton.GridPosition;
            TablePanel = (ButtonGrid)DeckButton.Parent;
            var rows = GetRows();
            var FirstDeckButton = Position / rows * rows;
            for (var i = FirstDeckButton; i < FirstDeckButton + rows; i++)
            {
                if (((IJingleItem)TablePanel.Controls[i]).Path != null)
                    ((IJingleItem)TablePanel.Controls[i]).ButtonColor = ColorDialog1.Color;
            }

            DjController.SetIsModified(true);
        }
    }

    private void ContextMenu_Stop(System.Object sender, System.EventArgs e)
    {
        ((SoundButton)ContextMenuStrip1.SourceControl).SetHighlighted(false);
    }

    private void PlayMode_Default(System.Object sender, System.EventArgs e)
    {
        var deckButton = (SoundButton)ContextMenuStrip1.SourceControl;
        deckButton.PlayMode = JinglePlayType.Default;
        deckButton.ClipDuration = deckButton.ClipDuration;

        DjController.SetIsModified(true);
    }

    private void PlayMode_Mix(System.Object sender, System.EventArgs e)
    {
        var deckButton = (SoundButton)ContextMenuStrip1.SourceControl;
        deckButton.PlayMode = JinglePlayType.Mix;
        deckButton.ClipDuration = deckButton.ClipDuration;

        DjController.SetIsModified(true);
    }

    private void PlayMode_Solo(System.Object sender, System.EventArgs e)
    {
        var deckButton = (SoundButton)ContextMenuStrip1.SourceControl;
        deckButton.PlayMode = JinglePlayType.Solo;
        deckButton.ClipDuration = deckButton.ClipDuration;

        DjController.SetIsModified(true);
    }

    private void PlayMode_Duck(System.Object sender, System.EventArgs e)
    {
        var deckButton = (SoundButton)ContextMenuStrip1.SourceControl;
        deckButton.PlayMode = JinglePlayType.Duck;
        deckButton.ClipDuration = deckButton.ClipDuration;

        DjController.SetIsModified(true);
    }

    private int BuildDragDrop(int position, string path)
    {
        return BuildDragDrop(path, position);
    }
}
