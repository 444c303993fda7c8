/*
 * Drives a horizontal slide carousel by moving two cameras, one for landscape and one for
 * portrait, along x over screens taken from the Settings object. Each frame Update first derives
 * the screen index from the active camera's x; then it either eases toward a target chosen through
 * moveDirectlyToScreen, or follows a mouse or touch drag and eases to the nearest screen after
 * release. Only the camera for the current orientation is moved by drag and easing, and
 * placeOtherCamera then puts the idle camera on the same screen index. The screen math treats
 * screens as spaced one design width apart, starting at x = 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class slideEffect : MonoBehaviour
{
	private int nextScreen = 1;
	private Settings settings;

	private Camera m_renderCamLandscape, m_renderCamPortrait;

	private Vector3 tell_render_cam_landscape_next_location,tell_render_cam_portrait_next_location;
	private List<Transform> m_screensLandscape,m_screensPortrait;
	/// <summary>
	/// currentScreen is the floor of the camera's fractional screen position. acceptanceForScreen
	/// is the value currentScreen had when the button went down, and it centres the drag limits in
	/// checkScreenBounds.
	/// </summary>
	private int currentScreen, acceptanceForScreen;
	/// <summary>
	/// screenToMoveTo is the rounded screen position, so releasing past the halfway point settles
	/// on the neighbouring screen. screenToMoveToByTab is the target that Update keeps passing back
	/// to moveDirectlyToScreen until the camera arrives.
	/// </summary>
	private int screenToMoveTo;
	private int screenToMoveToByTab;
	private bool movingBackToScreen, movingDirectlyToScreen;

	/// <summary>
	/// Distance at which easing stops and the camera snaps exactly onto its screen. It is set in
	/// Awake to one three-hundredth of the design width, so a width of 1080 gives 3.6 units.
	/// </summary>
	private float snapInBorderLandscape, snapInBorderPortrait;

	/// <summary>
	/// Screen-space pixels the pointer must travel from the press point, on either axis, before the
	/// camera starts following it.
	/// </summary>
	public float dragDistancePortrait = 200f;
	public float dragDistanceLandscape = 200f;

	private Vector3 fp;   // First touch position
	private Vector3 lp;   // Last touch position
	private Vector3 force_fp;
	private Vector3 force_lp;

	private bool mouseIsDown, mouseIsUp;
	private bool dragStarted;   // the drag distance was passed since the press

	/// <summary>
	/// Total strip width, screen count times design width, filled in at setup.
	/// </summary>
	private float overAllSlidesWidthLandscape;
	private float overAllSlidesWidthPortrait;

	void Awake ()
	{
		// Everything else reads sizes, cameras, screen lists and orientation from this component,
		// so an object named "Settings" must exist when this runs.
		settings = GameObject.Find ("Settings").GetComponent<Settings> ();

		currentScreen = 0;
		nextScreen = 1;
		movingBackToScreen = false;

		snapInBorderLandscape = settings.designSize.designWidthLandscape / 300f;
		snapInBorderPortrait = settings.designSize.designWidthPortrait / 300f;
	}

	void Start ()
	{
		// Cameras and screen lists are fetched here, after every Awake has run. This makes the
		// order independent of when Settings initialises its lists.
		setupAndPositioning ();
	}

	void Update ()
	{
		checkCurrentScreen ();
		checkForce ();

		// A tab jump takes over completely: while it runs, drags are ignored and the snap-back
		// easing pauses.
		if (!movingDirectlyToScreen) {

			if (movingBackToScreen) {
				moveBackToScreen ();
			}


			if (settings.inPortraitMode) {
				detectDrag (dragDistancePortrait);
			} else if (!settings.inPortraitMode) {
				detectDrag (dragDistanceLandscape);
			}


		} else {
			moveDirectlyToScreen (screenToMoveToByTab);
		}


	}

	private void setupAndPositioning(){

		if (!settings && Debug.isDebugBuild) {
			Debug.Log ("Can't find settings in slideEffect script");
		}

		m_renderCamPortrait = settings.getRenderCamPortrait ();

		if (!m_renderCamPortrait && Debug.isDebugBuild) {
			Debug.Log ("Can't get camera portrait in slideEffect script");
		}

		m_renderCamLandscape = settings.getRenderCamLandscape ();

		if (!m_renderCamLandscape && Debug.isDebugBuild) {
			Debug.Log ("Can't get camera landscape in slideEffect script");
		}


		m_screensPortrait = null;
		m_screensPortrait = settings.getScreensPortrait ();
		if (m_screensPortrait == null) {
			if (Debug.isDebugBuild) {
				Debug.Log ("No screens for portrait mode found");
			}
		}

		m_screensLandscape = null;
		m_screensLandscape = settings.getScreensLandscape ();

		if (m_screensLandscape == null) {
			if (Debug.isDebugBuild) {
				Debug.Log ("No screens for landscape mode found");
			}
		}

		// Both cameras start enabled and are both placed over screen 0, keeping their own z. The
		// lists must hold at least one entry, or the indexing below throws.
		m_renderCamLandscape.enabled = true;
		m_renderCamPortrait.enabled = true;

		m_renderCamLandscape.clearFlags = CameraClearFlags.SolidColor;
		m_renderCamPortrait.clearFlags = CameraClearFlags.SolidColor;

		tell_render_cam_landscape_next_location.Set (m_screensLandscape [currentScreen].transform.position.x, m_screensLandscape [currentScreen].transform.position.y, m_renderCamLandscape.transform.position.z);
		tell_render_cam_portrait_next_location.Set (m_screensPortrait [currentScreen].transform.position.x, m_screensPortrait [currentScreen].transform.position.y, m_renderCamPortrait.transform.position.z);

		m_renderCamLandscape.transform.position = tell_render_cam_landscape_next_location;
		m_renderCamPortrait.transform.position = tell_render_cam_portrait_next_location;

		overAllSlidesWidthLandscape = m_screensLandscape.Count * settings.designSize.designWidthLandscape;
		overAllSlidesWidthPortrait = m_screensPortrait.Count * settings.designSize.designWidthPortrait;
	}

	/// <summary>
	/// Eases the active camera's x toward screenToMoveTo. Each frame it covers 4 × deltaTime of the
	/// remaining gap, so at 60 fps it moves about 6.7% per frame. Update calls it again every frame
	/// while movingBackToScreen is set; a new press clears that flag in detectDrag.
	/// </summary>
	private void moveBackToScreen(){

		if (!movingBackToScreen) {
			movingBackToScreen = true;
		}

		if (movingBackToScreen) {

			if (!settings.inPortraitMode) {

				float nextXLandscape = Mathf.Lerp (m_renderCamLandscape.transform.position.x, m_screensLandscape [screenToMoveTo].transform.position.x, 4 * Time.deltaTime);
				tell_render_cam_landscape_next_location.Set (nextXLandscape, m_renderCamLandscape.transform.position.y, m_renderCamLandscape.transform.position.z);
				m_renderCamLandscape.transform.position = tell_render_cam_landscape_next_location;

				// Lerp alone only approaches the target, so once the gap is under the snap border
				// the camera is set exactly on the screen. Then the index is refreshed and the
				// other camera is aligned.
				if (Mathf.Abs (m_renderCamLandscape.transform.position.x - m_screensLandscape [screenToMoveTo].transform.position.x) < snapInBorderLandscape) {

					tell_render_cam_landscape_next_location.Set (m_screensLandscape [screenToMoveTo].transform.position.x, m_renderCamLandscape.transform.position.y, m_renderCamLandscape.transform.position.z);
					m_renderCamLandscape.transform.position = tell_render_cam_landscape_next_location;
					checkCurrentScreen ();
					placeOtherCamera ();

					movingBackToScreen = false;

				}

			} else if (settings.inPortraitMode) {

				float nextXPortrait = Mathf.Lerp (m_renderCamPortrait.transform.position.x, m_screensPortrait [screenToMoveTo].transform.position.x, 4 * Time.deltaTime);
				tell_render_cam_portrait_next_location.Set (nextXPortrait, m_renderCamPortrait.transform.position.y, m_renderCamPortrait.transform.position.z);
				m_renderCamPortrait.transform.position = tell_render_cam_portrait_next_location;

				if (Mathf.Abs (m_renderCamPortrait.transform.position.x - m_screensPortrait [screenToMoveTo].transform.position.x) < snapInBorderPortrait) {

					tell_render_cam_portrait_next_location.Set (m_screensPortrait [screenToMoveTo].transform.position.x, m_renderCamPortrait.transform.position.y, m_renderCamPortrait.transform.position.z);
					m_renderCamPortrait.transform.position = tell_render_cam_portrait_next_location;
					checkCurrentScreen ();
					placeOtherCamera ();

					movingBackToScreen = false;

				}

			}
		}

	}

	/// <summary>
	/// Public entry for jumping to a screen index; the caller calls it once, and Update repeats the
	/// call with the stored index until arrival. It eases twice as fast as the snap-back. The index
	/// is not checked, so it must be within the active orientation's screen list.
	/// </summary>
	public void moveDirectlyToScreen(int toScreen){

		screenToMoveToByTab = toScreen;

		if (!movingDirectlyToScreen) {
			movingDirectlyToScreen = true;
		}

		if (movingDirectlyToScreen) {

			if (!settings.inPortraitMode) {

				float nextXLandscape = Mathf.Lerp (m_renderCamLandscape.transform.position.x, m_screensLandscape [toScreen].transform.position.x, 8 * Time.deltaTime);
				tell_render_cam_landscape_next_location.Set (nextXLandscape, m_renderCamLandscape.transform.position.y, m_renderCamLandscape.transform.position.z);
				m_renderCamLandscape.transform.position = tell_render_cam_landscape_next_location;

				if (Mathf.Abs (m_renderCamLandscape.transform.position.x - m_screensLandscape [toScreen].transform.position.x) < snapInBorderLandscape) {

					tell_render_cam_landscape_next_location.Set (m_screensLandscape [toScreen].transform.position.x, m_renderCamLandscape.transform.position.y, m_renderCamLandscape.transform.position.z);
					m_renderCamLandscape.transform.position = tell_render_cam_landscape_next_location;
					checkCurrentScreen ();
					placeOtherCamera ();

					movingDirectlyToScreen = false;

					// Clears any press that was in progress when the jump began, so a drag does
					// not resume with stale positions afterwards.
					mouseIsDown = false;
				    mouseIsUp = false;

				}

			} else if (settings.inPortraitMode) {

				float nextXPortrait = Mathf.Lerp (m_renderCamPortrait.transform.position.x, m_screensPortrait [toScreen].transform.position.x, 8 * Time.deltaTime);
				tell_render_cam_portrait_next_location.Set (nextXPortrait, m_renderCamPortrait.transform.position.y, m_renderCamPortrait.transform.position.z);
				m_renderCamPortrait.transform.position = tell_render_cam_portrait_next_location;

				if (Mathf.Abs (m_renderCamPortrait.transform.position.x - m_screensPortrait [toScreen].transform.position.x) < snapInBorderPortrait) {

					tell_render_cam_portrait_next_location.Set (m_screensPortrait [toScreen].transform.position.x, m_renderCamPortrait.transform.position.y, m_renderCamPortrait.transform.position.z);
					m_renderCamPortrait.transform.position = tell_render_cam_portrait_next_location;
					checkCurrentScreen ();
					placeOtherCamera ();

					movingDirectlyToScreen = false;

					mouseIsDown = false;
					mouseIsUp = false;
				}

			}

		}


	}

	/// <summary>
	/// Handles one frame of pointer input using mouse button 0. A press records the start point and
	/// the screen it began on; holding keeps lp current. Release aligns the other camera and starts
	/// the snap-back. Moves are applied only while the button is held.
	/// </summary>
	private void detectDrag (float distance)
	{
		checkCurrentScreen ();

		if (Input.GetMouseButtonDown (0)) {
			fp = Input.mousePosition;
			lp = Input.mousePosition;

			mouseIsDown = true;
			mouseIsUp = false;
			dragStarted = false;

			acceptanceForScreen = currentScreen;

		}
		if (mouseIsDown) {
			lp = Input.mousePosition;
			// Holding the button cancels any snap-back still running from an earlier release, so
			// the drag and the easing do not fight.
			movingBackToScreen = false;
		}

		if (Input.GetMouseButtonUp (0)) {
			
			mouseIsDown = false;
			mouseIsUp = true;

			lp = Input.mousePosition;

			placeOtherCamera ();

			if (!movingDirectlyToScreen) {
				moveBackToScreen ();
			}

            if (Debug.isDebugBuild) {
                Debug.Log("Mouse Up : " + lp.x);
            }
		}

		if (mouseIsDown) {
			if (dragStarted || Mathf.Abs (lp.x - fp.x) > distance || Mathf.Abs (lp.y - fp.y) > distance) { // Once the distance from the starting point passed the drag distance, every move follows
				dragStarted = true;

				if (!settings.inPortraitMode) {
					// Translate uses the camera's local axes, and the offset is the raw pixel
					// difference, so one pixel of pointer travel moves the camera one world unit.
					// Dragging right (lp.x > fp.x) gives a negative offset and moves the camera
					// left.
					m_renderCamLandscape.transform.Translate (fp.x - lp.x, 0f, 0f);
				} else if (settings.inPortraitMode) {
					m_renderCamPortrait.transform.Translate (fp.x - lp.x, 0f, 0f);
				}


				checkDirection ();
				checkForce ();

				// Clamping to within one screen of the press screen comes first, then the clamp to
				// the strip ends, so a single drag can advance at most one screen.
				checkScreenBounds ();
				checkWorldBounds ();

				// Resetting fp makes the next frame translate only the new movement, instead of
				// the whole distance from the press point again.
				fp = Input.mousePosition;
			}




			mouseIsUp = false;
		} 


	}


	private void checkForce ()
	{



	}

	private void checkDirection ()
	{
		if (mouseIsDown) {

			if (lp.x > fp.x) {
                if (Debug.isDebugBuild) {
                    Debug.Log("Moving left to right. Moving camera left.");
                }
			} 
            else if (Debug.isDebugBuild) {
                Debug.Log("Moving right to left. Moving camera right.");
            }

		}
	}

	/// <summary>
	/// Puts the camera for the other orientation on the same screen index, at currentScreen × its
	/// design width. For example, index 2 with a portrait width of 1080 gives x = 2160. This way a
	/// rotation shows the matching slide.
	/// </summary>
	private void placeOtherCamera(){

		if (!settings.inPortraitMode) { // If portrait mode is off then 
			tell_render_cam_portrait_next_location.Set (currentScreen * settings.designSize.designWidthPortrait, m_renderCamPortrait.transform.position.y, m_renderCamPortrait.transform.position.z);
			m_renderCamPortrait.transform.position = tell_render_cam_portrait_next_location;

		} else if (settings.inPortraitMode) {
			tell_render_cam_landscape_next_location.Set (currentScreen * settings.designSize.designWidthLandscape, m_renderCamLandscape.transform.position.y, m_renderCamLandscape.transform.position.z);

			m_renderCamLandscape.transform.position = tell_render_cam_landscape_next_location;
		}



	}

	private void resetCameras(){
		tell_render_cam_landscape_next_location.Set (0, m_renderCamLandscape.transform.position.y, m_renderCamLandscape.transform.position.z);
		m_renderCamLandscape.transform.position = tell_render_cam_landscape_next_location;

		tell_render_cam_portrait_next_location.Set (0, m_renderCamPortrait.transform.position.y, m_renderCamPortrait.transform.position.z);
		m_renderCamPortrait.transform.position = tell_render_cam_portrait_next_location;

	}

	/// <summary>
	/// The ratio x / (count × width) × count reduces to x / width. For example, with width 1080 and
	/// x = 1700 the position is about 1.574, so screenToMoveTo becomes 2 and currentScreen becomes
	/// 1.
	/// </summary>
	private void checkCurrentScreen(){
		float overallSlidesWidth = 0;
		float screenNumber = 0;
		if (!settings.inPortraitMode) {
			
			overallSlidesWidth = m_screensLandscape.Count * settings.designSize.designWidthLandscape;
			screenNumber = m_renderCamLandscape.transform.position.x / overallSlidesWidth * m_screensLandscape.Count;

		} else if (settings.inPortraitMode) {

			overallSlidesWidth = m_screensPortrait.Count * settings.designSize.designWidthPortrait;
			screenNumber = m_renderCamPortrait.transform.position.x / overallSlidesWidth * m_screensPortrait.Count;

		}

		screenToMoveTo = Mathf.RoundToInt (screenNumber);
		currentScreen = Mathf.FloorToInt (screenNumber);

		if (!settings.inPortraitMode) {
			
			// An index out of range sends both cameras back to x = 0.
			if (currentScreen < 0 || currentScreen > m_screensLandscape.Count) {
				
				resetCameras ();
			} 

		} else if (settings.inPortraitMode) {

			if (currentScreen < 0 || currentScreen > m_screensPortrait.Count) {

				resetCameras ();
			} 

		}
	}

	/// <summary>
	/// Keeps both cameras within one screen of acceptanceForScreen, whatever the orientation. With
	/// acceptanceForScreen 2 and a width of 1080, x stays between 1080 and 3240.
	/// </summary>
	private void checkScreenBounds(){
		if (m_renderCamLandscape.transform.position.x < (acceptanceForScreen - 1) * settings.designSize.designWidthLandscape) {//If we've gone past the previous screen

			tell_render_cam_landscape_next_location.Set ((acceptanceForScreen - 1) * settings.designSize.designWidthLandscape, m_renderCamLandscape.transform.position.y, m_renderCamLandscape.transform.position.z);
			m_renderCamLandscape.transform.position = tell_render_cam_landscape_next_location;

		} 


		if (m_renderCamLandscape.transform.position.x > (acceptanceForScreen + 1) * settings.designSize.designWidthLandscape) {//If we've gone past the next screen

			tell_render_cam_landscape_next_location.Set ((acceptanceForScreen + 1) * settings.designSize.designWidthLandscape, m_renderCamLandscape.transform.position.y, m_renderCamLandscape.transform.position.z);
			m_renderCamLandscape.transform.position = tell_render_cam_landscape_next_location;

		}

		if (m_renderCamPortrait.transform.position.x < (acceptanceForScreen - 1) * settings.designSize.designWidthPortrait) {//If we've gone past the previous screen

			tell_render_cam_portrait_next_location.Set ((acceptanceForScreen - 1) * settings.designSize.designWidthPortrait, m_renderCamPortrait.transform.position.y, m_renderCamPortrait.transform.position.z);
			m_renderCamPortrait.transform.position = tell_render_cam_portrait_next_location;

		} 


		if (m_renderCamPortrait.transform.position.x > (acceptanceForScreen + 1) * settings.designSize.designWidthPortrait) {//If we've gone past the next screen

			tell_render_cam_portrait_next_location.Set ((acceptanceForScreen + 1) * settings.designSize.designWidthPortrait, m_renderCamPortrait.transform.position.y, m_renderCamPortrait.transform.position.z);
			m_renderCamPortrait.transform.position = tell_render_cam_portrait_next_location;

		}
	}

	/// <summary>
	/// Clamps both cameras between the first screen at x = 0 and the last at (count − 1) × width.
	/// With 4 screens of width 1080, the upper limit is 3240.
	/// </summary>
	private void checkWorldBounds(){
		if (m_renderCamLandscape.transform.position.x < 0) { // If we try to move beyond the first slide
			tell_render_cam_landscape_next_location.Set (0, m_renderCamLandscape.transform.position.y, m_renderCamLandscape.transform.position.z);
			m_renderCamLandscape.transform.position = tell_render_cam_landscape_next_location;
		} 
		if (m_renderCamLandscape.transform.position.x > (m_screensLandscape.Count - 1) * settings.designSize.designWidthLandscape) { // If we try to move beyond the last slide

			tell_render_cam_landscape_next_location.Set ((m_screensLandscape.Count - 1) * settings.designSize.designWidthLandscape, m_renderCamLandscape.transform.position.y, m_renderCamLandscape.transform.position.z);
			m_renderCamLandscape.transform.position = tell_render_cam_landscape_next_location;
		}

		if (m_renderCamPortrait.transform.position.x < 0) { // If we try to move beyond the first slide
			tell_render_cam_portrait_next_location.Set (0, m_renderCamPortrait.transform.position.y, m_renderCamPortrait.transform.position.z);
			m_renderCamPortrait.transform.position = tell_render_cam_portrait_next_location;
		} 
		if (m_renderCamPortrait.transform.position.x > (m_screensPortrait.Count - 1) * settings.designSize.designWidthPortrait) { // If we try to move beyond the last slide

			tell_render_cam_portrait_next_location.Set ((m_screensPortrait.Count - 1) * settings.designSize.designWidthPortrait, m_renderCamPortrait.transform.position.y, m_renderCamPortrait.transform.position.z);
			m_renderCamPortrait.transform.position = tell_render_cam_portrait_next_location;
		}
	}

}
