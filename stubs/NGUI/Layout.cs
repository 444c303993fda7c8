// Stand-in for the NGUI kit: UIGrid, UIScrollView, UIDragScrollView, UIWrapContent keep their values only.
using UnityEngine;

/// <summary>Lays out its children; here repositionNow is only kept.</summary>
public class UIGrid : MonoBehaviour
{
	public bool repositionNow;
}

/// <summary>A dragged panel; its notifications are kept, dragging is not simulated.</summary>
public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	public OnDragNotification onDragFinished;
	public OnDragNotification onStoppedMoving;
}

/// <summary>Forwards drags on its object to a scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

/// <summary>Wraps the children of a scroll view around; nothing here.</summary>
public class UIWrapContent : MonoBehaviour
{
}
