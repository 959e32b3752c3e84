/// <summary>
/// The keys of the tag dictionary that DjController.ReadTags fills.
/// </summary>
public static class AudioFileMetaData
{
    public static readonly string Artist = StringTable.oh(-2068239345);

    public static readonly string Album = StringTable.oh(-2068239300);

    public static readonly string Title = StringTable.oh(-2068239320);
}
