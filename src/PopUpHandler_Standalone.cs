/*
 * Records in currentLayout which of the inspector-assigned pop-ups was shown last, and routes hide
 * and button presses through that record. Each show_ method shows one pop-up and records it
 * without hiding the one before, so two shows in a row leave both visible with only the second
 * recorded. hide closes just the recorded pop-up, while prepare_PopUp_Default closes nine of them
 * and resets the record. The pressed_ handlers switch on the record and run the matching
 * EventDelegate list, so whether a button does anything depends on what was shown last.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopUpHandler_StandAlone : MonoBehaviour
{
    private float minAlphaValue;
    private float maxAlphaValue = 0.9f;
    private float blendTiming = 0.2f;

    /// <summary>
    /// Every field must be assigned: Start calls hideAll, which calls nine of them without null
    /// checks, and the show and hide paths use them directly too.
    /// </summary>
    public PopUp_SwitchHost transformPopUpSwitchHost;
    public PopUp_AccessDenied transformPopUpAccesDenied;
    public PopUp_ConfirmPairing transformPopUpConfirmPairing;
    public PopUp_ConnectionError transformPopUpConnectionError;
    public PopUp_ManageHosts transformPopUpManageHosts;
    public PopUp_Message_Connected transformPopUpMessageConnected;
    public PopUp_Message_Disconnected transformPopUpMessageDisconnected;
    public PopUp_AddHostManually transformPopUpAddHostManually;
    public PopUp_ConnectionGuide transformPopUpConnectionHelp;
    public PopUp_OOPS transformPopUpOOPS;

    /// <summary>
    /// Actions wired in the inspector; Help runs from Access Denied and Connection Error, Yes only
    /// from Switch Host, Cancel from Connection Error and Switch Host.
    /// </summary>
    public List<EventDelegate> DoOnPressHelp = new List<EventDelegate>();
    public List<EventDelegate> DoOnPressYes = new List<EventDelegate>();
    public List<EventDelegate> DoOnPressCancel = new List<EventDelegate>();

    /// <summary>
    /// show() does nothing for PopUp_Default and PopUp_ServerList; PopUp_ServerList is matched only
    /// in pressed_Cancel.
    /// </summary>
    public enum availablePopUps
    {
        PopUp_Default,
        PopUp_MessageAndDescription_AccessDenied,
        PopUp_MessageAndDescription_ConfirmPairing,
        PopUp_ConnectionMessages_ConnectionError,
        PopUp_ConnectionMessages_SwitchHost,
        PopUp_ManageHosts,
        PopUp_ServerList,
        PopUp_MessageConnected,
        PopUp_MessageDisconnected,
        PopUp_AddHost,
        PopUp_ConnectionHelp,
        PopUp_OOPS,
    }

    /// <summary>
    /// Names the last pop-up recorded, not necessarily one still visible, since hide leaves it
    /// unchanged; it is public, so other scripts can set it too.
    /// </summary>
    public availablePopUps currentLayout;

    private void Start()
    {
        // Keeps the handler alive across scene loads, so the record and the inspector-wired
        // delegate lists survive a scene change.
        DontDestroyOnLoad(this);
        currentLayout = availablePopUps.PopUp_Default;
        // Starts with those nine pop-ups hidden, whatever the scene left active; OOPS is not
        // touched here.
        hideAll();
    }

    private void Awake()
    {

    }

    private void Update()
    {
    }

    public void show(availablePopUps input)
    {
        // Dispatches to the matching show_ method, which also records the layout; PopUp_Default,
        // PopUp_ServerList and any other value are ignored.
        switch (input)
        {
            case availablePopUps.PopUp_MessageAndDescription_AccessDenied:
                show_PopUp_MessageAndDescription_AccessDenied();
                break;
            case availablePopUps.PopUp_MessageAndDescription_ConfirmPairing:
                show_PopUp_MessageAndDescription_ConfirmPairing();
                break;
            case availablePopUps.PopUp_ConnectionMessages_ConnectionError:
                show_PopUp_ConnectionMessages_ConnectionError();
                break;
            case availablePopUps.PopUp_ConnectionMessages_SwitchHost:
                show_PopUp_ConnectionMessages_SwitchHost();
                break;
            case availablePopUps.PopUp_ManageHosts:
                show_PopUp_ManageHosts();
                break;
            case availablePopUps.PopUp_MessageConnected:
                currentLayout = availablePopUps.PopUp_Default;
                show_PopUp_MessageConnected();
                break;
            case availablePopUps.PopUp_MessageDisconnected:
                show_PopUp_MessageDisconnected();
                break;
            case availablePopUps.PopUp_AddHost:
                show_PopUp_AddHostManually();
                break;
            case availablePopUps.PopUp_ConnectionHelp:
                show_PopUp_ConnectionHelp();
                break;
            case availablePopUps.PopUp_OOPS:
                showPopUP_OOPS();
                break;
            default:
                break;
        }
    }

    public void hide()
    {
        // Closes only the recorded pop-up and keeps currentLayout, so a following hide or pressed_
        // call still targets it.
        switch (currentLayout)
        {
            case availablePopUps.PopUp_MessageAndDescription_AccessDenied:
                transformPopUpAccesDenied.hide();
                break;
            case availablePopUps.PopUp_MessageAndDescription_ConfirmPairing:
                transformPopUpConfirmPairing.hide();
                break;
            case availablePopUps.PopUp_ConnectionMessages_ConnectionError:
                transformPopUpConnectionError.hide();
                break;
            case availablePopUps.PopUp_ConnectionMessages_SwitchHost:
                transformPopUpSwitchHost.hide();
                break;
            case availablePopUps.PopUp_ManageHosts:
                transformPopUpManageHosts.hide();
                break;
            case availablePopUps.PopUp_MessageConnected:
                transformPopUpMessageConnected.hide();
                break;
            case availablePopUps.PopUp_MessageDisconnected:
                transformPopUpMessageDisconnected.hide();
                break;
            case availablePopUps.PopUp_AddHost:
                transformPopUpAddHostManually.hide();
                break;
            case availablePopUps.PopUp_ConnectionHelp:
                transformPopUpConnectionHelp.hide();
                break;
            case availablePopUps.PopUp_OOPS:
                transformPopUpOOPS.hide();
                break;
            case availablePopUps.PopUp_Default:
            default:
                // With currentLayout PopUp_Default, or a value outside the enum, hide closes all
                // nine pop-ups and resets the record instead of closing one.
                prepare_PopUp_Default();
                break;
        }
    }

    public void hideAll()
    {
        // The OOPS pop-up is left out here; only hidePopUP_OOPS, or hide with PopUp_OOPS recorded,
        // closes it.
        transformPopUpSwitchHost.hide();
        transformPopUpAccesDenied.hide();
        transformPopUpConfirmPairing.hide();
        transformPopUpConnectionError.hide();
        transformPopUpManageHosts.hide();
        transformPopUpMessageConnected.hide();
        transformPopUpMessageDisconnected.hide();
        transformPopUpAddHostManually.hide();
        transformPopUpConnectionHelp.hide();
    }

    public availablePopUps getCurrentPopUpShown()
    {
        // May name a pop-up that hide has already closed.
        return currentLayout;
    }

    /// <summary>
    /// The full reset used by hide and pressed_Cancel: nine pop-ups closed, then the record cleared
    /// to PopUp_Default.
    /// </summary>
    private void prepare_PopUp_Default()
    {
        hideAll();
        currentLayout = availablePopUps.PopUp_Default;
    }

    public void show_PopUp_MessageAndDescription_AccessDenied()
    {
        transformPopUpAccesDenied.show();
        currentLayout = availablePopUps.PopUp_MessageAndDescription_AccessDenied;
    }

    public void show_PopUp_MessageAndDescription_ConfirmPairing()
    {
        // Calls show only while the pop-up is inactive, so a repeated pairing request while it is
        // visible just records the layout again.
        if (!transformPopUpConfirmPairing.gameObject.activeSelf)
        {
            transformPopUpConfirmPairing.show();
        }
        currentLayout = availablePopUps.PopUp_MessageAndDescription_ConfirmPairing;
    }

    public void show_PopUp_ConnectionMessages_ConnectionError()
    {
        transformPopUpConnectionError.show();
        currentLayout = availablePopUps.PopUp_ConnectionMessages_ConnectionError;
    }

    public void show_PopUp_ConnectionMessages_SwitchHost()
    {
        transformPopUpSwitchHost.show();
        currentLayout = availablePopUps.PopUp_ConnectionMessages_SwitchHost;
    }

    /// <summary>
    /// Shown or hidden with every product-data document; both leave currentLayout to the other pop-ups,
    /// so their Cancel, Yes and Help keep working.
    /// </summary>
    public void hidePopUP_OOPS()
    {
        transformPopUpOOPS.hide();
    }

    public void showPopUP_OOPS()
    {
        transformPopUpOOPS.show();
    }

    public void show_PopUp_ManageHosts()
    {
        transformPopUpManageHosts.show();
        currentLayout = availablePopUps.PopUp_ManageHosts;
    }

    public void show_PopUp_MessageConnected()
    {
        transformPopUpMessageConnected.show();
        currentLayout = availablePopUps.PopUp_MessageConnected;
    }

    public void show_PopUp_MessageDisconnected()
    {
        transformPopUpMessageDisconnected.show();
        currentLayout = availablePopUps.PopUp_MessageDisconnected;
    }

    public void show_PopUp_ConnectionHelp()
    {
        transformPopUpConnectionHelp.show();
        currentLayout = availablePopUps.PopUp_ConnectionHelp;
    }

    public void show_PopUp_AddHostManually()
    {
        transformPopUpAddHostManually.show();
        currentLayout = availablePopUps.PopUp_AddHost;
    }

    /// <summary>
    /// Cancel acts only on the error, switch-host, manage-hosts and server-list layouts; it hides
    /// every pop-up and resets currentLayout.
    /// </summary>
    public void pressed_Cancel()
    {
        // The reset runs before the Cancel delegates, so a delegate that shows another pop-up
        // leaves it visible and recorded; ManageHosts and ServerList reset without running any
        // delegate.
        switch (currentLayout)
        {
            case availablePopUps.PopUp_ConnectionMessages_ConnectionError:
                prepare_PopUp_Default();
                EventDelegate.Execute(DoOnPressCancel);
                break;
            case availablePopUps.PopUp_ConnectionMessages_SwitchHost:
                prepare_PopUp_Default();
                EventDelegate.Execute(DoOnPressCancel);
                break;
            case availablePopUps.PopUp_ManageHosts:
                prepare_PopUp_Default();
                break;
            case availablePopUps.PopUp_ServerList:
                prepare_PopUp_Default();
                break;
        }
    }

    public void pressed_Okay()
    {
        switch (currentLayout)
        {
            case availablePopUps.PopUp_MessageAndDescription_AccessDenied:
                break;

        }
    }
    public void pressed_Back()
    {
        switch (currentLayout)
        {
            case availablePopUps.PopUp_MessageAndDescription_ConfirmPairing:
                break;
        }
    }

    public void pressed_Yes()
    {
        // Yes neither hides nor resets anything; the switch-host pop-up stays shown and recorded
        // unless a Yes delegate changes that.
        switch (currentLayout)
        {

            case availablePopUps.PopUp_ConnectionMessages_SwitchHost:
                EventDelegate.Execute(DoOnPressYes);
                break;
        }
    }

    public void pressed_Help()
    {
        // hide closes the recorded pop-up but keeps the record, so after the Help delegates run,
        // currentLayout still names Access Denied or Connection Error unless a delegate shows
        // something else.
        switch (currentLayout)
        {
            case availablePopUps.PopUp_MessageAndDescription_AccessDenied:
            case availablePopUps.PopUp_ConnectionMessages_ConnectionError:
                hide();
                EventDelegate.Execute(DoOnPressHelp);
                break;
        }
    }

}
