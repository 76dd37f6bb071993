using System.IO;

/// <summary>
/// Folders the program works in. DownloadForm saves into Temp and VideoConverter2 takes the
/// downloaded file from Downloads, so both name the same folder.
/// </summary>
public enum PathLocation
{
    Temp,
    Downloads = Temp
}

/// <summary>
/// Gives the path of a PathLocation without a trailing separator; callers add their own.
/// </summary>
public static class PathHelper
{
    public static string GetFolder(PathLocation location)
    {
        return Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar);
    }
}
