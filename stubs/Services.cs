// Stand-in for the Unity engine (not Unity): time, screen, input, GUI, physics, camera, sound,
// animation, materials, saved preferences, scenes and resources, as far as this project calls them.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return Engine.frame / 60f; } }
		/// <summary>
		/// The frame time is fixed at a sixtieth of a second in this stub, unlike Unity, which
		/// gives the last frame's real duration.
		/// </summary>
		public static float deltaTime { get { return 1 / 60f; } }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		static Vector2? tap;
		static readonly List<KeyCode> released = new List<KeyCode>();

		public static bool GetKeyUp (KeyCode key) { return released.Contains(key); }

		/// <summary>Stand-in for the player's touch: a tap at a screen point (origin top left) in the next frame.</summary>
		public static void Tap (float x, float y) { tap = new Vector2(x, y); }

		/// <summary>Stand-in for the keyboard: a key released in the next frame.</summary>
		public static void Release (KeyCode key) { released.Add(key); }

		internal static bool Tapped (Rect r) { return tap.HasValue && r.Contains(tap.Value); }

		internal static void Clear () { tap = null; released.Clear(); }
	}

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
	}

	public class GUISkin
	{
		public GUIStyle[] customStyles;
	}

	public static class GUI
	{
		public static GUISkin skin;

		/// <summary>What the GUI drew this frame, one entry a call (stand-in only: nothing is rendered).</summary>
		public static readonly List<string> drawn = new List<string>();

		static void Draw (string what, Rect r) { drawn.Add(what + " at " + r); }

		public static void DrawTexture (Rect r, Texture image) { Draw("texture " + (image ? image.name : "(none)"), r); }
		public static void Label (Rect r, string text) { Draw("label \"" + text + "\"", r); }
		/// <summary>
		/// The style is ignored here, unlike Unity, which draws the label with it.
		/// </summary>
		public static void Label (Rect r, string text, GUIStyle style) { Label(r, text); }

		public static bool Button (Rect r, Texture image, GUIStyle style)
		{
			Draw("button " + (image ? image.name : "(none)"), r);
			return Input.Tapped(r);
		}

		public static bool Button (Rect r, string text, GUIStyle style)
		{
			Draw("button " + (text == "" && style != null ? style.name : "\"" + text + "\""), r);
			return Input.Tapped(r);
		}

		/// <summary>
		/// True only on a tap in this stub, unlike Unity, which returns true on every frame the
		/// button is held down.
		/// </summary>
		public static bool RepeatButton (Rect r, Texture image, GUIStyle style) { return Button(r, image, style); }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height) { }
	}

	/// <summary>A picture in the stand-in renderer: it draws no pixels and records what was blitted to it.</summary>
	public class RenderTexture : Texture
	{
		public RenderTexture source;
		public Material material;
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a shader here, unlike Unity, which returns null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find (string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public readonly Shader shader;
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Material (Shader shader) { this.shader = shader; name = shader.name; }

		public void SetTexture (string property, Texture value) { values[property] = value; }
		public void SetFloat (string property, float value) { values[property] = value; }
		public Texture GetTexture (string property) { object v; return values.TryGetValue(property, out v) ? (Texture)v : null; }
		public float GetFloat (string property) { object v; return values.TryGetValue(property, out v) ? (float)v : 0; }
	}

	public static class Graphics
	{
		public static void Blit (RenderTexture source, RenderTexture dest, Material mat)
		{
			dest.source = source;
			dest.material = mat;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The last frame's picture after the image effects (stand-in only).</summary>
		public RenderTexture picture;

		public static Camera main
		{
			get { GameObject g = GameObject.FindWithTag("MainCamera"); return g ? g.GetComponent<Camera>() : null; }
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true here until Stop is called, unlike Unity, where it turns false when
		/// the clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}

	public class Animation : Behaviour
	{
		/// <summary>The clip that plays (stand-in only).</summary>
		public string playing;
		public bool Play (string clip) { playing = clip; return true; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	/// <summary>A box along the axes, centred on its object.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled box of an active object that the ray enters; a box holding the origin is passed.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (GameObject g in Engine.objects)
			{
				// Only box colliders are tested, as boxes along the world axes, unlike Unity,
				// which tests every collider type and takes the object's rotation and scale into
				// account.
				BoxCollider box = g.GetComponent<BoxCollider>();
				if (!box || !box.enabled || !g.activeInHierarchy) continue;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = 0;
				for (int i = 0; i < 3; i++)
				{
					float a = (g.transform.position[i] - box.size[i] / 2 - origin[i]) / d[i];
					float b = (g.transform.position[i] + box.size[i] / 2 - origin[i]) / d[i];
					if (Math.Min(a, b) > near) { near = Math.Min(a, b); axis = i; }
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near > 0 && near <= far && near < best)
				{
					best = near;
					Vector3 normal = Vector3.zero;
					normal[axis] = d[axis] > 0 ? -1 : 1;
					hit = new RaycastHit { point = origin + d * near, normal = normal, collider = box };
				}
			}
			return hit.collider != null;
		}
	}

	public static class Debug
	{
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>Kept in a plain text file in the working directory, one key a line.</summary>
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, string>();
				if (System.IO.File.Exists(File))
					foreach (string line in System.IO.File.ReadAllLines(File))
						if (line.Contains('=')) prefs[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				return prefs;
			}
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			string v;
			int n;
			return Prefs.TryGetValue(key, out v) && int.TryParse(v, out n) ? n : defaultValue;
		}

		public static string GetString (string key) { string v; return Prefs.TryGetValue(key, out v) ? v : ""; }
		public static void SetInt (string key, int value) { Prefs[key] = value.ToString(); }
		public static void SetString (string key, string value) { Prefs[key] = value; }
		public static void DeleteAll () { Prefs.Clear(); }

		public static void Save ()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in Prefs) lines.Add(p.Key + "=" + p.Value);
			System.IO.File.WriteAllLines(File, lines);
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return SceneManager.active; } }
		public static string loadedLevelName { get { return SceneManager.Name(SceneManager.active); } }
		public static void LoadLevel (int index) { SceneManager.LoadScene(index); }
		public static void LoadLevel (string name) { SceneManager.LoadScene(name); }
		/// <summary>
		/// Prints the address instead of opening it, unlike Unity, which opens it in the browser.
		/// </summary>
		public static void OpenURL (string url) { Console.WriteLine("open URL " + url); }
	}

	public static class Resources
	{
		/// <summary>Finds a file by name in the game's Resources folder, as a texture.</summary>
		public static Object Load (string name)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			// Any file of that name gives a blank texture here, unlike Unity, which returns the
			// asset as its own type.
			return Directory.Exists(folder) && Directory.GetFiles(folder, name + ".*").Length > 0 ? new Texture2D(1, 1) { name = name } : null;
		}
	}

	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent (Type type) { this.type = type; }
	}

	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static int active = -1;
		static int pending = -1;

		/// <summary>Stand-in for the build settings: adds a scene, built in code, under the next build index.</summary>
		public static void Register (string name, Action build) { scenes.Add((name, build)); }

		internal static string Name (int index) { return index >= 0 && index < scenes.Count ? scenes[index].name : null; }

		public static void LoadScene (string name)
		{
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0) Console.WriteLine("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else pending = index;
		}

		public static void LoadScene (int index)
		{
			if (Name(index) == null) Console.WriteLine("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
			else pending = index;
		}

		/// <summary>Unloads the scene and builds the asked-for one, at a frame's end.</summary>
		internal static void LoadPending ()
		{
			if (pending < 0) return;
			active = pending;
			pending = -1;
			foreach (GameObject g in Engine.objects) g.destroyed = true;
			Engine.objects.Clear();
			Engine.invokes.Clear();
			Engine.routines.Clear();
			Engine.destroys.Clear();
			Console.WriteLine("scene " + scenes[active].name + " loaded");
			Engine.playing = false;
			scenes[active].build();
			Engine.playing = true;
			foreach (GameObject g in Engine.objects.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is Behaviour b) b.Toggle(true);
		}
	}
}
