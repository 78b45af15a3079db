// Stand-in for Unity's engine: AssetBundle. The game's bundles are not here: a bundle holds a
// blank placeholder of whatever type is asked of it.
using System;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public static AssetBundle CreateFromFile(string path)
        {
            return new AssetBundle { name = Path.GetFileName(path) };
        }

        public bool Contains(string assetName) { return true; }

        public Object Load(string assetName, Type type) { return Engine.Placeholder(assetName, type); }

        public Object[] LoadAll(Type type) { return new[] { Engine.Placeholder(name, type) }; }

        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
