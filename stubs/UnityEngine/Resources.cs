// Stand-in for Unity's engine: Resources. The game's art is not here: a load gives the prefab that
// the host's table registered at that path, else a blank placeholder of the asked type (a prefab is
// a GameObject that carries what GetComponent asks for).
using System;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return Engine.Resource(path) ?? Engine.Placeholder(path, typeof(GameObject)); }

        public static Object Load(string path, Type systemTypeInstance) { return Engine.Placeholder(path, systemTypeInstance); }
    }
}
