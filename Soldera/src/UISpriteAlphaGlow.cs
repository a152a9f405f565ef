/*
 * Pulses a sprite's alpha on a two-second sine cycle, held within 0.2 to 0.8.
 */
using UnityEngine;

public class UISpriteAlphaGlow : MonoBehaviour {

	private UISprite sprite;
	
	void Awake(){
		sprite = GetComponent<UISprite>();
	}

	void Update () {
		if (null == sprite) {
			return;
		}
		
		sprite.alpha = Mathf.Clamp(Mathf.Sin(Time.time * Mathf.PI), 0.2f, 0.8f);
	}
}
