using UnityEngine;

/// <summary>
/// Shakes the camera by a small random offset each frame, then puts it back.
/// </summary>
public class CameraShake : Singleton<CameraShake>
{
    [SerializeField] float magnitude = 0.1f;

    float shakeTime;
    Vector3 originalPosition;

    public void Shake(float duration)
    {
        // A shake during a shake keeps the first resting position.
        if (shakeTime <= 0)
        {
            originalPosition = transform.localPosition;
        }
        shakeTime = duration;
    }

    void Update()
    {
        if (shakeTime <= 0)
            return;

        shakeTime -= Time.deltaTime;
        if (shakeTime > 0)
        {
            transform.localPosition = originalPosition + new Vector3(Random.Range(-magnitude, magnitude), Random.Range(-magnitude, magnitude), 0);
        }
        else
        {
            transform.localPosition = originalPosition;
        }
    }
}
