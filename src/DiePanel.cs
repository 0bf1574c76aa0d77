/*
 * Moves the object in Start to a spot on or just beyond the main camera's view edges, chosen by
 * its name. Half-width is aspect times orthographic size; for a size of 5 and an aspect of 0.5,
 * DiePanelL lands at (-2.64, 0.5, 0) plus the camera position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DiePanel : MonoBehaviour
{
    public static DiePanel camh;
    public float camHalfHeight;
    public float camHalfWidth;
    private Vector3 pos;
    // Start is called before the first frame update
    void Start()
    {
        // Each instance overwrites the static, so it refers to whichever DiePanel ran Start last.
        camh = GetComponent<DiePanel>();
        camHalfHeight = Camera.main.orthographicSize;
        camHalfWidth = Camera.main.aspect * camHalfHeight;
        if (gameObject.name == "DiePanelL")
        {
            pos = new Vector3(-camHalfWidth - 0.14f, camHalfHeight / 2 - 2.0f, 0) + Camera.main.transform.position;
        }
        else if (gameObject.name == "DiePanelR")
        {
            pos = new Vector3(camHalfWidth + 0.14f, camHalfHeight / 2 - 2.0f, 0) + Camera.main.transform.position;
        }
        else if (gameObject.name == "DieTop") 
        {
            pos = new Vector3(camHalfWidth, camHalfHeight - 1.5f, 0) + Camera.main.transform.position;
        }
        else if (gameObject.name == "DieBottom")
        {
            pos = new Vector3(camHalfWidth, -camHalfHeight - 2.03f, 0) + Camera.main.transform.position;
        }
        // If the name matches none of the four, pos is still zero and the object moves to the
        // world origin.
        GetComponent<Transform>().position = pos;
    }
}
