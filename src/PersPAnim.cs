/*
 * Bobs the object's y between 1 and 1.2, rising for 0.4 seconds and falling for 0.4, while keeping
 * its x and z.
 */
using UnityEngine;

public class PersPAnim : MonoBehaviour {

    RectTransform position;

    void Start()
    {
        position = GetComponent<RectTransform>();
    }

	void Update () {
        position.transform.position = new Vector3(transform.position.x, Mathf.PingPong(Time.time / 2, 0.2f) + 1, transform.position.z);
    }
}
