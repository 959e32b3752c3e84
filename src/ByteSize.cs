using System;

/// <summary>
/// Formats a byte count in a binary unit with a numeric format.
/// </summary>
internal static class ByteSize
{
    public enum Unit
    {
        Megabytes = 2,
        Gigabytes = 3
    }

    public static string Format(long bytes, Unit unit, string format)
    {
        return (bytes / Math.Pow(1024, (int)unit)).ToString(format);
    }
}
