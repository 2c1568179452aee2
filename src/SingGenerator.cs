using UnityEngine;
using System;

public class SingGenerator : MonoBehaviour {
	
	FreqOriginScript freq_source;
	double phase;
	
	void Start () {
		freq_source = GameObject.FindGameObjectWithTag("Freq").GetComponent<FreqOriginScript>();
	}
	
	// Writes a sine at Freq() and Amplitude(); the phase carries over, so the tone stays continuous.
	void OnAudioFilterRead (float [] data, int channels) {
		double step = 2 * Math.PI * freq_source.Freq() / AudioSettings.outputSampleRate;
		float amp = freq_source.Amplitude();
		for (int i = 0; i < data.Length; i += channels) {
			phase = (phase + step) % (2 * Math.PI);
			for (int c = 0; c < channels; c++) { data[i + c] = amp * (float)Math.Sin(phase); }
		}
	}
	
}
