// Stand-in for Unity 5's built-in components and assets (UnityEngine): Camera, renderers, Sprite,
// Texture2D, AudioSource and AudioClip (state only, no sound), Animator (parameters, and the events
// that the missing animation clips would send, given by the host), the legacy particles and WWW.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	/// <summary>Orthographic, looking down z at a 720x1280 screen.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect = (float)Screen.width / Screen.height;

		public static Camera main
		{
			get { return Host.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		float Scale { get { return Screen.height / (2 * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * Scale + Screen.width / 2f, (p.y - c.y) * Scale + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Vector3((s.x - Screen.width / 2f) / Scale + c.x, (s.y - Screen.height / 2f) / Scale + c.y, s.z + c.z);
		}
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, name = texture.name };
		}
	}

	public class AudioClip : Object { }

	/// <summary>Keeps the state a player would hear; plays nothing.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float _volume = 1;
		/// <summary>Kept between 0 and 1.</summary>
		public float volume { get { return _volume; } set { _volume = Mathf.Clamp(value, 0, 1); } }
		public bool loop;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		/// <summary>The last clip played once, and at what volume: what a player would have heard.</summary>
		public AudioClip lastOneShot { get; private set; }
		public float lastOneShotVolume { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; lastOneShotVolume = volume; }
	}

	/// <summary>
	/// Parameters only. The host gives each animator the events that its clips would send: when a
	/// parameter is triggered or set true, each of its messages goes to the object after its delay,
	/// counted in unscaled time; parameter "" is the default state, entered when the object goes live.
	/// </summary>
	public sealed class Animator : Behaviour
	{
		class Event { public string parameter, message; public float delay; }
		List<Event> events = new List<Event>();
		[NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
		[NonSerialized] internal bool live;

		public void AddEvent(string parameter, string message, float delay)
		{
			events.Add(new Event { parameter = parameter, message = message, delay = delay });
		}

		void Fire(string parameter)
		{
			foreach (var e in events.Where(e => e.parameter == parameter)) Host.AddEvent(gameObject, e.message, e.delay);
		}

		internal void WentLive() { live = true; Fire(""); }

		/// <summary>The triggers set so far, in order: what a player would have seen play.</summary>
		[field: NonSerialized] public List<string> triggered { get; private set; } = new List<string>();

		public void SetTrigger(string name) { triggered.Add(name); Fire(name); }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetBool(string name, bool value)
		{
			bool was = GetBool(name);
			bools[name] = value;
			if (value && !was) Fire(name);
		}
	}

	public class ParticleEmitter : Component { public void Emit() { } }
	public class ParticleAnimator : Component { }
	public class ParticleRenderer : Renderer { }

	/// <summary>A real HTTP GET through HttpClient, which goes through http_proxy when it is set.</summary>
	public class WWW
	{
		public bool isDone { get; private set; }
		public string error { get; private set; }
		byte[] bytes;

		public WWW(string url)
		{
			try
			{
				string proxy = Environment.GetEnvironmentVariable("http_proxy");
				var handler = new HttpClientHandler();
				if (!string.IsNullOrEmpty(proxy)) handler.Proxy = new WebProxy(proxy);
				using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
				using (var response = client.GetAsync(url).GetAwaiter().GetResult())
				{
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
					else bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				}
			}
			catch (Exception e) { error = e.Message; }
			isDone = true;
		}

		/// <summary>The image, its width and height read from the PNG or JPEG header.</summary>
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes ?? new byte[0];
				if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P')
					return new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
				for (int i = 2; i + 9 < b.Length; )
				{
					if (b[i] != 0xFF) break;
					int marker = b[i + 1];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
						return new Texture2D(b[i + 7] << 8 | b[i + 8], b[i + 5] << 8 | b[i + 6]);
					i += 2 + (b[i + 2] << 8 | b[i + 3]);
				}
				return new Texture2D(8, 8);
			}
		}

		/// <summary>Lets go of the downloaded bytes.</summary>
		public void Dispose() { bytes = null; }
	}
}
