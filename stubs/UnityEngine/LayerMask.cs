// Stand-in for Unity's engine type LayerMask: layer names to numbers. The project's layer table
// is in its settings, which are not in the repository; the numbers are those that ObjectControl
// gives the stage's pieces (Floor 9, Rock 10, Coin 11, Jaki 14, Hole 15, Unime 17, Items 18). The
// others only need to be distinct.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "Floor", 9 }, { "Rock", 10 }, { "Coin", 11 }, { "Block", 12 }, { "Jaki", 14 }, { "Hole", 15 },
            { "HoleHit", 16 }, { "Unime", 17 }, { "Items", 18 },
        };

        /// <summary>The layer's number, or -1 for a name that is not in the table.</summary>
        public static int NameToLayer(string layerName)
        {
            int layer;
            return layerName != null && layers.TryGetValue(layerName, out layer) ? layer : -1;
        }
    }
}
