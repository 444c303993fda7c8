/*
 * Starts its UISprite fully transparent, then fades it to alpha 1 on show or 0 on hide over 0.2
 * seconds.
 */
using UnityEngine;

public class PopUp_Help : MonoBehaviour {
	private UISprite thisSprite;


	void Start () {
		thisSprite = this.GetComponent<UISprite>();
		thisSprite.alpha = 0;
	}
	
	void Update () {
	
	}

    public void show() {
        TweenAlpha.Begin(this.gameObject, 0.2f, 1f);
    }
    public void hide() {
        TweenAlpha.Begin(this.gameObject, 0.2f, 0f);
    }
}
