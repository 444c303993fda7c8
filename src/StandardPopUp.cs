/*
 * Base popup that shows or hides itself by switching its GameObject on or off through NGUITools,
 * with virtual Awake, Start and Update for subclasses to extend. Awake caches this object's
 * UISprite and UIPanel, so overrides should call base.Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StandardPopUp : MonoBehaviour
{

    #region declarations
    private const float fadingTime = 0.2f;

    private UISprite thisSprite;
    private UIPanel thisPanel;

    private bool showPopUp;
    #endregion

    #region awake, update
    public virtual void Awake()
    {
        this.thisSprite = this.GetComponent<UISprite>();
        this.thisPanel = this.GetComponent<UIPanel>();
    }

    public virtual void Update()
    {
    }

    public virtual void Start()
    {
    }
    #endregion

    #region functions, show/hide
    public virtual void show()
    {
        NGUITools.SetActive(this.gameObject, true);
    }

    public virtual void hide()
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    private IEnumerator waitForAlpha()
    {
        yield return new WaitForSeconds(fadingTime);

        // Unity's bool check on a component is false once it has been destroyed during the 0.2 s
        // wait, so deactivation only runs on a live object.
        if (this)
        {
            NGUITools.SetActive(this.gameObject, false);
        }
        else if (Debug.isDebugBuild)
        {
            Debug.Log("You should use a panel for popups in order to work properly.");
        }
    }
    #endregion
}
