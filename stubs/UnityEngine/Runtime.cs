// A stand-in for the Unity engine, not the engine: time, the application, PlayerPrefs, and plain
// stand-ins for the devices: no sound is heard, GUI labels are only listed, and the Android device
// reports a game installed outside the store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The frame's time times timeScale; time is their sum.</summary>
		public static float deltaTime, time;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum SystemLanguage { English, Russian, Unknown }

	public static class Application
	{
		internal static bool quit;

		public static bool genuine => true;
		public static int loadedLevel { get; internal set; }

		/// <summary>From the process's UI culture, which LANG sets.</summary>
		public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
		{
			"ru" => SystemLanguage.Russian,
			"en" => SystemLanguage.English,
			_ => SystemLanguage.Unknown,
		};

		/// <summary>At the frame's end, every object not kept by DontDestroyOnLoad goes and the scene is built.</summary>
		public static void LoadLevel(int index) => Engine.levelToLoad = index;

		public static void Quit()
		{
			quit = true;
			PlayerPrefs.Save();
		}
	}

	/// <summary>Ints and floats by key, kept in a file beside the program.</summary>
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					foreach (var line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
					{
						var part = line.Split('\t');
						values[part[0]] = part[1] == "int" ? int.Parse(part[2]) : float.Parse(part[2], CultureInfo.InvariantCulture);
					}
				}
				return values;
			}
		}

		public static int GetInt(string key) => Values.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static float GetFloat(string key) => Values.TryGetValue(key, out var v) && v is float f ? f : 0;
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void SetFloat(string key, float value) => Values[key] = value;
		public static void DeleteAll() => Values.Clear();

		internal static void Clear() => values = new Dictionary<string, object>();

		internal static void Save()
		{
			if (values != null)
				File.WriteAllLines(path, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	public class AudioClip : Object { }

	/// <summary>There is no sound device: a clip played is only recorded, and nothing is ever still playing.</summary>
	public class AudioSource : Behaviour
	{
		[NonSerialized] public List<AudioClip> played = new List<AudioClip>();

		public bool isPlaying => false;

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			if (enabled)
				played.Add(clip);
		}
	}

	public class AnimationClip : Object { }

	/// <summary>Plays the named clip until another is asked for; nothing is drawn.</summary>
	public class Animation : Behaviour
	{
		public string playing { get; private set; }

		public bool isPlaying => playing != null;

		public void CrossFade(string animation) => playing = animation;
	}

	public class GUIStyle { }

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) => Engine.screen.Add(text);
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Debug
	{
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	/// <summary>The device's Java side, as a phone reports a game installed outside the store.</summary>
	public class AndroidJavaObject
	{
		/// <summary>The package that installed the game: none, unless a test's own call sets it.</summary>
		public static string installer;

		public T Call<T>(string methodName, params object[] args) => (T)(methodName switch
		{
			"getPackageManager" => new AndroidJavaObject(),
			"getPackageName" => (object)"com.company.game",
			"getInstallerPackageName" => installer,
			_ => throw new NotSupportedException(methodName),
		});
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }

		public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Toggle : MonoBehaviour
	{
		public bool isOn;
	}

	public class Image : MonoBehaviour
	{
		float fill = 1;

		public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }
	}
}
