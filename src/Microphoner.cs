/*
 * Each frame, once InitMike has given it a playing source, reads the source's spectrum and latest
 * 4096 output samples, sets amplitude to their RMS and records every spectral peak above the
 * static threshold, taking the strongest as pitch.
 */
using UnityEngine;
using System.Collections.Generic;

public class Microphoner : MonoBehaviour {
	
	// Hz per bin of li, half of a 16384-sample spectrum at 44.1 kHz.
	public const float binHz = 44100f / 16384;
	
	public static float origthreshold = 0.002f;
	public static float threshold;
	
	public float [] li = new float[8192];
	public float [] allpitches = new float[0];
	public float pitch;
	public float amplitude;
	
	AudioSource source;
	
	public void InitMike () {
		source = GetComponent<AudioSource>();
		source.clip = Microphone.Start(null, true, 1, 44100);
		source.loop = true;
		source.Play();
	}
	
	void Update () {
		if (source == null) { return; }
		
		threshold = origthreshold;
		source.GetSpectrumData(li, 0, FFTWindow.BlackmanHarris);
		
		float [] samples = new float[4096];
		source.GetOutputData(samples, 0);
		float sum = 0;
		foreach (float s in samples) { sum += s * s; }
		amplitude = Mathf.Sqrt(sum / samples.Length);
		
		// Each local maximum above the threshold is a pitch; pitch is the strongest.
		List<float> found = new List<float>();
		pitch = 0;
		float strongest = 0;
		for (int k = 1; k < li.Length - 1; k++) {
			// A peak must beat its left neighbour and at least equal its right, so a flat top of
			// two bins counts once, at the left one.
			if (li[k] > threshold && li[k] > li[k-1] && li[k] >= li[k+1]) {
				found.Add(k * binHz);
				if (li[k] > strongest) { strongest = li[k]; pitch = k * binHz; }
			}
		}
		allpitches = found.ToArray();
	}
	
	public static int Pitch_To_Idx (float freq) {
		// Inverts k * binHz: 440 / 2.6917 ≈ 163.5 rounds to bin 163.
		return Mathf.RoundToInt(freq / binHz);
	}
	
}
