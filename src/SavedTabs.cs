/*
 * Holds an untyped list of saved tab items in a public field.
 */
using System.Collections;

public sealed class SavedTabs
{
    public ArrayList Items;
}
