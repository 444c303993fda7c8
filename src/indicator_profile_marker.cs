/*
 * Profile marker whose show and hide turn its whole game object on or off through NGUITools; id is
 * only stored here.
 */
using UnityEngine;

using System.Xml.Serialization;


public class indicator_profile_marker : MonoBehaviour {

    public uint id = 0;

    void Start() {

    }

    void Update() {

    }


    public void show() {
        NGUITools.SetActive(this.gameObject, true);
    }

    public void hide() {
        NGUITools.SetActive(this.gameObject, false);
    }


}
