/*
 * Picks the pitch source, mouse, microphone or space handler, from StaticStore.SelectedMethod. It
 * then reports that source's frequency, frequency list and amplitude, with every frequency scaled
 * by 2^OctaveMultiplier. Awake looks up the handler objects by name and starts the microphone only
 * in sing mode. In the other two modes it adds a SingGenerator to the main camera and plays that
 * camera's AudioSource. Update moves the octave with F3 and F4 and changes the shared
 * Microphoner.origthreshold with the arrow keys.
 */
using UnityEngine;

public class FreqOriginScript : MonoBehaviour {
	
	public const int MOUSECONTROL = 0;
	public const int SINGCONTROL = 1;
	public const int SPACECONTROL = 2;
	
	public int control;
	
	MousePitchHandler mph;
	Microphoner m;
	SpacePitchHandler sph;
	
	public int OctaveMultiplier;

	// Use this for initialization
	void Awake () {
		
		OctaveMultiplier = 0;
		
		// control has to be set before the mode branches below read it.
		control = StaticStore.SelectedMethod;
		
		mph = GameObject.Find("MousePitchHandler").GetComponent<MousePitchHandler>();
		sph = GameObject.Find("SpacePitchHandler").GetComponent<SpacePitchHandler>();
		
		m = GameObject.Find("Microphoner").GetComponent<Microphoner>();
		if (control == SINGCONTROL) {
			m.InitMike();
		}
		
	
		if (control == SPACECONTROL || control == MOUSECONTROL)
		{
			Camera.main.gameObject.AddComponent<SingGenerator>();
			Camera.main.GetComponent<AudioSource>().Play();
		}
	}
	
	public float Freq ()
	{
		
		
		
		if (control == SINGCONTROL)
		{
			// For example, a pitch of 220 with OctaveMultiplier -1 gives 110.
			return m.pitch * Mathf.Pow(2, OctaveMultiplier);
		}

		else if (control == MOUSECONTROL)
		{
			return mph.x * Mathf.Pow(2, OctaveMultiplier); 
		}

		else if (control == SPACECONTROL)
		{
			return sph.playedpitch * Mathf.Pow(2, OctaveMultiplier);
		}
		
		// A control value outside the three modes gives frequency 0.
		return 0;
		

	}
	
	public float [] Freqs () {

		

		if (control == SINGCONTROL)
		{
			
			// More than 7 detected pitches returns an empty array, the same result as an unknown
			// mode.
			if (m.allpitches.Length > 7)
			{
				return new float[0];
			}
			
			float [] returner = new float[m.allpitches.Length];
			
			for (int i = 0; i < returner.Length; i++)
				returner[i] = m.allpitches[i] * Mathf.Pow(2, OctaveMultiplier);
				
			return returner;
		}

		else if (control == MOUSECONTROL)
		{
			return new float [] {mph.x * Mathf.Pow(2, OctaveMultiplier)};
		}

		else if (control == SPACECONTROL)
		{
			return new float [] {sph.playedpitch * Mathf.Pow(2, OctaveMultiplier)};
		}
	
		return new float[0] ;
	}
	
	public float Amplitude ()
	{
		if (control == SINGCONTROL)
		{
			return m.amplitude;
		}
		
		else if (control == MOUSECONTROL)
		{
			return mph.amp;
		}
		
		else if (control == SPACECONTROL)
		{
			return sph.amp;
		}
		
		return 0;
	}
	
	// Update is called once per frame
	void Update () {
	
		
		
		if (Input.GetKeyDown(KeyCode.F3))
		{
			OctaveMultiplier--;
		}
		
		else if (Input.GetKeyDown(KeyCode.F4))
		{
			OctaveMultiplier++;
		}
		
		// Stepping to -3 or 3 snaps back to -2 or 2, so the octave stays between -2 and 2.
		if (OctaveMultiplier <= -3) { OctaveMultiplier = -2; }
		if (OctaveMultiplier >= 3) { OctaveMultiplier = 2; }
		
		
		if (Input.GetKeyDown(KeyCode.UpArrow)) {
			Microphoner.origthreshold += 0.0003f;
		}
		else if (Input.GetKeyDown(KeyCode.DownArrow)) {
			Microphoner.origthreshold -= 0.0003f;
			// The threshold has a floor of 0.0005 but no ceiling.
			if (Microphoner.origthreshold < 0.0005f) { Microphoner.origthreshold = 0.0005f; }
		}
		
		
	}
	
	void OnGUI()
	{
		
	}
	
}
