// Stand-in for Unity's engine: Application. Scene loads go to the engine's scene table; the
// platform is Android, so the code's Android branches run.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }

        public static string persistentDataPath { get { return Folder("persistent"); } }
        public static string temporaryCachePath { get { return Folder("cache"); } }
        /// <summary>As on Android, the assets inside the app's package, read through WWW.</summary>
        public static string streamingAssetsPath { get { return "jar:file://" + Folder("app.apk") + "!/assets"; } }

        static string Folder(string name)
        {
            string path = Path.Combine(Engine.DataRoot, name);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Destroys what is not kept by DontDestroyOnLoad and builds the scene, at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }

        /// <summary>Builds the scene beside what is there on the next frame.</summary>
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.LoadLevelAdditiveAsync(name); }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        public static void Quit() { Engine.QuitRequested = true; }
    }
}
