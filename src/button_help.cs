/*
 * Button with no behaviour beyond StandardButton.
 */
using UnityEngine;

using System.Xml.Serialization;


public class button_help : StandardButton {

}
