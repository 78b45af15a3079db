// Stand-in for the hardware-util plug-in's Java class com.telnorel.mmhardwareutil.MMHardWareUtil:
// the total, free and used size of the file system that holds a path, read from this machine
// (System.IO.DriveInfo), in bytes or in KB (1024 bytes) as the method names say. Free is the space
// open to this user; used is total minus free, so the two percentages add up to 100.
using System.IO;

namespace AndroidPlugins
{
    internal static class HardwareUtil
    {
        internal const string JavaClass = "com.telnorel.mmhardwareutil.MMHardWareUtil";

        public static long totalSize(string path) { return Drive(path).TotalSize; }

        public static long freeSize(string path) { return Drive(path).AvailableFreeSpace; }

        public static long usedSize(string path) { return totalSize(path) - freeSize(path); }

        public static long totalSizeKB(string path) { return totalSize(path) / 1024; }

        public static long freeSizeKB(string path) { return freeSize(path) / 1024; }

        public static long usedSizeKB(string path) { return usedSize(path) / 1024; }

        public static double freePercent(string path) { return 100.0 * freeSize(path) / totalSize(path); }

        public static double usedPercent(string path) { return 100.0 * usedSize(path) / totalSize(path); }

        /// <summary>The file system of the path, or of its nearest folder that exists.</summary>
        static DriveInfo Drive(string path)
        {
            string dir = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path);
            while (!Directory.Exists(dir) && Path.GetDirectoryName(dir) != null) dir = Path.GetDirectoryName(dir);
            return new DriveInfo(dir);
        }
    }
}
