// Stand-in for the Unity engine's built-in components and assets (Renderer, colliders, Rigidbody,
// Camera, Skybox, audio, Material, LineRenderer, Animator): plain, no rendering and no physics
// engine. Boxes ignore rotation; cameras only answer what they see and where a point falls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { public float length = 1f; }

	public class Material : Object
	{
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
		public Vector2 GetTextureScale(string propertyName) { Vector2 s; return scales.TryGetValue(propertyName, out s) ? s : new Vector2(1, 1); }
	}

	public class Renderer : Behaviour
	{
		public Material material;
		internal bool visible;
	}

	public class LineRenderer : Renderer
	{
		public float startWidth, endWidth;
		public Vector3[] positions = new Vector3[2];
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class Skybox : Behaviour { public Material material; }
	public class Rigidbody : Component { }

	public class Collider : Behaviour
	{
		internal virtual Box Box() { return new Box(transform.position, Vector3.zero); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Box Box()
		{
			Vector3 s = Vector3.Scale(size, transform.lossyScale);
			return new Box(transform.position + center, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f);
		}
	}

	/// <summary>A world box, centre and half size; rotation is ignored.</summary>
	internal struct Box
	{
		public Vector3 c, h;
		public Box(Vector3 center, Vector3 half) { c = center; h = half; }

		public bool Overlaps(Box o)
		{
			return Math.Abs(c.x - o.c.x) < h.x + o.h.x && Math.Abs(c.y - o.c.y) < h.y + o.h.y && Math.Abs(c.z - o.c.z) < h.z + o.h.z;
		}

		public bool Contains(Vector3 p) { return Math.Abs(p.x - c.x) < h.x && Math.Abs(p.y - c.y) < h.y && Math.Abs(p.z - c.z) < h.z; }

		/// <summary>Distance along the ray to where it enters the box, or -1.</summary>
		public float Enter(Vector3 o, Vector3 d)
		{
			float near = 0, far = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, cs = { c.x, c.y, c.z }, hs = { h.x, h.y, h.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f)
				{
					if (Math.Abs(os[i] - cs[i]) > hs[i]) return -1;
					continue;
				}
				float t1 = (cs[i] - hs[i] - os[i]) / ds[i], t2 = (cs[i] + hs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider the ray enters within maxDistance; a box it starts inside is skipped.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider c in Engine.colliders)
			{
				if (!c.enabled || !c.gameObject.InScene || !c.gameObject.activeInHierarchy) continue;
				Box b = c.Box();
				if (b.Contains(origin)) continue;
				float t = b.Enter(origin, d);
				if (t < 0 || t > maxDistance || t >= best) continue;
				best = t;
				hitInfo = new RaycastHit { point = origin + d * t, distance = t, collider = c };
			}
			return best < float.MaxValue;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The first active, enabled camera on an object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.cameras)
					if (c.enabled && c.tag == "MainCamera" && c.gameObject.InScene && c.gameObject.activeInHierarchy) return c;
				return null;
			}
		}

		Vector3 Local(Vector3 p) { return Quaternion.Inverse(transform.rotation) * (p - transform.position); }

		internal bool Sees(Vector3 p)
		{
			Vector3 l = Local(p);
			if (l.z < nearClipPlane || l.z > farClipPlane) return false;
			float ty = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), tx = ty * Screen.width / Screen.height;
			return Math.Abs(l.x) <= l.z * tx && Math.Abs(l.y) <= l.z * ty;
		}

		/// <summary>Perspective projection onto Screen.width x Screen.height; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Local(p);
			float ty = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), tx = ty * Screen.width / Screen.height;
			return new Vector3((l.x / (l.z * tx) + 1) * 0.5f * Screen.width, (l.y / (l.z * ty) + 1) * 0.5f * Screen.height, l.z);
		}
	}

	public static class AudioListener { public static float volume = 1f; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }

		/// <summary>As in Unity: a temporary object plays the clip and goes when the clip ends.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource s = go.AddComponent<AudioSource>();
			s.clip = clip;
			s.volume = volume;
			s.Play();
			Object.Destroy(go, clip == null ? 0f : clip.length);
		}
	}

	public struct AnimatorStateInfo { public int nameHash; }

	/// <summary>Bools, a current state, and the host's animation events (a clip's event, fired when its bool turns true).</summary>
	public class Animator : Behaviour
	{
		[SerializeField] Dictionary<string, bool> bools = new Dictionary<string, bool>();
		[SerializeField] string state = "";
		[SerializeField] List<AnimationEvent> events = new List<AnimationEvent>();

		public sealed class AnimationEvent { public string boolName, method; public float seconds; public int arg; }

		/// <summary>The host's part: the state the controller starts in.</summary>
		public void SetFirstState(string name) { state = name; }

		/// <summary>The host's part: when boolName turns true, after seconds, method(arg) is called on this object's scripts.</summary>
		public void AddEvent(string boolName, float seconds, string method, int arg)
		{
			events.Add(new AnimationEvent { boolName = boolName, seconds = seconds, method = method, arg = arg });
		}

		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }

		public void SetBool(string name, bool value)
		{
			bool was = GetBool(name);
			bools[name] = value;
			if (!value || was) return;
			foreach (AnimationEvent e in events)
				if (e.boolName == name)
				{
					AnimationEvent ev = e;
					Engine.Schedule(this, ev.seconds, () => Engine.SendToScripts(gameObject, ev.method, ev.arg));
				}
		}

		public void Play(string stateName) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { nameHash = StringToHash("Base Layer." + state) }; }

		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name) h = (h ^ c) * 16777619;
			return (int)h;
		}
	}
}
