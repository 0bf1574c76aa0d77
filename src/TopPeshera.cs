/*
 * Slides this object's local y toward -9.04 at 0.8 units per second until within 0.1, and hides it
 * once Spawn.sp.bgIndex is -1.
 */
using UnityEngine;

public class TopPeshera : MonoBehaviour
{
    void Update()
    {
        if(GameTools.GameT.myApproximation(transform.localPosition.y, -9.04f, 0.1f) == false)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, -9.04f, transform.localPosition.z), 0.8f * Time.deltaTime);
        }
        if (Spawn.sp.bgIndex == -1)
        {
            gameObject.SetActive(false);
        }

    }
}
