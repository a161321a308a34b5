// Stand-in for UnityEngine's physics, rendering and sound components and the engine's settings
// (Renderer, Material, Texture2D, TextMesh, Camera, AudioSource, Animation, Collider, CharacterController,
// Rigidbody, ParticleSystem, collision data, Time, Input, Screen, Application, PlayerPrefs, Debug, Physics).
// State only: nothing is drawn, heard or collided; the host reports collisions by SendMessage, as the engine would.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// Takes the size of a PNG image.
		public bool LoadImage(byte[] data)
		{
			// Unlike Unity, which decodes PNG or JPG data into the texture's pixels, this reads
			// only the width and height from the PNG header and keeps no pixels; JPG data gives
			// false, and the first signature byte is not checked.
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = BigEndian(data, 16);
			height = BigEndian(data, 20);
			return true;
		}

		static int BigEndian(byte[] d, int at) => d[at] << 24 | d[at + 1] << 16 | d[at + 2] << 8 | d[at + 3];
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material current;
		bool own;

		// The renderer's own copy of the shared material, made on first use.
		public Material material
		{
			get
			{
				if (!own) { current = current == null ? new Material() : new Material(current); own = true; }
				return current;
			}
			set { current = value; own = true; }
		}

		public Material sharedMaterial { get => current; set { current = value; own = false; } }

		internal override Component Copy()
		{
			var copy = (Renderer)base.Copy();
			if (own) copy.current = new Material(current);
			return copy;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool isPlaying;
		public int plays;

		public void Play() { isPlaying = true; plays++; }
		public void Pause() => isPlaying = false;
	}

	public class Animation : Behaviour
	{
		string playing;
		/// <summary>
		/// Returns true for any name, whereas Unity returns false when no such animation clip
		/// exists.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
		public bool IsPlaying(string animation) => playing == animation;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class CharacterController : Collider
	{
		public CollisionFlags collisionFlags = CollisionFlags.None;

		public CollisionFlags Move(Vector3 motion)
		{
			// The whole motion is applied with no collision, unlike Unity, where obstacles stop
			// the controller; the returned flags are whatever the host put in collisionFlags.
			transform.position = transform.position + motion;
			return collisionFlags;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>
		/// The force goes straight into velocity, ignoring mass and time step, where Unity applies
		/// it over the next physics step scaled by mass.
		/// </summary>
		public void AddRelativeForce(float x, float y, float z) => velocity = velocity + transform.rotation * new Vector3(x, y, z);
	}

	public class ParticleSystem : Component
	{
		public float playbackSpeed = 1f;
	}

	public class ControllerColliderHit
	{
		public ControllerColliderHit(GameObject other, Vector3 point) { gameObject = other; this.point = point; }
		public GameObject gameObject { get; }
		public Transform transform => gameObject.transform;
		public Vector3 point { get; }
	}

	public class Collision
	{
		public Collision(GameObject other) => gameObject = other;
		public GameObject gameObject { get; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			// Always misses here, unlike Unity, which tests the ray against the scene's colliders.
			hitInfo = default;
			return false;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>();
		static HashSet<string> before = new HashSet<string>(), down = new HashSet<string>();

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
		public static bool GetButton(string buttonName) => held.Contains(buttonName);
		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
		public static bool anyKey => held.Count > 0;
		public static bool anyKeyDown => down.Count > 0;

		// The host's side: what the player holds from the next frame on.
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
		public static void SetButton(string buttonName, bool pressed)
		{
			if (pressed) held.Add(buttonName); else held.Remove(buttonName);
		}

		internal static void NextFrame()
		{
			down = new HashSet<string>(held);
			down.ExceptWith(before);
			before = new HashSet<string>(held);
		}

		internal static void Clear()
		{
			axes.Clear();
			held.Clear();
			before.Clear();
			down.Clear();
		}
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };
		public static int width { get; private set; } = 640;
		public static int height { get; private set; } = 400;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
		public static string GetString(string key) => strings.TryGetValue(key, out string v) ? v : "";
		public static void SetString(string key, string value) => strings[key] = value;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class Application
	{
		public static string dataPath = Directory.GetCurrentDirectory();
		public static string loadedLevelName { get; internal set; } = "";
		public static string openedURL { get; private set; }

		public static void LoadLevel(string name) => Host.LoadLevel(name);

		public static void OpenURL(string url)
		{
			openedURL = url;
			Console.WriteLine("OpenURL: " + url);
		}

		// The renderer's stand-in: a blank PNG of the screen's size.
		public static void CaptureScreenshot(string filename)
		{
			using var body = new MemoryStream();
			using (var z = new ZLibStream(body, CompressionLevel.Fastest, true))
				for (int y = 0; y < Screen.height; y++) z.Write(new byte[1 + Screen.width * 3]);
			using var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new MemoryStream();
			header.Write(BigEndian(Screen.width));
			header.Write(BigEndian(Screen.height));
			header.Write(new byte[] { 8, 2, 0, 0, 0 });
			Chunk(png, "IHDR", header.ToArray());
			Chunk(png, "IDAT", body.ToArray());
			Chunk(png, "IEND", new byte[0]);
			File.WriteAllBytes(filename, png.ToArray());
		}

		static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

		static void Chunk(Stream png, string type, byte[] data)
		{
			byte[] typed = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) typed[i] = (byte)type[i];
			data.CopyTo(typed, 4);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in typed)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			png.Write(BigEndian(data.Length));
			png.Write(typed);
			png.Write(BigEndian((int)~crc));
		}
	}
}
