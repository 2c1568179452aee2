using UnityEngine;

public class FreqReactorScript : MonoBehaviour {
	
	public float resonance_note;
	/// <summary>
	/// FreqMeter turns green the bar whose index matches this frequency.
	/// </summary>
	public float resonance_frequency;
	public float precision_needed;
	public float amplitude_needed;
	
	

	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	

	}
	
}
