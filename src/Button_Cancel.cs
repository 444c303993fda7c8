/*
 * Declares a button type that inherits StandardButton and adds no members.
 */
using UnityEngine;

public class Button_Cancel : StandardButton {

}
