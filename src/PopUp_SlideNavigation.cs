/*
 * On every physics step, fades its own sprite in when the connection settings, app settings and
 * help sprites are all exactly at alpha 0, and fades it out otherwise.
 */
using UnityEngine;

public class PopUp_SlideNavigation : MonoBehaviour {
	private UISprite thisSprite;
	public UISprite connectionSettings;
	public UISprite appSettings;
	public UISprite help;
    //set in inspector
	
	void Start () {
		thisSprite = this.GetComponent<UISprite>();
	}

	void FixedUpdate () {
        if (connectionSettings.alpha == 0 && appSettings.alpha == 0 && help.alpha == 0) {
            show();
        } else {
            hide();
        }

    }

	public void show(){
		TweenAlpha.Begin(this.gameObject, 0.1f, 1f);
	}
	
	public void hide(){
		TweenAlpha.Begin(this.gameObject, 0.1f, 0f);
	}

}
