/*
 * Empty component: Unity calls its Awake and Update hooks, and neither does anything.
 */
using UnityEngine;

public class AdjustDepth : MonoBehaviour
{
	void Awake ()
	{
	}

	void Update ()
	{
	}
}
