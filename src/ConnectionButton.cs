using UnityEngine;

/// <summary>
/// Host list entry button: its name and IP labels and the scroll view it sits in.
/// </summary>
public class ConnectionButton : StandardButton {

	public UILabel Name;
	public UILabel IP;
	public UIScrollView scrollView;
}
