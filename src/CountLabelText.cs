using UnityEngine;

/// <summary>
/// Logs every UILabel under this object in debug builds, as a text inventory.
/// </summary>
public class CountLabelText : MonoBehaviour
{
	void Awake ()
	{
		ListLabelText (transform);
	}
	
	private void ListLabelText (Transform a)
		
	{
		foreach (Transform t in a) {
			UILabel label = null;
			label = t.GetComponent <UILabel> ();		
			if (label != null)
			{
				if (Debug.isDebugBuild)
				{
					Debug.LogWarning ("LABEL: " + t.name + "\t\t\t\t TEXT: \t" + label.text);
				}
			}
			
			// Recursion covers the whole subtree, depth-first, in child order.
			ListLabelText (t);
		}
		
	}
}
