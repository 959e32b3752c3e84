/*
 * Shows a summary of the open project's files and runs two background jobs: relinking missing
 * files across the deck tabs, and exporting the project file plus each item's file into a chosen
 * folder. On load, LoadInfo awaits DjController.BuildFileSummary off the UI thread and then fills
 * the info fields. Each job has its own BackgroundWorker, wired in the constructor. Its button
 * starts the worker, or, while the worker is busy, disables itself and requests cancellation. The
 * completion handler restores the button and reports an error, a cancellation or success. Closing
 * while either worker runs asks the user first and then cancels the busy workers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using NLog;

/// <summary>
/// The form finds the main form in Application.OpenForms by name, both for the collection path and
/// for the tab control, so it relies on that form being open.
/// </summary>
public sealed class FileCopyForm : Form
{
  private IContainer components;
  private GroupBox relinkGroupBox;
  private Label relinkFolderLabel;
  private TextBox relinkFolderTextBox;
  private DialogButton relinkButton;
  private GroupBox exportGroupBox;
  private Label exportFolderLabel;
  private TextBox exportFolderTextBox;
  private DialogButton exportButton;
  private GroupBox infoGroupBox;
  private TextBox groupedKeysTextBox;
  private Label groupedKeysLabel;
  private TextBox sizeTextBox;
  private Label sizeLabel;
  private TextBox secondaryInfoTextBox;
  private Label secondaryInfoLabel;
  private TextBox primaryInfoTextBox;
  private Label primaryInfoLabel;
  /// <summary>
  /// Its IsBusy state decides whether exportButton_Click starts or cancels the export, and
  /// ConfirmClose reads the same state.
  /// </summary>
  private BackgroundWorker exportWorker = new BackgroundWorker();
  private DialogButton closeButton;
  private CheckBox relinkOptionCheckBox;
  private FolderBrowserDialog folderBrowserDialog;
  private DialogButton relinkBrowseButton;
  private DialogButton exportBrowseButton;
  private RichTextBox relinkInfoTextBox;
  private RichTextBox exportInfoTextBox;
  private Label projectFileLabel;
  private TextBox projectFileTextBox;
  private ListBox remainingKeysListBox;
  private ProgressBar exportProgressBar;
  private ProgressBar relinkProgressBar;
  /// <summary>
  /// Plays the same role for relinking that exportWorker plays for export.
  /// </summary>
  private BackgroundWorker relinkWorker = new BackgroundWorker();

  /// <summary>
  /// Both flags must be set before use: BackgroundWorker throws InvalidOperationException from
  /// ReportProgress or CancelAsync when the matching property is false.
  /// </summary>
  public FileCopyForm()
  {
    this.InitializeComponent();
    this.exportWorker.WorkerReportsProgress = true;
    this.exportWorker.WorkerSupportsCancellation = true;
    this.exportWorker.ProgressChanged += new ProgressChangedEventHandler(this.ExportWorker_ProgressChanged);
    this.exportWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.ExportWorker_RunWorkerCompleted);
    this.exportWorker.DoWork += new DoWorkEventHandler(this.ExportWorker_DoWork);
    this.relinkWorker.WorkerReportsProgress = true;
    this.relinkWorker.WorkerSupportsCancellation = true;
    this.relinkWorker.ProgressChanged += new ProgressChangedEventHandler(this.RelinkWorker_ProgressChanged);
    this.relinkWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.RelinkWorker_RunWorkerCompleted);
    this.relinkWorker.DoWork += new DoWorkEventHandler(this.RelinkWorker_DoWork);
  }

  /// <summary>
  /// The export copy loop writes one entry per skipped, missing or copied file, and both completion
  /// handlers log worker exceptions here.
  /// </summary>
  private static NLog.Logger Log = LogManager.GetLogger(StringTable.oh(-2068228600));

  /// <summary>
  /// Both action buttons start disabled until a folder is chosen, which raises TextChanged. Because
  /// LoadInfo is async void, Load returns before the summary arrives, so the placeholder text stays
  /// visible meanwhile.
  /// </summary>
  private void FileCopyForm_Load(object sender, EventArgs e)
  {
    this.projectFileTextBox.Text = (Application.OpenForms[StringTable.oh(-2068250109)] as MainForm).CollectionPath;
    this.exportButton.Enabled = false;
    this.relinkButton.Enabled = false;
    this.primaryInfoTextBox.Text = StringTable.oh(-2068228548);
    this.secondaryInfoTextBox.Text = StringTable.oh(-2068228548);
    this.sizeTextBox.Text = StringTable.oh(-2068228548);
    this.groupedKeysTextBox.Text = StringTable.oh(-2068228548);
    this.LoadInfo();
  }

  /// <summary>
  /// Fetches the project details off the UI thread, then fills the fields after the await. An empty
  /// dictionary resets every field to the same placeholder text. The file-type keys are joined into
  /// one text box; all other keys are listed, missing files without their prefix.
  /// </summary>
  private async void LoadInfo()
  {
    // The await resumes on the WinForms synchronization context, so every control update below
    // runs on the form's thread.
    Dictionary<string, object> details = await Task.Run<Dictionary<string, object>>(() => DjController.BuildFileSummary());
    this.remainingKeysListBox.Items.Clear();
    if (details.Count > 0)
    {
      object fileCount;
      details.TryGetValue(StringTable.oh(-2068239147), out fileCount);
      // When a key is absent, TryGetValue leaves the out value null, and the fallback string is
      // shown instead.
      this.primaryInfoTextBox.Text = (fileCount ?? StringTable.oh(-2068243697)).ToString();
      object missingCount;
      details.TryGetValue(StringTable.oh(-2068239112), out missingCount);
      this.secondaryInfoTextBox.Text = (missingCount ?? StringTable.oh(-2068243697)).ToString();
      object sizeValue;
      details.TryGetValue(StringTable.oh(-2068239196), out sizeValue);
      // The stored value must be a boxed long for the unboxing cast to succeed. When the key is
      // absent, 0L is used, so both the gigabyte and the megabyte parts show zero.
      this.sizeTextBox.Text = ByteSize.Format((long) (sizeValue ?? 0L), ByteSize.Unit.Gigabytes, StringTable.oh(-2068236657)) + StringTable.oh(-2068228361) + ByteSize.Format((long) (sizeValue ?? 0L), ByteSize.Unit.Megabytes, StringTable.oh(-2068243697)) + StringTable.oh(-2068228381);
      this.groupedKeysTextBox.Text = string.Join(StringTable.oh(-2068226522), details.Keys.Where(key => SummaryKeys.IsExtension(key)).ToArray());
      this.remainingKeysListBox.Items.AddRange(details.Keys.Where(key => !SummaryKeys.IsExtension(key)).Select(key => SummaryKeys.WithoutMissingPrefix(key)).ToArray());
    }
    else
    {
      this.primaryInfoTextBox.Text = StringTable.oh(-2068228578);
      this.secondaryInfoTextBox.Text = StringTable.oh(-2068228578);
      this.sizeTextBox.Text = StringTable.oh(-2068228578);
      this.groupedKeysTextBox.Text = StringTable.oh(-2068228578);
      this.remainingKeysListBox.Items.Clear();
    }
  }

  /// <summary>
  /// While relinking runs, a click disables the button so that only one cancel is requested;
  /// RelinkWorker_RunWorkerCompleted re-enables it. An empty folder does nothing.
  /// </summary>
  private void relinkButton_Click(object sender, EventArgs e)
  {
    if (this.relinkWorker.IsBusy)
    {
      this.relinkButton.Enabled = false;
      this.relinkWorker.CancelAsync();
    }
    else
    {
      if (string.IsNullOrEmpty(this.relinkFolderTextBox.Text))
        return;
      this.relinkButton.Text = StringTable.oh(-2068228563);
      this.relinkWorker.RunWorkerAsync();
    }
  }

  /// <summary>
  /// Tabs run in order from 0 to NumberOfTabs - 1, and progress reports i + 1, so the bar reaches
  /// its maximum on the last tab. For example, three tabs that relink 2, 0 and 1 files yield a
  /// result of 3. Cancellation is checked only after a whole tab has been relinked. LoadInfo is
  /// refreshed only when at least one file was relinked, whether the run is cancelled or finishes.
  /// </summary>
  private void RelinkWorker_DoWork(object sender, DoWorkEventArgs e)
  {
    BackgroundWorker worker = sender as BackgroundWorker;
    this.Invoke(new Action(() => this.relinkProgressBar.Maximum = Jingle.Properties.Settings.Default.NumberOfTabs));
    int relinkedCount = 0;
    // The search covers all descendants of the main form, and [0] takes the first control whose
    // name matches.
    TabControl tabControl = Application.OpenForms[StringTable.oh(-2068250109)].Controls.Find(StringTable.oh(-2068248497), true)[0] as TabControl;
    // Invoke blocks until the delegate has run, so the lambda reads the current i before the loop
    // increments it.
    for (int i = 0; Jingle.Properties.Settings.Default.NumberOfTabs > i; ++i)
    {
      worker.ReportProgress(i + 1);
      // The buttons are relinked on the form's own thread.
      relinkedCount += (int) this.Invoke(new Func<int>(() => ((JingleDeckPanel) tabControl.TabPages[i].Controls[0]).RelinkMissingFiles(this.relinkFolderTextBox.Text, this.relinkOptionCheckBox.Checked)));
      e.Result = relinkedCount;
      if (worker.CancellationPending)
      {
        if (relinkedCount > 0)
          this.Invoke(new Action(this.LoadInfo));
        e.Cancel = true;
        return;
      }
    }
    if (relinkedCount <= 0)
      return;
    this.Invoke(new Action(this.LoadInfo));
  }

  /// <summary>
  /// If the chosen folder already has any entries, the user must confirm; answering No leaves the
  /// worker idle.
  /// </summary>
  private void exportButton_Click(object sender, EventArgs e)
  {
    if (this.exportWorker.IsBusy)
    {
      this.exportButton.Enabled = false;
      this.exportWorker.CancelAsync();
    }
    else
    {
      if (string.IsNullOrEmpty(this.exportFolderTextBox.Text))
        return;
      if (Directory.EnumerateFileSystemEntries(this.exportFolderTextBox.Text).Any() && MessageBox.Show(StringTable.oh(-2068228534), StringTable.oh(-2068231751), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
        return;
      this.exportButton.Text = StringTable.oh(-2068231719);
      this.exportWorker.RunWorkerAsync();
    }
  }

  /// <summary>
  /// Runs on a worker thread but reads the export folder text box directly; the progress bar
  /// maximum is set on the form's own thread. The copy loop never overwrites: overwrite is fixed
  /// at false, so an existing destination file is logged and skipped instead of copied.
  /// </summary>
  private void ExportWorker_DoWork(object sender, DoWorkEventArgs e)
  {
    BackgroundWorker worker = sender as BackgroundWorker;
    bool overwrite = false;
    // CreateDirectory does nothing when the folder already exists.
    Directory.CreateDirectory(this.exportFolderTextBox.Text);
    string projectFilePath = (Application.OpenForms[StringTable.oh(-2068250109)] as MainForm).CollectionPath;
    // The project file goes into the export root, under its own file name, before any tab folders
    // are filled.
    if (File.Exists(projectFilePath))
    {
      string destFileName = Path.Combine(this.exportFolderTextBox.Text, Path.GetFileName(projectFilePath));
      if (File.Exists(destFileName) && !overwrite)
        Log.Info(StringTable.oh(-2068238982) + destFileName);
      else
        File.Copy(projectFilePath, destFileName, overwrite);
    }
    Dictionary<string, List<IJingleItem>> tracksByTab = DjController.GetTracksByTab();
    // The maximum equals the number of tabs, and processedTabs is reported after it is
    // incremented, so the first tab shows 1 and the last fills the bar.
    this.Invoke(new Action(() => this.exportProgressBar.Maximum = tracksByTab.Count));
    int processedTabs = 0;
    foreach (KeyValuePair<string, List<IJingleItem>> tab in tracksByTab)
    {
      ++processedTabs;
      worker.ReportProgress(processedTabs);
      foreach (IJingleItem item in tab.Value)
      {
        // To build the folder name, invalid file-name characters are removed by splitting and
        // rejoining, then spaces and dots become underscores. For example, "Intro: Part 1."
        // becomes "Intro_Part_1_".
        string tabFolder = Path.Combine(this.exportFolderTextBox.Text, string.Join(string.Empty, tab.Key.Split(Path.GetInvalidFileNameChars())).Replace(' ', '_').Replace('.', '_'));
        // Items with no path are skipped, so a tab whose items all lack paths gets no folder.
        if (!string.IsNullOrEmpty(item.Path))
        {
          Directory.CreateDirectory(tabFolder);
          if (File.Exists(item.Path))
          {
            string fileName = Path.GetFileName(item.Path);
            string destFileName = Path.Combine(tabFolder, fileName);
            // When two items in one tab share a file name, the first is copied and the second is
            // logged and skipped.
            if (File.Exists(destFileName) && !overwrite)
            {
              Log.Info(StringTable.oh(-2068238982) + destFileName);
            }
            else
            {
              Log.Info(StringTable.oh(-2068239211) + item.Path + StringTable.oh(-2068239231) + destFileName);
              File.Copy(item.Path, destFileName, overwrite);
            }
          }
          else
            Log.Info(StringTable.oh(-2068239172) + item.Path);
        }
        // Cancellation is checked after every item, including items that were skipped, so a
        // request takes effect before the next file is copied.
        if (worker.CancellationPending)
        {
          e.Cancel = true;
          return;
        }
      }
    }
  }

  /// <summary>
  /// The value is a tab count rather than a percentage; it stays in range because DoWork set
  /// Maximum to the tab count first.
  /// </summary>
  private void ExportWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) => this.exportProgressBar.Value = e.ProgressPercentage;

  private void RelinkWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) => this.relinkProgressBar.Value = e.ProgressPercentage;

  /// <summary>
  /// An error takes precedence over cancellation. An exception thrown in DoWork, such as an
  /// IOException from File.Copy, arrives here as e.Error.
  /// </summary>
  private void ExportWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
  {
    this.exportButton.Text = StringTable.oh(-2068231731);
    this.exportButton.Enabled = true;
    if (e.Error != null)
    {
      Log.Error<Exception>(e.Error);
      MessageBox.Show(StringTable.oh(-2068231695) + e.Error.Message, StringTable.oh(-2068231912), MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }
    else if (e.Cancelled)
    {
      MessageBox.Show(StringTable.oh(-2068231933), StringTable.oh(-2068231889), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }
    else
    {
      MessageBox.Show(StringTable.oh(-2068231850) + this.exportFolderTextBox.Text, StringTable.oh(-2068231809), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }
  }

  private void RelinkWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
  {
    this.relinkButton.Text = StringTable.oh(-2068231839);
    this.relinkButton.Enabled = true;
    if (e.Error != null)
    {
      Log.Error<Exception>(e.Error);
      MessageBox.Show(StringTable.oh(-2068232062) + e.Error.Message, StringTable.oh(-2068231912), MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }
    else if (e.Cancelled)
    {
      MessageBox.Show(StringTable.oh(-2068232030), StringTable.oh(-2068231993), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }
    else
    {
      // e.Result holds the total number of files relinked across all tabs that were processed.
      MessageBox.Show(string.Format(StringTable.oh(-2068231961), e.Result), StringTable.oh(-2068232192), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }
  }

  /// <summary>
  /// Returns true at once when neither worker is busy. On Yes, it requests cancellation of each
  /// busy worker and returns true without waiting for the workers to stop.
  /// </summary>
  private bool ConfirmClose()
  {
    if (!this.exportWorker.IsBusy && !this.relinkWorker.IsBusy)
      return true;
    if (MessageBox.Show(StringTable.oh(-2068232142), StringTable.oh(-2068232128), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
    {
      if (this.exportWorker.IsBusy)
        this.exportWorker.CancelAsync();
      if (this.relinkWorker.IsBusy)
        this.relinkWorker.CancelAsync();
      return true;
    }
    return false;
  }

  private void closeButton_Click(object sender, EventArgs e) => this.Close();

  /// <summary>
  /// The browse buttons and the folder text boxes' MouseDown handlers share one dialog and reset
  /// its root each time. Cancel leaves the text unchanged; a chosen path raises TextChanged, which
  /// enables the action button.
  /// </summary>
  private void relinkBrowseButton_Click(object sender, EventArgs e)
  {
    this.folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
    if (this.folderBrowserDialog.ShowDialog() == DialogResult.Cancel)
      return;
    this.relinkFolderTextBox.Text = this.folderBrowserDialog.SelectedPath;
  }

  private void exportBrowseButton_Click(object sender, EventArgs e)
  {
    this.folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
    if (this.folderBrowserDialog.ShowDialog() == DialogResult.Cancel)
      return;
    this.exportFolderTextBox.Text = this.folderBrowserDialog.SelectedPath;
  }

  /// <summary>
  /// Only enables the button; clearing the text never disables it, but relinkButton_Click still
  /// ignores an empty folder.
  /// </summary>
  private void relinkFolderTextBox_TextChanged(object sender, EventArgs e)
  {
    if (this.relinkFolderTextBox.Text.Length <= 0)
      return;
    this.relinkButton.Enabled = true;
  }

  private void exportFolderTextBox_TextChanged(object sender, EventArgs e)
  {
    if (this.exportFolderTextBox.Text.Length <= 0)
      return;
    this.exportButton.Enabled = true;
  }

  /// <summary>
  /// Clicking the read-only text box opens the same folder dialog as the browse button.
  /// </summary>
  private void exportFolderTextBox_MouseDown(object sender, MouseEventArgs e)
  {
    this.folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
    if (this.folderBrowserDialog.ShowDialog() == DialogResult.Cancel)
      return;
    this.exportFolderTextBox.Text = this.folderBrowserDialog.SelectedPath;
  }

  private void relinkFolderTextBox_MouseDown(object sender, MouseEventArgs e)
  {
    this.folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
    if (this.folderBrowserDialog.ShowDialog() == DialogResult.Cancel)
      return;
    this.relinkFolderTextBox.Text = this.folderBrowserDialog.SelectedPath;
  }

  /// <summary>
  /// Setting e.Cancel keeps the form open when the user declines to stop the running jobs.
  /// </summary>
  private void FileCopyForm_FormClosing(object sender, FormClosingEventArgs e)
  {
    if (this.ConfirmClose())
      return;
    e.Cancel = true;
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  /// <summary>
  /// Builds the info, relink and export group boxes and the close button while layout is suspended,
  /// then resumes it. Control names and captions come from StringTable, and the two info texts come
  /// from the form's resources. It also wires the click, TextChanged and MouseDown handlers and the
  /// Load and FormClosing events.
  /// </summary>
  private void InitializeComponent()
  {
    ComponentResourceManager resources = new ComponentResourceManager(typeof (FileCopyForm));
    this.relinkGroupBox = new GroupBox();
    this.relinkProgressBar = new ProgressBar();
    this.relinkInfoTextBox = new RichTextBox();
    this.relinkBrowseButton = new DialogButton();
    this.relinkOptionCheckBox = new CheckBox();
    this.relinkFolderLabel = new Label();
    this.relinkFolderTextBox = new TextBox();
    this.relinkButton = new DialogButton();
    this.exportGroupBox = new GroupBox();
    this.exportProgressBar = new ProgressBar();
    this.exportInfoTextBox = new RichTextBox();
    this.exportBrowseButton = new DialogButton();
    this.exportFolderLabel = new Label();
    this.exportFolderTextBox = new TextBox();
    this.exportButton = new DialogButton();
    this.infoGroupBox = new GroupBox();
    this.remainingKeysListBox = new ListBox();
    this.projectFileLabel = new Label();
    this.projectFileTextBox = new TextBox();
    this.groupedKeysTextBox = new TextBox();
    this.groupedKeysLabel = new Label();
    this.sizeTextBox = new TextBox();
    this.sizeLabel = new Label();
    this.secondaryInfoTextBox = new TextBox();
    this.secondaryInfoLabel = new Label();
    this.primaryInfoTextBox = new TextBox();
    this.primaryInfoLabel = new Label();
    this.folderBrowserDialog = new FolderBrowserDialog();
    this.closeButton = new DialogButton();
    this.relinkGroupBox.SuspendLayout();
    this.exportGroupBox.SuspendLayout();
    this.infoGroupBox.SuspendLayout();
    this.SuspendLayout();
    this.relinkGroupBox.Controls.Add(this.relinkProgressBar);
    this.relinkGroupBox.Controls.Add(this.relinkInfoTextBox);
    this.relinkGroupBox.Controls.Add(this.relinkBrowseButton);
    this.relinkGroupBox.Controls.Add(this.relinkOptionCheckBox);
    this.relinkGroupBox.Controls.Add(this.relinkFolderLabel);
    this.relinkGroupBox.Controls.Add(this.relinkFolderTextBox);
    this.relinkGroupBox.Controls.Add(this.relinkButton);
    this.relinkGroupBox.ForeColor = SystemColors.Window;
    this.relinkGroupBox.Location = new Point(13, 248);
    this.relinkGroupBox.Name = StringTable.oh(-2068232087);
    this.relinkGroupBox.Size = new Size(655, 161);
    this.relinkGroupBox.TabIndex = 0;
    this.relinkGroupBox.TabStop = false;
    this.relinkGroupBox.Text = StringTable.oh(-2068231271);
    this.relinkProgressBar.Location = new Point(467, 140);
    this.relinkProgressBar.Name = StringTable.oh(-2068231245);
    this.relinkProgressBar.Size = new Size(173, 5);
    this.relinkProgressBar.Style = ProgressBarStyle.Continuous;
    this.relinkProgressBar.TabIndex = 8;
    this.relinkInfoTextBox.BackColor = Color.FromArgb(64, 64, 64);
    this.relinkInfoTextBox.BorderStyle = BorderStyle.None;
    this.relinkInfoTextBox.Font = new Font(StringTable.oh(-2068243742), 10f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.relinkInfoTextBox.ForeColor = Color.White;
    this.relinkInfoTextBox.Location = new Point(20, 27);
    this.relinkInfoTextBox.Margin = new Padding(2, 2, 2, 2);
    this.relinkInfoTextBox.Name = StringTable.oh(-2068231258);
    this.relinkInfoTextBox.ReadOnly = true;
    this.relinkInfoTextBox.ScrollBars = RichTextBoxScrollBars.None;
    this.relinkInfoTextBox.Size = new Size(621, 75);
    this.relinkInfoTextBox.TabIndex = 6;
    this.relinkInfoTextBox.Text = resources.GetString(StringTable.oh(-2068231223));
    this.relinkBrowseButton.SetCornerRadius(15);
    this.relinkBrowseButton.Location = new Point(347, 110);
    this.relinkBrowseButton.Margin = new Padding(2, 2, 2, 2);
    this.relinkBrowseButton.Name = StringTable.oh(-2068231183);
    this.relinkBrowseButton.SetRoundedCorners(Jingle.Controls.Corners.All);
    this.relinkBrowseButton.Size = new Size(29, 27);
    this.relinkBrowseButton.TabIndex = 5;
    this.relinkBrowseButton.Text = StringTable.oh(-2068227045);
    this.relinkBrowseButton.Click += new EventHandler(this.relinkBrowseButton_Click);
    this.relinkOptionCheckBox.AutoSize = true;
    this.relinkOptionCheckBox.Location = new Point(386, 116);
    this.relinkOptionCheckBox.Margin = new Padding(2, 2, 2, 2);
    this.relinkOptionCheckBox.Name = StringTable.oh(-2068231395);
    this.relinkOptionCheckBox.Size = new Size(75, 17);
    this.relinkOptionCheckBox.TabIndex = 4;
    this.relinkOptionCheckBox.Text = StringTable.oh(-2068231417);
    this.relinkOptionCheckBox.UseVisualStyleBackColor = true;
    this.relinkFolderLabel.AutoSize = true;
    this.relinkFolderLabel.Location = new Point(17, 117);
    this.relinkFolderLabel.Name = StringTable.oh(-2068243837);
    this.relinkFolderLabel.Size = new Size(73, 13);
    this.relinkFolderLabel.TabIndex = 2;
    this.relinkFolderLabel.Text = StringTable.oh(-2068231384);
    this.relinkFolderTextBox.Location = new Point(107, 114);
    this.relinkFolderTextBox.Name = StringTable.oh(-2068231332);
    this.relinkFolderTextBox.ReadOnly = true;
    this.relinkFolderTextBox.Size = new Size(235, 20);
    this.relinkFolderTextBox.TabIndex = 1;
    this.relinkFolderTextBox.TextChanged += new EventHandler(this.relinkFolderTextBox_TextChanged);
    this.relinkFolderTextBox.MouseDown += new MouseEventHandler(this.relinkFolderTextBox_MouseDown);
    this.relinkButton.SetCornerRadius(15);
    this.relinkButton.Location = new Point(466, 110);
    this.relinkButton.Name = StringTable.oh(-2068231358);
    this.relinkButton.SetRoundedCorners(Jingle.Controls.Corners.All);
    this.relinkButton.Size = new Size(174, 27);
    this.relinkButton.TabIndex = 0;
    this.relinkButton.Text = StringTable.oh(-2068231839);
    this.relinkButton.Click += new EventHandler(this.relinkButton_Click);
    this.exportGroupBox.Controls.Add(this.exportProgressBar);
    this.exportGroupBox.Controls.Add(this.exportInfoTextBox);
    this.exportGroupBox.Controls.Add(this.exportBrowseButton);
    this.exportGroupBox.Controls.Add(this.exportFolderLabel);
    this.exportGroupBox.Controls.Add(this.exportFolderTextBox);
    this.exportGroupBox.Controls.Add(this.exportButton);
    this.exportGroupBox.ForeColor = Color.White;
    this.exportGroupBox.Location = new Point(13, 417);
    this.exportGroupBox.Name = StringTable.oh(-2068231319);
    this.exportGroupBox.Size = new Size(655, 173);
    this.exportGroupBox.TabIndex = 3;
    this.exportGroupBox.TabStop = false;
    this.exportGroupBox.Text = StringTable.oh(-2068231527);
    this.exportProgressBar.Location = new Point(467, 151);
    this.exportProgressBar.Name = StringTable.oh(-2068231492);
    this.exportProgressBar.Size = new Size(173, 5);
    this.exportProgressBar.Style = ProgressBarStyle.Continuous;
    this.exportProgressBar.TabIndex = 6;
    this.exportInfoTextBox.BackColor = Color.FromArgb(64, 64, 64);
    this.exportInfoTextBox.BorderStyle = BorderStyle.None;
    this.exportInfoTextBox.Font = new Font(StringTable.oh(-2068243742), 10f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.exportInfoTextBox.ForeColor = Color.White;
    this.exportInfoTextBox.Location = new Point(20, 27);
    this.exportInfoTextBox.Margin = new Padding(2, 2, 2, 2);
    this.exportInfoTextBox.Name = StringTable.oh(-2068231505);
    this.exportInfoTextBox.ReadOnly = true;
    this.exportInfoTextBox.ScrollBars = RichTextBoxScrollBars.None;
    this.exportInfoTextBox.Size = new Size(621, 93);
    this.exportInfoTextBox.TabIndex = 7;
    this.exportInfoTextBox.Text = resources.GetString(StringTable.oh(-2068231470));
    this.exportBrowseButton.SetCornerRadius(15);
    this.exportBrowseButton.Location = new Point(424, 121);
    this.exportBrowseButton.Margin = new Padding(2, 2, 2, 2);
    this.exportBrowseButton.Name = StringTable.oh(-2068231430);
    this.exportBrowseButton.SetRoundedCorners(Jingle.Controls.Corners.All);
    this.exportBrowseButton.Size = new Size(29, 27);
    this.exportBrowseButton.TabIndex = 6;
    this.exportBrowseButton.Text = StringTable.oh(-2068227045);
    this.exportBrowseButton.Click += new EventHandler(this.exportBrowseButton_Click);
    this.exportFolderLabel.AutoSize = true;
    this.exportFolderLabel.Location = new Point(17, 127);
    this.exportFolderLabel.Name = StringTable.oh(-2068243797);
    this.exportFolderLabel.Size = new Size(76, 13);
    this.exportFolderLabel.TabIndex = 2;
    this.exportFolderLabel.Text = StringTable.oh(-2068231450);
    this.exportFolderTextBox.Location = new Point(107, 125);
    this.exportFolderTextBox.Name = StringTable.oh(-2068231670);
    this.exportFolderTextBox.ReadOnly = true;
    this.exportFolderTextBox.Size = new Size(313, 20);
    this.exportFolderTextBox.TabIndex = 1;
    this.exportFolderTextBox.TextChanged += new EventHandler(this.exportFolderTextBox_TextChanged);
    this.exportFolderTextBox.MouseDown += new MouseEventHandler(this.exportFolderTextBox_MouseDown);
    this.exportButton.SetCornerRadius(15);
    this.exportButton.Location = new Point(466, 121);
    this.exportButton.Name = StringTable.oh(-2068231632);
    this.exportButton.SetRoundedCorners(Jingle.Controls.Corners.All);
    this.exportButton.Size = new Size(174, 27);
    this.exportButton.TabIndex = 0;
    this.exportButton.Text = StringTable.oh(-2068231731);
    this.exportButton.Click += new EventHandler(this.exportButton_Click);
    this.infoGroupBox.Controls.Add(this.remainingKeysListBox);
    this.infoGroupBox.Controls.Add(this.projectFileLabel);
    this.infoGroupBox.Controls.Add(this.projectFileTextBox);
    this.infoGroupBox.Controls.Add(this.groupedKeysTextBox);
    this.infoGroupBox.Controls.Add(this.groupedKeysLabel);
    this.infoGroupBox.Controls.Add(this.sizeTextBox);
    this.infoGroupBox.Controls.Add(this.sizeLabel);
    this.infoGroupBox.Controls.Add(this.secondaryInfoTextBox);
    this.infoGroupBox.Controls.Add(this.secondaryInfoLabel);
    this.infoGroupBox.Controls.Add(this.primaryInfoTextBox);
    this.infoGroupBox.Controls.Add(this.primaryInfoLabel);
    this.infoGroupBox.ForeColor = Color.White;
    this.infoGroupBox.Location = new Point(13, 13);
    this.infoGroupBox.Name = StringTable.oh(-2068231642);
    this.infoGroupBox.Size = new Size(655, 229);
    this.infoGroupBox.TabIndex = 4;
    this.infoGroupBox.TabStop = false;
    this.infoGroupBox.Text = StringTable.oh(-2068231594);
    this.remainingKeysListBox.FormattingEnabled = true;
    this.remainingKeysListBox.HorizontalScrollbar = true;
    this.remainingKeysListBox.Location = new Point(107, 126);
    this.remainingKeysListBox.Name = StringTable.oh(-2068231560);
    this.remainingKeysListBox.Size = new Size(498, 82);
    this.remainingKeysListBox.TabIndex = 6;
    this.projectFileLabel.AutoSize = true;
    this.projectFileLabel.Location = new Point(23, 26);
    this.projectFileLabel.Margin = new Padding(2, 0, 2, 0);
    this.projectFileLabel.Name = StringTable.oh(-2068243890);
    this.projectFileLabel.Size = new Size(51, 13);
    this.projectFileLabel.TabIndex = 8;
    this.projectFileLabel.Text = StringTable.oh(-2068231561);
    this.projectFileTextBox.Location = new Point(107, 24);
    this.projectFileTextBox.Margin = new Padding(2, 2, 2, 2);
    this.projectFileTextBox.Name = StringTable.oh(-2068231577);
    this.projectFileTextBox.ReadOnly = true;
    this.projectFileTextBox.Size = new Size(497, 20);
    this.projectFileTextBox.TabIndex = 6;
    this.groupedKeysTextBox.Location = new Point(439, 98);
    this.groupedKeysTextBox.Name = StringTable.oh(-2068230769);
    this.groupedKeysTextBox.ReadOnly = true;
    this.groupedKeysTextBox.Size = new Size(165, 20);
    this.groupedKeysTextBox.TabIndex = 7;
    this.groupedKeysLabel.AutoSize = true;
    this.groupedKeysLabel.Location = new Point(363, 100);
    this.groupedKeysLabel.Name = StringTable.oh(-2068243932);
    this.groupedKeysLabel.Size = new Size(63, 13);
    this.groupedKeysLabel.TabIndex = 6;
    this.groupedKeysLabel.Text = StringTable.oh(-2068230722);
    this.sizeTextBox.Location = new Point(439, 71);
    this.sizeTextBox.Name = StringTable.oh(-2068230751);
    this.sizeTextBox.ReadOnly = true;
    this.sizeTextBox.Size = new Size(165, 20);
    this.sizeTextBox.TabIndex = 5;
    this.sizeLabel.AutoSize = true;
    this.sizeLabel.Location = new Point(363, 73);
    this.sizeLabel.Name = StringTable.oh(-2068243955);
    this.sizeLabel.Size = new Size(54, 13);
    this.sizeLabel.TabIndex = 4;
    this.sizeLabel.Text = StringTable.oh(-2068239196);
    this.secondaryInfoTextBox.Location = new Point(107, 98);
    this.secondaryInfoTextBox.Name = StringTable.oh(-2068230704);
    this.secondaryInfoTextBox.ReadOnly = true;
    this.secondaryInfoTextBox.Size = new Size(165, 20);
    this.secondaryInfoTextBox.TabIndex = 3;
    this.secondaryInfoLabel.AutoSize = true;
    this.secondaryInfoLabel.Location = new Point(23, 100);
    this.secondaryInfoLabel.Name = StringTable.oh(-2068243718);
    this.secondaryInfoLabel.Size = new Size(77, 13);
    this.secondaryInfoLabel.TabIndex = 2;
    this.secondaryInfoLabel.Text = StringTable.oh(-2068230705);
    this.primaryInfoTextBox.Location = new Point(107, 71);
    this.primaryInfoTextBox.Name = StringTable.oh(-2068230667);
    this.primaryInfoTextBox.ReadOnly = true;
    this.primaryInfoTextBox.Size = new Size(165, 20);
    this.primaryInfoTextBox.TabIndex = 1;
    this.primaryInfoLabel.AutoSize = true;
    this.primaryInfoLabel.Location = new Point(23, 73);
    this.primaryInfoLabel.Name = StringTable.oh(-2068243757);
    this.primaryInfoLabel.Size = new Size(72, 13);
    this.primaryInfoLabel.TabIndex = 0;
    this.primaryInfoLabel.Text = StringTable.oh(-2068230684);
    this.closeButton.SetCornerRadius(15);
    this.closeButton.Location = new Point(541, 597);
    this.closeButton.Name = StringTable.oh(-2068230904);
    this.closeButton.SetRoundedCorners(Jingle.Controls.Corners.All);
    this.closeButton.Size = new Size(127, 35);
    this.closeButton.TabIndex = 5;
    this.closeButton.Text = StringTable.oh(-2068230853);
    this.closeButton.Click += new EventHandler(this.closeButton_Click);
    this.AutoScaleDimensions = new SizeF(96f, 96f);
    this.AutoScaleMode = AutoScaleMode.Dpi;
    this.BackColor = Color.FromArgb(64, 64, 64);
    this.ClientSize = new Size(680, 640);
    this.Controls.Add(this.closeButton);
    this.Controls.Add(this.infoGroupBox);
    this.Controls.Add(this.exportGroupBox);
    this.Controls.Add(this.relinkGroupBox);
    this.ForeColor = Color.White;
    this.FormBorderStyle = FormBorderStyle.FixedSingle;
    this.Icon = (Icon) resources.GetObject(StringTable.oh(-2068250094));
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = StringTable.oh(-2068230857);
    this.ShowInTaskbar = false;
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = StringTable.oh(-2068230818);
    this.FormClosing += new FormClosingEventHandler(this.FileCopyForm_FormClosing);
    this.Load += new EventHandler(this.FileCopyForm_Load);
    this.relinkGroupBox.ResumeLayout(false);
    this.relinkGroupBox.PerformLayout();
    this.exportGroupBox.ResumeLayout(false);
    this.exportGroupBox.PerformLayout();
    this.infoGroupBox.ResumeLayout(false);
    this.infoGroupBox.PerformLayout();
    this.ResumeLayout(false);
  }
}
