/*
 * Slides a UI panel down by one unit per frame until its bottom offset reaches checkPos, waits 1.5
 * seconds, then slides it back up to an offset of 86 and deactivates the object. The static active
 * flag is shared by every instance and is set only in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Notification : MonoBehaviour {
    private float speed = -1;
    int endInvokes;
    private float checkPos;
    RectTransform rec;
    public static bool active;
    bool end;

    void Start()
    {
        end = false;
        active = true;
        rec = gameObject.GetComponent<RectTransform>();
    }

    void Update()
    {
        if (rec.offsetMin.y > checkPos && active)
        {
            rec.offsetMin = rec.offsetMin + new Vector2(0, speed);
            rec.offsetMax = rec.offsetMax + new Vector2(0, speed);
        }
        else
        {
            active = false;
            // The endInvokes guard schedules NotifEnd only once, and it is reset to 0 when the panel
            // hides.
            if (endInvokes < 1)
            {
                Invoke("NotifEnd", 1.5f);
                endInvokes++;
            }
            if (end)
            {
                if (rec.offsetMin.y < 86)
                {
                    rec.offsetMin = rec.offsetMin + new Vector2(0, -speed);
                    rec.offsetMax = rec.offsetMax + new Vector2(0, -speed);
                }
                else 
                {
                    gameObject.SetActive(false);
                    end = false;
                    endInvokes = 0;
                }
            }
        }
    }

    void NotifEnd()
    {
        end = true;
    }
}
