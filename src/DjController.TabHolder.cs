using Settings = Jingle.Properties.Settings;

public sealed partial class DjController
{
    private sealed partial class TabHolder
    {
        /// <summary>
        /// Adds every tab's file sizes and missing files to the file size totals.
        /// </summary>
        public void AccumulateFileSizes()
        {
            for (int i = 0; Settings.Default.NumberOfTabs > i; i++)
            {
                (this.Tabs.TabPages[i].Controls[0] as JingleDeckPanel).AccumulateFileSizes();
            }
        }
    }
}
