/*
 * Gives WinForms menus a flat dark look: each gradient's begin, middle and end return one colour,
 * so nothing shades, and selected and pressed items share one lighter grey.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Dark menu colours, under the white text that WhiteTextRenderer draws.
/// </summary>
public sealed class MenuColorTable : ProfessionalColorTable
{
    private static readonly Color Back = Color.FromArgb(64, 64, 64);

    private static readonly Color Selected = Color.FromArgb(96, 96, 96);

    public override Color MenuStripGradientBegin => Back;

    public override Color MenuStripGradientEnd => Back;

    public override Color ToolStripDropDownBackground => Back;

    public override Color ImageMarginGradientBegin => Back;

    public override Color ImageMarginGradientMiddle => Back;

    public override Color ImageMarginGradientEnd => Back;

    /// <summary>
    /// Hover and press use the same grey, so an item looks alike under the mouse and while clicked.
    /// </summary>
    public override Color MenuItemSelected => Selected;

    public override Color MenuItemSelectedGradientBegin => Selected;

    public override Color MenuItemSelectedGradientEnd => Selected;

    public override Color MenuItemPressedGradientBegin => Selected;

    public override Color MenuItemPressedGradientEnd => Selected;

    public override Color MenuItemBorder => Color.Black;

    public override Color MenuBorder => Color.Black;
}
