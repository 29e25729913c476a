// Stand-in for Unity 4's components and assets (UnityEngine.dll): renderers, colliders, the camera,
// animations, audio and text, with only what the game's scripts and the stand-in scenes use. Nothing is
// drawn or heard: a played sound prints a line, as the device's speaker would be heard.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Font : Object
	{
	}

	public class TextAsset : Object
	{
		public TextAsset(string p_name, byte[] p_bytes)
		{
			name = p_name;
			bytes = p_bytes;
		}

		public byte[] bytes { get; private set; }

		// the bytes read as UTF-8, a byte-order mark kept as Unity 4 did
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		private Material m_material;
		public bool enabled = true;

		public Material material
		{
			get { return m_material ?? (m_material = new Material()); }
		}

		internal override void CopyTo(GameObject p_target)
		{
			Renderer copy = (Renderer)p_target.AddComponent(GetType());
			copy.enabled = enabled;
			copy.material.mainTexture = material.mainTexture;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class Camera : Behaviour
	{
		private const float ORTHOGRAPHIC_SIZE = 5.0F;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					if (go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				}
				return null;
			}
		}

		// orthographic, centred on the camera; z is the point's distance in front of it
		public Vector3 ScreenToWorldPoint(Vector3 p_point)
		{
			// The size is fixed at 5 here, while Unity uses the camera's own orthographic size.
			// For example, a 320-pixel-high screen gives 10 / 320 units per pixel, so pixel row
			// 320 lands 5 units above the camera.
			float unitsPerPixel = 2.0F * ORTHOGRAPHIC_SIZE / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (p_point.x - Screen.width / 2.0F) * unitsPerPixel,
				centre.y + (p_point.y - Screen.height / 2.0F) * unitsPerPixel, centre.z + p_point.z);
		}
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;

		public AnimationClip(string p_name, float p_length)
		{
			name = p_name;
			length = p_length;
		}
	}

	public class AnimationState
	{
		internal readonly AnimationClip m_clip;
		public string name;
		public float speed = 1.0F;
		public float time;

		internal AnimationState(AnimationClip p_clip, string p_name)
		{
			m_clip = p_clip;
			name = p_name;
		}

		public float length { get { return m_clip.length; } }
	}

	public class Animation : Behaviour
	{
		private readonly List<AnimationState> m_states = new List<AnimationState>();
		private AnimationState m_playing;
		public AnimationClip clip;

		public AnimationState this[string p_name] { get { return m_states.Find(state => state.name == p_name); } }

		public bool isPlaying { get { return m_playing != null; } }

		public void AddClip(AnimationClip p_clip, string p_name)
		{
			m_states.Add(new AnimationState(p_clip, p_name));
			if (clip == null) clip = p_clip;
		}

		public bool Play()
		{
			return Play(m_states.Find(state => state.m_clip == clip));
		}

		public bool Play(string p_name)
		{
			return Play(this[p_name]);
		}

		private bool Play(AnimationState p_state)
		{
			if (p_state == null) return false;
			p_state.time = 0.0F;
			m_playing = p_state;
			return true;
		}

		public void Rewind(string p_name)
		{
			AnimationState state = this[p_name];
			if (state != null) state.time = 0.0F;
		}

		internal override void Tick()
		{
			if (m_playing == null) return;
			m_playing.time += Time.deltaTime * m_playing.speed;
			WrapMode mode = m_playing.m_clip.wrapMode;
			if ((mode == WrapMode.Once || mode == WrapMode.Default) && m_playing.time >= m_playing.length) m_playing = null;
		}
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string p_name, float p_length)
		{
			name = p_name;
			length = p_length;
		}
	}

	public class AudioSource : Behaviour
	{
		private int m_startFrame = -1;
		public AudioClip clip;
		public float volume = 1.0F;
		public float panLevel = 1.0F;
		public bool playOnAwake = true;
		public bool mute;
		public bool loop;

		public bool isPlaying
		{
			// Estimated from frames since Play and the clip length, while Unity reports real
			// playback. For example, a 1 s clip started at frame 100 reads as playing up to frame
			// 159, since at frame 160 the 60 frames times 1/60 s reach the clip's length.
			get { return m_startFrame >= 0 && (loop || (clip != null && (Time.frameCount - m_startFrame) * Time.deltaTime < clip.length)); }
		}

		public void Play()
		{
			m_startFrame = Time.frameCount;
			if (clip != null && !mute && !loop) Debug.Log("Sound: " + clip.name);
		}

		public void Pause()
		{
			m_startFrame = -1;
		}

		public void Stop()
		{
			m_startFrame = -1;
		}
	}
}
