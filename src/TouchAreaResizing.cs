using UnityEngine;

/// <summary>
/// Has no behaviour yet.
/// </summary>
public class TouchAreaResizing : MonoBehaviour {

	void Awake ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    { 
	
	}
}
