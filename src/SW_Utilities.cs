using UnityEngine;

/// <summary>
/// Small helpers of the network classes.
/// </summary>
public class SW_Utilities {
	/// <summary>
	/// Counts timeLeft down by the frame time; when it runs out it starts again at resetValue and
	/// false is returned (time to act), otherwise true.
	/// </summary>
	public static bool timeLeft(ref float timeLeft, float resetValue){
		timeLeft -= Time.deltaTime;
		if(timeLeft <= 0){
			timeLeft = resetValue;
			return false;
		}
		return true;
	}
}
