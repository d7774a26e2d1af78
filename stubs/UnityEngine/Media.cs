// Stand-in for the engine's rendering, camera, physics, animation, audio and particle parts. They hold their
// state and draw, sound and simulate nothing: with no clip data a clip is 0 s long, so it ends as it starts.
// Cameras are orthographic (size 1); a BoxCollider answers rays by its box.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] m_Materials;

		/// <summary>
		/// Returns the stored material itself, making a new one when none is set; Unity instead
		/// gives each renderer its own copy of the shared material the first time material is read.
		/// </summary>
		public Material material
		{
			get
			{
				if (m_Materials == null || m_Materials.Length == 0)
					m_Materials = new[] { new Material() };
				return m_Materials[0];
			}
		}

		public Material[] materials { set { m_Materials = value; } }
	}

	public class TrailRenderer : Renderer
	{
	}

	public class Material : Object
	{
		Dictionary<string, Vector4> m_Values = new Dictionary<string, Vector4>();

		internal Material()
		{
		}

		// A shader's colour starts white.
		public Color GetColor(string propertyName)
		{
			return m_Values.TryGetValue(propertyName, out Vector4 v) ? new Color(v.x, v.y, v.z, v.w) : Color.white;
		}

		public void SetColor(string propertyName, Color color)
		{
			m_Values[propertyName] = new Vector4(color.r, color.g, color.b, color.a);
		}

		public void SetVector(string propertyName, Vector4 vector)
		{
			m_Values[propertyName] = vector;
		}
	}

	public class Mesh : Object
	{
		Color[] m_Colors;
		Dictionary<int, int[]> m_Triangles = new Dictionary<int, int[]>();

		public Vector3[] vertices { get; set; }
		public Vector2[] uv { get; set; }
		public int subMeshCount { get; set; } = 1;
		public int[] triangles { set { SetTriangles(value, 0); } }
		public Color[] colors { get { return m_Colors; } set { m_Colors = value; } }

		public Color32[] colors32
		{
			get { return m_Colors?.Select(c => (Color32)c).ToArray(); }
			set { m_Colors = value?.Select(c => (Color)c).ToArray(); }
		}

		public void SetTriangles(int[] triangles, int submesh)
		{
			m_Triangles[submesh] = triangles;
		}

		public void Clear()
		{
			vertices = null;
			uv = null;
			m_Colors = null;
			m_Triangles.Clear();
		}

		/// <summary>
		/// Empty here, so no bounds are worked out; Unity recomputes the bounding volume from the
		/// vertices.
		/// </summary>
		public void RecalculateBounds()
		{
		}

		/// <summary>
		/// Empty here; Unity derives vertex normals from the triangles and vertices.
		/// </summary>
		public void RecalculateNormals()
		{
		}
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;

		public Mesh mesh { get { return m_Mesh ?? (m_Mesh = new Mesh()); } }
		public Mesh sharedMesh { set { m_Mesh = value; } }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }

	public enum TextureFormat
	{
		RGBA32 = 4, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33,
		ETC_RGB4 = 34, ATC_RGBA8 = 36, ASTC_RGBA_6x6 = 56
	}

	public class Texture : Object
	{
		public FilterMode filterMode { get; set; }
	}

	// Pixels are kept for raw RGBA32 data and set pixels; an image given to LoadImage is kept as it is,
	// undecoded (a PNG gives its size).
	public class Texture2D : Texture
	{
		int m_Width, m_Height;
		TextureFormat m_Format;
		Color32[] m_Pixels;
		byte[] m_Data;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
		{
			Resize(width, height, format, mipmap);
		}

		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }

		public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
		{
			m_Width = width;
			m_Height = height;
			m_Format = format;
			m_Pixels = new Color32[width * height];
			return true;
		}

		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0)
				return false;
			m_Data = data;
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
				Resize(BigEndian(data, 16), BigEndian(data, 20), TextureFormat.RGBA32, false);
			return true;
		}

		static int BigEndian(byte[] data, int at)
		{
			return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
		}

		public void LoadRawTextureData(byte[] data)
		{
			m_Data = data;
			if (m_Format == TextureFormat.RGBA32)
				for (int i = 0; i < m_Pixels.Length && i * 4 + 3 < data.Length; i++)
					m_Pixels[i] = new Color32(data[i * 4], data[i * 4 + 1], data[i * 4 + 2], data[i * 4 + 3]);
		}

		/// <summary>
		/// Returns the last bytes given to LoadImage or LoadRawTextureData, or an empty array,
		/// rather than encoding the current pixels as Unity does, so pixels set by SetPixels32 are
		/// not in it.
		/// </summary>
		public byte[] EncodeToPNG()
		{
			return m_Data ?? new byte[0];
		}

		// A lower mip level takes every 2^level-th pixel.
		public Color32[] GetPixels32(int miplevel = 0)
		{
			int w = Math.Max(1, m_Width >> miplevel), h = Math.Max(1, m_Height >> miplevel);
			var pixels = new Color32[w * h];
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
					pixels[y * w + x] = m_Pixels.Length == 0 ? default(Color32) : m_Pixels[Math.Min(y << miplevel, m_Height - 1) * m_Width + Math.Min(x << miplevel, m_Width - 1)];
			return pixels;
		}

		public void SetPixels32(Color32[] colors)
		{
			Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length));
		}

		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
		{
		}
	}

	public class Font : Object
	{
		// No glyph tables here: every character counts as present.
		public bool HasCharacter(char c)
		{
			return true;
		}
	}

	public struct Ray
	{
		internal Vector3 m_Origin, m_Direction;

		internal Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		internal Vector3 m_Point;
		internal float m_Distance;
		internal Collider m_Collider;
	}

	public class Camera : Behaviour
	{
		public float depth { get; set; }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float size = 1f, aspect = (float)Screen.width / Screen.height;
			var view = new Vector3((position.x / Screen.width * 2f - 1f) * size * aspect, (position.y / Screen.height * 2f - 1f) * size, position.z);
			return transform.position + transform.rotation * view;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.rotation * Vector3.forward);
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		/// <summary>
		/// Only a BoxCollider can be hit here and any other collider kind returns false, while
		/// Unity tests each kind against its own shape.
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			if (!enabled || !(this is BoxCollider box))
				return false;
			// The ray in the box's own space: the same parameter t walks both.
			Vector3 o = transform.InverseTransformPoint(ray.m_Origin), d = transform.InverseTransformPoint(ray.m_Origin + ray.m_Direction) - o;
			Vector3 min = box.center - box.size / 2f, max = box.center + box.size / 2f;
			float near = 0f, far = maxDistance;
			for (int axis = 0; axis < 3; axis++)
			{
				float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z, da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
				float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z, hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
				if (Math.Abs(da) < 1e-8f)
				{
					if (oa < lo || oa > hi)
						return false;
					continue;
				}
				float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far)
					return false;
			}
			hitInfo = new RaycastHit { m_Point = ray.m_Origin + ray.m_Direction * near, m_Distance = near, m_Collider = this };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
	}

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length { get; internal set; }
	}

	public sealed class AnimationState
	{
		internal string m_Name;
		internal AnimationClip m_Clip;
		internal bool m_Playing;
		internal float m_Start;

		public float speed { get; set; } = 1f;

		// Playing until the clip's length has run at its speed; stopped at speed 0 it stays where it is.
		internal bool running
		{
			get { return m_Playing && (speed == 0f || Time.time < m_Start + (m_Clip?.length ?? 0f) / Math.Abs(speed)); }
		}

		internal float end
		{
			get { return speed == 0f ? float.MaxValue : m_Start + (m_Clip?.length ?? 0f) / Math.Abs(speed); }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_States = new List<AnimationState>();

		public AnimationClip clip { get; private set; }

		public AnimationState this[string name]
		{
			get { return m_States.FirstOrDefault(s => s.m_Name == name); }
		}

		public bool isPlaying { get { return m_States.Any(s => s.running); } }

		public bool IsPlaying(string name)
		{
			return this[name]?.running == true;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			m_States.RemoveAll(s => s.m_Name == newName);
			m_States.Add(new AnimationState { m_Name = newName, m_Clip = clip });
			if (this.clip == null)
				this.clip = clip;
		}

		public AnimationClip GetClip(string name)
		{
			return this[name]?.m_Clip;
		}

		public bool Play()
		{
			return clip != null && Play(m_States.FirstOrDefault(s => s.m_Clip == clip)?.m_Name);
		}

		/// <summary>
		/// The mode is ignored and every state is stopped, as with StopAll; Unity's default
		/// StopSameLayer stops only states on the same layer.
		/// </summary>
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState state = animation == null ? null : this[animation];
			if (state == null)
				return false;
			Stop();
			state.m_Playing = true;
			state.m_Start = Time.time;
			return true;
		}

		public AnimationState PlayQueued(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
				return null;
			float after = m_States.Where(s => s.running).Select(s => s.end).DefaultIfEmpty(Time.time).Max();
			state.m_Playing = true;
			state.m_Start = after;
			return state;
		}

		public void Stop()
		{
			foreach (AnimationState state in m_States)
				state.m_Playing = false;
		}

		public void Stop(string name)
		{
			if (this[name] is AnimationState state)
				state.m_Playing = false;
		}

		public void Rewind()
		{
			foreach (AnimationState state in m_States)
				state.m_Start = Time.time;
		}

		public IEnumerator GetEnumerator()
		{
			return m_States.ToList().GetEnumerator();
		}
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public struct AnimatorStateInfo
	{
		internal string m_Name;

		/// <summary>
		/// Always 0 here; Unity gives the length in seconds of the current state.
		/// </summary>
		public float length { get { return 0f; } }

		public bool IsName(string name)
		{
			return m_Name != null && (name == m_Name || name.EndsWith("." + m_Name));
		}
	}

	public class Animator : Behaviour
	{
		string m_State;
		bool m_Playback;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;

		/// <summary>
		/// Only the state name is kept; layer and normalizedTime are ignored, where Unity uses them
		/// to pick the layer and the start point in the state.
		/// </summary>
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			m_State = stateName;
		}

		public void StartPlayback()
		{
			m_Playback = true;
		}

		public void StopPlayback()
		{
			m_Playback = false;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { m_Name = m_State };
		}
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		bool m_Playing;
		float m_Start;

		public AudioClip clip { get; set; }
		public int priority { get; set; } = 128;
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get { return m_Playing && clip != null && (loop || Time.time < m_Start + clip.length); } }

		public void Play()
		{
			m_Playing = true;
			m_Start = Time.time;
		}

		public void Stop()
		{
			m_Playing = false;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public float emissionRate { get; set; } = 10f;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
