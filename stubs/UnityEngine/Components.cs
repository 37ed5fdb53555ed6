// Stand-in for Unity's built-in components: Camera, audio, animation, lights, renderers and meshes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public int cullingMask = -1;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// The first live enabled camera tagged "MainCamera", passing over one already given to Destroy.
		/// </summary>
		public static Camera main
		{
			get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
		}

		float HalfHeight(float depth)
		{
			return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float hy = HalfHeight(l.z), hx = hy * aspect;
			return new Vector3(l.x / hx / 2 + 0.5f, l.y / hy / 2 + 0.5f, l.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float hy = HalfHeight(v.z), hx = hy * aspect;
			return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2 * hx, (v.y - 0.5f) * 2 * hy, v.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			if (orthographic)
				return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), transform.forward);
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(s.x, s.y, 1)) - transform.position);
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, minDistance = 1f, maxDistance = 500f;
		public bool isPlaying { get; private set; }
		bool woken;

		/// <summary>
		/// Play on awake, Unity's default: a clip set in the Inspector starts when first enabled.
		/// </summary>
		void OnEnable()
		{
			if (!woken && clip != null)
				Play();
			woken = true;
		}

		public void Play()
		{
			isPlaying = true;
			Engine.played.Add(clip);
		}

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip oneShot)
		{
			isPlaying = true;
			Engine.played.Add(oneShot);
		}

		/// <summary>
		/// Plays from a "One shot audio" object at the point, destroyed after the clip's length.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
			var go = new GameObject("One shot audio");
			go.transform.position = position;
			var source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Destroy(go, clip != null ? clip.length : 0f);
		}
	}

	/// <summary>
	/// The state machine is left out: the last trigger asked for is the one set.
	/// </summary>
	public class Animator : Behaviour
	{
		string trigger;
		public void SetTrigger(string name) { trigger = name; }
		public bool GetBool(string name) { return trigger == name; }
	}

	public class Animation : Behaviour
	{
		string clipName;
		public void CrossFade(string animation) { clipName = animation; }
		public bool IsPlaying(string name) { return clipName == name; }
	}

	public class Light : Behaviour { }

	public class Material : Object
	{
		public int renderQueue = 2000;
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 o; offsets.TryGetValue(propertyName, out o); return o; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		public Material material { get { return materials[0]; } }
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];

		/// <summary>
		/// Joins the meshes into this one, each vertex taken through its instance's matrix.
		/// </summary>
		public void CombineMeshes(CombineInstance[] combine)
		{
			var v = new List<Vector3>();
			var t = new List<int>();
			foreach (var c in combine.Where(x => x.mesh != null)) {
				t.AddRange(c.mesh.triangles.Select(i => i + v.Count));
				v.AddRange(c.mesh.vertices.Select(c.transform.MultiplyPoint));
			}
			vertices = v.ToArray();
			triangles = t.ToArray();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}
}
