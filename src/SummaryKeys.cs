/// <summary>
/// Sorts the keys of DjController.BuildFileSummary for FileCopyForm: file-type keys (an extension)
/// and the others, whose missing-file entries are shown without their prefix.
/// </summary>
internal static class SummaryKeys
{
    public static bool IsExtension(string key)
    {
        return key.StartsWith(".");
    }

    public static string WithoutMissingPrefix(string key)
    {
        string prefix = StringTable.oh(-2068239136);
        return key.StartsWith(prefix) ? key.Substring(prefix.Length) : key;
    }
}
