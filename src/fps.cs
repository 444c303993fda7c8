/*
 * Shows the average frame rate on a UILabel of the same GameObject, refreshed every updateInterval
 * seconds; without a label the component disables itself.
 */
using UnityEngine;

public class fps : MonoBehaviour {
	
    public UILabel objectText;
    public float updateInterval  = 0.5f;
    private float accum;
    private int frames;
    private float timeleft;

    void  Awake (){
	}
	
    void  Start (){
		objectText = this.gameObject.GetComponent<UILabel>();	
		
        if (!objectText){
            if(Debug.isDebugBuild){
                Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
            }
            enabled = false;
            return;
        }
        
		objectText.text = "test";
		
		timeleft = updateInterval;  
    }
	
    void  Update (){
        timeleft -= Time.deltaTime;
        // Adds each frame's rate scaled by timeScale: at 60 fps and timeScale 1 a frame adds 60.
        accum += Time.timeScale/Time.deltaTime;
        ++frames;
		
		// Interval ended - update GUI text and start new interval
        if(timeleft <= 0.0){
			// With 0.5 s intervals at 60 fps, about 30 frames add up to 1800, and 1800 / 30 gives
			// "60.00 FPS".
			float fps = accum/frames;
            objectText.text = string.Format("{0:F2} FPS",fps);
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
        }
    }
}
