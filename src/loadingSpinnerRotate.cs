/*
 * Turns the object about its z axis at 180 degrees per second, with the angle decreasing.
 */
using UnityEngine;

using System.Xml.Serialization;


public class loadingSpinnerRotate : MonoBehaviour {

    Vector3 rotationVector = new Vector3(0, 0, 0);

    void Start() {

    }

    void Update() {


        rotationVector.z -= Time.deltaTime * 180;
        transform.rotation = Quaternion.Euler(rotationVector);


    }
}
