using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays out the settings screens in a row for landscape and for portrait and picks the render
/// camera that matches the current orientation.
/// </summary>
public class Settings : MonoBehaviour {

    private Camera m_renderCamLandscape;        // Reference to RenderCamLandscape.
    private Camera m_renderCamPortrait;         // Reference to RenderCamPortrait.
    public DesignSize designSize = null;        // Which design size is going to be used as the basis.
    public bool manualOverrideScreenOrientation = true;
    public bool inPortraitMode = false;         // Notify the modules if in portrait or not.

    private List<Transform> m_PositionsScreensLandscape;    // Contains the positions and Names of the screens.
    private List<Transform> m_PositionsScreensPortrait;
    private Vector3 nextScreenPosition;                     // Positions used.
    
    private Vector2 screenSize;                 // Device Screen Size.

    // Trackers.
    private bool orientationTracker_setCameraOrientation;   // Tracker for inPortraitMode for setCameraOrientation.
    private bool orientationTracker_checkOrientation;       // Tracker for inPortraitMode for checkOrientation.
    private bool orientationTracker_rescaleAndPosition;     // Tracker for inPortraitMode rescaleAndPosition.

    private Vector3 entryPointLandscape;    // Values used to contain parameters to be applied to the selected settings for Landscape. ("in-game" Values)
    private Vector3 entryPointPortrait;     // Values used to contain parameters to be applied to the selected settings for Portrait. ("in-game" Values)

    // Rescale Parameters.
    private float rx;
    private float ry;
    
    // Geometry Scales.
    private Vector3 scale;

    //*** Public Functions.
    public Camera getRenderCamPortrait()
    {
        return m_renderCamPortrait;
    }
    
    public Camera getRenderCamLandscape()
    {
        return m_renderCamLandscape;
    }
    
    public List<Transform> getScreensLandscape()
    {
        return m_PositionsScreensLandscape;
    }
    
    public List<Transform> getScreensPortrait()
    {
        return m_PositionsScreensPortrait;
    }
    

    //*** Main Functions

	// Use this for initialization
	void Start ()
    {
        // Order matters: the orientation must be known before initialize sets the trackers, the lists
        // must exist before getScreens fills them, and the cameras must be found before getScreens
        // hands them to the canvases.
        checkOrientation();
        initialize();
        setUpCameras();     // Set up the Cameras.
        getScreens();       // Get screen objects.

        // Do Initial Setting.
        setCameraOrientation();
        // The trackers start as the opposite of inPortraitMode, so this first call always computes
        // rx and ry.
        rescaleAndPosition();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // checkOrientation must run before the other two, since both read the inPortraitMode it
        // sets.
        checkOrientation();
        setCameraOrientation();
        rescaleAndPosition();
    }



    //*** Private Functions.
    private void initialize()
    {
        // Initialize Arrays.
        m_PositionsScreensLandscape = new List<Transform>();
        m_PositionsScreensPortrait = new List<Transform>();

        // Initialize Trackers.
	    orientationTracker_checkOrientation = !inPortraitMode;
        // Each tracker starts as the inverse of the inspector value, so its first comparison with
        // inPortraitMode reads as a change.
        orientationTracker_setCameraOrientation = !inPortraitMode;
        orientationTracker_rescaleAndPosition = !inPortraitMode;

        // Initialize Screen Values.
        nextScreenPosition = new Vector3(0.0f,0.0f,0.0f); 
	    scale.Set(0.0f, 0.0f, 0.0f);
        // Captured once here; rescaleAndPosition reads Screen.width and Screen.height directly
        // instead.
        screenSize.Set(Screen.width,Screen.height);
    }
    
    private void setUpCameras()
    {
        // Get the cameras.
        m_renderCamLandscape = GameObject.Find("RenderCamLandscape").GetComponent<Camera>();
        // GameObject.Find returns null when no object has this name, so the GetComponent call
        // throws before the null checks below can log.
        m_renderCamPortrait = GameObject.Find("RenderCamPortrait").GetComponent<Camera>();
        
        // Check the Landscape Cam.
        if (m_renderCamLandscape == null)
        {
            if (Debug.isDebugBuild) Debug.LogError("Missing Render Cam for Landscape Mode.");
        }
        else
        {
            if (Debug.isDebugBuild) Debug.Log("Found: " + m_renderCamLandscape.name);
        }

        // Check the Portrait Cam.
        if (m_renderCamPortrait == null)
        {
            if (Debug.isDebugBuild) Debug.LogError("Missing Render Cam for Portrait Mode.");
        }
        else
        {
            if (Debug.isDebugBuild) Debug.Log("Found: " + m_renderCamPortrait.name);
        }
    }

    private void getScreens()
    {
        // As with the cameras, a missing object makes .transform throw here, so the null checks
        // below cannot report it.
        Transform LandscapeParent = GameObject.Find("ScreensLandscape").transform;       // Get the Parent Object in the Hierarchy For the Landscape.
        Transform PortraitParent = GameObject.Find("ScreensPortrait").transform;         // Get the Parent Object in the Hierarchy for the Portrait.

        // Sanity Check.
        if (LandscapeParent == null)
        {
            if (Debug.isDebugBuild) Debug.LogError("No parent for screens in Landscape Mode.");
        }
        if (PortraitParent == null)
        {
            if (Debug.isDebugBuild) Debug.LogError("No parent for screens in Portrait Mode.");
        }

        // Positioning.
        int count = 0;
        // Only active children are placed. The first keeps its editor position, and each later one
        // goes one landscape design width further along X. Example: first at x=0, width 1920 gives
        // 1920, 3840 and so on.
        foreach (Transform child in LandscapeParent)
        {
            // Check the bool value of the object, only set the ones that are active.
            if (!child.gameObject.activeSelf)
            {
                if (Debug.isDebugBuild) Debug.Log("Object " + child.name + " not active. Will not be used.");
                // Inactive children are skipped without increasing count, so the next active
                // screen still follows straight after the last placed one.
                continue;
            }

            // Set the Canvas for each screen object to be a World Space Canvas.
            child.FindChild("ScreenCanvas").GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;

            // Set the Render Camera to be used for canvas.
            if(m_renderCamLandscape)
            {
                child.FindChild("ScreenCanvas").GetComponent<Canvas>().worldCamera = m_renderCamLandscape;
            }

            // Set up Positions.
            if (count == 0)  // If first object.
            {
                // Add the object to the array.
                m_PositionsScreensLandscape.Add(child);

                // Store Position.
                nextScreenPosition = child.transform.position;
            }
            else if (count > 0) // If another object
            {
                // Increment X value based on designWidthLandscape x count.
                nextScreenPosition.Set(nextScreenPosition.x + designSize.designWidthLandscape, nextScreenPosition.y, nextScreenPosition.z);

                // Assign to child.
                child.position = nextScreenPosition;

                // Add the object to the array.
                m_PositionsScreensLandscape.Add(child);
            }

            // Counts placed screens only, so it is also the index of the next entry in the list.
            count = count + 1;    // Next
        }

        int portraitCount = 0;
        // Reset so the portrait row does not carry over the last landscape position; the first
        // portrait child then overwrites it anyway.
        nextScreenPosition.Set(0.0f,0.0f,0.0f);
        foreach (Transform child in PortraitParent)
        {
            // Check the bool value of the object, only set the ones that are active.
            if (!child.gameObject.activeSelf)
            {
                if (Debug.isDebugBuild) Debug.Log("Object " + child.name + " not active. Will not be used.");
                continue;
            }

            // Set the Canvas for each screen object to be a World Space Canvas.
            child.FindChild("ScreenCanvas").GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;

            // Set the Render Camera to be used for canvas.
            if (m_renderCamPortrait)
            {
                child.FindChild("ScreenCanvas").GetComponent<Canvas>().worldCamera = m_renderCamPortrait;
            }
            
            // Set up Positions.
            if (portraitCount == 0)  // If first object.
            {
                // Add the object to the array.
                m_PositionsScreensPortrait.Add(child);

                // Store Position.
                nextScreenPosition = child.transform.position;
            }
            else if (portraitCount > 0) // If another object
            {
                // Increment X value based on designWidthPortrait x count.
                nextScreenPosition.Set(nextScreenPosition.x + designSize.designWidthPortrait, nextScreenPosition.y, nextScreenPosition.z);

                // Assign to child.
                child.position = nextScreenPosition;

                // Add the object to the array.
                m_PositionsScreensPortrait.Add(child);
            }
            // Same rule as the landscape row, but stepping by the portrait design width.
            portraitCount = portraitCount + 1;
        }
    }    

    private void checkOrientation()
    {
        if (!manualOverrideScreenOrientation)
        {
            // Only runs when the override is off; any other orientation, such as
            // PortraitUpsideDown or AutoRotation, leaves inPortraitMode unchanged.
            if ((Screen.orientation == ScreenOrientation.LandscapeLeft) || (Screen.orientation == ScreenOrientation.Landscape) || (Screen.orientation == ScreenOrientation.LandscapeRight))
            {
                inPortraitMode = false;
            }
            else if (Screen.orientation == ScreenOrientation.Portrait)
            {
                inPortraitMode = true;
            }
        }
        else
        {
            // With the override on, the aspect decides. A square screen (width equals height)
            // counts as portrait.
            if (Screen.width > Screen.height)
            {
                inPortraitMode = false;
            }
            else
            {
                inPortraitMode = true;
            }
        }


        orientationTracker_checkOrientation = inPortraitMode;
    }

    /// <summary>
    /// Runs every frame and throws a NullReferenceException if either camera was not found.
    /// </summary>
    private void setCameraOrientation()
    {
        // Check and set the cameras accordingly.
        if (!inPortraitMode)
        {
            // The landscapee cameras should have a higher depth value than the others.
            m_renderCamLandscape.depth = 1.0f;
            m_renderCamLandscape.enabled = true;

            m_renderCamPortrait.depth = 0.0f;
            m_renderCamPortrait.enabled = false;

            orientationTracker_setCameraOrientation = inPortraitMode;
        }
        else if (inPortraitMode)
        {
            m_renderCamLandscape.depth = 0.0f;
            m_renderCamLandscape.enabled = false;

            m_renderCamPortrait.depth = 1.0f;
            m_renderCamPortrait.enabled = true;

            orientationTracker_setCameraOrientation = inPortraitMode;
        }        
    }

    private void rescaleAndPosition()
    {
        // Recomputes only when the orientation has changed since the last call.
        if (orientationTracker_rescaleAndPosition != inPortraitMode)
        {
            // Set sizes.
            if (!inPortraitMode)  // Landscape Mode.
            {
                // Ratio of the device screen to the design size. Example: 2560x1440 against a
                // 1920x1080 design gives rx = ry = 1.3333.
                rx = (float)Screen.width / (float)designSize.designWidthLandscape;
                ry = (float)Screen.height / (float)designSize.designHeightLandscape;
            }
            else
            {
                rx = (float)Screen.width / (float)designSize.designWidthPortrait;
                ry = (float)Screen.height / (float)designSize.designHeightPortrait;
            }
            
            if (Debug.isDebugBuild) Debug.Log("Rescaling and Positioning - rx: " + rx + " - ry: " + ry + " - width: " + Screen.width + " - height: " + Screen.height);

            // Records the orientation just handled, so this block runs again only on the next
            // switch.
            orientationTracker_rescaleAndPosition = inPortraitMode;
        }
    }
    
	
}
