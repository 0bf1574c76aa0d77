/*
 * Start builds a child "Shadow" object that copies this sprite and its sorting layer, uses
 * Material, and draws one sorting order behind. LateUpdate re-pins it to Offset each frame, so
 * changes to Offset take effect while running.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ShadowEf : MonoBehaviour
{
	public Material Material;
	public Vector3 Offset = new Vector3(0.1f, -0.1f);

	private GameObject _shadow;

	void Start()
	{
		_shadow = new GameObject("Shadow");
		_shadow.transform.parent = transform;
		_shadow.transform.localPosition = Offset;
		_shadow.transform.localRotation = Quaternion.identity;

		var spriteRenderer = GetComponent<SpriteRenderer>();
		var shadowRenderer = _shadow.AddComponent<SpriteRenderer>();

		shadowRenderer.sprite = spriteRenderer.sprite;
		shadowRenderer.material = Material;
		shadowRenderer.sortingLayerName = spriteRenderer.sortingLayerName;
		shadowRenderer.sortingOrder = spriteRenderer.sortingOrder - 1;
	}

	void LateUpdate()
	{
		_shadow.transform.localPosition = Offset;
	}
}
