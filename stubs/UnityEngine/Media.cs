// Stand-in for Unity's camera, animation, audio, particles, textures, resources, PlayerPrefs, WWW, gizmos, GL, IMGUI and
// inspector attributes. Rendering is not rebuilt: these keep their state (camera fields and projection, animator
// parameters and state, playing clips, simulated particle time) so that the game's code runs against them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5, nearClipPlane = 0.3f, farClipPlane = 1000;
		public bool orthographic;
		[SerializeField] bool customProjection;
		[SerializeField] Matrix4x4 projection;
		/// <summary>
		/// Fixed at 1280 by 720 here; Unity's camera reports the pixel size of its screen or render
		/// target.
		/// </summary>
		public int pixelWidth => 1280;
		public int pixelHeight => 720;
		public float aspect => (float)pixelWidth / pixelHeight;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main => EngineLoop.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
			.SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);

		/// <summary>Computed from the fields unless one was set; ResetProjectionMatrix goes back to the computed one.</summary>
		public Matrix4x4 projectionMatrix
		{
			get => customProjection ? projection.Copy() : orthographic
				? Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane)
				: Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
			set { projection = value.Copy(); customProjection = true; }
		}
		public void ResetProjectionMatrix() => customProjection = false;

		// View space looks down -z, as in Unity's worldToCameraMatrix.
		Vector3 ToView(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(l.x, l.y, -l.z);
		}
		Vector3 FromView(Vector3 v) => transform.position + transform.rotation * new Vector3(v.x, v.y, -v.z);

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = ToView(position);
			Vector4 c = projectionMatrix * new Vector4(v.x, v.y, v.z, 1);
			return new Vector3((c.x / c.w + 1) / 2 * pixelWidth, (c.y / c.w + 1) / 2 * pixelHeight, -v.z);
		}

		(Vector3 near, Vector3 far) Unproject(Vector3 s)
		{
			Matrix4x4 inv = projectionMatrix.inverse;
			float x = 2 * s.x / pixelWidth - 1, y = 2 * s.y / pixelHeight - 1;
			Vector3 At(float z)
			{
				Vector4 r = inv * new Vector4(x, y, z, 1);
				return new Vector3(r.x / r.w, r.y / r.w, r.z / r.w);
			}
			return (At(-1), At(1));
		}

		/// <summary>position.z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var (n, f) = Unproject(position);
			return FromView(n + (f - n) * ((position.z + n.z) / (n.z - f.z)));
		}

		public Ray ScreenPointToRay(Vector3 pos)
		{
			var (n, f) = Unproject(pos);
			return new Ray(FromView(n), FromView(f) - FromView(n));
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		int state;
		float stateStart;

		/// <summary>FNV-1a, so a name gives the same hash in every run.</summary>
		public static int StringToHash(string name)
		{
			unchecked
			{
				// Ids from this hash need not match the ones Unity's StringToHash gives, so a hash
				// number taken from a Unity build will not find the same parameter or state here.
				int h = (int)2166136261;
				foreach (char c in name) h = (h ^ c) * 16777619;
				return h;
			}
		}
		public void SetBool(int id, bool value) => parameters[id] = value;
		public bool GetBool(int id) => parameters.TryGetValue(id, out object v) && (bool)v;
		public void SetFloat(int id, float value) => parameters[id] = value;
		public float GetFloat(int id) => parameters.TryGetValue(id, out object v) ? (float)v : 0;

		/// <summary>Enters the state; its normalized time then runs on with time, one unit per second.</summary>
		public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			state = stateNameHash;
			stateStart = Time.time - (float.IsInfinity(normalizedTime) ? 0 : normalizedTime);
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state, Time.time - stateStart);
	}

	public struct AnimatorStateInfo
	{
		readonly int hash;
		readonly float time;
		internal AnimatorStateInfo(int hash, float time) { this.hash = hash; this.time = time; }
		public int fullPathHash => hash;
		public float normalizedTime => time;
		/// <summary>States have no tags without a controller asset.</summary>
		public bool IsTag(string tag) => false;
	}

	public sealed class Animation : Behaviour
	{
		internal string clip;
		float start;
		internal float clipLength = 1;
		public bool isPlaying => clip != null && Time.time - start < clipLength;
		public bool Play(string animation)
		{
			clip = animation;
			start = Time.time;
			return true;
		}
	}

	public sealed class AudioClip : Object
	{
		internal AudioClip(string name) { this.name = name; }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		bool playing;
		internal AudioClip lastOneShot;
		/// <summary>
		/// After Play this stays true until Stop, even for a clip that is not looped, whereas
		/// Unity's isPlaying turns false when the clip ends; PlayOneShot here only records the clip
		/// and does not change it.
		/// </summary>
		public bool isPlaying => playing && clip != null;
		public void Play() => playing = true;
		public void Stop() => playing = false;
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) => lastOneShot = clip;
	}

	public sealed class ParticleSystem : Component
	{
		public float time;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// time changes only through Simulate; Play does not advance it with frames and nothing
		/// ever stops the system, unlike Unity's particle systems.
		/// </summary>
		public void Simulate(float t, bool withChildren = true, bool restart = true) => time = restart ? t : time + t;
		public void Play() => isPlaying = true;
	}

	public class Texture : Object { }

	public sealed class Texture2D : Texture
	{
		public int width, height;
		internal byte[] data;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>The image as it was loaded; a blank texture has no image data.</summary>
		public byte[] EncodeToPNG() => data ?? new byte[0];
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public class AssetBundle : Object
	{
		internal AssetBundle() { }
		public void Unload(bool unloadAllLoadedObjects) => destroyed = true;
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static GameObject holder;

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		/// <summary>Data comes from Resources/ in the output folder; missing art is a blank placeholder of that name.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.Name + ":" + path, name = Path.GetFileName(path);
			if (cache.TryGetValue(key, out Object o) && o) return o;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
			// Unity returns null for a missing asset; here a GameObject, AudioClip or Texture
			// request always gets a new placeholder, a GameObject being an empty child of a kept,
			// inactive holder.
			if (systemTypeInstance == typeof(GameObject))
			{
				if (!holder)
				{
					holder = new GameObject("Resources");
					holder.SetActive(false);
					Object.DontDestroyOnLoad(holder);
				}
				var go = new GameObject(name);
				go.transform.SetParent(holder.transform, false);
				o = go;
			}
			else if (systemTypeInstance == typeof(AudioClip))
				o = new AudioClip(name);
			else if (typeof(Texture).IsAssignableFrom(systemTypeInstance))
				o = new Texture2D(0, 0) { name = name, data = file == null ? null : File.ReadAllBytes(file) };
			else if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				o = new TextAsset(File.ReadAllText(file)) { name = name };
			else
				return null;
			return cache[key] = o;
		}

		internal static void Clear()
		{
			cache.Clear();
			holder = null;
		}
	}

	/// <summary>Kept in a file under persistentDataPath, so values last between runs.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> data;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		static Dictionary<string, string> Data
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
						if (line.IndexOf('\t') is int i && i > 0) data[line.Substring(0, i)] = line.Substring(i + 1);
				return data;
			}
		}
		static void Set(string key, object value)
		{
			Data[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
			// Every set rewrites the whole file at once; Unity keeps changes in memory until
			// PlayerPrefs.Save or the application quits.
			Save();
		}
		static void Save() => File.WriteAllLines(FilePath, Data.Select(p => p.Key + "\t" + p.Value));
		public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out string v) && int.TryParse(v, out int r) ? r : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) =>
			Data.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float r) ? r : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void DeleteAll() { Data.Clear(); Save(); }
	}

	/// <summary>Reads file:// and plain paths from disk, and http URLs through HttpClient.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient();
		readonly Task<byte[]> task;
		public WWW(string url)
		{
			try
			{
				task = url.StartsWith("http://") || url.StartsWith("https://") ? http.GetByteArrayAsync(url)
					: Task.FromResult(File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url));
			}
			catch (Exception e)
			{
				task = Task.FromException<byte[]>(e);
			}
		}
		public bool isDone => task.IsCompleted;
		public string error => isDone && !task.IsCompletedSuccessfully ? task.Exception?.InnerException?.Message ?? "cancelled" : null;
		byte[] bytes => isDone && task.IsCompletedSuccessfully ? task.Result : null;
		public Texture2D texture => bytes == null ? null : new Texture2D(0, 0) { data = bytes };
		public void Dispose() { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class GL
	{
		public static bool invertCulling;
	}

	public static class GUI
	{
		/// <summary>Host side: the text of the control the user clicks; the next OnGUI that draws it receives the click.</summary>
		internal static string click;

		public static bool Toggle(Rect position, bool value, string text)
		{
			if (click != text) return value;
			click = null;
			return !value;
		}
	}

	public abstract class PropertyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public readonly string menuItem;
		public ContextMenu(string itemName) { menuItem = itemName; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
