/*
 * Extends TabControl so that tabs can be reordered by dragging their headers with the right mouse
 * button, and so that dragging a SoundButton over a header selects that tab. A right press records
 * the tab under the cursor and a right-button move starts a drag carrying it. During drag-over, a
 * move is allowed only for that same tab above a header, and the drop moves it, renumbers every
 * tab's Tag and calls DjController.SetIsModified(true). OnPaint does all the drawing and rotates
 * the header text for side-aligned tabs. BackColor follows the parent's colour until it is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class ReorderableTabControl : TabControl
{
    /// <summary>
    /// Tab under the cursor when the right button went down; it is null when no right-button drag
    /// can start.
    /// </summary>
    private TabPage _sourceTab;
    private IContainer components;
    private Color _backColor = Color.Empty;

    #region Structs
    private struct HandleInfo
    {
        public readonly IntPtr Handle;
        public readonly uint Flags;
        public readonly int Code;

        public override string ToString()
        {
            return string.Format("structTCITEMDR CustomTabControl.cs line-> 19", Handle, Flags, Code);
        }
    }
    #endregion
    /// <summary>
    ///     Added drag and Drop support to a Tabcontrol
    /// </summary>
    public ReorderableTabControl()
    {
        InitializeComponent();
        AllowDrop = true;
        // UserPaint hands all drawing to OnPaint, and the double-buffering flags avoid flicker
        // from its clear-then-draw sequence.
        SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
    }
    protected override void OnMouseDown(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Right)
        {
            _sourceTab = ReturnHoverTab();
        }
        base.OnMouseDown(e);
    }
    protected override void OnMouseUp(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Right)
        {
            _sourceTab = null;
        }
        base.OnMouseUp(e);
    }
    protected override void OnMouseMove(MouseEventArgs e)
    {
        // DoDragDrop returns only when the drag ends, so the drop has already been handled by the
        // time it returns.
        if (e.Button == MouseButtons.Right && _sourceTab != null)
            DoDragDrop(_sourceTab, DragDropEffects.Move);
        base.OnMouseMove(e);
    }
    protected override void OnDragOver(DragEventArgs e)
    {
        if (e.Data.GetData(typeof(TabPage)) != null)
        {
            var draggedTab = (TabPage)e.Data.GetData(typeof(TabPage));
            var hoverTab = ReturnHoverTab();
            // Move is allowed only for the tab this control started dragging and only while the
            // cursor is over a header; otherwise the drop is refused.
            if (draggedTab == _sourceTab && hoverTab != null)
                e.Effect = DragDropEffects.Move;
        }
        else
        {
            if (e.Data.GetData(typeof(SoundButton)) != null)
            {
                // Any other drag carrying a SoundButton switches to the tab whose header it hovers
                // over, so the button can be dropped on that page.
                HoverSelectTab();
            }
        }
        base.OnDragOver(e);
    }
    protected override void OnDragDrop(DragEventArgs e)
    {
        var draggedTab = (TabPage)e.Data.GetData(typeof(TabPage));
        var hoverTab = ReturnHoverTab();
        // Dropping a tab on its own header does nothing; otherwise the tabs move and the collection
        // is marked modified.
        if (draggedTab == _sourceTab && hoverTab != null && hoverTab != draggedTab)
        {
            SwapTabs(draggedTab, hoverTab);
            UpdateTagOfTabs();
            DjController.SetIsModified(true);
        }
        base.OnDragDrop(e);
    }

    /// <summary>
    ///     Renumbers the tags of the tabs. Required after a move
    /// </summary>
    private void UpdateTagOfTabs()
    {
        for (var i = 0; i < TabPages.Count; i++)
        {
            // Tags become positions, so after B, C, A, D the tags are 0, 1, 2, 3.
            TabPages[i].Tag = i;
        }
    }

    /// <summary>
    ///     Retruns the tab the mouse is over
    /// </summary>
    /// <returns></returns>
    private TabPage ReturnHoverTab()
    {
        for (var i = 0; i < TabPages.Count; i++)
        {
            // Cursor.Position is in screen coordinates, so it is converted to client coordinates
            // before each header rectangle is tested. The result is null when the cursor is over
            // no header.
            if (GetTabRect(i).Contains(this.PointToClient(Cursor.Position)))
            {
                return TabPages[i];
            }
        }
        return null;
    }

    /// <summary>
    ///     Selects the tab the mouse is over after an interval
    /// </summary>
    private void HoverSelectTab()
    {
        for (var i = 0; i < TabPages.Count; i++)
        {
            if (GetTabRect(i).Contains(this.PointToClient(Cursor.Position)) && SelectedIndex != i)
            {
                // Waits 300 ms on the calling thread and selects the tab only if the cursor is
                // still over the same header, so a quick pass over a header does not switch tabs.
                System.Threading.Thread.Sleep(300);
                if (GetTabRect(i).Contains(this.PointToClient(Cursor.Position)))
                {
                    SelectedIndex = i;
                }
            }
        }
    }

    /// <summary>
    ///     Swaps  the dragged tab and the tab the mouse is over
    /// </summary>
    /// <param name="draggedTab"></param>
    /// <param name="hoverTab"></param>
    private void SwapTabs(TabPage draggedTab, TabPage hoverTab)
    {
        // The tab is moved, not exchanged. In A, B, C, D, dropping A on C takes C's index 2;
        // removing A leaves B, C, D, and inserting at 2 gives B, C, A, D. Dropping D on B gives A,
        // D, B, C.
        var indexOfDragged = TabPages.IndexOf(hoverTab);
        TabPages.Remove(draggedTab);
        TabPages.Insert(indexOfDragged, draggedTab);
        SelectedIndex = indexOfDragged;
        this.Refresh();
    }

    protected override void OnParentBackColorChanged(System.EventArgs e)
    {
        base.OnParentBackColorChanged(e);
        // An unset BackColor follows the parent's, so a parent colour change needs a repaint.
        Invalidate();
    }

    protected override void OnSelectedIndexChanged(EventArgs e)
    {
        base.OnSelectedIndexChanged(e);
        // The selected header is drawn differently, so every selection change repaints.
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        // With UserPaint the whole surface is cleared first; when there are no tabs, only this
        // background is drawn.
        e.Graphics.Clear(BackColor);
        var tabRect = ClientRectangle;

        if (TabCount > 0)
        {
            tabRect = SelectedTab.Bounds;
            SolidBrush bgFillColor;
            var fmt = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            var normalFont = new Font(this.Font.FontFamily, 24, FontStyle.Regular, GraphicsUnit.Pixel);
            ControlPaint.DrawStringDisabled(e.Graphics, string.Empty, normalFont, this.BackColor, tabRect, fmt);
            normalFont.Dispose();
            // The frame extends 3 pixels past the page bounds on each side and is filled with the
            // page's own back colour.
            tabRect.Inflate(3, 3);
            TabPage p = TabPages[SelectedIndex];
            bgFillColor = new SolidBrush(p.BackColor);
            e.Graphics.FillRectangle(bgFillColor, tabRect);
            ControlPaint.DrawBorder(e.Graphics, tabRect, bgFillColor.Color, ButtonBorderStyle.Outset);

            for (var i = 0; i <= TabCount - 1; i++)
            {
                p = TabPages[i];
                tabRect = GetTabRect(i);
                ButtonBorderStyle borderStyle = ButtonBorderStyle.Outset;

                if (i == SelectedIndex)
                {
                    borderStyle = ButtonBorderStyle.Inset;
                    // The selected header is filled black with an inset border, and the others use
                    // their page's back colour with an outset border.
                    bgFillColor.Color = Color.Black;
                }
                else
                {
                    bgFillColor.Color = p.BackColor;
                }

                e.Graphics.FillRectangle(bgFillColor, tabRect);
                ControlPaint.DrawBorder(e.Graphics, tabRect, bgFillColor.Color, borderStyle);
                // One brush is reused for each step: after the fill its colour switches to the
                // page's ForeColor for the text.
                bgFillColor.Color = p.ForeColor;

                if (this.Alignment == TabAlignment.Left || this.Alignment == TabAlignment.Right)
                {
                    var angle = 90f;
                    if (this.Alignment == TabAlignment.Left)
                        angle = 270f;

                    var pf = new PointF(tabRect.Left + (tabRect.Width >> 1), tabRect.Top + (tabRect.Height >> 1));
                    e.Graphics.TranslateTransform(pf.X, pf.Y);
                    e.Graphics.RotateTransform(angle);
                    // The origin moves to the header's centre and rotates 90 degrees for
                    // right-aligned tabs or 270 for left-aligned ones. Width and height are then
                    // swapped around the origin so the text runs along the header.
                    tabRect = new Rectangle(-(tabRect.Height >> 1), -(tabRect.Width >> 1), tabRect.Height, tabRect.Width);
                }

                if (p.Enabled)
                {
                    e.Graphics.DrawString(p.Text, this.Font, bgFillColor, tabRect, fmt);
                }
                else
                {
                    ControlPaint.DrawStringDisabled(e.Graphics, p.Text, this.Font, p.BackColor, tabRect, fmt);
                }

                // Each header starts untransformed, so a rotation never carries over to the next
                // header.
                e.Graphics.ResetTransform();
            }

            bgFillColor.Dispose();
            fmt.Dispose();
        }
    }

    [Browsable(true)]
    [Description("The background color used to display text and graphics in a control.")]
    public override Color BackColor
    {
        get
        {
            // Color.Empty means not set, so the parent's colour is used, or the default when there
            // is no parent.
            if (_backColor.Equals(Color.Empty))
            {
                if (Parent == null)
                    return DefaultBackColor;
                return Parent.BackColor;
            }
            return _backColor;
        }
        set
        {
            // Setting an equal colour neither repaints nor raises BackColorChanged.
            if (_backColor.Equals(value)) return;
            _backColor = value;
            Invalidate();
            OnBackColorChanged(EventArgs.Empty);
        }
    }

    /// <summary>
    /// True only after BackColor has been given a value other than Color.Empty.
    /// </summary>
    public bool IsBackColorSet() { return !_backColor.Equals(Color.Empty); }

    /// <summary>
    /// Clears the stored colour, so BackColor follows the parent again.
    /// </summary>
    public override void ResetBackColor() { _backColor = Color.Empty; Invalidate(); }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
    }
}
