using UnityEngine;
using UnityEngine.UI;

public class tabButtonBehaviour : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void onClick(){
        if (Debug.isDebugBuild) {
            Debug.Log("Clicked Tab Button");
        }
	}

	/// <summary>
	/// Logs the Toggle's current state, not the value argument; requires a Toggle component on this
	/// object.
	/// </summary>
	public void onValueChanged(bool value){
        if (Debug.isDebugBuild) {
            Debug.Log("Button: "+this.name+" is: "+this.GetComponent<Toggle>().isOn);
        }
	}

	private void setText(){
	}
}
