// Stand-in for the Unity engine: saved settings, time, input, sound, animation and the Android activity, as the menu scripts use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	// the keys live in a plain text file, one key=value a line
	public static class PlayerPrefs {
		static string file = "playerprefs.txt";
		static Dictionary<string, string> keys;

		// the stand-in's own: where the keys are kept; setting it reads that file anew
		public static string path {
			get { return file; }
			set { file = value; keys = null; }
		}

		static Dictionary<string, string> Keys {
			get {
				if (keys == null) {
					keys = new Dictionary<string, string>();
					if (File.Exists(file)) {
						foreach (string line in File.ReadAllLines(file)) {
							int split = line.IndexOf('=');
							if (split > 0) {
								keys[line.Substring(0, split)] = line.Substring(split + 1);
							}
						}
					}
				}
				return keys;
			}
		}

		public static bool HasKey(string key){
			return Keys.ContainsKey(key);
		}

		public static int GetInt(string key){
			int value;
			return int.TryParse(GetString(key), out value) ? value : 0;
		}

		public static string GetString(string key){
			string value;
			return Keys.TryGetValue(key, out value) ? value : "";
		}

		public static void SetInt(string key, int value){
			SetString(key, value.ToString());
		}

		public static void SetString(string key, string value){
			Keys[key] = value;
			Save();
		}

		public static void DeleteAll(){
			Keys.Clear();
			Save();
		}

		public static void Save(){
			File.WriteAllLines(file, Keys.Select(k => k.Key + "=" + k.Value));
		}
	}

	public static class Application {
		// set by Quit for the host to read
		public static bool quitRequested { get; internal set; }

		public static void Quit(){
			Console.WriteLine("[Application] Quit");
			quitRequested = true;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float time { get { return (float)PlayerLoop.clock; } }
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key){
			return down.Contains(key);
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Mathf {
		public static int Clamp(int value, int min, int max){
			return Math.Min(Math.Max(value, min), max);
		}
	}

	// the speaker is the console: Play of an unmuted source names its object
	public class AudioSource : Behaviour {
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play(){
			isPlaying = true;
			if (!mute) {
				Console.WriteLine("[Sound] " + gameObject.name);
			}
		}

		public void Stop(){
			isPlaying = false;
		}
	}

	// nothing is drawn: a clip's state is kept and Play does nothing
	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string clip] {
			get {
				AnimationState state;
				if (!states.TryGetValue(clip, out state)) {
					states[clip] = state = new AnimationState();
				}
				return state;
			}
		}

		public void Play(string clip){
		}
	}

	public class AnimationState {
		public float speed = 1;
		public float time;
		public float length;
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	// the Android activity the game runs in: a call is printed and answers nothing,
	// so no ad or video is shown and no purchase or reward comes back
	public class AndroidJavaObject : IDisposable {
		readonly string name;

		public AndroidJavaObject(string className){
			name = className;
		}

		public void Call(string methodName, params object[] args){
			Console.WriteLine("[Android] " + name + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose(){
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className){
		}

		public T GetStatic<T>(string fieldName){
			return (T)(object)new AndroidJavaObject(fieldName);
		}
	}
}
