using System.Windows.Forms;

partial class MainForm
{
    private System.ComponentModel.IContainer components;
    private MenuStrip mainMenuStrip;
    private ToolStripMenuItem fileMenuItem;
    private ToolStripMenuItem openMenuItem;
    private ToolStripMenuItem saveMenuItem;
    private ToolStripMenuItem saveAsMenuItem;
    private ToolStripSeparator fileSeparator1;
    private ToolStripMenuItem filesMenuItem;
    private ToolStripMenuItem recordMenuItem;
    private ToolStripSeparator fileSeparator2;
    private ToolStripMenuItem exitMenuItem;
    private ToolStripMenuItem tabMenuItem;
    private ToolStripMenuItem renameTabMenuItem;
    private ToolStripMenuItem optionsMenuItem;
    private ToolStripMenuItem faderModeMenuItem;
    private ToolStripMenuItem helpMenuItem;
    private ToolStripMenuItem aboutMenuItem;
    private ToolStripMenuItem licenceMenuItem;
    private ReorderableTabControl deckTabs;
    private OpenFileDialog collectionOpenFileDialog;
    private SaveFileDialog collectionSaveFileDialog;

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
        this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.fileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.filesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.recordMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.fileSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.tabMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.renameTabMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.optionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.faderModeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.licenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.deckTabs = new ReorderableTabControl();
        this.collectionOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
        this.collectionSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
        this.mainMenuStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // mainMenuStrip
        // 
        this.mainMenuStrip.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
        this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.fileMenuItem,
        this.tabMenuItem,
        this.optionsMenuItem,
        this.helpMenuItem});
        this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
        this.mainMenuStrip.Name = "mainMenuStrip";
        this.mainMenuStrip.Renderer = new WhiteTextRenderer();
        this.mainMenuStrip.Size = new System.Drawing.Size(1024, 24);
        this.mainMenuStrip.TabIndex = 0;
        // 
        // fileMenuItem
        // 
        this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.openMenuItem,
        this.saveMenuItem,
        this.saveAsMenuItem,
        this.fileSeparator1,
        this.filesMenuItem,
        this.recordMenuItem,
        this.fileSeparator2,
        this.exitMenuItem});
        this.fileMenuItem.Name = "fileMenuItem";
        this.fileMenuItem.Text = "&File";
        // 
        // openMenuItem
        // 
        this.openMenuItem.Name = "openMenuItem";
        this.openMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
        this.openMenuItem.Text = "&Open...";
        this.openMenuItem.Click += new System.EventHandler(this.OpenMenuItem_Click);
        // 
        // saveMenuItem
        // 
        this.saveMenuItem.Name = "saveMenuItem";
        this.saveMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
        this.saveMenuItem.Text = "&Save";
        this.saveMenuItem.Click += new System.EventHandler(this.SaveMenuItem_Click);
        // 
        // saveAsMenuItem
        // 
        this.saveAsMenuItem.Name = "saveAsMenuItem";
        this.saveAsMenuItem.Text = "Save &As...";
        this.saveAsMenuItem.Click += new System.EventHandler(this.SaveAsMenuItem_Click);
        // 
        // fileSeparator1
        // 
        this.fileSeparator1.Name = "fileSeparator1";
        // 
        // filesMenuItem
        // 
        this.filesMenuItem.Name = "filesMenuItem";
        this.filesMenuItem.Text = "&Files...";
        this.filesMenuItem.Click += new System.EventHandler(this.FilesMenuItem_Click);
        // 
        // recordMenuItem
        // 
        this.recordMenuItem.Name = "recordMenuItem";
        this.recordMenuItem.Text = "&Record...";
        this.recordMenuItem.Click += new System.EventHandler(this.RecordMenuItem_Click);
        // 
        // fileSeparator2
        // 
        this.fileSeparator2.Name = "fileSeparator2";
        // 
        // exitMenuItem
        // 
        this.exitMenuItem.Name = "exitMenuItem";
        this.exitMenuItem.Text = "E&xit";
        this.exitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
        // 
        // tabMenuItem
        // 
        this.tabMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.renameTabMenuItem});
        this.tabMenuItem.Name = "tabMenuItem";
        this.tabMenuItem.Text = "&Tab";
        // 
        // renameTabMenuItem
        // 
        this.renameTabMenuItem.Name = "renameTabMenuItem";
        this.renameTabMenuItem.Text = "&Rename...";
        this.renameTabMenuItem.Click += new System.EventHandler(this.RenameTabMenuItem_Click);
        // 
        // optionsMenuItem
        // 
        this.optionsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.faderModeMenuItem});
        this.optionsMenuItem.Name = "optionsMenuItem";
        this.optionsMenuItem.Text = "&Options";
        // 
        // faderModeMenuItem
        // 
        this.faderModeMenuItem.CheckOnClick = true;
        this.faderModeMenuItem.Name = "faderModeMenuItem";
        this.faderModeMenuItem.Text = "&Fader Mode";
        this.faderModeMenuItem.Click += new System.EventHandler(this.FaderModeMenuItem_Click);
        // 
        // helpMenuItem
        // 
        this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.aboutMenuItem,
        this.licenceMenuItem});
        this.helpMenuItem.Name = "helpMenuItem";
        this.helpMenuItem.Text = "&Help";
        // 
        // aboutMenuItem
        // 
        this.aboutMenuItem.Name = "aboutMenuItem";
        this.aboutMenuItem.Text = "&About";
        this.aboutMenuItem.Click += new System.EventHandler(this.AboutMenuItem_Click);
        // 
        // licenceMenuItem
        // 
        this.licenceMenuItem.Name = "licenceMenuItem";
        this.licenceMenuItem.Text = "&Licence...";
        this.licenceMenuItem.Click += new System.EventHandler(this.LicenceMenuItem_Click);
        // 
        // deckTabs
        // 
        this.deckTabs.Dock = System.Windows.Forms.DockStyle.Fill;
        this.deckTabs.Location = new System.Drawing.Point(0, 24);
        this.deckTabs.Name = StringTable.oh(-2068248497);
        this.deckTabs.SelectedIndex = 0;
        this.deckTabs.Size = new System.Drawing.Size(1024, 704);
        this.deckTabs.TabIndex = 1;
        // 
        // collectionOpenFileDialog
        // 
        this.collectionOpenFileDialog.Filter = "Jingle collections (*.jingles)|*.jingles|All files (*.*)|*.*";
        // 
        // collectionSaveFileDialog
        // 
        this.collectionSaveFileDialog.DefaultExt = "jingles";
        this.collectionSaveFileDialog.Filter = "Jingle collections (*.jingles)|*.jingles|All files (*.*)|*.*";
        // 
        // MainForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
        this.ClientSize = new System.Drawing.Size(1024, 728);
        this.Controls.Add(this.deckTabs);
        this.Controls.Add(this.mainMenuStrip);
        this.ForeColor = System.Drawing.Color.White;
        this.MainMenuStrip = this.mainMenuStrip;
        this.Name = StringTable.oh(-2068250109);
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
        this.mainMenuStrip.ResumeLayout(false);
        this.mainMenuStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
