// Stand-in for the game engine's rendering types: renderers, materials, meshes, textures and cameras keep state and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> named = new Dictionary<string, Shader>();

		public Shader()
		{
		}

		public Shader(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Any name yields a shader here, made on the first request, whereas Unity returns null for
		/// a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!named.TryGetValue(name, out s) || s.destroyed)
			{
				s = new Shader(name);
				named[name] = s;
			}
			return s;
		}

		public static void WarmupAllShaders()
		{
			// This only logs the call and compiles no shaders.
			Debug.Log("Shader.WarmupAllShaders");
		}
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset()
		{
			text = "";
		}

		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; set; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader == null ? "New Material" : shader.name;
		}

		public Material(Material source)
		{
			CopyState(source);
		}

		void CopyState(Material source)
		{
			name = source.name;
			shader = source.shader;
			foreach (var p in source.colors)
				colors[p.Key] = p.Value;
			foreach (var p in source.textures)
				textures[p.Key] = p.Value;
			foreach (var p in source.offsets)
				offsets[p.Key] = p.Value;
		}

		internal override Object CloneAsset()
		{
			return new Material(this);
		}

		public Shader shader { get; set; }

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Color GetColor(string propertyName)
		{
			Color c;
			if (colors.TryGetValue(propertyName, out c))
				return c;
			return propertyName == "_Color" || propertyName == "_TintColor" ? Color.white : new Color(0, 0, 0, 0);
		}

		public void SetColor(string propertyName, Color color)
		{
			colors[propertyName] = color;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			textures[propertyName] = texture;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			offsets[propertyName] = offset;
		}

		public bool HasProperty(string propertyName)
		{
			// _Color, _TintColor and _MainTex count as present whatever the shader is, whereas in
			// Unity the answer depends on the shader's properties.
			return propertyName == "_Color" || propertyName == "_TintColor" || propertyName == "_MainTex"
				|| colors.ContainsKey(propertyName) || textures.ContainsKey(propertyName);
		}
	}

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];

		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		public Bounds bounds { get; set; }

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			var b = new Bounds(m_Vertices[0], Vector3.zero);
			foreach (Vector3 v in m_Vertices)
				b.Encapsulate(v);
			bounds = b;
		}

		internal override Object CloneAsset()
		{
			var m = new Mesh();
			m.m_Vertices = (Vector3[])m_Vertices.Clone();
			m.bounds = bounds;
			return m;
		}
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }

		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null)
					sharedMesh = new Mesh();
				return sharedMesh;
			}
			set { sharedMesh = value; }
		}

		internal override void CopyFrom(Component source, Cloner cloner)
		{
			sharedMesh = ((MeshFilter)source).sharedMesh;
		}
	}

	public abstract class Renderer : Component
	{
		Material[] m_Materials = new Material[0];
		bool instanced;
		internal bool visible;

		public bool enabled { get; set; } = true;
		public bool isVisible { get { return visible; } }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials.Length == 0)
					m_Materials = new Material[1];
				m_Materials[0] = value;
				instanced = false;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set
			{
				m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
				instanced = false;
			}
		}

		// The first read makes this renderer its own copy of the shared material, as the engine does.
		public Material material
		{
			get
			{
				if (!instanced)
				{
					Material shared = sharedMaterial;
					Material copy = shared == null ? new Material((Shader)null) : new Material(shared);
					if (shared != null)
						copy.name = shared.name + " (Instance)";
					sharedMaterial = copy;
					instanced = true;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				// Only the first material becomes an instance here, whereas Unity's materials
				// getter gives every slot its own copy for this renderer.
				Material m = material;
				return sharedMaterials;
			}
			set { sharedMaterials = value; }
		}

		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				Mesh mesh = filter != null ? filter.sharedMesh : (this as SkinnedMeshRenderer)?.sharedMesh;
				Matrix4x4 m = transform.localToWorldMatrix;
				if (mesh == null)
					return new Bounds(transform.position, transform.lossyScale);
				Bounds local = mesh.bounds;
				Vector3 c = local.center, e = local.extents;
				var b = new Bounds(m.MultiplyPoint3x4(c - e), Vector3.zero);
				for (int i = 1; i < 8; i++)
					b.Encapsulate(m.MultiplyPoint3x4(c + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
				return b;
			}
		}

		internal override void CopyFrom(Component source, Cloner cloner)
		{
			var r = (Renderer)source;
			enabled = r.enabled;
			m_Materials = (Material[])r.m_Materials.Clone();
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public bool updateWhenOffscreen { get; set; }
		public Mesh sharedMesh { get; set; }

		internal override void CopyFrom(Component source, Cloner cloner)
		{
			base.CopyFrom(source, cloner);
			var r = (SkinnedMeshRenderer)source;
			updateWhenOffscreen = r.updateWhenOffscreen;
			sharedMesh = r.sharedMesh;
		}
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;

		internal override void CopyFrom(Component source, Cloner cloner)
		{
			base.CopyFrom(source, cloner);
			var r = (TrailRenderer)source;
			time = r.time;
		}
	}

	public class ParticleAnimator : Component
	{
		Color[] m_Colors = { Color.white, Color.white, Color.white, Color.white, Color.white };

		public Color[] colorAnimation
		{
			get { return (Color[])m_Colors.Clone(); }
			set { m_Colors = value == null ? new Color[0] : (Color[])value.Clone(); }
		}

		public float sizeGrow { get; set; }

		internal override void CopyFrom(Component source, Cloner cloner)
		{
			var p = (ParticleAnimator)source;
			m_Colors = (Color[])p.m_Colors.Clone();
			sizeGrow = p.sizeGrow;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float depth { get; set; }
		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					if (!go.activeSelf || go.destroyed || !go.CompareTag("MainCamera"))
						continue;
					foreach (Component c in go.components)
					{
						if (c is Camera cam && cam.enabledSelf && !cam.destroyed)
							return cam;
					}
				}
				return null;
			}
		}

		float UnitsPerPixel
		{
			get { return 2f * orthographicSize / Screen.height; }
		}

		// A plain orthographic mapping: the camera's position is the screen's centre.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			// The mapping is always orthographic and uses orthographicSize, ignoring the camera's
			// rotation, the orthographic flag and fieldOfView, whereas Unity uses the camera's
			// projection; at 960x640 with size 5 one unit is 64 pixels, so a point 1 unit right of
			// the camera lands at x = 544.
			Vector3 cam = transform.position;
			return new Vector3(Screen.width / 2f + (position.x - cam.x) / UnitsPerPixel, Screen.height / 2f + (position.y - cam.y) / UnitsPerPixel, position.z - cam.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 cam = transform.position;
			return new Vector3(cam.x + (position.x - Screen.width / 2f) * UnitsPerPixel, cam.y + (position.y - Screen.height / 2f) * UnitsPerPixel, cam.z + position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			// The ray always points along world forward, whatever way the camera faces, whereas
			// Unity's ray follows the camera's view.
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
		}

		internal override void CopyFrom(Component source, Cloner cloner)
		{
			base.CopyFrom(source, cloner);
			var c = (Camera)source;
			orthographic = c.orthographic;
			orthographicSize = c.orthographicSize;
			fieldOfView = c.fieldOfView;
			depth = c.depth;
		}
	}
}
