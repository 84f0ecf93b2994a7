// Stand-in for the Unity engine: cameras, renderers, materials, shaders, lights, fonts, GUI elements
// and gizmos. They hold what is set; nothing is drawn. Camera gives a simple real projection.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float depth;
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0.02f);
		private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
		private float m_Aspect = -1f;

		// The first enabled camera tagged "MainCamera"; else any enabled camera; else null.
		public static Camera main
		{
			get
			{
				Camera[] cams = allCameras;
				foreach (Camera c in cams)
				{
					if (c.CompareTag("MainCamera"))
					{
						return c;
					}
				}
				// Unity gives null when no enabled camera carries the MainCamera tag; this stub
				// falls back to the first enabled camera instead.
				return cams.Length > 0 ? cams[0] : null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (c.isActiveAndEnabled)
					{
						list.Add(c);
					}
				}
				return list.ToArray();
			}
		}

		public Rect rect
		{
			get { return this.m_Rect; }
			set { this.m_Rect = value; }
		}

		public Rect pixelRect
		{
			get { return new Rect(this.m_Rect.x * Screen.width, this.m_Rect.y * Screen.height, this.m_Rect.width * Screen.width, this.m_Rect.height * Screen.height); }
			set { this.m_Rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}

		public float aspect
		{
			get
			{
				if (this.m_Aspect > 0f)
				{
					return this.m_Aspect;
				}
				Rect r = this.pixelRect;
				return r.height > 0f ? r.width / r.height : 1f;
			}
			set { this.m_Aspect = value; }
		}

		// Half the view's height and width at distance 1 (perspective) or in world units (orthographic).
		private Vector2 HalfExtents()
		{
			float h = this.orthographic ? this.orthographicSize : Mathf.Tan(this.fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * this.aspect, h);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Transform t = this.transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
			Vector2 half = this.HalfExtents();
			float scale = this.orthographic ? 1f : (local.z != 0f ? 1f / local.z : 0f);
			return new Vector3(0.5f + 0.5f * local.x * scale / half.x, 0.5f + 0.5f * local.y * scale / half.y, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Transform t = this.transform;
			Vector2 half = this.HalfExtents();
			float scale = this.orthographic ? 1f : position.z;
			Vector3 local = new Vector3((position.x * 2f - 1f) * half.x * scale, (position.y * 2f - 1f) * half.y * scale, position.z);
			return t.position + t.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return this.ViewportToScreenPoint(this.WorldToViewportPoint(position));
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = this.pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		private Material[] m_Materials = new Material[0];
		private bool[] m_Instanced = new bool[0];
		private int m_OwnerId;

		public Material sharedMaterial
		{
			get { return this.m_Materials.Length > 0 ? this.m_Materials[0] : null; }
			set
			{
				if (this.m_Materials.Length == 0)
				{
					this.sharedMaterials = new Material[] { value };
					return;
				}
				this.Own();
				this.m_Materials[0] = value;
				this.m_Instanced[0] = false;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])this.m_Materials.Clone(); }
			set
			{
				this.m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
				this.m_Instanced = new bool[this.m_Materials.Length];
				this.m_OwnerId = this.GetInstanceID();
			}
		}

		// As Unity: the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (this.m_Materials.Length == 0)
				{
					return null;
				}
				this.Instance(0);
				return this.m_Materials[0];
			}
			set
			{
				this.sharedMaterial = value;
				this.Own();
				if (this.m_Instanced.Length > 0)
				{
					this.m_Instanced[0] = true;
				}
			}
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < this.m_Materials.Length; i++)
				{
					this.Instance(i);
				}
				return (Material[])this.m_Materials.Clone();
			}
			set
			{
				this.sharedMaterials = value;
				this.Own();
				for (int i = 0; i < this.m_Instanced.Length; i++)
				{
					this.m_Instanced[i] = true;
				}
			}
		}

		// A copy made by Instantiate shares the arrays of its original: it takes its own before a change,
		// and its materials count as shared ones, as in Unity.
		private void Own()
		{
			if (this.m_OwnerId != this.GetInstanceID())
			{
				this.m_Materials = (Material[])this.m_Materials.Clone();
				this.m_Instanced = new bool[this.m_Materials.Length];
				this.m_OwnerId = this.GetInstanceID();
			}
		}

		private void Instance(int i)
		{
			this.Own();
			if (this.m_Instanced[i] || this.m_Materials[i] == null)
			{
				return;
			}
			Material copy = new Material(this.m_Materials[i]);
			copy.name = this.m_Materials[i].name + " (Instance)";
			this.m_Materials[i] = copy;
			this.m_Instanced[i] = true;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		// The values set on a material. A copy made by Instantiate shares its original's sheet until
		// its first change, when it takes its own.
		private sealed class Sheet
		{
			public int ownerId;
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
			public Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
			public Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
			public Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
			public Dictionary<string, Matrix4x4> matrices = new Dictionary<string, Matrix4x4>();

			public Sheet Copy(Material newOwner)
			{
				Sheet s = new Sheet();
				s.ownerId = newOwner.GetInstanceID();
				s.floats = new Dictionary<string, float>(this.floats);
				s.vectors = new Dictionary<string, Vector4>(this.vectors);
				s.textures = new Dictionary<string, Texture>(this.textures);
				s.offsets = new Dictionary<string, Vector2>(this.offsets);
				s.scales = new Dictionary<string, Vector2>(this.scales);
				s.matrices = new Dictionary<string, Matrix4x4>(this.matrices);
				return s;
			}
		}

		private Shader m_Shader;
		private Sheet m_Sheet;

		public Material(Shader shader)
		{
			this.m_Shader = shader;
			this.m_Sheet = new Sheet();
			this.m_Sheet.ownerId = this.GetInstanceID();
		}

		public Material(Material source)
		{
			this.name = source.name;
			this.CopyPropertiesFromMaterial(source);
		}

		// Unity 4: a material from the text of a shader; here the text is only kept as the shader's name.
		public Material(string contents)
			: this(new Shader())
		{
			this.m_Shader.name = contents;
		}

		private Sheet Values { get { return this.m_Sheet; } }

		private Sheet Writable
		{
			get
			{
				if (this.m_Sheet.ownerId != this.GetInstanceID())
				{
					this.m_Sheet = this.m_Sheet.Copy(this);
				}
				return this.m_Sheet;
			}
		}

		public Shader shader
		{
			get { return this.m_Shader; }
			set { this.m_Shader = value; }
		}

		public Color color
		{
			get { return this.GetColor("_Color"); }
			set { this.SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return this.GetTexture("_MainTex"); }
			set { this.SetTexture("_MainTex", value); }
		}

		// True for the usual color and texture, and for any property set on this material.
		public bool HasProperty(string propertyName)
		{
			// Unity answers from the material's shader, so its result can differ for _Color,
			// _MainTex and for names set here that the shader lacks.
			Sheet s = this.Values;
			return propertyName == "_Color" || propertyName == "_MainTex"
				|| s.floats.ContainsKey(propertyName) || s.vectors.ContainsKey(propertyName)
				|| s.textures.ContainsKey(propertyName) || s.matrices.ContainsKey(propertyName);
		}

		public float GetFloat(string propertyName)
		{
			float f;
			return this.Values.floats.TryGetValue(propertyName, out f) ? f : 0f;
		}

		public void SetFloat(string propertyName, float value)
		{
			this.Writable.floats[propertyName] = value;
		}

		public Vector4 GetVector(string propertyName)
		{
			Vector4 v;
			if (this.Values.vectors.TryGetValue(propertyName, out v))
			{
				return v;
			}
			return propertyName == "_Color" ? new Vector4(1f, 1f, 1f, 1f) : Vector4.zero;
		}

		public void SetVector(string propertyName, Vector4 vector)
		{
			this.Writable.vectors[propertyName] = vector;
		}

		public Color GetColor(string propertyName)
		{
			return this.GetVector(propertyName);
		}

		public void SetColor(string propertyName, Color color)
		{
			this.SetVector(propertyName, color);
		}

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return this.Values.textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			this.Writable.textures[propertyName] = texture;
		}

		public void SetMatrix(string propertyName, Matrix4x4 matrix)
		{
			this.Writable.matrices[propertyName] = matrix;
		}

		public void CopyPropertiesFromMaterial(Material mat)
		{
			this.m_Shader = mat.m_Shader;
			this.m_Sheet = mat.m_Sheet.Copy(this);
		}
	}

	public sealed class Shader : Object
	{
		private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		// There are no shader files: every name finds one shader of that name.
		public static Shader Find(string name)
		{
			// Unity's Find gives null for a name that no shader has, where this stub makes and
			// caches a new shader under that name.
			Shader s;
			if (!s_Shaders.TryGetValue(name, out s) || s == null)
			{
				s = new Shader();
				s.name = name;
				s_Shaders[name] = s;
			}
			return s;
		}
	}

	public sealed class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public sealed class Font : Object
	{
		public Font()
		{
		}

		/// <summary>
		/// Empty here, whereas Unity adds the characters to the font's texture.
		/// </summary>
		public void RequestCharactersInTexture(string characters)
		{
		}
	}

	public class GUIElement : Behaviour
	{
	}

	public sealed class GUIText : GUIElement
	{
		public string text = "";
	}

	public sealed class Gizmos
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	public sealed class RenderSettings
	{
		public static bool fog;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static Color fogColor = Color.gray;
		public static float fogDensity = 0.01f;
		public static float fogStartDistance;
		public static float fogEndDistance = 300f;
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}
}
