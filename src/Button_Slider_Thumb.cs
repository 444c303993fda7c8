/*
 * On release, the thumb asks the Button_Slider two levels up to send its current value.
 */
using UnityEngine;

public class Button_Slider_Thumb : StandardButton {

	public override void onButtonReleaseInternal () {
		Button_Slider parentSliderButton = null;
		parentSliderButton = transform.parent.parent.GetComponent<Button_Slider> ();
		if (parentSliderButton != null) {
			parentSliderButton.sendValueToSoftware ();
		}
		base.onButtonReleaseInternal ();
	}
}
