// Stand-in for the Unity engine: cameras, renderers, materials, shaders, lights, fonts, GUI elements
// and gizmos. They hold what is set; nothing is drawn. Camera gives a simple real projection.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float depth;
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0.02f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public RenderTexture targetTexture;
		public bool useOcclusionCulling = true;
		private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
		private float m_Aspect = -1f;

		public static Camera current { get { return null; } }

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

		public static int allCamerasCount { get { return allCameras.Length; } }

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

		public float pixelWidth { get { return this.pixelRect.width; } }
		public float pixelHeight { get { return this.pixelRect.height; } }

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

		public void ResetAspect()
		{
			this.m_Aspect = -1f;
		}

		public void Render()
		{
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

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return this.ViewportToWorldPoint(this.ScreenToViewportPoint(position));
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = this.pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = this.pixelRect;
			return new Vector3(r.width != 0f ? (position.x - r.x) / r.width : 0f, r.height != 0f ? (position.y - r.y) / r.height : 0f, position.z);
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			Transform t = this.transform;
			if (this.orthographic)
			{
				Vector3 origin = this.ViewportToWorldPoint(new Vector3(position.x, position.y, this.nearClipPlane));
				return new Ray(origin, t.rotation * Vector3.forward);
			}
			Vector3 near = this.ViewportToWorldPoint(new Vector3(position.x, position.y, this.nearClipPlane));
			return new Ray(near, near - t.position);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return this.ViewportPointToRay(this.ScreenToViewportPoint(position));
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;
		public int sortingOrder;
		public int sortingLayerID;
		public string sortingLayerName = "Default";
		public int lightmapIndex = -1;
		private Material[] m_Materials = new Material[0];
		private bool[] m_Instanced = new bool[0];
		private int m_OwnerId;

		public bool isVisible { get { return this.enabled && this.gameObject != null && this.gameObject.activeInHierarchy; } }

		public Bounds bounds
		{
			get { return new Bounds(this.transform.position, Vector3.zero); }
		}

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

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform rootBone;
		public Transform[] bones = new Transform[0];
	}

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		private int m_VertexCount;
		private Vector3[] m_Positions = new Vector3[0];

		public void SetVertexCount(int count)
		{
			this.m_VertexCount = count;
			Array.Resize(ref this.m_Positions, count);
		}

		public void SetPosition(int index, Vector3 position)
		{
			this.m_Positions = (Vector3[])this.m_Positions.Clone();
			this.m_Positions[index] = position;
		}

		public void SetWidth(float start, float end)
		{
		}

		public void SetColors(Color start, Color end)
		{
		}
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
		public float startWidth = 1f;
		public float endWidth = 1f;
		public bool autodestruct;
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh;

		public Mesh mesh
		{
			get
			{
				if (this.sharedMesh == null)
				{
					this.sharedMesh = new Mesh();
				}
				return this.sharedMesh;
			}
			set { this.sharedMesh = value; }
		}
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public Bounds bounds;

		public int vertexCount { get { return this.vertices.Length; } }

		public void Clear()
		{
			this.vertices = new Vector3[0];
			this.normals = new Vector3[0];
			this.uv = new Vector2[0];
			this.colors = new Color[0];
			this.triangles = new int[0];
		}

		public void RecalculateBounds()
		{
			if (this.vertices.Length == 0)
			{
				this.bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Bounds b = new Bounds(this.vertices[0], Vector3.zero);
			foreach (Vector3 v in this.vertices)
			{
				b.Encapsulate(v);
			}
			this.bounds = b;
		}

		public void RecalculateNormals()
		{
		}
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
		public int renderQueue = -1;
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

		public Vector2 mainTextureOffset
		{
			get { return this.GetTextureOffset("_MainTex"); }
			set { this.SetTextureOffset("_MainTex", value); }
		}

		public Vector2 mainTextureScale
		{
			get { return this.GetTextureScale("_MainTex"); }
			set { this.SetTextureScale("_MainTex", value); }
		}

		// True for the usual color and texture, and for any property set on this material.
		public bool HasProperty(string propertyName)
		{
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

		public int GetInt(string propertyName)
		{
			return (int)this.GetFloat(propertyName);
		}

		public void SetInt(string propertyName, int value)
		{
			this.SetFloat(propertyName, value);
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

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return this.Values.offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			this.Writable.offsets[propertyName] = offset;
		}

		public Vector2 GetTextureScale(string propertyName)
		{
			Vector2 v;
			return this.Values.scales.TryGetValue(propertyName, out v) ? v : Vector2.one;
		}

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			this.Writable.scales[propertyName] = scale;
		}

		public Matrix4x4 GetMatrix(string propertyName)
		{
			Matrix4x4 m;
			return this.Values.matrices.TryGetValue(propertyName, out m) ? m : Matrix4x4.identity;
		}

		public void SetMatrix(string propertyName, Matrix4x4 matrix)
		{
			this.Writable.matrices[propertyName] = matrix;
		}

		public void CopyPropertiesFromMaterial(Material mat)
		{
			this.m_Shader = mat.m_Shader;
			this.renderQueue = mat.renderQueue;
			this.m_Sheet = mat.m_Sheet.Copy(this);
		}
	}

	public sealed class Shader : Object
	{
		private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		private static readonly Dictionary<string, int> s_PropertyIds = new Dictionary<string, int>();

		public int maximumLOD = -1;

		public bool isSupported { get { return true; } }

		// There are no shader files: every name finds one shader of that name.
		public static Shader Find(string name)
		{
			Shader s;
			if (!s_Shaders.TryGetValue(name, out s) || s == null)
			{
				s = new Shader();
				s.name = name;
				s_Shaders[name] = s;
			}
			return s;
		}

		public static int PropertyToID(string name)
		{
			int id;
			if (!s_PropertyIds.TryGetValue(name, out id))
			{
				id = s_PropertyIds.Count + 1;
				s_PropertyIds[name] = id;
			}
			return id;
		}
	}

	public sealed class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public float intensity = 1f;
		public Color color = Color.white;
		public float range = 10f;
		public float spotAngle = 30f;
		public LightShadows shadows;
		public int cullingMask = -1;
	}

	public sealed class Font : Object
	{
		public Material material;
		public string[] fontNames = new string[0];

		public Font()
		{
		}

		public Font(string name)
		{
			this.name = name;
		}

		public bool dynamic { get { return true; } }

		public void RequestCharactersInTexture(string characters)
		{
		}

		public void RequestCharactersInTexture(string characters, int size)
		{
		}

		public void RequestCharactersInTexture(string characters, int size, FontStyle style)
		{
		}

		public bool HasCharacter(char c)
		{
			return true;
		}
	}

	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition)
		{
			return false;
		}

		public bool HitTest(Vector3 screenPosition, Camera camera)
		{
			return false;
		}
	}

	public sealed class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		public Material material;
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Vector2 pixelOffset;
		public float lineSpacing = 1f;
		public float tabSize = 4f;
		public bool richText = true;
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public sealed class Gizmos
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawRay(Ray r) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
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
		public static Material skybox;
		public static float haloStrength = 0.5f;
		public static float flareStrength = 1f;
	}
}
