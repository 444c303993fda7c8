/*
 * Draws a side view of twelve side-button slots laid out on a grid of four columns and three rows,
 * from either the standard or the easy-shift button list. setupVariables and Awake size the grid
 * from containerDrawnButtons and hide every indicator child of the four template containers.
 * refresh copies the chosen list into drawableWeldabexButtons, destroys the buttons drawn before
 * and instantiates one drawnButton per entry, placed at the slot where the earlier entries'
 * lengths end. For each drawn button it also switches on one numbered indicator inside the
 * template container matching its length and enabled state. The two OnClick handlers switch lists
 * and redraw.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One drawable slot: label text and width in grid columns, where a negative length marks a
/// disabled button; the constructor starts at -1, so a new slot is disabled.
/// </summary>
[System.Serializable]
public class DrawableWeldabexButtonClass {
    public string Button;
    public int length;

	public DrawableWeldabexButtonClass()
	{
		this.Button = string.Empty;
		length = -1;
	}
}

public class PopUp_Weldabex_SideView : StandardPopUp
{
	public GameObject containerDrawnButtons;
	/// <summary>
	/// Pixel sizes of the whole area and of one grid cell, computed once in setupVariables from the
	/// container's UIWidget.
	/// </summary>
	private int containerWidth;
	private int containerHeight;
	private int containerRowHeight;
	private int containerOneButtonWidth;

	// parent container
	public GameObject containerSideButtons;

	// containers that holds the right info
	public GameObject label;
	public GameObject containerButtons_1by1_enabled;
	public GameObject containerButtons_2by1_enabled;
	public GameObject containerButtons_1by1_disabled;
	public GameObject containerButtons_4by1_disabled;

	public GameObject drawnButton;

	// as an array of 12 elements
	private DrawableWeldabexButtonClass[] drawableWeldabexButtons;

	/// <summary>
	/// Both lists are indexed 0..11 by setupDrawableWeldabexButtons, so each needs at least twelve
	/// entries.
	/// </summary>
	public List<WeldabexSettingsSideButtons> listSideButtons;
	public List<WeldabexSettingsSideButtonsEasyShift> listSideButtonsEasyShift;

	/// <summary>
	/// Chooses which list refresh draws; set by the OnClick handlers.
	/// </summary>
	private bool isStandard = true;

	#region functions

    public override void Start()
    {
		base.Start();
    }

	private void setupVariables()
	{
		drawableWeldabexButtons = new DrawableWeldabexButtonClass[12];
		for(int i = 0; i < 12; i++)
		{
			drawableWeldabexButtons[i] = new DrawableWeldabexButtonClass();
			drawableWeldabexButtons[i].Button = string.Empty + i + 1;
			drawableWeldabexButtons[i].length = -1;
		}
		
		containerWidth = containerDrawnButtons.GetComponent<UIWidget>().width;
		containerHeight = containerDrawnButtons.GetComponent<UIWidget>().height;

		// Three rows and four columns: a 400 x 300 widget gives 100-pixel columns and 100-pixel
		// rows, truncated to int.
		containerRowHeight = (int)(containerHeight / 3.0f);
		containerOneButtonWidth = (int)(containerWidth / 4.0f);
	}

	public override void Awake()
	{
		// Runs first so the cell sizes exist; the template containers are then switched on while
		// each indicator child inside them is switched off, leaving refresh to enable only the
		// matching ones.
		setupVariables();

		NGUITools.SetActive(containerButtons_1by1_disabled, true);
		NGUITools.SetActive(containerButtons_1by1_enabled, true);
		NGUITools.SetActive(containerButtons_2by1_enabled, true);
		NGUITools.SetActive(containerButtons_4by1_disabled, true);

		foreach(Transform child in containerButtons_1by1_disabled.transform)
		{
			NGUITools.SetActive(child.gameObject, false);
		}

		foreach(Transform child in containerButtons_1by1_enabled.transform)
		{
			NGUITools.SetActive(child.gameObject, false);
		}

		foreach(Transform child in containerButtons_2by1_enabled.transform)
		{
			NGUITools.SetActive(child.gameObject, false);
		}

		foreach(Transform child in containerButtons_4by1_disabled.transform)
		{
			NGUITools.SetActive(child.gameObject, false);
		}




		base.Awake();
	}

	public override void Update()
	{
		base.Update();
	}
	
	/// <summary>
	/// Fills drawableWeldabexButtons from the standard or easy-shift list. An empty name falls back to
	/// the 1-based index, and a length of 0 becomes -1, shown as "Blank". Returns false, so nothing
	/// is drawn, if any input is null.
	/// </summary>
	private bool setupDrawableWeldabexButtons()
	{
		if (drawableWeldabexButtons == null)
		{
			return false;
		}

		if(listSideButtons == null)
		{
			return false;
		}

		if (listSideButtonsEasyShift == null)
		{
			return false;
		}

		// Both branches apply the same rules; only the source list differs.
		for (int i = 0; i < 12; i++)
		{
			if (isStandard)
			{
				string buttonName = listSideButtons[i].sideButtonName;
				int buttonLength = listSideButtons[i].sideButtonLength;
				
				if (buttonName.CompareTo(string.Empty) == 0 || buttonName.Length == 0)
				{
					buttonName = (i+1).ToString();
				}
				
				if (buttonLength == 0)
				{
					buttonLength = -1;
				}
				
				if (buttonLength == -1)
				{
					drawableWeldabexButtons[i].Button = "Blank";
				}
				else
				{
					drawableWeldabexButtons[i].Button = buttonName;
				}
				
				drawableWeldabexButtons[i].length = buttonLength;
			}
			else
			{
				string buttonName = listSideButtonsEasyShift[i].sideButtonName;
				int buttonLength = listSideButtonsEasyShift[i].sideButtonLength;
				
				if (buttonName.CompareTo(string.Empty) == 0 || buttonName.Length == 0)
				{
					buttonName = (i+1).ToString();
				}
				
				if (buttonLength == 0)
				{
					buttonLength = -1;
				}
				
				if (buttonLength == -1)
				{
					drawableWeldabexButtons[i].Button = "Blank";
				}
				else
				{
					drawableWeldabexButtons[i].Button = buttonName;
				}
				
				drawableWeldabexButtons[i].length = buttonLength;
			}
		}

		return true;
	}
	
    /// <summary>
    /// Treats each char as one byte, keeping its low 8 bits, and decodes those bytes as UTF-8, so a
    /// two-byte UTF-8 sequence stored as two chars becomes one character.
    /// </summary>
    public string DecodeFromUtf8(string utf8String)
	{
		// read the string as UTF-8 bytes.
		byte[] encodedBytes = new byte[utf8String.Length];
		for (int i = 0; i < utf8String.Length; i++)
		{
			encodedBytes[i] = (byte)utf8String[i];
		}
		
		// Put them in a string using UTF-16 encoding.
		return System.Text.Encoding.UTF8.GetString(encodedBytes,
		                                            0, encodedBytes.Length);
	}
	
	public void refresh()
	{
		// On failed setup it returns before touching any widget, leaving the previous drawing in
		// place.
		if (setupDrawableWeldabexButtons() == false)
		{
			return;
		}

		// All indicators are hidden first so only those switched on below stay visible.
		foreach(Transform child in containerButtons_1by1_disabled.transform)
		{
			NGUITools.SetActive(child.gameObject, false);
		}
		
		foreach(Transform child in containerButtons_1by1_enabled.transform)
		{
			NGUITools.SetActive(child.gameObject, false);
		}
		
		foreach(Transform child in containerButtons_2by1_enabled.transform)
		{
			NGUITools.SetActive(child.gameObject, false);
		}
		
		foreach(Transform child in containerButtons_4by1_disabled.transform)
		{
			NGUITools.SetActive(child.gameObject, false);
		}


		if (drawableWeldabexButtons == null || drawnButton == null)
		{
			return;
		}

		// erase any possible "trash" children
		foreach (Transform button in containerDrawnButtons.transform)
		{
			Destroy(button.gameObject);
		}



		for(int i = 0; i < 12; i++)
		{
			if (i == drawableWeldabexButtons.Length)
			{
				break;
			}

			// countX sums the absolute lengths of all earlier entries, giving the slot where this
			// button starts; with lengths 2, 1, -1 the fourth button starts at slot 4.
			int countX = 0;
			for (int j = 0; j < i; j++)
			{
				countX += (int)Mathf.Abs((float)drawableWeldabexButtons[j].length);
			}

			// Slots run 0..11, so once earlier buttons fill twelve columns the rest are not drawn.
			if (countX > 11)
			{
				break;
			}

			GameObject instButton_container = NGUITools.AddChild(containerDrawnButtons, drawnButton);
			
			Button_Weldabex_SideView instButton = instButton_container.GetComponent<Button_Weldabex_SideView>();



			// Width spans the absolute length in columns plus 26 pixels: with 100-pixel columns a
			// length-2 button is 226 wide.
			int width = (int)(Mathf.Abs((float)drawableWeldabexButtons[i].length) * ((float)containerOneButtonWidth) + 26);
			// A negative length, including the -1 set for blank or zero-length entries, draws the
			// button disabled, with the disabled colour for both toggle states.
			bool disable = (drawableWeldabexButtons[i].length < 0)? true : false;
			if (width == 0)
			{
				disable = true;
				width = -1;
			}
			if (disable)
			{
				instButton.transform.GetComponent<UILabel>().text = "Blank";

				Button_Weldabex_Toggle toggleButton = instButton.transform.FindChild("Toggle_Button").GetComponent<Button_Weldabex_Toggle>();
				toggleButton.setDisabled();
				toggleButton.normalColor = toggleButton.disabledColor;
				toggleButton.activeColor = toggleButton.disabledColor;
			}

			string buttonText = drawableWeldabexButtons[i].Button;

			buttonText = DecodeFromUtf8(buttonText);

			// Turns escape sequences in the text into characters; a malformed sequence throws
			// ArgumentException, which is caught so the decoded text is kept.
			try { buttonText = System.Text.RegularExpressions.Regex.Unescape(buttonText); } catch (System.ArgumentException) { }

			instButton.transform.GetComponent<UILabel>().text = buttonText;

			// enable label at start
			if(i == 0){
				// Only index 0 is made active, and its text is copied into the header label
				// between dashes.
				instButton.transform.FindChild("Toggle_Button").GetComponent<Button_Weldabex_Toggle>().SetActive();
				label.GetComponent<UILabel>().text = "- " + buttonText + " -";
			}

			// Row follows slot: 0-3 row 0, 4-7 row 1, 8-11 row 2; slot 6 lands at column 2 of row
			// 1, so x is two column widths and y is minus one row height.
			int countY = 0;
			if (countX <= 3)
			{
				countY = 0;
			}
			else if(countX <= 7)
			{
				countY = 1;
			}
			else if (countX <= 11)
			{
				countY = 2;
			}

			float positionX = countX % 4 * ((float)containerOneButtonWidth);
			float positionY =  -1 * countY * containerRowHeight;
			instButton.setWidth(width);
			instButton.setLocalPosition(positionX, positionY, 0, 0);

			string lengthText = Mathf.Abs(drawableWeldabexButtons[i].length).ToString();

			string templateState = (!disable) ? "enabled" : "disabled"; 
			
			// For example, an enabled length-2 button looks for
			// "Container_SideButton_2by1_enabled".
			string templateName = "Container_SideButton_" + lengthText + "by1_" + templateState;

			string leadingZero = string.Empty;


			string buttonNumber = string.Empty; 
			// Length-2 indicators are numbered per pair, so starting at slot 4 gives (4+2)/2 = 3;
			// every other length uses slot + 1.
			switch (drawableWeldabexButtons[i].length)
			{
				case 1:
				{
					buttonNumber = (countX + 1).ToString();
					break;
				}
				case 2:
				{
					buttonNumber = ((countX + 2)/2).ToString();
					if (buttonNumber.CompareTo("0") == 0)
					{
						buttonNumber = "1";
					}
					break;
				}
				case -1:
				{
					buttonNumber = (countX + 1).ToString();
					break;
				}
				default:
				{
					buttonNumber = (countX + 1).ToString();
					break;
				}
			}

			// Numbers below 10 get a leading zero, so slot 0 looks up "Button_01".
			if (int.Parse(buttonNumber) < 10)
			{
				leadingZero = "0";
			}

			Transform activeButtonTemplate = null;
			activeButtonTemplate = containerSideButtons.transform.FindChild(templateName);
			if (activeButtonTemplate != null)
			{
				Transform activeButton = null;

				activeButton = activeButtonTemplate.FindChild("Button_" + leadingZero + buttonNumber);

				if (activeButton != null)
				{
					NGUITools.SetActive(activeButton.gameObject, true);
				}
			}
			else if (activeButtonTemplate == null)
			{
				// to set all to disabled

				activeButtonTemplate = containerSideButtons.transform.FindChild("Container_SideButton_1by1_disabled");
				// With no container named for this length and state, the indicator with the same
				// number in the 1by1 disabled container is switched on instead.
				if (activeButtonTemplate != null)
				{
					Transform activeButton = null;
					
					activeButton = activeButtonTemplate.FindChild("Button_" + leadingZero + buttonNumber);
					
					if (activeButton != null)
					{
						NGUITools.SetActive(activeButton.gameObject, true);
					}
				}
			}
		}

	}

	/// <summary>
	/// Each handler switches the source list and redraws at once.
	/// </summary>
	public void OnClickToggleStandard()
	{
		isStandard = true;
		
		refresh();
	}
	
	public void OnClickToggleEasyShift()
	{
		isStandard = false;
		
		refresh();
	}
	#endregion
}
