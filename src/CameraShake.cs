/*
 * Jitters the camera's local position randomly around where it sat at Awake while shakeDuration
 * counts down, then snaps it back; setting shakeDuration above zero starts a shake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public Transform camTransform;
    public float shakeDuration;
    Vector3 originalPos;
    public float shakeAmount= 0.7f;
    public float decreaseFactor = 1.0f;
    private void Awake()
    {
        if (camTransform == null) camTransform = transform;
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (shakeDuration > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            // decreaseFactor scales the countdown: with 2, a shakeDuration of 1 lasts half a
            // second.
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            camTransform.localPosition = originalPos;
        }
    }
}
