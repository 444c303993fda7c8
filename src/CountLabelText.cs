/*
 * On Awake, walks every descendant of this object depth-first and, only in debug builds, logs each
 * UILabel's object name and text as a warning.
 */
using UnityEngine;

public class CountLabelText : MonoBehaviour
{
	void Awake ()
	{
		ListLabelText (transform);
	}
	
	private void ListLabelText (Transform parent)
		
	{
		foreach (Transform child in parent) {
			UILabel label = null;
			label = child.GetComponent <UILabel> ();		
			if (label != null)
			{
				if (Debug.isDebugBuild)
				{
					Debug.LogWarning ("LABEL: " + child.name + "\t\t\t\t TEXT: \t" + label.text);
				}
			}
			
			ListLabelText (child);
		}
		
	}
}
