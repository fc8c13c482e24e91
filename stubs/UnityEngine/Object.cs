// Stand-in for Unity's engine (UnityEngine.dll), written for the UtopiaGP scripts: objects and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get => objectName; set => objectName = value; }

		// A copy of original's GameObject named name + "(Clone)", with copies of its components; returns the copy of original.
		public static Object Instantiate(Object original) => Host.Instantiate(original);

		// Takes obj out of the scene at the end of the frame.
		public static void Destroy(Object obj) => Host.Destroy(obj);

		internal Object Copy() => (Object)MemberwiseClone();

		public override string ToString() => name + " (" + GetType().FullName + ")";
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public bool active = true;

		public string tag = "Untagged";

		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		// The first active GameObject of that name in the scene, else null.
		public static GameObject Find(string name) => Host.objects.Find(o => o.active && o.name == name);

		public bool CompareTag(string tag) => this.tag == tag;

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public GameObject gameObject => this;
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public Animation animation => GetComponent<Animation>();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		// Its GameObject's.
		public bool active { get => gameObject.active; set => gameObject.active = value; }

		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.audio;
		public GUITexture guiTexture => gameObject.guiTexture;
		public Animation animation => gameObject.animation;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Runs routine at once up to its first yield; the frames resume it after.
		public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

		public void StartCoroutine_Auto(IEnumerator routine) => Host.StartCoroutine(this, routine);

		public void StartCoroutine(string methodName) => StartCoroutine(methodName, null);

		public void StartCoroutine(string methodName, object value)
		{
			var method = Host.FindMethod(GetType(), methodName);
			var routine = method.Invoke(this, method.GetParameters().Length == 1 ? new[] { value } : null);
			Host.StartCoroutine(this, (IEnumerator)routine);
		}

		// Calls the method by name after time seconds, then every repeatRate seconds of game time.
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Host.invokes.Add(new Host.Invocation(this, methodName, Host.now + time, repeatRate));

		public static void print(object message) => Debug.Log(message);
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
