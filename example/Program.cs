// Does the engine's part: builds the scene, then runs a frame for each line of standard input and
// prints what the scripts report.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static GameObject [] bars;

	public static void Main (string [] args) {
		// Any first argument other than sing or space selects mouse control; with no arguments at
		// all, args[0] throws IndexOutOfRangeException.
		StaticStore.SelectedMethod = args[0] == "sing" ? FreqOriginScript.SINGCONTROL
			: args[0] == "space" ? FreqOriginScript.SPACECONTROL : FreqOriginScript.MOUSECONTROL;
		if (args.Length > 1) {
			// 16-bit mono samples after the 44-byte header.
			byte [] wav = File.ReadAllBytes(args[1]);
			// Each little-endian Int16 is scaled into [-1, 1): 16384 gives 0.5, -32768 gives -1.
			Microphone.recording = Enumerable.Range(0, (wav.Length - 44) / 2).Select(i => BitConverter.ToInt16(wav, 44 + 2 * i) / 32768f).ToArray();
		}
		Build();
		string line;
		while ((line = Console.ReadLine()) != null) { Console.WriteLine(Frame(line)); }
	}

	public static void Build () {
		// Clearing the static scene and clock lets Build run again from nothing, as each test
		// does.
		GameObject.scene.Clear();
		Time.time = 0;
		new GameObject("MousePitchHandler").AddComponent<MousePitchHandler>();
		new GameObject("SpacePitchHandler").AddComponent<SpacePitchHandler>();
		GameObject microphoner = new GameObject("Microphoner");
		microphoner.AddComponent<AudioSource>();
		microphoner.AddComponent<Microphoner>();
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		AudioSource sound = camera.AddComponent<AudioSource>();
		new GameObject("FreqOrigin") { tag = "Freq" }.AddComponent<FreqOriginScript>();
		FreqMeter meter = new GameObject("FreqMeter").AddComponent<FreqMeter>();
		meter.bar = new GameObject("Bar");
		meter.bar.AddComponent<SpriteRenderer>();
		meter.width = 10;
		meter.poz = new Vector2(-5, -3);
		new GameObject("Reactor").AddComponent<FreqReactorScript>().resonance_frequency = 440;
		new GameObject("Reactor").AddComponent<FreqReactorScript>().resonance_frequency = 660;
		GameObject animated = new GameObject("Animated");
		animated.AddComponent<Animator>();
		animated.AddComponent<AmplitudeAnimator>().audiosource = sound;
		// Every object gets Awake before any gets Start, as in Unity.
		Send("Awake");
		Send("Start");
		// Only the clones named Bar(Clone) count, not the Bar template; a bar's index is its place
		// in scene order.
		bars = GameObject.scene.Where(o => o.name == "Bar(Clone)").ToArray();
	}

	// A line holds the KeyCode names held and, while the left button is, the mouse's x.
	public static string Frame (string line) {
		// Input is cleared each frame, so a key is held only on lines naming it; the last number
		// sets x, and any other word must be a KeyCode name or Enum.Parse throws.
		Input.keys.Clear();
		Input.mouseButton = false;
		foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			if (float.TryParse(word, out float x)) { Input.mouseButton = true; Input.mousePosition.x = x; }
			else { Input.keys.Add(Enum.Parse<KeyCode>(word)); }
		}
		Send("Update");
		// The clock moves after Update, so each frame's audio starts 44100 / 30 = 1470 samples
		// after the previous frame's.
		Time.time += 1f / 30;
		int top = Top();
		FreqOriginScript f = GameObject.FindGameObjectWithTag("Freq").GetComponent<FreqOriginScript>();
		return $"freq {f.Freq()} pitches [{string.Join(" ", f.Freqs())}] amplitude {f.Amplitude()} octave {f.OctaveMultiplier}"
			+ $" threshold {Microphoner.origthreshold} top {top} {bars[top].transform.position.y} green [{string.Join(" ", Green())}]"
			+ $" blend {GameObject.Find("Animated").GetComponent<Animator>().floats["Blend"]}";
	}

	public static int Top () {
		float [] heights = bars.Select(b => b.transform.position.y).ToArray();
		return Array.IndexOf(heights, heights.Max());
	}

	public static int [] Green () => Enumerable.Range(0, bars.Length).Where(i => bars[i].GetComponent<SpriteRenderer>().material.color.Equals(Color.green)).ToArray();

	static void Send (string method) {
		// A copy of the scene is walked, so objects created during the call, such as clones made
		// in Start, neither break the loop nor get this message.
		foreach (GameObject o in GameObject.scene.ToArray()) { o.SendMessage(method); }
	}
}
