/*
 * Component with no members; it adds no behaviour of its own.
 */
using UnityEngine;

using System.Xml.Serialization;


public class components : MonoBehaviour {

}
