/*
 * Shakes the main camera: Shake moves it by up to amount on x and y each frame for duration
 * seconds, then puts it back where it was.
 */
using System.Collections;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    Vector3 origin;

    void Start()
    {
        origin = transform.localPosition;
    }

    public static void Shake(float duration, float amount)
    {
        CameraShake shake = Camera.main.GetComponent<CameraShake>();
        shake.StopAllCoroutines();
        shake.StartCoroutine(shake.Shaking(duration, amount));
    }

    IEnumerator Shaking(float duration, float amount)
    {
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            transform.localPosition = origin + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
            yield return null;
        }
        transform.localPosition = origin;
    }
}
