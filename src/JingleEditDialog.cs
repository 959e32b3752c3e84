/*
 * A modal form whose OK handler writes the grid's edited settings back to the button; Cancel just
 * closes it through its DialogResult.
 */
using System;
using System.Windows.Forms;
using Jingle.Controls;
using Newtonsoft.Json;

/// <summary>
/// The properties dialog: a copy of the button's settings in a property grid, applied to the button
/// with LoadSettings on OK only.
/// </summary>
public sealed class JingleEditDialog : Form
{
    private readonly SoundButton button;
    private readonly ButtonSettings settings;
    private PropertyGrid settingsGrid;
    private DialogButton okButton;
    private DialogButton cancelButton;

    public JingleEditDialog(SoundButton button)
    {
        this.button = button;
        // Deserializing the button's own JSON gives a separate object, so edits in the grid stay
        // off the button until OK.
        this.settings = JsonConvert.DeserializeObject<ButtonSettings>(button.Serialize());
        this.InitializeComponent();
        this.settingsGrid.SelectedObject = this.settings;
    }

    private void OkButton_Click(object sender, EventArgs e)
    {
        this.button.LoadSettings(JsonConvert.SerializeObject(this.settings));
    }

    private void InitializeComponent()
    {
        this.settingsGrid = new System.Windows.Forms.PropertyGrid();
        this.okButton = new DialogButton();
        this.cancelButton = new DialogButton();
        this.SuspendLayout();
        // 
        // settingsGrid
        // 
        this.settingsGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.settingsGrid.Location = new System.Drawing.Point(12, 12);
        this.settingsGrid.Name = "settingsGrid";
        this.settingsGrid.Size = new System.Drawing.Size(420, 440);
        this.settingsGrid.TabIndex = 0;
        // 
        // okButton
        // 
        this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.okButton.SetRoundedCorners(Corners.All);
        this.okButton.SetCornerRadius(15);
        this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.okButton.ForeColor = System.Drawing.Color.White;
        this.okButton.Location = new System.Drawing.Point(225, 462);
        this.okButton.Name = "okButton";
        this.okButton.Size = new System.Drawing.Size(100, 38);
        this.okButton.TabIndex = 1;
        this.okButton.Text = "OK";
        this.okButton.Click += new System.EventHandler(this.OkButton_Click);
        // 
        // cancelButton
        // 
        this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.cancelButton.SetRoundedCorners(Corners.All);
        this.cancelButton.SetCornerRadius(15);
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.ForeColor = System.Drawing.Color.White;
        this.cancelButton.Location = new System.Drawing.Point(332, 462);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new System.Drawing.Size(100, 38);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = "Cancel";
        // 
        // JingleEditDialog
        // 
        this.AcceptButton = this.okButton;
        this.CancelButton = this.cancelButton;
        this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
        this.ClientSize = new System.Drawing.Size(444, 512);
        this.Controls.Add(this.settingsGrid);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "JingleEditDialog";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Properties";
        this.ResumeLayout(false);
    }
}
