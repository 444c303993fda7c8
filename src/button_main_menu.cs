/*
 * Main menu button on top of StandardButton: when active it shows its marker, tints label and
 * symbol with markerColor and puts the NGUI button into Disabled; when inactive it hides the
 * marker, restores the colours saved in Start and returns the button to Normal. Each marker, label
 * or symbol is skipped when not assigned.
 */
using UnityEngine;

public class button_main_menu : StandardButton {
	
	public UISprite activeMarker;
	public UISprite symbol;
	public UILabel labelName;
	public Color markerColor;
	
	private Color startSymbolColor;
	private Color startLabelNameColor;
	private float startGlowMarkerAlpha;

	// Use this for initialization
	public override void Start () {
		if(activeMarker){
			activeMarker.alpha = 0.0f;
		}
		if(labelName){
			// Saved so setAdditionalInactiveDesign can restore the starting colours.
			startLabelNameColor = labelName.color;
		}
		if(symbol){
			startSymbolColor = symbol.color;
		}
		
		base.Start();		
	}

	protected override void setAdditionalActiveDesign(){
		base.setAdditionalActiveDesign();

		if(activeMarker){
			activeMarker.alpha = 1.0f;
		}
		if(labelName){
			labelName.color = markerColor;
		}
		if(symbol){
			symbol.color = markerColor;
		}
		
		getButton().SetState(UIButtonColor.State.Disabled, true);
	}
	
	protected override void setAdditionalInactiveDesign(){
		if(activeMarker){
			activeMarker.alpha = 0.0f;
		}
		if(labelName){
			labelName.color = startLabelNameColor;
		}
		if(symbol){
			symbol.color = startSymbolColor;
		}
		
		getButton().SetState(UIButtonColor.State.Normal, true);

		base.setAdditionalInactiveDesign();
	}
	
	public void testbuttonPopups() {
		// Loads the first scene in the build settings.
		Application.LoadLevel (0);
	}
}
