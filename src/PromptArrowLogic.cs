/*
 * Fades the first child's UISprite from full alpha to zero over one second, starting after three
 * seconds, then destroys this object.
 */
using UnityEngine;

public class PromptArrowLogic : MonoBehaviour {

	UISprite mSprite;
	
	// Use this for initialization
	void Start () {
		mSprite = transform.GetChild(0).GetComponent<UISprite>();
		iTween.ValueTo(gameObject, iTween.Hash(
				"from", 1.0f, "to", 0.0f, "time", 1.0f, "delay", 3.0f,
				"onupdate", "AlphaUpdate",
				"oncomplete", "AlphaComplete"));
	}
	
	void AlphaUpdate(float alpha) {
		mSprite.alpha = alpha;
	}
	
	void AlphaComplete() {
		Destroy(gameObject);
	}
}
