/*
 * Sizes and places a UILabel inside a frame whose four margins come from the target fields, each
 * taken as an absolute value.
 */
using UnityEngine;

public class Button_Weldabex_SideView : MonoBehaviour
{	
	public int testWidth = 200;
	public float targetsLeft = -50.0f;
	public float targetsRight = 50.0f;
	public float targetsTop = 46.0f;
	public float targetsBottom = 50.0f;
	
	public void Start ()
	{
		Debug.DebugBreak();
	}
	
	public void Awake ()
	{
		
	}
	
	public void setWidth (int width)
	{
		// Width minus the left and right margins: with the defaults, 200 gives 100.
		gameObject.GetComponent<UILabel> ().width = width - (int) Mathf.Abs (targetsLeft) - (int) Mathf.Abs (targetsRight);
		
	}
	
	public void setLocalPosition (float x, float y, float offset_x, float offset_y)
	{
		// With the defaults, x = 10 and offset_x = 0 give 60, and y = 100 gives 54 before offset_y
		// is added.
		float leftPos = x + Mathf.Abs (targetsLeft) + offset_x;
		float topPos =  y - Mathf.Abs (targetsTop) + offset_y;
		transform.localPosition = new Vector3 (leftPos, topPos, 0f);
		Debug.DebugBreak();
	}

	public float getHeight ()
	{
		// Label height plus the top and bottom margins: with the defaults, a label 30 high gives
		// 126.
		return (float)gameObject.GetComponent <UILabel>().height + Mathf.Abs (targetsTop) + Mathf.Abs (targetsBottom);
	}
	
}
