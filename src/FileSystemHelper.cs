/*
 * Tells whether a path names an existing directory; false for a file.
 */
using System.IO;

public static class FileSystemHelper
{
    public static bool IsDirectory(string path)
    {
        return Directory.Exists(path);
    }
}
