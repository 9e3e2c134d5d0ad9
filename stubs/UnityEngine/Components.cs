// Stand-in for Unity's built-in components and small types: Animator (plays its clip's events by method name when
// its object is enabled and again when a bool parameter changes), AudioSource and AudioClip (play state kept, no
// sound), Collider and BoxCollider, Font, AnimationCurve, GUIStyle and the attributes the scripts carry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A call by method name at a time in a clip, sent to the scripts of the animated object.</summary>
	[Serializable]
	public class AnimationEvent
	{
		public string functionName;
		public float time;

		public AnimationEvent()
		{
		}

		public AnimationEvent(string functionName, float time)
		{
			this.functionName = functionName;
			this.time = time;
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>The events of the clip this animator plays when its object is enabled (set where the prefab is
		/// built), and again when a bool parameter changes unless boolEvents, the clip of a bool set true, has some.</summary>
		public List<AnimationEvent> clipEvents = new List<AnimationEvent>();
		public List<AnimationEvent> boolEvents = new List<AnimationEvent>();

		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		private int playback;

		public bool GetBool(string name)
		{
			return bools.TryGetValue(name, out bool value) && value;
		}

		public void SetBool(string name, bool value)
		{
			if (GetBool(name) != value)
			{
				bools[name] = value;
				Replay(value && boolEvents.Count > 0 ? boolEvents : clipEvents);
			}
		}

		public void Play(string stateName)
		{
			Replay(clipEvents);
		}

		private void OnEnable()
		{
			Replay(clipEvents);
		}

		private void OnDisable()
		{
			playback++;
		}

		private void Replay(List<AnimationEvent> events)
		{
			int current = ++playback;
			foreach (AnimationEvent e in events)
			{
				AnimationEvent fired = e;
				Player.After(this, e.time, () =>
				{
					if (current == playback)
					{
						gameObject.SendMessage(fired.functionName);
					}
				});
			}
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		private bool playing;
		private float endsAt;

		/// <summary>True from Play until the clip's length has passed on the clock, or for good when it loops.</summary>
		public bool isPlaying
		{
			get { return playing && (loop || Player.unscaledTime < endsAt); }
		}

		public void Play()
		{
			playing = clip != null;
			endsAt = Player.unscaledTime + (clip != null ? clip.length : 0f);
		}

		public void Stop()
		{
			playing = false;
		}

		public void Pause()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size;
	}

	public class Font : Object
	{
	}

	[Serializable]
	public class AnimationCurve
	{
	}

	public class GUIStyle
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok
	}

	/// <summary>Stand-in for Unity Analytics: prints each event.</summary>
	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			var fields = new List<string>();
			if (eventData != null)
			{
				foreach (KeyValuePair<string, object> pair in eventData)
				{
					fields.Add(pair.Key + "=" + pair.Value);
				}
			}
			Console.WriteLine("[UnityAnalytics] " + customEventName + " {" + string.Join(", ", fields) + "}");
			return AnalyticsResult.Ok;
		}
	}
}
