/*
 * Checks that a new main window has Settings.Default.NumberOfTabs tabs, each holding a deck of
 * Rows × Columns buttons with no clip path.
 */
using System.Windows.Forms;
using Jingle.Properties;
using Xunit;

public class StartTests
{
    [Fact]
    public void MainWindowOpensWithATabOfEmptyButtonsForEachDeck()
    {
        using (MainForm form = Ui.Open())
        {
            TabControl tabs = Ui.Tabs(form);
            Assert.Equal(Settings.Default.NumberOfTabs, tabs.TabPages.Count);
            for (int i = 0; i < tabs.TabPages.Count; i++)
            {
                // The deck is expected as the first control of each tab page, where Ui.Buttons
                // reads it.
                JingleDeckPanel deck = Assert.IsType<JingleDeckPanel>(tabs.TabPages[i].Controls[0]);
                Assert.Equal(Settings.Default.Rows * Settings.Default.Columns, deck.GetButtons().Count);
                Assert.All(deck.GetButtons(), b => Assert.Null(b.Path));
            }
        }
    }
}
