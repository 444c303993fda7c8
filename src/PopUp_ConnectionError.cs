/*
 * Adds no members; the pop-up handler shows and hides it as StandardPopUp.
 */
using UnityEngine;

public class PopUp_ConnectionError : StandardPopUp
{
}
