/*
 * Every frame, drives the Animator's "Blend" float from how loud the AudioSource's current output
 * is: the root-mean-square level of one channel, scaled and clamped to 0–1.
 */
using UnityEngine;
using UnityEngine.UI;
public class AmplitudeAnimator : MonoBehaviour
{
    private Animator anim;
    public AudioSource audiosource;
    private float minVal = float.MaxValue;
    private float maxVal = float.MinValue;

    void Awake() {
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        // With the 3.1 gain and the clamp below, an RMS of 0.1 gives a blend of 0.31, and any RMS
        // above about 0.32 gives 1.
        float audioScale = GetRMS(0) * 3.1f;
        if (audioScale < minVal) {
            minVal = audioScale;
        }
        if (audioScale > maxVal) {
            maxVal = audioScale;
        }
        anim.SetFloat("Blend", Mathf.Clamp(audioScale, 0f, 1f));
    }

    float GetRMS(int channel)
    {
        // Reads the latest 4096 output samples and returns the square root of their mean square.
        int sampleCount = 4096;
        float[] samples = new float[sampleCount];
        audiosource.GetOutputData(samples, channel);
        float sum = 0f;
        for (int i = 0; i < sampleCount; i++)
        {
            sum += samples[i] * samples[i];
        }
        return Mathf.Sqrt(sum / sampleCount);
    }
}
