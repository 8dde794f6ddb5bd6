/*
 * Serializable per-layer settings. In the shown builders, generateCollider and physicMaterial
 * drive collider building, while useColor and skipMeshGeneration drive render mesh building.
 */
using UnityEngine;

namespace tk2dRuntime.TileMap
{
    [System.Serializable]
    public class LayerInfo
    {
        public string name;
        public int hash = 0;
        public float z = 0.1f;
		
		public bool useColor = true;    // do we apply colour?
		public bool generateCollider = true; // do we build collider data?
		public int unityLayer = 0; // unity layer
        
        /// <summary>
        /// Outside edit mode, a set flag leaves this layer's dirty chunk meshes cleared and not
        /// rebuilt.
        /// </summary>
        public bool skipMeshGeneration = false;
		
		public PhysicMaterial physicMaterial;
		
        public LayerInfo() {
			unityLayer = 0;
            useColor = true;
			generateCollider = true;
            skipMeshGeneration = false;
		}

    }
}
