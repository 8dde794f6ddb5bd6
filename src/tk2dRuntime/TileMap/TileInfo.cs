/*
 * Serializable per-tile data: an int, float and string value plus a prefab-offset flag.
 */
using UnityEngine;

namespace tk2dRuntime.TileMap
{
    [System.Serializable]
    public class TileInfo : System.Object
    {
        public int intVal = 0;
        public float floatVal = 0.0f;
        public string stringVal = "";
        public bool enablePrefabOffset = false;
    }
}
