// Stand-in for the Unity engine: assets (Sprite, AudioClip, Texture2D) and components that only keep state (audio, animator, camera, canvas).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class Sprite : Object
	{
		Texture2D _texture;
		Sprite() { }
		public Texture2D texture { get { return _texture ?? (_texture = new Texture2D(0, 0) { name = name }); } }
	}

	public sealed class AudioClip : Object
	{
		AudioClip() { }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public sealed class AudioSource : Behaviour
	{
		float _volume = 1f;
		public AudioClip clip;
		public bool loop;
		public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play and Pause only toggle isPlaying. No sound plays, and the flag never clears when a
		/// clip would end.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetTrigger(string name) { parameters[name] = true; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
	}

	public sealed class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (var go in Engine.All())
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}
		/// <summary>
		/// Returns the point unchanged, whereas Unity projects it through the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public sealed class Canvas : Behaviour
	{
		public bool overrideSorting;
		public int sortingOrder;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
	}

	public class UnassignedReferenceException : Exception
	{
		public UnassignedReferenceException() { }
		public UnassignedReferenceException(string message) : base(message) { }
	}
}
