// Stand-in for the Unity engine's renderer, animator, audio, collider and UI components, not the
// engine: they hold the state the scripts set, and draw and play nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
		public bool enabled = true;
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public void SetInteger(string name, int value) { }
		public void SetBool(string name, bool value) { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1;
		public void Play() { }
		public void PlayOneShot(AudioClip clip) { }
	}

	/// <summary>
	/// A circle of the given radius; see Engine.Frame for its trigger messages.
	/// </summary>
	public class Collider2D : Behaviour
	{
		public float radius = 0.5f;
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action>();
			public void AddListener(Action call) => listeners.Add(call);
			public void Invoke() => listeners.ToList().ForEach(l => l());
		}
	}
}
