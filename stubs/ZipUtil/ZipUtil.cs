// Stand-in for the native zip plug-in: unzips with System.IO.Compression.
using System.IO.Compression;

public static class ZipUtil
{
    public static void Unzip(string zipFilePath, string location)
    {
        ZipFile.ExtractToDirectory(zipFilePath, location, true);
    }
}
