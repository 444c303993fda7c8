/*
 * Keeps the popup's list of server buttons under touchArea in step with the servers that have been
 * found. addServerToList clones prefabServer once per server, names the clone after the server id
 * and fills in its objectAndServerInfo; that component routes a click back to serverButtonClick,
 * which tells ManagerStartScreen and closes the popup. checkIfServerAvailable compares the buttons
 * with SwarmApp_NetworkManager's available servers, renaming or removing them. The delete, remove
 * and clear methods drop buttons by id, all together, or all except the child named server_manual.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Net;
using System;

public class popup_serverlist : MonoBehaviour {


    /// <summary>
    /// Parent of every server button; the list methods scan only its direct children.
    /// </summary>
    public Transform touchArea;
    /// <summary>
    /// Cloned once per server; the clone needs pc_name and ip_address Text children, an
    /// objectAndServerInfo and a Button, because addServerToList looks up each of them.
    /// </summary>
    public UnityEngine.Object prefabServer;

    private ManagerStartScreen managerStartScreen = null;

	// Use this for initialization
	void Start () {
        // Found once here and used later by serverButtonClick to report which server was chosen.
        managerStartScreen = FindObjectOfType(typeof(ManagerStartScreen)) as ManagerStartScreen;
	}
	
    void OnDisable()
    {

    }

	// Update is called once per frame
	void Update () {
	
	}

    public void switchPopUpOnOff()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }

    public void showPopUp()
    {
        gameObject.SetActive(true);
    }

    public void hidePopUp()
    {
        gameObject.SetActive(false);
    }

    public void addServerToList(string name, string ipAsString, string id, IPAddress ip)
    {
        // create Information Object
        #region Information
        GameObject serverInformation = Instantiate(prefabServer) as GameObject;
        // A clone keeps the prefab's active state, so it is switched on explicitly.
        serverInformation.SetActive(true);
        // The shown label and the stored serverName both get the formatted name, not the raw one.
        serverInformation.transform.FindChild("pc_name").GetComponent<Text>().text = getFormattedText(name);
        serverInformation.transform.FindChild("ip_address").GetComponent<Text>().text = ipAsString;

        // Naming the clone after the id is what lets removeServerFromList find it with FindChild.
        serverInformation.name = id;

        serverInformation.GetComponent<objectAndServerInfo>().serverName = getFormattedText(name);
        serverInformation.GetComponent<objectAndServerInfo>().serverIPasString = ipAsString;
        serverInformation.GetComponent<objectAndServerInfo>().serverID = id;
        serverInformation.GetComponent<objectAndServerInfo>().serverIP = ip;
        // parentInfo points back at the clone itself, so a click hands the whole button object on
        // to ManagerStartScreen.
        serverInformation.GetComponent<objectAndServerInfo>().parentInfo = serverInformation;
        serverInformation.GetComponent<objectAndServerInfo>().popup = this;
        // The lambda captures this particular clone, so each button reports its own info.
        serverInformation.GetComponent<Button>().onClick.AddListener(() => { serverInformation.GetComponent<objectAndServerInfo>().serverButtonClick(); });

        #endregion

        // setContent to a positionable place
        #region Position
        serverInformation.transform.position = new Vector3(serverInformation.transform.position.x, serverInformation.transform.position.y, touchArea.position.z);
        // Z is copied from touchArea first; SetParent keeps the world position by default, so the
        // button keeps that depth inside the list.
        serverInformation.transform.SetParent(touchArea);

        #endregion
    }

    public void checkIfServerAvailable(string serverID)
    {
        foreach (Transform serverInfoButton in touchArea)
        {
            if (serverInfoButton == null) continue;

            objectAndServerInfo serverInfo = null;
            serverInfo = serverInfoButton.GetComponent<objectAndServerInfo>();
            if (serverInfo != null)
            {
                // Set by matching the id against every active server; when a match has a new name,
                // only the label text is rewritten, while the stored serverName stays as it was.
                bool serverStillExists = false;
                // checks if the server is still there:
                foreach (ActiveServer activeserver in SwarmApp_NetworkManager.instance.getAvailableServer())
                {
                    if (serverInfo.serverID.CompareTo(activeserver.serverID) == 0)
                    {
                        serverStillExists = true;

                        if (activeserver.serverName.CompareTo(serverInfo.serverName) != 0)
                        {
                            serverInfoButton.transform.FindChild("pc_name").GetComponent<Text>().text = getFormattedText(activeserver.serverName);
                        }
                    }
                }

                // Destroy takes effect at the end of the frame, so the object stays a child of
                // touchArea until then.
                if (serverStillExists == false)
                {
                    // delete Object from List
                    Destroy(serverInfoButton.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Removes every button whose stored id equals id; children without objectAndServerInfo are
    /// left in place.
    /// </summary>
    public void deleteServerFromList(string id)
    {
        foreach (Transform serverInfoButton in touchArea)
        {
            if (serverInfoButton == null) continue;

            objectAndServerInfo serverInfo = null;
            serverInfo = serverInfoButton.GetComponent<objectAndServerInfo>();
            if (serverInfo != null)
            {
                if (serverInfo.serverID.CompareTo(id) == 0)
                {
                    // delete Object from List
                    Destroy(serverInfoButton.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Unlike clearServerList, this removes only children that carry objectAndServerInfo, so any
    /// other child stays.
    /// </summary>
    public void deleteAllServerFromList()
    {
        foreach (Transform serverInfoButton in touchArea)
        {
            if (serverInfoButton == null) continue;

            objectAndServerInfo serverInfo = null;
            serverInfo = serverInfoButton.GetComponent<objectAndServerInfo>();
            if (serverInfo != null)
            {
                // delete Object from List
                Destroy(serverInfoButton.gameObject);
            }
        }
    }

    public void serverButtonClick(GameObject button)
    {
        // The clicked button object goes to the ManagerStartScreen found in Start, and then the
        // popup closes.
        managerStartScreen.GetComponent<ManagerStartScreen>().OnClickServerInListButton(button);
        hidePopUp();
    }

    /// <summary>
    /// Finds the button by object name, which addServerToList set to the id, checks the stored id
    /// as well, and removes only that one match before returning.
    /// </summary>
    public void removeServerFromList(string id)
    {
        if (touchArea.childCount > 0)
        {
            for (int i = 0; i < touchArea.childCount; i++)
            {
                Transform foundChild = touchArea.FindChild(id);
                if (foundChild == null) continue;

                GameObject objectToDelete = foundChild.gameObject;
                if (objectToDelete == null) continue;

                objectAndServerInfo serverInfo = objectToDelete.GetComponent<objectAndServerInfo>();
                if (serverInfo == null) continue;

                if (objectToDelete != null && serverInfo.serverID.CompareTo(id) == 0)
                {
                    // Unparenting right away takes the button out of touchArea's children now,
                    // since the Destroy calls below only take effect at the end of the frame.
                    objectToDelete.transform.parent = null;
                    Destroy(serverInfo);
                    Destroy(objectToDelete);
                    return;
                }
            }
        }
    }

    public Transform getTouchArea()
    {
        return touchArea;
    }

    /// <summary>
    /// Removes every child except one named exactly server_manual, whatever components it carries.
    /// </summary>
    public void clearServerList()
    {
        // delete all pcs from list
        foreach (Transform child in touchArea)
        {
            if (child.name.CompareTo("server_manual") != 0)
            {
                Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Treats the name as bytes read one per char, decodes them as UTF-8, then turns escape
    /// sequences such as \n into characters; a name with a backslash that starts none stays as it is.
    /// </summary>
    public static string getFormattedText(string serverName)
    {
        // Zeichen codieren
        string uString = new string(serverName.ToCharArray());

        uString = DecodeFromUtf8(uString);

        try { uString = System.Text.RegularExpressions.Regex.Unescape(uString); } catch (ArgumentException) { }

        return uString;
    }

    public static string DecodeFromUtf8(string utf8String)
    {
        // copy the string as UTF-8 bytes.
        Byte[] encodedBytes = new Byte[utf8String.Length];
        for (Int32 i = 0; i < utf8String.Length; i++)
        {
            // The cast keeps only the low 8 bits of each char; for example, the chars 0xC3 and
            // 0xA4, which are raw UTF-8 bytes read one per char, decode to ä.
            encodedBytes[i] = (Byte)utf8String[i];
        }
        // Byte sequences that are not valid UTF-8 are replaced by the decoder instead of throwing.
        return System.Text.Encoding.UTF8.GetString(encodedBytes, 0, encodedBytes.Length);
    }
}
