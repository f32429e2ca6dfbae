// Stand-in for the Unity engine, which these machines lack: the built-in components and assets
// the game's scripts call (rendering state, animation, physics, sound, camera, WWW). Nothing is
// drawn or heard; each keeps the state a script can read back. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear }

	public class Texture : Object
	{
		public FilterMode filterMode = FilterMode.Bilinear;
		public int width, height;
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}
		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			if (propertyName == "_MainTex") mainTextureOffset = offset;
		}
	}

	public class Renderer : Component
	{
		public Material[] sharedMaterials = { new Material() };
		// Like Unity, reading material or materials gives this renderer its own copies.
		[NonSerialized] bool ownMaterials;
		public Material[] materials
		{
			get
			{
				if (!ownMaterials) sharedMaterials = Array.ConvertAll(sharedMaterials, m => m == null ? null : new Material(m));
				ownMaterials = true;
				return sharedMaterials;
			}
			set { sharedMaterials = value; ownMaterials = true; }
		}
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	[Serializable]
	public class AnimationState
	{
		public string name;
		public float speed = 1;
		public float length = 1;
		internal float startTime;
	}

	public class Animation : Component
	{
		public List<AnimationState> states = new List<AnimationState>();
		AnimationState playing;

		public AnimationState this[string name]
		{
			get
			{
				var state = states.Find(s => s.name == name);
				if (state == null) states.Add(state = new AnimationState { name = name });
				return state;
			}
		}
		public void Play() { if (states.Count > 0) Play(states[0].name); }
		public void Play(string animation)
		{
			playing = this[animation];
			playing.startTime = Time.time;
		}
		public void Stop() { playing = null; }
		public bool isPlaying
		{
			get { return playing != null && (Time.time - playing.startTime) * Math.Abs(playing.speed) < playing.length; }
		}
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeAll = 126
	}

	public enum ForceMode { Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		public bool freezeRotation;

		/// <summary>Mass is 1: an impulse adds to the velocity.</summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }

		internal void Step(float dt)
		{
			var p = transform.position;
			var v = velocity * dt;
			transform.position = new Vector3(
				(constraints & RigidbodyConstraints.FreezePositionX) != 0 ? p.x : p.x + v.x,
				(constraints & RigidbodyConstraints.FreezePositionY) != 0 ? p.y : p.y + v.y,
				(constraints & RigidbodyConstraints.FreezePositionZ) != 0 ? p.z : p.z + v.z);
		}
	}

	/// <summary>Every collider is a sphere about its object's position.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;

		internal float worldRadius
		{
			get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}
		internal bool Holds(Vector3 point) { return Vector3.Distance(point, transform.position) < worldRadius; }
		internal bool Overlaps(Collider other) { return Vector3.Distance(transform.position, other.transform.position) < worldRadius + other.worldRadius; }

		/// <summary>Distance along the ray to where it enters this sphere, or -1.</summary>
		internal float Cast(Vector3 origin, Vector3 direction)
		{
			var to = transform.position - origin;
			float along = Vector3.Dot(to, direction), r = worldRadius;
			float miss = Vector3.Dot(to, to) - along * along;
			if (miss > r * r) return -1;
			float hit = along - (float)Math.Sqrt(r * r - miss);
			return hit < 0 ? -1 : hit;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest collider the ray meets, skipping any that holds the origin.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			direction = direction.normalized;
			float nearest = distance;
			foreach (var c in Engine.Colliders())
			{
				if (c.Holds(origin)) continue;
				float d = c.Cast(origin, direction);
				if (d >= 0 && d <= nearest) { nearest = d; hit.collider = c; }
			}
			return hit.collider != null;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		public void Play() { isPlaying = clip != null; }
	}

	public class Camera : Component
	{
		public static Camera main
		{
			get
			{
				foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					var camera = go.GetComponent<Camera>();
					if (camera) return camera;
				}
				return null;
			}
		}
	}

	/// <summary>Reads the file that a file:// URL names; a PNG's size is read from its header.</summary>
	public class WWW
	{
		public string url;
		public Texture texture;
		public WWW(string url)
		{
			this.url = url;
			string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
			if (!File.Exists(path)) return;
			var bytes = File.ReadAllBytes(path);
			texture = new Texture { name = Path.GetFileNameWithoutExtension(path) };
			if (bytes.Length >= 24)
			{
				texture.width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
				texture.height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
			}
		}
	}
}
