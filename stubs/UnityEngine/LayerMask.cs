// Stand-in for Unity's engine type LayerMask: layer names to numbers. The project's layer table
// is in its settings, which are not in the repository; Rock is 10 because the scripts put rocks on
// layer 10 and test them by the name. The others only need to be distinct.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "Floor", 8 }, { "Hole", 9 }, { "Rock", 10 }, { "HoleHit", 11 }, { "Block", 12 },
            { "Coin", 13 }, { "Items", 14 }, { "Jaki", 15 },
        };

        /// <summary>The layer's number, or -1 for a name that is not in the table.</summary>
        public static int NameToLayer(string layerName)
        {
            int layer;
            return layerName != null && layers.TryGetValue(layerName, out layer) ? layer : -1;
        }
    }
}
