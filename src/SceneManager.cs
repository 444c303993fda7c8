using UnityEngine;

public class SceneManager : MonoBehaviour {
	
	void Start () {
		DontDestroyOnLoad(this);
		
		// Only logs sprites whose atlas is not "WeldabexAllInOne"; a sprite with no atlas throws at
		// the name lookup.
		UISprite[] spriteArray = FindObjectsOfType(typeof(UISprite)) as UISprite[];
		
		foreach(UISprite sprite in spriteArray) {
			string atlasName = sprite.atlas.name;
			
			if(atlasName.CompareTo("WeldabexAllInOne") != 0) {
                if (Debug.isDebugBuild)
				    Debug.Log("NOT WELDABEX ALL IN ONE: " + sprite.gameObject.name);
			}
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void onPressWeldabexSettings() {
		// Loads by scene name, so that scene must be included in the build under exactly this
		// name.
		Application.LoadLevel("Weldabex Settings");
	}
}
