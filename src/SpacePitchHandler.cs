/*
 * Amplitude is 0.1 while Space is held, else 0; pitch stays 440.
 */
using UnityEngine;

public class SpacePitchHandler : MonoBehaviour {
	
	public float playedpitch = 440;
	public float amp;
	
	void Update () {
		amp = Input.GetKey(KeyCode.Space) ? 0.1f : 0;
	}
	
}
