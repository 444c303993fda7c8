using UnityEngine;

/// <summary>
/// Adds nothing to StandardPopUp; the type only tags this container.
/// </summary>
public class Container_DPISetting_SetSteps : StandardPopUp
{
}
