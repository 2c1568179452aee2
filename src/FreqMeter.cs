/*
 * Draws a row of 360 bars as a pitch display and recolors and lifts them every frame. Bar i stands
 * for pitch index i+40 and sits at a fixed x between poz and poz plus width. A bar turns green
 * when any FreqReactorScript's resonance frequency maps to its index, and red otherwise. In sing
 * mode each bar's height comes from the Microphoner's li array. In the other modes a small peak is
 * drawn around the current pitch's index, and the row stays flat when amplitude is below 0.01.
 */
using UnityEngine;
using System;

public class FreqMeter : MonoBehaviour {
	GameObject [] bars;
	GameObject [] eb; //Every bar
	
	public float width;
	public GameObject bar;
	
	float heihei;
	
	FreqOriginScript freq_source;
	Microphoner m;
	
	
	GameObject [] obfreqs;
	
	
	public Vector2 poz;
		
	void Awake () {
		
		freq_source = GameObject.FindGameObjectWithTag("Freq").GetComponent<FreqOriginScript>();
		m = GameObject.Find("Microphoner").GetComponent<Microphoner>();
		
		heihei = -5.7f;
		
		// Bars start flat. Each one reads and sets its own renderer.material, so each bar keeps
		// its own color.
		bars = new GameObject[360];
		for(int i = 0; i < 360; i++) {
			bars[i] = GameObject.Instantiate(bar);
			bars[i].transform.position = Idx_To_Bar_Pos(i, 0);
			bars[i].GetComponent<SpriteRenderer>().material.color = Color.red;
		}
		
		eb = new GameObject[0];
		UpdateObjFreqs(true);
		
	}
	
	void UpdateObjFreqs(bool first)
	{
	
		FreqReactorScript[] fr = GameObject.FindObjectsOfType<FreqReactorScript>();
		for (int i = 0; i < 360; i++)
		{
		
			bool somethingfound = false;
			
			for (int j = 0; j < fr.Length; j++)
			{
				// Only an exact index match counts, so a reactor lights at most one bar.
				if (Mathf.Abs(Microphoner.Pitch_To_Idx(fr[j].resonance_frequency) - (i+40)) == 0)
				{
					somethingfound = true;
					
				}
				
			}
			
			if (somethingfound)
			{
						bars[i].GetComponent<SpriteRenderer>().material.color = Color.green;
			}
			
			else {
				bars[i].GetComponent<SpriteRenderer>().material.color = Color.red;
			}
			
			
		
	
		}
	}
	
	
	void OnGUI()
	{
	}
	
	void Update () {
	
		UpdateObjFreqs(false);
		
		for (int i = 0; i < 360; i++)
		{
			if (freq_source.control == FreqOriginScript.SINGCONTROL)
			{
				// The octave shift moves which li entry each bar reads. With OctaveMultiplier 1,
				// bar 0 reads li[20]; with -1 it reads li[80]. Indices past li's end give height
				// 0.
				int idx = (int)((i+40)*Mathf.Pow(2, -freq_source.OctaveMultiplier));
				
				float addition = 0;
				
				if (idx < m.li.Length) { addition = m.li[idx]; }
				

				bars[i].transform.position = Idx_To_Bar_Pos(i, addition);
			}
			
			
			else if (freq_source.Amplitude() < 0.01f) {
			
				bars[i].transform.position = Idx_To_Bar_Pos(i, 0);
			}
			
			else {
			
			
			
				float ff = freq_source.Freq();
				
				float ffidx = Microphoner.Pitch_To_Idx(ff);
				
				// This makes a triangular peak that reaches 4 indices to each side. If ffidx is
				// 100, bar 60 gets 4, bar 62 gets 2, and bar 64 gets 0.
				float val = Mathf.Max(0, 4f-Mathf.Abs(i+40 - ffidx));
				
				bars[i].transform.position = Idx_To_Bar_Pos(i, val * 0.002f);
			}
		}
		
		
		for (int i = 0; i < eb.Length; i++)
		{
		
			eb[i].transform.position = Idx_To_Bar_Pos(Microphoner.Pitch_To_Idx((float)Math.Pow(2, i) * 220)-40, Microphoner.threshold);
			eb[i].GetComponent<SpriteRenderer>().material.color = Color.red;
			eb[i].GetComponent<SpriteRenderer>().sortingOrder = -1;
		
		}
		
	}
	
	Vector3 Idx_To_Bar_Pos(int i, float amp)
	{
		// Height is capped at 0.01, which is 1.5 units once scaled. The x position is i/360 of
		// width.
		if (amp > 0.01f) { amp = 0.01f; }
		
		return poz + new Vector2(i*(1f/360f)*width, amp*15000f*(1/100f));
	}
	
	
}
