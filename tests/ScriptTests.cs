/*
 * Each test rebuilds the example scene in a chosen input mode with a synthetic one-second
 * recording, drives it frame by frame through Program.Frame, and checks what the scripts expose:
 * pitch, amplitude, octave, threshold, the meter's bars and the animator's blend.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Utils;
using Xunit;

// The engine stand-in's scene is static, so the tests stay in one class, each building its own scene.
public class ScriptTests
{
	FreqOriginScript origin;

	void Build (int mode, params float [] tones) {
		StaticStore.SelectedMethod = mode;
		// The threshold is static and one test moves it, so every build puts it back.
		Microphoner.origthreshold = 0.002f;
		// 44100 samples at 44.1 kHz loop once a second; each tone adds a sine of amplitude 0.03,
		// and no tones give silence.
		Microphone.recording = Enumerable.Range(0, 44100).Select(i => tones.Sum(f => 0.03f * (float)Math.Sin(2 * Math.PI * f * i / 44100))).ToArray();
		Program.Build();
		origin = GameObject.FindGameObjectWithTag("Freq").GetComponent<FreqOriginScript>();
	}

	[Fact]
	public void SingletonFindsTheScenesObjectOrLogsThatThereIsNone () {
		GameObject.scene.Clear();
		StringWriter errors = new StringWriter();
		Console.SetError(errors);
		Assert.Null(Singleton<FreqMeter>.Instance);
		Assert.Contains("FreqMeter", errors.ToString());
		Build(FreqOriginScript.MOUSECONTROL);
		Assert.Same(GameObject.Find("FreqMeter").GetComponent<FreqMeter>(), Singleton<FreqMeter>.Instance);
	}

	[Fact]
	public void ReactorsColourTheirBarsGreen () {
		Build(FreqOriginScript.MOUSECONTROL);
		// Bar i stands for bin i + 40: 440 Hz is bin 163, bar 123; 660 Hz is bin 245, bar 205.
		Assert.Equal(new [] { Microphoner.Pitch_To_Idx(440) - 40, Microphoner.Pitch_To_Idx(660) - 40 }, Program.Green());
	}

	[Fact]
	public void MouseHeldMidScreenSoundsThePitchUnderThePointer () {
		Build(FreqOriginScript.MOUSECONTROL);
		// An x of 400 is half the stub's 800-pixel screen, so bin 40 + 180 = 220, about 592.2 Hz,
		// and bar 180 stands highest.
		Program.Frame("400");
		Assert.Equal(220 * Microphoner.binHz, origin.Freq(), 3);
		Assert.Equal(180, Program.Top());
		// 0.1 / √2 ≈ 0.0707 is the RMS of a sine of amplitude 0.1.
		Assert.Equal(3.1 * 0.1 / Math.Sqrt(2), GameObject.Find("Animated").GetComponent<Animator>().floats["Blend"], 2);
		Program.Frame("");
		Assert.Equal(0, origin.Amplitude());
		Assert.All(Program.bars, b => Assert.Equal(-3, b.transform.position.y));
	}

	[Fact]
	public void SingModeFindsThePitchesOfTheRecording () {
		Build(FreqOriginScript.SINGCONTROL, 440);
		Program.Frame("");
		Assert.InRange(origin.Freq(), 440 - Microphoner.binHz, 440 + Microphoner.binHz);
		Assert.Single(origin.Freqs());
		Assert.Equal(Microphoner.Pitch_To_Idx(440) - 40, Program.Top());
		Build(FreqOriginScript.SINGCONTROL, 200, 300, 440, 600, 800, 1000, 1300, 1700);
		Program.Frame("");
		Assert.Empty(origin.Freqs());
	}

	[Fact]
	public void SpaceHeldSoundsThePlayedPitch () {
		Build(FreqOriginScript.SPACECONTROL);
		Program.Frame("Space");
		Assert.Equal(440, origin.Freq());
		Assert.Equal(0.1f, origin.Amplitude());
		Program.Frame("");
		Assert.Equal(0, origin.Amplitude());
	}

	[Fact]
	public void OctaveKeysShiftThePitchAndThePeakBetweenTwoAndMinusTwo () {
		Build(FreqOriginScript.MOUSECONTROL);
		Program.Frame("100");
		float freq = origin.Freq();
		Program.Frame("F4 100");
		Assert.Equal(2 * freq, origin.Freq());
		Assert.Equal(Microphoner.Pitch_To_Idx(origin.Freq()) - 40, Program.Top());
		// Three more F4 would reach 4 and six F3 from 2 would reach -4, so these check that the
		// multiplier stops at 2 and -2.
		for (int i = 0; i < 3; i++) { Program.Frame("F4"); }
		Assert.Equal(2, origin.OctaveMultiplier);
		for (int i = 0; i < 6; i++) { Program.Frame("F3"); }
		Assert.Equal(-2, origin.OctaveMultiplier);
	}

	[Fact]
	public void ThresholdKeysMoveTheLevelAPeakMustPass () {
		Build(FreqOriginScript.SINGCONTROL, 440);
		Program.Frame("UpArrow");
		Assert.Equal(0.0023f, Microphoner.origthreshold, 6);
		// Above the quiet tone's peak no pitch is left.
		for (int i = 0; i < 12; i++) { Program.Frame("UpArrow"); }
		Program.Frame("");
		Assert.Equal(0, origin.Freq());
		for (int i = 0; i < 20; i++) { Program.Frame("DownArrow"); }
		Assert.Equal(0.0005f, Microphoner.origthreshold);
	}
}
