using UnityEngine;

/// <summary>
/// Counts down only when its owner calls timerUpdate each frame.
/// </summary>
public class Timer : ScriptableObject {
	
	private float timerMax { get; set; }
	private float timer = 0.0f;
	private GameObject internalGameObject { get; set; }
	private string functionNameToCall { get; set; }
	
	public void init( float timerValue , GameObject gameObjectWithMethod, string methodName)
	{
		timerMax = timerValue;
		internalGameObject = gameObjectWithMethod; //the object with the method
		
		
		functionNameToCall = methodName;  //what method do you wanna call?
		
		//initialize the timer with the timerMax value, so that it starts counting down immediately
		timer = timerMax;
	}
	
	public void timerUpdate()
	{
		timer -= Time.deltaTime;
		
		// Fires at most once per call. Resetting to timerMax drops any overshoot, so the intervals
		// drift slightly longer.
		if(timer < 0)
		{
			timer = timerMax;
			
			// Sends nothing if the target is destroyed or the method name is empty.
			if(internalGameObject && functionNameToCall.Length > 0)
			{
				internalGameObject.SendMessage(functionNameToCall);
			}
		}
		
	}
	
}
