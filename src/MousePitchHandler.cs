using UnityEngine;

public class MousePitchHandler : MonoBehaviour {
	
	public float x;
	public float amp;
	
	void Update () {
		// The screen's width spans the meter's bins 40 to 400, so the peak stands under the pointer.
		x = (40 + Input.mousePosition.x / Screen.width * 360) * Microphoner.binHz;
		amp = Input.GetMouseButton(0) ? 0.1f : 0;
	}
	
}
