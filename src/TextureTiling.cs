/*
 * At start, sets the sprite material's texture scale to the object's x and y scale.
 */
using UnityEngine;

public class TextureTiling : MonoBehaviour {
	SpriteRenderer SR;
	void Start () {
		SR = GetComponent<SpriteRenderer>();
		SR.material.mainTextureScale = new Vector2 (transform.localScale.x,transform.localScale.y);
	}
}
