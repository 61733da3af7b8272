// Stand-in for UnityEngine's rendering, camera, animation and asset types (not the real engine): they keep state and draw nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main
		{
			get
			{
				return Engine.SceneObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
		/// <summary>
		/// Treats every camera as orthographic and unrotated, using orthographicSize and the
		/// screen's aspect; Unity uses the camera's actual projection, rotation and viewport.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				p.y + (position.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z + position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(((position.x - p.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				((position.y - p.y) / (2 * orthographicSize) + 0.5f) * Screen.height, position.z - p.z);
		}
	}

	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }
	}

	public sealed class CanvasRenderer : Component
	{
		float alpha = 1;
		public float GetAlpha() { return alpha; }
		public void SetAlpha(float alpha) { this.alpha = alpha; }
	}

	public sealed class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float range { get; set; } = 10;
	}

	public class Renderer : Component
	{
		Material mat;
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Reading material gives back the same shared object as sharedMaterial; in Unity, reading
		/// material gives the renderer its own copy of the shared material.
		/// </summary>
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		public Material sharedMaterial { get { return material; } set { mat = value; } }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
		/// <summary>
		/// Centred on the transform's position, ignoring rotation and the sprite's pivot, unlike
		/// Unity, whose renderer bounds enclose the drawn, rotated geometry.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(LocalSize(), transform.lossyScale)); } }
		internal virtual Vector3 LocalSize() { return Vector3.zero; }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		internal override Vector3 LocalSize() { return sprite == null ? Vector3.zero : new Vector3(sprite.rect.width / Sprite.PixelsPerUnit, sprite.rect.height / Sprite.PixelsPerUnit, 0); }
	}

	public sealed class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[0];
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public float startWidth { get; set; } = 1;
		public float endWidth { get; set; } = 1;
		public int positionCount { get { return positions.Length; } set { Array.Resize(ref positions, value); } }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetVertexCount(int count) { positionCount = count; }
		public void SetPositions(Vector3[] positions) { Array.Copy(positions, this.positions, Math.Min(positions.Length, this.positions.Length)); }
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
		public void RecalculateBounds() { }
		/// <summary>
		/// Sets every normal to Vector3.back instead of computing normals from the triangles as
		/// Unity does.
		/// </summary>
		public void RecalculateNormals() { normals = vertices.Select(v => Vector3.back).ToArray(); }
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		internal Material() { }
		public Material(Material source) { color = source.color; name = source.name; foreach (var f in source.floats) floats[f.Key] = f.Value; }
		public Color color { get; set; } = Color.white;
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { floats.TryGetValue(name, out float v); return v; }
		public bool SetPass(int pass) { return true; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, object> globals = new Dictionary<string, object>();
		public static void SetGlobalFloat(string name, float value) { globals[name] = value; }
		public static void SetGlobalVector(string name, Vector4 value) { globals[name] = value; }
	}

	public sealed class GL
	{
		public const int LINES = 1;
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Vertex(Vector3 v) { }
		public static void LoadOrtho() { }
		public static void PushMatrix() { }
		public static void PopMatrix() { }
	}

	public class Texture : Object
	{
		internal int w, h;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { w = width; h = height; }
	}

	public sealed class Sprite : Object
	{
		internal const float PixelsPerUnit = 100;
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
		}
	}

	public sealed class Animator : Behaviour
	{
		string state = "";
		float stateTime;
		public float speed { get; set; } = 1;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();
		public void Play(string stateName) { Play(stateName, -1, 0); }
		/// <summary>
		/// The stored normalized time never advances and speed is ignored, unlike Unity, where the
		/// state's time moves on each frame.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; stateTime = normalizedTime; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state, stateTime); }
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state, float time) { this.state = state; normalizedTime = time; }
		public float normalizedTime { get; }
		public bool IsName(string name) { return state == name; }
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; internal set; } = new AnimationClip[0];
	}

	public class Motion : Object { }
	public sealed class AnimationClip : Motion
	{
		public float length { get; internal set; }
	}

	public sealed class ParticleSystem : Component
	{
		float rateValue = 10;
		bool playing;
		public bool isPlaying { get { return playing; } }
		public EmissionModule emission { get { return new EmissionModule(this); } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }

		public struct EmissionModule
		{
			readonly ParticleSystem system;
			internal EmissionModule(ParticleSystem system) { this.system = system; }
			public MinMaxCurve rate { get { return new MinMaxCurve(system.rateValue); } set { system.rateValue = value.constant; } }
		}

		public struct MinMaxCurve
		{
			public MinMaxCurve(float constant) { this.constant = constant; }
			public float constant { get; set; }
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		/// <summary>An asset added with Engine.AddAsset, else a blank placeholder made from the file beside the program, else null.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object added = Engine.Asset(path);
			if (added != null) return systemTypeInstance.IsInstanceOfType(added) ? added : null;
			if (cache.TryGetValue((path, systemTypeInstance), out Object cached)) return cached;
			string baseName = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string file = new[] { ".wav", ".ogg", ".mp3", ".png", ".mat", ".mixer" }.Select(e => baseName + e).FirstOrDefault(File.Exists);
			if (file == null) return null;
			string name = Path.GetFileName(path);
			Object made;
			switch (Path.GetExtension(file))
			{
				case ".png":
					var tex = new Texture2D(100, 100) { name = name };
					// A PNG becomes a blank 100 × 100 texture whatever the file holds, whereas
					// Unity loads the image's own pixels and size.
					made = systemTypeInstance == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f)) : (Object)tex;
					break;
				case ".mat": made = new Material { name = name }; break;
				case ".mixer": made = new Audio.AudioMixer(File.ReadAllLines(file).Where(l => l.Trim() != "")) { name = name }; break;
				default: made = new AudioClip { name = name }; break;
			}
			if (!systemTypeInstance.IsInstanceOfType(made)) return null;
			return cache[(path, systemTypeInstance)] = made;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
