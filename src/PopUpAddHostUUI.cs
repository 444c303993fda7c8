/*
 * Shows or hides the whole game object this component sits on.
 */
using UnityEngine;

public class PopUpAddHostUUI : MonoBehaviour
{
    public void showPopUp()
    {
        this.gameObject.SetActive(true);
    }

    public void hidePopUp()
    {
        this.gameObject.SetActive(false);
    }
}
