// Stand-in for the Unity engine: its player loop, which the host (the example or a test) drives. Not Unity's API.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public static class PlayerLoop {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> added = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<Waiting> invokes = new List<Waiting>();
		static readonly List<Waiting> coroutines = new List<Waiting>();
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static double clock;
		static int frame;

		class Waiting {
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public double due;
			public int frame;
		}

		// the key is down in the next frame only
		public static void Press(KeyCode key){
			pressed.Add(key);
		}

		// Awake, then Start, of the scripts added since the last frame; Update of those on active objects;
		// then the Invokes that have come due and the coroutines' next steps
		public static void RunFrame(float seconds){
			frame++;
			clock += seconds;
			Input.down.Clear();
			Input.down.UnionWith(pressed);
			pressed.Clear();

			MonoBehaviour[] fresh = added.ToArray();
			added.Clear();
			foreach (MonoBehaviour script in fresh) {
				script.SendMessage("Awake");
			}
			foreach (MonoBehaviour script in fresh) {
				script.SendMessage("Start");
			}
			scripts.AddRange(fresh);
			foreach (MonoBehaviour script in scripts) {
				if (script.enabled && script.gameObject.activeInHierarchy) {
					script.SendMessage("Update");
				}
			}

			Waiting call;
			while ((call = invokes.Where(i => i.due <= clock).OrderBy(i => i.due).FirstOrDefault()) != null) {
				invokes.Remove(call);
				call.owner.SendMessage(call.method);
			}
			foreach (Waiting coroutine in coroutines.ToArray()) {
				if (coroutine.frame < frame && coroutine.due <= clock) {
					Step(coroutine);
				}
			}
		}

		// forgets all objects, invokes, coroutines and the clock
		public static void Reset(){
			objects.Clear();
			added.Clear();
			scripts.Clear();
			invokes.Clear();
			coroutines.Clear();
			pressed.Clear();
			Input.down.Clear();
			clock = 0;
			frame = 0;
			Application.quitRequested = false;
			SceneManager.loadedScene = -1;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time){
			invokes.Add(new Waiting { owner = owner, method = method, due = clock + time });
		}

		// runs to its first yield at once; yield return 0 waits a frame, WaitForSeconds its time
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine){
			Waiting coroutine = new Waiting { owner = owner, routine = routine };
			coroutines.Add(coroutine);
			Step(coroutine);
		}

		internal static void StopCoroutines(MonoBehaviour owner){
			coroutines.RemoveAll(c => c.owner == owner);
		}

		static void Step(Waiting coroutine){
			if (!coroutine.routine.MoveNext()) {
				coroutines.Remove(coroutine);
				return;
			}
			WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
			coroutine.due = clock + (wait == null ? 0 : wait.seconds);
			coroutine.frame = frame;
		}
	}
}
