/*
 * Button that adds nothing to StandardButton, so all of its behaviour comes from the base class.
 */
using UnityEngine;

public class Button_OKAY : StandardButton
{
}
