using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Xml.Serialization;

using System.Net.Sockets;


public class system_show_loading_indicator : MonoBehaviour {


    void Start() {

        // Keeps this object alive across scene loads.
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update() {

    }

    private IEnumerator Load() {


        // Shows the native handheld activity indicator for 5 s.
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.InversedSmall);
        Handheld.StartActivityIndicator();

        yield return new WaitForSeconds(5f);
        Handheld.StopActivityIndicator();
    }


    public void OnPressStart() {
        StartCoroutine(Load());
    }



}
