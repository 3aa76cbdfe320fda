// Stand-in for UnityEngine.Camera, Renderer, Material, Shader, GL, Gizmos and GUI
// (Unity 4 engine API): state only, nothing is drawn. Camera.ScreenPointToRay is a plain pinhole
// ray through the screen point; GUI.Button notes its text for the host (Player.Buttons).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f;
		public bool orthographic;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		/// <summary>
		/// When no enabled camera is tagged MainCamera, this stub falls back to the first enabled
		/// camera, unlike Unity, which returns null.
		/// </summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Object o in Runtime.LiveObjects(typeof(Camera)))
				{
					var c = (Camera)o;
					if (!c.enabled) continue;
					if (c.tag == "MainCamera") return c;
					first = first ?? c;
				}
				return first;
			}
		}
		/// <summary>
		/// Always the same as main here, unlike Unity, where current is the camera now rendering
		/// and null outside rendering.
		/// </summary>
		public static Camera current { get { return main; } }
		/// <summary>
		/// The camera's rect is ignored here, unlike Unity, which uses the camera's pixel rect.
		/// </summary>
		public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Transform t = transform;
			float x = 2f * position.x / Screen.width - 1f, y = 2f * position.y / Screen.height - 1f;
			if (orthographic)
				return new Ray(t.position + t.right * (x * orthographicSize * aspect) + t.up * (y * orthographicSize), t.forward);
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			return new Ray(t.position, t.TransformDirection(new Vector3(x * tan * aspect, y * tan, 1f)));
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 p = Quaternion.Inverse(t.rotation) * (position - t.position);
			float hx = orthographic ? orthographicSize * aspect : p.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0) * aspect;
			float hy = orthographic ? orthographicSize : p.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			return new Vector3((p.x / hx + 1f) * 0.5f * Screen.width, (p.y / hy + 1f) * 0.5f * Screen.height, p.z);
		}
		public Vector3 ViewportToScreenPoint(Vector3 position) { return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		[NonSerialized] bool instanced;

		// The renderer's own copy of its materials, made on first use as Unity does.
		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					instanced = true;
					if (sharedMaterials.Length == 0) sharedMaterials = new[] { new Material((Shader)null) { name = name } };
					else for (int i = 0; i < sharedMaterials.Length; i++) if (sharedMaterials[i]) sharedMaterials[i] = new Material(sharedMaterials[i]) { name = sharedMaterials[i].name + " (Instance)" };
				}
				return sharedMaterials;
			}
		}
		public Material material { get { return materials[0]; } set { sharedMaterials = new[] { value }; instanced = true; } }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;

		Material() { }
		public Material(string contents) { shader = new Shader { name = contents }; name = ""; }
		public Material(Shader shader) { this.shader = shader; name = ""; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; renderQueue = source.renderQueue;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : new Color(1f, 1f, 1f, 1f); }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public bool SetPass(int pass) { return true; }
	}

	public class Shader : Object { }

	public sealed class GL
	{
		public const int LINES = 1;
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Vertex(Vector3 v) { }
	}

	public sealed class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class GUI
	{
		// True once, for the button the host pressed (Player.Press).
		public static bool Button(Rect position, string text)
		{
			Player.Buttons.Add(text);
			if (text != Player.pressed) return false;
			Player.pressed = null;
			return true;
		}
	}
}
