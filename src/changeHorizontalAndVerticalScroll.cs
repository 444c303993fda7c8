using UnityEngine;

/// <summary>
/// Picks one drag axis per press: whichever of the two scroll views moves first along its axis
/// stays enabled until release.
/// </summary>
public class changeHorizontalAndVerticalScroll : MonoBehaviour {

	// The threshold for the swipe distance in either direction
	public float dragDistancePortrait = 200f;
	public float dragDistanceLandscape = 200f;
	
	// Position of Cursor
	private Vector3 fp;
	private Vector3 lp;
	
	private bool mouseIsDown;
	private bool mouseIsUp;

	// wrapper
	public UIWrapContent contentWrapper;
	
	// scroll that gets actived
	public UIDragScrollView sv_horizontal;
	public UIDragScrollView sv_vertical;

	private bool moving_horizontal;
	private bool moving_vertical;

	// Use this for initialization
	void Start () {
		if(sv_vertical != null){
			sv_vertical.scrollView.onDragFinished = thisOnDragFinished;
			sv_vertical.scrollView.onStoppedMoving = thisOnStoppedMoving;
		}
	}
	
	void thisOnDragFinished(){
	}
	
	void thisOnStoppedMoving(){
	}
	
	void Update() {
		// Get touch information
		// use GetMouseButtonDown and GetMouseButtonUp because of simulator
		if(Input.GetMouseButtonDown(0)){
			fp = Input.mousePosition;
			lp = Input.mousePosition;
			mouseIsDown = true;
			mouseIsUp = false;
			
			moving_horizontal = false;
			moving_vertical = false;
		} 
		
		// Tracks the pointer only until an axis is chosen; after that lp is frozen so the decision
		// cannot flip mid-drag.
		if(mouseIsDown && !moving_horizontal && !moving_vertical){
			lp = Input.mousePosition;
		} 
		
		if(Input.GetMouseButtonUp(0)){
			mouseIsDown = false;
			mouseIsUp = true;
			
			moving_horizontal = false;
			moving_vertical = false;
			
			lp = Input.mousePosition;
		}
		
		// Detect swipe while users finger is on screen
		if(mouseIsDown && !moving_horizontal && !moving_vertical){
			// added 10 as threshold for minimum movement before swipping determined
			if(Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y) && Mathf.Abs(lp.x - fp.x) > 10 && !moving_horizontal) {
				// Horizontal Swipe
				sv_horizontal.enabled = true;
				// Both scroll views must be assigned here; Start tolerates a null sv_vertical but
				// this line does not.
				sv_vertical.enabled = false;

				moving_horizontal = true;
				moving_vertical = false;
			} else if(Mathf.Abs(lp.y - fp.y) > Mathf.Abs(lp.x - fp.x) && Mathf.Abs(lp.y - fp.y) > 10 && !moving_vertical) {
				// Vertical Swipe
				sv_horizontal.enabled = false;
				sv_vertical.enabled = true;

				moving_horizontal = false;
				moving_vertical = true;
			}

			// set for next frame
			mouseIsUp = false;
		} 
	}
}
