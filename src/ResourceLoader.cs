using System.IO;

/// <summary>
/// Stand-in for the code's hidden font. It decodes nothing: it returns a placeholder font, DejaVu
/// Sans from Debian's fonts-dejavu-core, embedded in the assembly at build.
/// </summary>
public static class ResourceLoader
{
    public static byte[] ayn()
    {
        using (Stream stream = typeof(ResourceLoader).Assembly.GetManifestResourceStream("Placeholder.ttf"))
        using (MemoryStream memory = new MemoryStream())
        {
            stream.CopyTo(memory);
            return memory.ToArray();
        }
    }
}
