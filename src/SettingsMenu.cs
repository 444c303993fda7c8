/*
 * Opens and closes a menu panel through the Animator bool "isNavigationMenuOpen", and each frame
 * lets the panel take clicks only while the base layer is in the "SettingsMenuOpenFromLeft" state.
 */
using UnityEngine;

public class SettingsMenu : MonoBehaviour {

	private Animator _animator;
	private CanvasGroup _canvasGroup;
    
	public bool isOpen
	{
		get { return this._animator.GetBool("isNavigationMenuOpen"); }
		set { this._animator.SetBool("isNavigationMenuOpen", value); }
	}
    
	public void Awake()
	{
		this._animator = GetComponent<Animator>();
		this._canvasGroup = GetComponent<CanvasGroup>();

		RectTransform rectTransform = GetComponent<RectTransform>();
		// Zeroing both offsets stretches the panel to fill its anchors exactly.
		rectTransform.offsetMin = rectTransform.offsetMax = new Vector2(0f, 0f);
	}

	public void Update()
	{
		AnimatorStateInfo currentState = this._animator.GetCurrentAnimatorStateInfo(0);
                bool isVisible = currentState.IsName("SettingsMenuOpenFromLeft");
                this._canvasGroup.blocksRaycasts = this._canvasGroup.interactable = isVisible;
	}    
}
