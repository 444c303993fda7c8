/*
 * Serializable design width and height pairs for landscape and portrait; defaults swap between
 * them.
 */
using UnityEngine;

[System.Serializable]
public class DesignSize
{
	public int designWidthLandscape = 1920;
	public int designHeightLandscape = 1080;
	public int designWidthPortrait = 1080;
	public int designHeightPortrait = 1920;
}
