/*
 * Blinks two light renderers by changing their material alpha in an endless timed cycle. Start
 * schedules FadeOut after one second. FadeOut and FadeIn each set the flag that LateUpdate reads,
 * then schedule each other, so the cycle runs while the object lives.
 */
using UnityEngine;

public class CarsLight : MonoBehaviour
{
    public Renderer LeftLightMat;
    public Renderer RightLightMat;
    /// <summary>
    /// Stays empty until the first FadeOut, so LateUpdate leaves both lights alone for the first
    /// second.
    /// </summary>
    string FadeFlag = string.Empty;

    // Use this for initialization
    void Start()
    {
        Invoke("FadeOut", 1.0f);
    }

    void FadeOut()
    {
        FadeFlag = "Out";
        Invoke("FadeIn", 1.5f);
    }

    void FadeIn()
    {
        FadeFlag = "In";
        // The wait before the next rise is random, between 0.5 and 2 seconds, so the dark time
        // differs from cycle to cycle.
        Invoke("FadeOut", Random.Range(0.5f, 2.0f));
    }

    // LateUpdate is called once per frame
    void LateUpdate()
    {
        if (FadeFlag == "Out")
        {
            // Only the left alpha is tested, and the right light is stepped in lockstep with it.
            // At 5 units per second, a full change takes about 0.2 s.
            if (LeftLightMat.material.color.a < 1.0f)
            {
                LeftLightMat.material.color = new Color(LeftLightMat.material.color.r, LeftLightMat.material.color.g, LeftLightMat.material.color.b, LeftLightMat.material.color.a + 5.0f * Time.deltaTime);
                RightLightMat.material.color = new Color(RightLightMat.material.color.r, RightLightMat.material.color.g, RightLightMat.material.color.b, RightLightMat.material.color.a + 5.0f * Time.deltaTime);
            }
        }
        else if (FadeFlag == "In")
        {
            if (LeftLightMat.material.color.a > 0.0f)
            {
                LeftLightMat.material.color = new Color(LeftLightMat.material.color.r, LeftLightMat.material.color.g, LeftLightMat.material.color.b, LeftLightMat.material.color.a - 5.0f * Time.deltaTime);
                RightLightMat.material.color = new Color(RightLightMat.material.color.r, RightLightMat.material.color.g, RightLightMat.material.color.b, RightLightMat.material.color.a - 5.0f * Time.deltaTime);
            }
        }
    }
}
