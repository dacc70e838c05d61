// Part of the stand-in for the Unity engine: Shader, Material, Renderer, MeshRenderer, SkinnedMeshRenderer, MeshFilter, Mesh and RenderSettings (state only, nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

		Shader() { }
		Shader(string name) { this.name = name; }

		// Every name is found: the same Shader object comes back for the same name.
		public static Shader Find(string name)
		{
			// Unlike Unity, where Find gives null for a name the build has no shader for, any
			// non-null name here makes a Shader, caches it and gives it back.
			if (name == null) return null;
			Shader s;
			if (!s_shaders.TryGetValue(name, out s) || s == null)
			{
				s = new Shader(name);
				s_shaders[name] = s;
			}
			return s;
		}

		public static int globalMaximumLOD { get; set; } = int.MaxValue;
		/// <summary>
		/// These are fixed: every shader reports itself supported and in queue 2000, whatever its
		/// name. Unity reads both from the shader itself.
		/// </summary>
		public bool isSupported { get { return true; } }
		public int renderQueue { get { return 2000; } }
	}

	// A shader plus named property values, held in dictionaries.
	public class Material : Object
	{
		Shader m_shader;
		Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
		Dictionary<string, float> m_floats = new Dictionary<string, float>();
		Dictionary<string, Vector4> m_vectors = new Dictionary<string, Vector4>();
		Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> m_scales = new Dictionary<string, Vector2>();
		int m_renderQueue = -1;
		// The material whose dictionaries these are. A memberwise copy (Object.Instantiate) still points at
		// the original, so it copies the dictionaries before its first change.
		Material m_propsOwner;

		void BeforeChange()
		{
			if (ReferenceEquals(m_propsOwner, this)) return;
			CopyProperties(this);
		}

		Material() : this(Shader.Find("Diffuse")) { }
		public Material(Shader shader)
		{
			m_propsOwner = this;
			m_shader = shader;
			name = string.Empty;
		}
		// A copy with the same shader and property values.
		public Material(Material source)
		{
			if (source == null) throw new ArgumentNullException("source");
			m_shader = source.m_shader;
			name = source.name;
			CopyPropertiesFromMaterial(source);
			m_renderQueue = source.m_renderQueue;
		}

		public Shader shader { get { return m_shader; } set { m_shader = value; } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public int renderQueue
		{
			get { return m_renderQueue >= 0 ? m_renderQueue : (m_shader != null ? m_shader.renderQueue : 2000); }
			set { m_renderQueue = value; }
		}

		public void SetColor(string propertyName, Color value) { BeforeChange(); m_colors[propertyName] = value; }
		// A colour never set reads as white.
		public Color GetColor(string propertyName) { Color c; return m_colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetTexture(string propertyName, Texture value) { BeforeChange(); m_textures[propertyName] = value; }
		public Texture GetTexture(string propertyName) { Texture t; return m_textures.TryGetValue(propertyName, out t) ? t : null; }
		public void SetFloat(string propertyName, float value) { BeforeChange(); m_floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float f; return m_floats.TryGetValue(propertyName, out f) ? f : 0f; }
		public void SetInt(string propertyName, int value) { SetFloat(propertyName, value); }
		public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { BeforeChange(); m_offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return m_offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
		public void SetTextureScale(string propertyName, Vector2 scale) { BeforeChange(); m_scales[propertyName] = scale; }
		public Vector2 GetTextureScale(string propertyName) { Vector2 v; return m_scales.TryGetValue(propertyName, out v) ? v : Vector2.one; }

		public void CopyPropertiesFromMaterial(Material mat) { CopyProperties(mat); }
		void CopyProperties(Material mat)
		{
			m_propsOwner = this;
			m_colors = new Dictionary<string, Color>(mat.m_colors);
			m_textures = new Dictionary<string, Texture>(mat.m_textures);
			m_floats = new Dictionary<string, float>(mat.m_floats);
			m_vectors = new Dictionary<string, Vector4>(mat.m_vectors);
			m_offsets = new Dictionary<string, Vector2>(mat.m_offsets);
			m_scales = new Dictionary<string, Vector2>(mat.m_scales);
		}
	}

	// A renderer holds materials and flags. Reading material / materials gives this renderer its own
	// copies of shared materials the first time, as Unity does; a renderer with no material gets a default one.
	public class Renderer : Component
	{
		Material[] m_materials = new Material[0];
		// Materials this renderer made or was given through material / materials: these are not copied again.
		readonly HashSet<Material> m_ownInstances = new HashSet<Material>();

		public bool enabled { get; set; } = true;
		public bool castShadows { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
		public Rendering.ShadowCastingMode shadowCastingMode
		{
			// Only the castShadows flag is kept, so setting TwoSided or ShadowsOnly reads back as
			// On. Unity keeps the mode that was set.
			get { return castShadows ? Rendering.ShadowCastingMode.On : Rendering.ShadowCastingMode.Off; }
			set { castShadows = value != Rendering.ShadowCastingMode.Off; }
		}
		// A zero-size box at the object's position: there is no mesh data to measure.
		public Bounds bounds { get { return new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero); } }

		public Material sharedMaterial
		{
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set
			{
				if (m_materials.Length == 0) m_materials = new Material[1];
				m_materials[0] = value;
			}
		}
		public Material[] sharedMaterials
		{
			get { return (Material[])m_materials.Clone(); }
			set { m_materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}
		public Material material
		{
			get
			{
				if (m_materials.Length == 0) m_materials = new Material[1];
				m_materials[0] = Own(m_materials[0]);
				return m_materials[0];
			}
			set
			{
				if (m_materials.Length == 0) m_materials = new Material[1];
				m_materials[0] = value;
				if (value != null) m_ownInstances.Add(value);
			}
		}
		public Material[] materials
		{
			get
			{
				if (m_materials.Length == 0) m_materials = new Material[] { null };
				for (int i = 0; i < m_materials.Length; i++) m_materials[i] = Own(m_materials[i]);
				return (Material[])m_materials.Clone();
			}
			set
			{
				m_materials = value == null ? new Material[0] : (Material[])value.Clone();
				foreach (var m in m_materials) if (m != null) m_ownInstances.Add(m);
			}
		}

		Material Own(Material m)
		{
			if (m == null)
			{
				m = new Material(Shader.Find("Diffuse")) { name = "Default-Material (Instance)" };
			}
			else if (!m_ownInstances.Contains(m))
			{
				m = new Material(m) { name = m.name + " (Instance)" };
			}
			m_ownInstances.Add(m);
			return m;
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public Bounds localBounds { get; set; }
	}

	public class MeshFilter : Component
	{
		Mesh m_mesh;
		readonly HashSet<Mesh> m_ownInstances = new HashSet<Mesh>();

		public Mesh sharedMesh { get { return m_mesh; } set { m_mesh = value; } }
		// Like Renderer.material: the first read gives this filter its own copy of a shared mesh.
		public Mesh mesh
		{
			get
			{
				if (m_mesh == null) m_mesh = new Mesh();
				else if (!m_ownInstances.Contains(m_mesh)) m_mesh = m_mesh.Copy();
				m_ownInstances.Add(m_mesh);
				return m_mesh;
			}
			set { m_mesh = value; if (value != null) m_ownInstances.Add(value); }
		}
	}

	// Mesh data held in arrays; nothing is uploaded.
	public sealed class Mesh : Object
	{
		Vector3[] m_vertices = new Vector3[0];
		int[] m_triangles = new int[0];

		public Mesh() { }

		public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
		public int[] triangles { get { return (int[])m_triangles.Clone(); } set { m_triangles = value == null ? new int[0] : (int[])value.Clone(); } }
		/// <summary>
		/// Unlike vertices and triangles, these arrays are neither copied on set nor on get, so
		/// changing an array read from them changes the mesh. Unity copies these arrays both ways.
		/// </summary>
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector4[] tangents { get; set; } = new Vector4[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector2[] uv2 { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public Color32[] colors32 { get; set; } = new Color32[0];
		public int subMeshCount { get; set; } = 1;
		public Bounds bounds { get; set; }

		public void Clear() { Clear(true); }
		public void Clear(bool keepVertexLayout)
		{
			m_vertices = new Vector3[0];
			m_triangles = new int[0];
			normals = new Vector3[0];
			tangents = new Vector4[0];
			uv = new Vector2[0];
			uv2 = new Vector2[0];
			colors = new Color[0];
			colors32 = new Color32[0];
		}

		internal Mesh Copy()
		{
			return new Mesh
			{
				name = name + " Instance",
				vertices = m_vertices,
				triangles = m_triangles,
				normals = (Vector3[])normals.Clone(),
				tangents = (Vector4[])tangents.Clone(),
				uv = (Vector2[])uv.Clone(),
				uv2 = (Vector2[])uv2.Clone(),
				colors = (Color[])colors.Clone(),
				colors32 = (Color32[])colors32.Clone(),
				subMeshCount = subMeshCount,
				bounds = bounds,
			};
		}
	}

	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

	// Scene-wide render settings, held as plain values.
	public static class RenderSettings
	{
		public static bool fog { get; set; }
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}
