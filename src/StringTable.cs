/// <summary>
/// Stand-in for the code's hidden string table. It decodes nothing: every key comes back as its own
/// number in text, the same on every call, so names looked up on both sides still match while all
/// texts and formats stay placeholders.
/// </summary>
public static class StringTable
{
    public static string oh(int key)
    {
        return key.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
