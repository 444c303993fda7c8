/*
 * Button with no behaviour beyond StandardButton.
 */
using UnityEngine;

using System.Xml.Serialization;

using System.Net.Sockets;

public class button_delete_host : StandardButton {

}
