/*
 * Holds the image object and four Text fields for character details.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedScr : MonoBehaviour
{
	public GameObject persImg;
	public Text persName, persText, persInfo, persPrice;
}
