// Part of the stand-in for the game engine's scripting API: renderers, materials, textures and meshes (state only, no drawing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// These rendering types keep state only and draw nothing.
	/// </summary>
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// A new shader carrying the given name comes back for any name, whereas the engine returns
		/// null when no shader by that name exists.
		/// </summary>
		public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			color = source.color;
			shader = source.shader;
		}
	}

	public class Renderer : Component
	{
		internal bool enabledValue = true;
		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
		public Material[] sharedMaterials = new Material[0];
		[NonSerialized] internal bool materialsOwned;

		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { sharedMaterials = new Material[] { value }; materialsOwned = false; }
		}

		// As the engine does, the first read of material(s) gives this renderer its own copies.
		public Material[] materials
		{
			get
			{
				if (!materialsOwned)
				{
					materialsOwned = true;
					sharedMaterials = Array.ConvertAll(sharedMaterials, m => m == null ? null : new Material(m));
				}
				return sharedMaterials;
			}
			set { sharedMaterials = value; materialsOwned = true; }
		}
		public Material material
		{
			get { Material[] m = materials; if (m.Length == 0) { sharedMaterials = m = new Material[] { new Material((Shader)null) }; } return m[0]; }
			set { sharedMaterials = new Material[] { value }; materialsOwned = true; }
		}

		// World box of the object's mesh (a unit cube when it has none), with its rotation and lossy scale.
		public Bounds bounds
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				return transform.WorldBox(f != null && f.sharedMesh != null ? f.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// This returns the shared mesh itself, whereas the engine gives the filter its own copy on
		/// first read.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Mesh : Object
	{
		Vector3[] vertexArray = new Vector3[0];
		List<int[]> subMeshes = new List<int[]> { new int[0] };
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public Bounds bounds;

		public Vector3[] vertices { get { return (Vector3[])vertexArray.Clone(); } set { vertexArray = (Vector3[])value.Clone(); } }

		public int[] triangles
		{
			get { List<int> all = new List<int>(); foreach (int[] s in subMeshes) all.AddRange(s); return all.ToArray(); }
			set { subMeshes = new List<int[]> { (int[])value.Clone() }; }
		}

		public int subMeshCount
		{
			get { return subMeshes.Count; }
			set { while (subMeshes.Count < value) subMeshes.Add(new int[0]); if (subMeshes.Count > value) subMeshes.RemoveRange(value, subMeshes.Count - value); }
		}

		public void SetTriangles(int[] triangles, int submesh) { subMeshes[submesh] = (int[])triangles.Clone(); }
		public int[] GetTriangles(int submesh) { return (int[])subMeshes[submesh].Clone(); }

		public void Clear()
		{
			vertexArray = new Vector3[0];
			subMeshes = new List<int[]> { new int[0] };
			uv = new Vector2[0];
			colors = new Color[0];
			bounds = new Bounds();
		}

		public void RecalculateBounds()
		{
			if (vertexArray.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(vertexArray[0], Vector3.zero);
			foreach (Vector3 v in vertexArray) b.Encapsulate(v);
			bounds = b;
		}
	}
}
