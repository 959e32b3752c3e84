using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Jingle.Controls;
using Jingle.Enums;

namespace Jingle.Controls
{
    [System.Flags]
    public enum Corners
    {
        None = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 4,
        BottomRight = 8,
        All = TopLeft | TopRight | BottomLeft | BottomRight
    }
}

/// <summary>
/// A button painted by itself: a rounded face in the back colour with the chosen corners rounded, a
/// white gloss over the upper half whose opacity is a percentage, the text at TextAlignment and the
/// status icon from the ImageList at StatusIconAlignment. A missing clip shows icon 0 when no other
/// icon is set.
/// </summary>
public class DialogButton : Button
{
    private Corners corners = Corners.None;
    private int radius = 8;
    private int opacity;
    private ContentAlignment textAlignment = ContentAlignment.MiddleCenter;
    private JingleStatus status = JingleStatus.Normal;
    private int statusIconIndex = -1;
    private ContentAlignment statusIconAlignment = ContentAlignment.TopRight;

    public void SetRoundedCorners(Corners value)
    {
        this.RoundedCorners = value;
    }

    public void SetCornerRadius(int value)
    {
        this.radius = value;
        this.Invalidate();
    }

    public Corners RoundedCorners
    {
        get { return this.corners; }
        set { this.corners = value; this.Invalidate(); }
    }

    public int Opacity
    {
        get { return this.opacity; }
        set { this.opacity = value; this.Invalidate(); }
    }

    public ContentAlignment TextAlignment
    {
        get { return this.textAlignment; }
        set { this.textAlignment = value; this.Invalidate(); }
    }

    public JingleStatus Status
    {
        get { return this.status; }
        set { this.status = value; this.Invalidate(); }
    }

    public int StatusIconIndex
    {
        get { return this.statusIconIndex; }
        set { this.statusIconIndex = value; this.Invalidate(); }
    }

    public ContentAlignment StatusIconAlignment
    {
        get { return this.statusIconAlignment; }
        set { this.statusIconAlignment = value; this.Invalidate(); }
    }

    /// <summary>
    /// A middle click clicks the button as well; the sound buttons pause and resume on it.
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs mevent)
    {
        base.OnMouseUp(mevent);
        if (mevent.Button == MouseButtons.Middle && this.ClientRectangle.Contains(mevent.Location))
        {
            this.OnClick(System.EventArgs.Empty);
        }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        Graphics g = e.Graphics;
        g.SmoothingMode = SmoothingMode.AntiAlias;
        g.Clear(this.Parent != null ? this.Parent.BackColor : this.BackColor);
        Rectangle face = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
        using (GraphicsPath path = this.RoundedPath(face))
        using (SolidBrush back = new SolidBrush(this.BackColor))
        using (SolidBrush gloss = new SolidBrush(Color.FromArgb(this.opacity * 255 / 100, Color.White)))
        using (Pen border = new Pen(ControlPaint.Dark(this.BackColor)))
        {
            g.FillPath(back, path);
            g.SetClip(new Rectangle(0, 0, this.Width, this.Height / 2));
            g.FillPath(gloss, path);
            g.ResetClip();
            g.DrawPath(border, path);
        }
        // libgdiplus draws a font of a PrivateFontCollection (DjController.LoadFont) as empty
        // boxes, so the text is drawn in the installed font of the same name and size.
        using (Font font = new Font(this.Font.Name, this.Font.Size, this.Font.Style, this.Font.Unit))
        using (StringFormat format = Aligned(this.textAlignment))
        using (SolidBrush text = new SolidBrush(this.ForeColor))
        {
            Rectangle area = Rectangle.Inflate(face, -this.radius / 2 - 2, -this.radius / 2 - 2);
            g.DrawString(this.Text, font, text, area, format);
        }
        int icon = this.statusIconIndex >= 0 ? this.statusIconIndex : (this.status == JingleStatus.Missing ? 0 : -1);
        if (this.ImageList != null && icon >= 0 && icon < this.ImageList.Images.Count)
        {
            Size size = this.ImageList.ImageSize;
            int x = Column(this.statusIconAlignment) * (this.Width - size.Width - 8) / 2 + 4;
            int y = Row(this.statusIconAlignment) * (this.Height - size.Height - 8) / 2 + 4;
            this.ImageList.Draw(g, x, y, icon);
        }
    }

    private GraphicsPath RoundedPath(Rectangle r)
    {
        int d = System.Math.Max(1, System.Math.Min(this.radius * 2, System.Math.Min(r.Width, r.Height)));
        GraphicsPath path = new GraphicsPath();
        this.Corner(path, Corners.TopLeft, new Rectangle(r.Left, r.Top, d, d), 180, r.Left, r.Top);
        this.Corner(path, Corners.TopRight, new Rectangle(r.Right - d, r.Top, d, d), 270, r.Right, r.Top);
        this.Corner(path, Corners.BottomRight, new Rectangle(r.Right - d, r.Bottom - d, d, d), 0, r.Right, r.Bottom);
        this.Corner(path, Corners.BottomLeft, new Rectangle(r.Left, r.Bottom - d, d, d), 90, r.Left, r.Bottom);
        path.CloseFigure();
        return path;
    }

    private void Corner(GraphicsPath path, Corners corner, Rectangle arc, float startAngle, int x, int y)
    {
        if ((this.corners & corner) != 0)
        {
            path.AddArc(arc, startAngle, 90);
        }
        else
        {
            path.AddLine(x, y, x, y);
        }
    }

    /// <summary>
    /// 0, 1 or 2 for the left, centre or right of an alignment.
    /// </summary>
    private static int Column(ContentAlignment alignment)
    {
        return (alignment & (ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft)) != 0 ? 0
            : (alignment & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0 ? 1 : 2;
    }

    /// <summary>
    /// 0, 1 or 2 for the top, middle or bottom of an alignment.
    /// </summary>
    private static int Row(ContentAlignment alignment)
    {
        return (alignment & (ContentAlignment.TopLeft | ContentAlignment.TopCenter | ContentAlignment.TopRight)) != 0 ? 0
            : (alignment & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0 ? 1 : 2;
    }

    private static StringFormat Aligned(ContentAlignment alignment)
    {
        StringAlignment[] place = { StringAlignment.Near, StringAlignment.Center, StringAlignment.Far };
        return new StringFormat { Alignment = place[Column(alignment)], LineAlignment = place[Row(alignment)] };
    }
}
