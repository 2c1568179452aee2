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
        // Scales the RMS of the latest 4096 output samples by 3.1, so RMS 0.2 gives a blend of
        // 0.62 and anything above about 0.32 gives 1.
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
        int num = 4096;
        float[] array = new float[num];
        audiosource.GetOutputData(array, channel);
        float num2 = 0f;
        for (int i = 0; i < num; i++)
        {
            num2 += array[i] * array[i];
        }
        // The result is never negative.
        float result = Mathf.Sqrt(num2 / num);
        return result;
    }
}
