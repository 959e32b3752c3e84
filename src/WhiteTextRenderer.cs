/*
 * Draws tool strip items with MenuColorTable colours and forces every item's text to white before
 * the base drawing runs.
 */
using System.Drawing;
using System.Windows.Forms;

public sealed class WhiteTextRenderer : ToolStripProfessionalRenderer
{
    public WhiteTextRenderer()
        : base(new MenuColorTable())
    {
    }

    protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
    {
        e.TextColor = Color.White;
        base.OnRenderItemText(e);
    }
}
