/*
 * Eases a cloud toward x = -10.72 at its own height once the game has started and comone is set,
 * slowing as it gets near.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public float smoothing;
    Vector3 vec;
    // Start is called before the first frame update
    void Start()
    {
        vec = new Vector3(-10.72f, transform.position.y, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        if(GameTools.GameT.isStart && GameTools.GameT.comone)
        transform.position = Vector3.Lerp(transform.position, vec, smoothing * Time.deltaTime);
    }
}
