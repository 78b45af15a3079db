// Stand-in for the game's server: the master data zips, built in memory at start from the plain
// files under master/<version>/, each with an ETag and a Last-Modified date.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;

namespace GameServer
{
    public class MasterZip
    {
        public string Version;
        public byte[] Bytes;
        public string ETag;
        public DateTime LastModified;   // UTC, whole seconds
    }

    public class MasterFiles
    {
        public readonly List<MasterZip> Zips = new List<MasterZip>();
        public readonly string Folder;

        public MasterFiles(string folder)
        {
            Folder = folder;
            if (folder == null || !Directory.Exists(folder)) return;
            var versions = Directory.GetDirectories(folder).Select(Path.GetFileName)
                .OrderBy(v => int.TryParse(v, out int n) ? n : int.MaxValue).ThenBy(v => v, StringComparer.Ordinal);
            foreach (var version in versions) Zips.Add(Build(version, Path.Combine(folder, version)));
        }

        static MasterZip Build(string version, string dir)
        {
            var files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal).ToList();
            var newest = new DateTime(1980, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var mem = new MemoryStream();
            using (var zip = new ZipArchive(mem, ZipArchiveMode.Create, true)) {
                foreach (var file in files) {
                    var time = File.GetLastWriteTimeUtc(file);
                    if (time > newest) newest = time;
                    var entry = zip.CreateEntry(Path.GetRelativePath(dir, file).Replace('\\', '/'), CompressionLevel.Optimal);
                    entry.LastWriteTime = time;
                    using (var to = entry.Open()) using (var from = File.OpenRead(file)) from.CopyTo(to);
                }
            }
            byte[] bytes = mem.ToArray();
            return new MasterZip {
                Version = version, Bytes = bytes,
                ETag = "\"" + Convert.ToHexString(SHA256.HashData(bytes)).Substring(0, 32).ToLowerInvariant() + "\"",
                LastModified = new DateTime(newest.Ticks - newest.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Utc),
            };
        }

        public MasterZip Find(string version) { return Zips.FirstOrDefault(z => z.Version == version); }

        /// <summary>
        /// True when the client's copy is current: If-None-Match (or the "ETag" header that the game's
        /// WWWHelper sends back) names this ETag, or, with neither, If-Modified-Since is not older.
        /// </summary>
        public static bool NotModified(MasterZip zip, string ifNoneMatch, string etag, string ifModifiedSince)
        {
            if (ifNoneMatch != null || etag != null) {
                var tags = ((ifNoneMatch ?? "") + "," + (etag ?? "")).Split(',').Select(t => t.Trim());
                return tags.Any(t => t == "*" || t == zip.ETag || t == "W/" + zip.ETag);
            }
            DateTime since;
            return ifModifiedSince != null
                && DateTime.TryParse(ifModifiedSince, System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out since)
                && zip.LastModified <= since;
        }

        /// <summary>The master folder: the given one, else GAME_SERVER_MASTER_DIR, else master/ beside the program, else stubs/GameServer/master above the working folder.</summary>
        public static string Locate(string given)
        {
            if (!string.IsNullOrEmpty(given)) return given;
            string env = Environment.GetEnvironmentVariable("GAME_SERVER_MASTER_DIR");
            if (!string.IsNullOrEmpty(env)) return env;
            string beside = Path.Combine(AppContext.BaseDirectory, "master");
            if (Directory.Exists(beside)) return beside;
            for (var dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent) {
                string candidate = Path.Combine(dir.FullName, "stubs", "GameServer", "master");
                if (Directory.Exists(candidate)) return candidate;
            }
            return null;
        }
    }
}
