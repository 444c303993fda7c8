/*
 * Empty MonoBehaviour with no fields or methods; attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class Container_Custom_Color_Picker : MonoBehaviour {


}
