// Stand-in for the Unity engine: scene objects and their components, as the menu scripts use them. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class GameObject {
		public string name;
		bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get { return active; } }
		// the stand-in's scene is flat: no parent hides an object
		public bool activeInHierarchy { get { return active; } }

		/// <summary>
		/// In Unity, SetActive also calls OnEnable or OnDisable on the object's scripts; this stub
		/// only sets the flag.
		/// </summary>
		public void SetActive(bool value){
			active = value;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type){
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Unity runs a script's Awake at once on AddComponent for an active object; in this stub,
		/// Awake and Start wait for the next PlayerLoop.RunFrame.
		/// </summary>
		public Component AddComponent(Type componentType){
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour) {
				PlayerLoop.added.Add((MonoBehaviour)component);
			}
			return component;
		}

		// active objects only, as in Unity
		public static GameObject Find(string name){
			return PlayerLoop.objects.FirstOrDefault(o => o.active && o.name == name);
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public enum SendMessageOptions { DontRequireReceiver }

	public class Transform : Component {
		public void BroadcastMessage(string methodName, SendMessageOptions options){
			foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToArray()) {
				script.SendMessage(methodName);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time){
			PlayerLoop.Invoke(this, methodName, time);
		}

		public void StartCoroutine(IEnumerator routine){
			PlayerLoop.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines(){
			PlayerLoop.StopCoroutines(this);
		}

		// Unity's messages and the methods named to Invoke are found by name, whatever their visibility
		internal void SendMessage(string methodName){
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null) {
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}
}
