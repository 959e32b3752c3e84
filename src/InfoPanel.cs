using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class InfoPanel : UserControl
{
    private IContainer components;

    private Label cornerLabel;

    private Label rightTopLabel;

    private Label rightMiddleLabel;

    private Label rightBottomLabel;

    private Label indicatorLabel;

    private Label messageLabel;

    private Label leftLabel1;

    private Label leftLabel2;

    private Label leftLabel3;

    private Label leftLabel4;

    public InfoPanel()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Disposes the container only on explicit disposal and when it exists; the base call then
    /// disposes the child labels.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Anchors keep right-side labels on the right edge and let the message label stretch;
    /// SuspendLayout defers layout until all ten are added.
    /// </summary>
    private void InitializeComponent()
    {
        this.cornerLabel = new Label();
        this.rightTopLabel = new Label();
        this.rightMiddleLabel = new Label();
        this.rightBottomLabel = new Label();
        this.indicatorLabel = new Label();
        this.messageLabel = new Label();
        this.leftLabel1 = new Label();
        this.leftLabel2 = new Label();
        this.leftLabel3 = new Label();
        this.leftLabel4 = new Label();
        this.SuspendLayout();
        this.cornerLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
        this.cornerLabel.Location = new Point(604, 374);
        this.cornerLabel.Name = StringTable.oh(-2068243611);
        this.cornerLabel.Size = new Size(64, 13);
        this.cornerLabel.TabIndex = 0;
        this.cornerLabel.Text = StringTable.oh(-2068243817);
        this.cornerLabel.TextAlign = ContentAlignment.MiddleRight;
        this.rightTopLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        this.rightTopLabel.BorderStyle = (BorderStyle.FixedSingle);
        this.rightTopLabel.Location = new Point(587, 6);
        this.rightTopLabel.Name = StringTable.oh(-2068243837);
        this.rightTopLabel.Size = new Size(40, 15);
        this.rightTopLabel.TabIndex = 1;
        this.rightTopLabel.Text = StringTable.oh(-2068243792);
        this.rightTopLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.rightMiddleLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        this.rightMiddleLabel.BorderStyle = (BorderStyle.FixedSingle);
        this.rightMiddleLabel.Location = new Point(587, 21);
        this.rightMiddleLabel.Name = StringTable.oh(-2068243797);
        this.rightMiddleLabel.Size = new Size(40, 15);
        this.rightMiddleLabel.TabIndex = 2;
        this.rightMiddleLabel.Text = StringTable.oh(-2068243752);
        this.rightMiddleLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.rightBottomLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        this.rightBottomLabel.BorderStyle = (BorderStyle.FixedSingle);
        this.rightBottomLabel.Location = new Point(587, 36);
        this.rightBottomLabel.Name = StringTable.oh(-2068243757);
        this.rightBottomLabel.Size = new Size(40, 15);
        this.rightBottomLabel.TabIndex = 3;
        this.rightBottomLabel.Text = StringTable.oh(-2068243776);
        this.rightBottomLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.indicatorLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        this.indicatorLabel.BackColor = Color.FromArgb(0, 192, 0);
        this.indicatorLabel.BorderStyle = (BorderStyle.FixedSingle);
        this.indicatorLabel.ForeColor = Color.White;
        this.indicatorLabel.Location = new Point(632, 6);
        this.indicatorLabel.Name = StringTable.oh(-2068243718);
        this.indicatorLabel.Size = new Size(40, 15);
        this.indicatorLabel.TabIndex = 4;
        this.indicatorLabel.Text = StringTable.oh(-2068243721);
        this.indicatorLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.messageLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
        this.messageLabel.BackColor = Color.Transparent;
        this.messageLabel.Font = new Font(StringTable.oh(-2068243742), 24f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.messageLabel.Location = new Point(14, 25);
        this.messageLabel.Name = StringTable.oh(-2068243955);
        this.messageLabel.Size = new Size(652, 357);
        this.messageLabel.TabIndex = 5;
        this.messageLabel.Text = StringTable.oh(-2068243910);
        this.messageLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.leftLabel1.BorderStyle = (BorderStyle.FixedSingle);
        this.leftLabel1.Location = new Point(9, 6);
        this.leftLabel1.Name = StringTable.oh(-2068243932);
        this.leftLabel1.Size = new Size(40, 15);
        this.leftLabel1.TabIndex = 6;
        this.leftLabel1.Text = StringTable.oh(-2068243887);
        this.leftLabel1.TextAlign = ContentAlignment.MiddleLeft;
        this.leftLabel2.BorderStyle = (BorderStyle.FixedSingle);
        this.leftLabel2.Location = new Point(55, 6);
        this.leftLabel2.Name = StringTable.oh(-2068243890);
        this.leftLabel2.Size = new Size(40, 15);
        this.leftLabel2.TabIndex = 7;
        this.leftLabel2.Text = StringTable.oh(-2068243845);
        this.leftLabel2.TextAlign = ContentAlignment.MiddleLeft;
        this.leftLabel3.BorderStyle = (BorderStyle.FixedSingle);
        this.leftLabel3.Location = new Point(101, 6);
        this.leftLabel3.Name = StringTable.oh(-2068243849);
        this.leftLabel3.Size = new Size(40, 15);
        this.leftLabel3.TabIndex = 8;
        this.leftLabel3.Text = StringTable.oh(-2068243868);
        this.leftLabel3.TextAlign = ContentAlignment.MiddleLeft;
        this.leftLabel4.BorderStyle = (BorderStyle.FixedSingle);
        this.leftLabel4.Location = new Point(147, 6);
        this.leftLabel4.Name = StringTable.oh(-2068243056);
        this.leftLabel4.Size = new Size(40, 15);
        this.leftLabel4.TabIndex = 9;
        this.leftLabel4.Text = StringTable.oh(-2068243059);
        this.leftLabel4.TextAlign = ContentAlignment.MiddleLeft;
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = (AutoScaleMode.Font);
        this.BackColor = Color.FromArgb(255, 128, 0);
        base.Controls.Add(this.leftLabel4);
        base.Controls.Add(this.leftLabel3);
        base.Controls.Add(this.leftLabel2);
        base.Controls.Add(this.leftLabel1);
        base.Controls.Add(this.indicatorLabel);
        base.Controls.Add(this.rightBottomLabel);
        base.Controls.Add(this.rightMiddleLabel);
        base.Controls.Add(this.rightTopLabel);
        base.Controls.Add(this.cornerLabel);
        base.Controls.Add(this.messageLabel);
        this.Name = StringTable.oh(-2068243015);
        base.Size = new Size(676, 393);
        this.ResumeLayout(false);
    }
}
