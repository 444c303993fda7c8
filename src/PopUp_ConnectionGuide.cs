using UnityEngine;

/// <summary>
/// Connection help pop-up; empty subclass, its behaviour is all in StandardPopUp.
/// </summary>
public class PopUp_ConnectionGuide : StandardPopUp
{
}
