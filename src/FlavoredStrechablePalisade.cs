/*
 * Set picks a sprite by level flavour, places the palisade at posX raised by the sprite's top
 * bound, and sizes the renderer to width w and twice that height.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlavoredStrechablePalisade : MonoBehaviour {

	public SpriteRenderer daSprite;
	public List<Sprite> deSprites;

	public void Set(float w, float posX) {
		Sprite choosen = deSprites[(int)SingletonBehaviour<Chunks>.Instance.currentLevel.flavor % deSprites.Count];
		float height = choosen.bounds.max.y;
		daSprite.sprite = choosen;
		transform.localPosition = new Vector3(posX, height, 0);
		daSprite.size = new Vector2(w, height*2);
	}
}
