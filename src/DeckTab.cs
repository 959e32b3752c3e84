/*
 * Plain holder for one deck tab: its position index, display name and list of items, each read and
 * written through get/set pairs with no checks; the list is kept by reference, not copied.
 */
using System.Collections.Generic;

public sealed class DeckTab
{
    private int tabIndex;

    private string tabName;

    private List<IJingleItem> tabTracks;

    public DeckTab()
    {
    }

    public int GetTabIndex()
    {
        return this.tabIndex;
    }

    public void SetTabIndex(int value)
    {
        this.tabIndex = value;
    }

    public string GetTabName()
    {
        return this.tabName;
    }

    public void SetTabName(string value)
    {
        this.tabName = value;
    }

    public List<IJingleItem> GetTabTracks()
    {
        return this.tabTracks;
    }

    public void SetTabTracks(List<IJingleItem> value)
    {
        this.tabTracks = value;
    }
}
