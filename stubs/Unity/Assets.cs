// Stand-in for Unity's assets, storage and media (UnityEngine): PlayerPrefs in a file, WWW over
// HTTP with a bundle cache, asset bundles and Resources in the stand-in's JSON object format,
// textures, audio that plays in game time without sound, colliders and an orthographic camera.
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	// Kept in one file in persistentDataPath, written on every change.
	public static class PlayerPrefs
	{
		static string _file;
		static Dictionary<string, string> _prefs;

		static Dictionary<string, string> Prefs
		{
			get
			{
				var file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (file != _file)
				{
					_file = file;
					_prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
				}
				return _prefs;
			}
		}

		static void Save() => File.WriteAllText(_file, JsonSerializer.Serialize(_prefs));
		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static string GetString(string key) => Prefs.TryGetValue(key, out var value) ? value : "";
		public static float GetFloat(string key) => Prefs.TryGetValue(key, out var value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0f;
		public static void SetFloat(string key, float value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			Save();
		}

		public static void DeleteKey(string key)
		{
			Prefs.Remove(key);
			Save();
		}
	}

	// A GET through HttpClient (which honours http_proxy), finished inside the constructor.
	public class WWW
	{
		static readonly HttpClient http = new HttpClient();
		readonly byte[] _bytes;

		public WWW(string url)
		{
			try
			{
				var response = http.GetAsync(url).Result;
				if (response.IsSuccessStatusCode)
					_bytes = response.Content.ReadAsByteArrayAsync().Result;
				else
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		WWW(byte[] bytes) => _bytes = bytes;

		public string error { get; }
		public string text => _bytes == null ? "" : Encoding.UTF8.GetString(_bytes);
		public float progress => 1f;
		public AssetBundle assetBundle => new AssetBundle { mainAsset = Engine.Load(text) };

		// The same url and version come from the cache folder without a download.
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			var file = Path.Combine(Application.persistentDataPath, "Cache", Uri.EscapeDataString(url) + "." + version);
			if (File.Exists(file))
				return new WWW(File.ReadAllBytes(file));
			var www = new WWW(url);
			if (www.error == null)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(file));
				File.WriteAllBytes(file, www._bytes);
			}
			return www;
		}
	}

	public static class Caching
	{
		public static bool ready => true;
	}

	public class AssetBundle
	{
		public Object mainAsset { get; internal set; }
		/// <summary>
		/// Does nothing here; Unity frees the bundle, and also its loaded objects when the argument
		/// is true.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) {}
	}

	public static class Resources
	{
		/// <summary>
		/// A missing file throws FileNotFoundException, where Unity returns null.
		/// </summary>
		public static Object Load(string path) => Engine.Load(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json")));
	}

	public class Texture : Object {}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float _end = -1;

		public bool isPlaying => Time.time < _end;

		public void Play()
		{
			_end = Time.time + clip.length;
			Console.WriteLine("Plays " + clip.name);
		}

		public void Stop()
		{
			if (isPlaying)
				Console.WriteLine("Stops " + clip.name);
			_end = -1;
		}
	}

	public class BoxCollider : Component
	{
		public Vector3 size;
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1;

		/// <summary>
		/// Picked by the name Main Camera, whether enabled or not; Unity takes the first enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.roots.SelectMany(root => root.GetComponentsInChildren<Camera>()).FirstOrDefault(camera => camera.name == "Main Camera");

		/// <summary>
		/// Ignores rect, rotation and perspective, and keeps the world z, which Unity replaces with
		/// the distance from the camera.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var origin = transform.position;
			float pixels = Screen.height / (2 * orthographicSize);
			return new Vector3((position.x - origin.x) * pixels + Screen.width / 2f, (position.y - origin.y) * pixels + Screen.height / 2f, position.z);
		}
	}
}
