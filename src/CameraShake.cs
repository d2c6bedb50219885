using UnityEngine;

/// <summary>
/// Shakes the camera around where it stands for a given time, then puts it back at rest.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public float shakeAmount = 0.3f;

    float shakeTime;
    Vector3 offset = Vector3.zero;

    public void ShakeCamera(float time)
    {
        shakeTime = time;
    }

    void Update()
    {
        // The last frame's offset is taken back first, so other scripts can move the camera too.
        transform.localPosition -= offset;
        offset = Vector3.zero;
        if (shakeTime > 0)
        {
            offset = Random.insideUnitSphere * shakeAmount;
            transform.localPosition += offset;
            shakeTime -= Time.deltaTime;
        }
    }
}
