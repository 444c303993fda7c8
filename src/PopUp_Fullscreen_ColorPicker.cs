/*
 * Adds no members, so it behaves exactly like its StandardPopUp base.
 */
using UnityEngine;

public class PopUp_Fullscreen_ColorPicker : StandardPopUp
{
}
