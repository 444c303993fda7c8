/*
 * Copies the text of another object's UILabel onto this object's UILabel, which is cached at
 * Start.
 */
using UnityEngine;

public class LabelFunctions : MonoBehaviour
{
    private UILabel thisLabel;

    private void Start()
    {
        this.thisLabel = this.transform.GetComponent<UILabel>();
    }

    public void setText(GameObject inputObject)
    {
        this.thisLabel.text = inputObject.GetComponent<UILabel>().text;
    }
}
