/*
 * Holds one profile number on a scene object, starting at zero.
 */
using UnityEngine;

public class Settings_WeldabexValues : MonoBehaviour
{
	#region declarations



	public uint currentProfile = 0;



	#endregion
}
