/*
 * Acts as a toggle whose press flips it between active and inactive and drags two groups of linked
 * buttons along with it. Activating it also activates every button in the same-behaviour group and
 * deactivates every button in the contrast group, while deactivating it only deactivates the
 * same-behaviour group. The design overrides swap sprite alphas so the active look shows the
 * pressed icon, pressed background and marker, while the default and inactive looks show only the
 * normal icon; each then hands off to the base design.
 */
using UnityEngine;
using TouchScript.Actions;
using TouchScript;
using TouchScript.Behaviors;
using TouchScript.Layers;
using TouchScript.Gestures;
using TouchScript.Pointers;
using TouchScript.Hit;

public class DependencyButton : StandardButton
{
	public UISprite iconNormal;
	
	public UISprite iconPressed;
	
	public UISprite backgroundPressed;
	
	public UISprite activeMarker;
	
	public DependencyButton[] dependencyButtonsContrastBehaviour;
	
	public DependencyButton[] dependencyButtonsSameBehaviour;
	
	public override void Start()
	{
		dependencyButtonsContrastBehaviour.Initialize();
		base.Start();
	}
	
	public override void Update()
	{
		base.Update();
	}
	
	protected override void DoOnPressInternal()
	{
		// Both arrays must be non-null for the loops below; an empty array simply skips that step.
		if (this.isActivated)
		{
			this.SetInactive();
			foreach (DependencyButton sameButton in this.dependencyButtonsSameBehaviour)
			{
				sameButton.SetInactive();
			}
		}
		else
		{
			this.SetActive();
			foreach (DependencyButton sameButton in this.dependencyButtonsSameBehaviour)
			{
				sameButton.SetActive();
			}
			foreach (DependencyButton contrastButton in this.dependencyButtonsContrastBehaviour)
			{
				contrastButton.SetInactive();
			}
		}
	}
	
	protected override void setDefaultDesign()
	{
		// Each sprite is optional, and an unassigned one is skipped here and in the other design
		// methods.
		if (this.iconNormal)
		{
			this.iconNormal.alpha = 1f;
		}
		if (this.iconPressed)
		{
			this.iconPressed.alpha = 0f;
		}
		if (this.backgroundPressed)
		{
			this.backgroundPressed.alpha = 0f;
		}
		if (this.activeMarker)
		{
			this.activeMarker.alpha = 0f;
		}
		base.setDefaultDesign();
	}
	
	protected override void setPressDesign()
	{
		base.setPressDesign();
	}
	
	protected override void setAdditionalActiveDesign()
	{
		if (this.iconNormal)
		{
			this.iconNormal.alpha = 0f;
		}
		if (this.iconPressed)
		{
			this.iconPressed.alpha = 1f;
		}
		if (this.backgroundPressed)
		{
			this.backgroundPressed.alpha = 1f;
		}
		if (this.activeMarker)
		{
			this.activeMarker.alpha = 1f;
		}
		base.setAdditionalActiveDesign();
	}
	
	protected override void setAdditionalInactiveDesign()
	{
		if (this.iconNormal)
		{
			this.iconNormal.alpha = 1f;
		}
		if (this.iconPressed)
		{
			this.iconPressed.alpha = 0f;
		}
		if (this.backgroundPressed)
		{
			this.backgroundPressed.alpha = 0f;
		}
		if (this.activeMarker)
		{
			this.activeMarker.alpha = 0f;
		}
		base.setAdditionalInactiveDesign();
	}
}
