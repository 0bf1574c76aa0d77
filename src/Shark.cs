/*
 * Slides a shark toward x -5.87 (SharkPos 0) or 5.87 (SharkPos 1) at 2.5 units per second, flipped
 * when SharkPos is above 0. It is destroyed once myApproximation reports it near the target with
 * tolerance 1. For the Dundee character its collider is off.
 */
using UnityEngine;

public class Shark : MonoBehaviour
{
	private Vector3 vec;
	private float[] targetX = { -5.87f, 5.87f};

	void Start()
	{
		if (PlayerPrefs.GetString("SelPers") == "Dundee")
		{
			GetComponent<BoxCollider2D>().enabled = false;
		}
		if (Spawn.sp.SharkPos > 0)
		{
			transform.localRotation = Quaternion.Euler(0,180,0);
		}
		vec = new Vector3(targetX[Spawn.sp.SharkPos], transform.position.y, transform.position.z);
		Debug.Log(Spawn.sp.SharkPos);
    }

    void Update()
    {
        if (!GameTools.GameT.myApproximation(transform.position.x, vec.x, 1))
		{
			transform.position = Vector3.MoveTowards(transform.position, vec, 2.5f *Time.deltaTime);
		}
		else
		{
			Destroy(gameObject);
		}
    }
}
