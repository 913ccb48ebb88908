// Stand-in for the Unity engine: objects, components and the scene that holds them, with only the members
// that the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Destroys at the end of the frame; a GameObject goes with its children.
		public static void Destroy(Object obj)
		{
			// Only a GameObject can be destroyed in this stub: a component fails the cast, whereas
			// Unity removes just that component.
			Player.destroyed.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public Component AddComponent(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
			return Add((Component)Activator.CreateInstance(type));
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Add(new T());
		}

		Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name)
		{
			return scene.FirstOrDefault(g => g.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Animation animation => gameObject.GetComponent<Animation>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Player.StartRoutine(this, routine);
		}
	}

	public class Transform : Component
	{
		public Quaternion rotation = new Quaternion { w = 1 };
		public Transform parent;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	/// <summary>
	/// No physics runs in this stub, so contacts come only from the player's touch command.
	/// </summary>
	public class Rigidbody : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Animation : Behaviour
	{
		internal string clip;

		public void CrossFade(string animation)
		{
			clip = animation;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public RenderTexture targetTexture;

		// Draws no geometry: fills its target, or the screen, with its background colour.
		public void Render()
		{
			System.Array.Fill(((Texture)targetTexture ?? Screen.image).pixels, backgroundColor);
		}
	}
}
