// A stand-in for the Unity engine, not the engine: what src/ calls, each doing the plain thing,
// and the handles example/ sets (GameObject.scene, Input, Time.time, Microphone.recording).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MathNet.Numerics;
using MathNet.Numerics.IntegralTransforms;

namespace UnityEngine.UI { }

namespace UnityEngine
{
	public class Object
	{
		public static Object FindObjectOfType (Type type) => FindObjectsOfType<Object>().FirstOrDefault(type.IsInstanceOfType);
		public static T [] FindObjectsOfType<T> () => GameObject.scene.SelectMany(o => o.components).OfType<T>().ToArray();
		// A new object with a new component of each type of the original, named as Unity names it.
		public static GameObject Instantiate (GameObject original) {
			GameObject copy = new GameObject(original.name + "(Clone)");
			// Unity's Instantiate also copies each component's field values; this stub gives the
			// clone default components, and only the position carries over.
			foreach (Component c in original.components) { copy.AddComponent(c.GetType()); }
			copy.transform.position = original.transform.position;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public static List<GameObject> scene = new List<GameObject>();
		public string name, tag;
		public Transform transform = new Transform();
		public List<Component> components = new List<Component>();

		public GameObject (string name) { this.name = name; scene.Add(this); }
		public static GameObject Find (string name) => scene.Find(o => o.name == name);
		/// <summary>
		/// An unknown tag gives null here, where Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => scene.Find(o => o.tag == tag);
		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T> () where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public void SendMessage (string method, params object [] args) {
			foreach (Component c in components.ToArray()) {
				c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(c, args);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component { }
	public class Transform { public Vector3 position; }

	public struct Vector3
	{
		public float x, y, z;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 { x = v.x, y = v.y };
	}

	public static class Mathf
	{
		public static float Abs (float f) => Math.Abs(f);
		public static float Pow (float f, float p) => (float)Math.Pow(f, p);
		public static float Max (float a, float b) => Math.Max(a, b);
		public static float Clamp (float f, float min, float max) => Math.Clamp(f, min, max);
		public static float Sqrt (float f) => (float)Math.Sqrt(f);
		public static int RoundToInt (float f) => (int)Math.Round(f);
	}

	public struct Color
	{
		public float r, g, b;
		public static readonly Color red = new Color { r = 1 }, green = new Color { g = 1 };
	}

	public class Material { public Color color; }
	public class SpriteRenderer : Component { public Material material = new Material(); public int sortingOrder; }
	public class Camera : Component { public static Camera main => (Camera)FindObjectOfType(typeof(Camera)); }

	public class Animator : Component
	{
		public Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat (string name, float value) { floats[name] = value; }
	}

	public static class Debug { public static void LogError (object message) => Console.Error.WriteLine(message); }
	public static class Screen { public static int width = 800; }
	public static class Time { public static float time; }
	public enum KeyCode { Space, UpArrow, DownArrow, F3, F4 }

	public static class Input
	{
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool mouseButton;
		public static Vector3 mousePosition;
		/// <summary>
		/// True on every frame the key is held, unlike Unity, where GetKeyDown is true only on the
		/// frame of the press.
		/// </summary>
		public static bool GetKeyDown (KeyCode key) => keys.Contains(key);
		public static bool GetKey (KeyCode key) => keys.Contains(key);
		/// <summary>
		/// The button number is ignored, unlike Unity, which reads the given button.
		/// </summary>
		public static bool GetMouseButton (int button) => mouseButton;
	}

	public static class AudioSettings { public static int outputSampleRate = 44100; }
	public class AudioClip { public float [] data; }
	public enum FFTWindow { BlackmanHarris }

	// The device: its clip loops the recording that the example hands it.
	public static class Microphone
	{
		public static float [] recording;
		/// <summary>
		/// Device, loop, length and rate are ignored; the clip holds the recording array itself
		/// rather than a new buffer of the given length.
		/// </summary>
		public static AudioClip Start (string device, bool loop, int lengthSec, int frequency) => new AudioClip { data = recording };
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		bool playing;

		public void Play () { playing = true; }

		// The clip's samples from the play position, then the object's filters, as Unity's chain runs them.
		public void GetOutputData (float [] samples, int channel) {
			if (!playing) { return; }
			int position = (int)(Time.time * AudioSettings.outputSampleRate);
			for (int i = 0; clip != null && i < samples.Length; i++) { samples[i] = clip.data[(position + i) % clip.data.Length]; }
			gameObject.SendMessage("OnAudioFilterRead", samples, 1);
		}

		public void GetSpectrumData (float [] spectrum, int channel, FFTWindow window) {
			int n = 2 * spectrum.Length;
			float [] samples = new float[n];
			GetOutputData(samples, channel);
			double [] w = Window.BlackmanHarris(n);
			System.Numerics.Complex [] bins = new System.Numerics.Complex[n];
			for (int i = 0; i < n; i++) { bins[i] = samples[i] * w[i]; }
			Fourier.Forward(bins, FourierOptions.NoScaling);
			for (int k = 0; k < spectrum.Length; k++) { spectrum[k] = (float)(bins[k].Magnitude / n); }
		}
	}
}
