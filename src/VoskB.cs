/*
 * Drains the first child's Image fill from 1 by 0.005 per step, at most one step per frame. That
 * takes at least 200 steps, after which this object is deactivated at zero fill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VoskB : MonoBehaviour
{
    GameObject bar;
    float fill;

   
    void Start()
    {
        fill = 1f;
        bar = this.transform.GetChild(0).gameObject;
        StartCoroutine(fTime());
    }

    
    IEnumerator fTime()
    {
        while(bar.GetComponent<Image>().fillAmount!=0)
        {
            fill = fill - 0.005f;
            bar.GetComponent<Image>().fillAmount = fill;

            if(bar.GetComponent<Image>().fillAmount == 0f)
            {
                this.gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.001f);
        }
    }
}
