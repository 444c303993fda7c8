/*
 * Groups an icon sprite, a toggle sprite and a toggled flag, recording the icon's alpha at
 * construction; iconSprite must not be null.
 */
using UnityEngine;

internal class ToggleSprites
{
	public UISprite iconSprite;
	public float iconAlpha;
	public UISprite toggleSprite;
	public bool toggled;
	
	public ToggleSprites(UISprite iconSprite, UISprite toggleSprite, bool toggled){
		this.iconSprite = iconSprite;
		this.iconAlpha = iconSprite.alpha;
		this.toggleSprite = toggleSprite;
		this.toggled = toggled;
	}
}
