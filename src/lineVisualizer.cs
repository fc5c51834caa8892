using System;
using UnityEngine;

[Serializable]
public class lineVisualizer : MonoBehaviour
{
    public int detail;
    public float amplitude;
    /// <summary>
    /// Resting local y, captured in Start; each Update offsets from this value rather than the
    /// current height, so the lift never accumulates across frames.
    /// </summary>
    private float startPosition;

    public lineVisualizer()
    {
        this.detail = 512;
        this.amplitude = 0.1f;
    }

    public virtual void Start()
    {
        this.startPosition = this.transform.localPosition.y;
    }

    public virtual void Update()
    {
        float[] samples = new float[this.detail];
        // Fills the buffer with the most recent mixed listener output from channel 0.
        AudioListener.GetOutputData(samples, 0);
        float sum = 0.0f;
        for (int index = 0; index < samples.Length; ++index)
            sum += Math.Abs(samples[index]);
        // Rectified samples are summed, so height grows with detail, e.g. 512 samples averaging
        // 0.02 lift the object 1.024 at amplitude 0.1.
        float height = this.startPosition + sum * this.amplitude;
        // Vector3 is a struct, so the copy is edited and then assigned back to the transform.
        Vector3 localPosition = this.transform.localPosition;
        localPosition.y = height;
        this.transform.localPosition = localPosition;
    }

    public virtual void Main()
    {
    }

}
