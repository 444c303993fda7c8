/*
 * Runs a settings button in one of three modes chosen by toggleStates: 0 for a plain press, 1 for
 * an on/off toggle, 2 or more for cycling through states. Awake looks up labels and icons, then
 * changeButtonType builds one indicator sprite per state and pairs it with an icon in
 * toggleStateSprites. Presses only change the toggled flags and currentToggle, and Update recolors
 * indicators and shows or hides icons from those flags each frame. A Timer made in Awake and
 * ticked in Update sends timedFunction to this object every timedFunctionTimer seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SwarmSettingsButton : StandardButton {
	
	private const short maxButtonStates = 15;
	
	//0 = StandardButton - just press it
	//1 = SingleToggleButton - press to use
	private Timer myTimer;
	
	//2+ = MultiToggleButton - press and cycle between toggleStateSprites
	public short toggleStates = 0;
	/// <summary>
	/// Zero means no state is selected; otherwise it is the one-based selected state, so
	/// toggleStateSprites[currentToggle-1] is the active entry.
	/// </summary>
	public short currentToggle = 0;
	public Color colorIndicatorNoToggle;
	public Color colorIndicatorActiveToggle;
	public Color colorIndicatorInactiveToggle;
	public Transform toggleIndicatorContainer;
	
	private int toggleSpriteContainerWidth;
	private int toggleSpriteContainerHeight;
	
	public GameObject prefabToggleSprite;
	public bool currentSingleToggle { get; set; }
	
	public float timedFunctionTimer = 1.0f;
	
	protected UILabel textLabel { get; set; }
	public UILabel buttonLabel { get; set; }
	protected UILabel categoryLabel { get; set; }
	/// <summary>
	/// When true, Awake hides the main and sub labels; otherwise it fades in "0" and "DPI" on them.
	/// </summary>
	protected bool disableTextFields = true;
		

	private Transform iconContainer;
	private Transform defaultIcon;
	
	/// <summary>
	/// One entry per state, pairing an icon sprite with its indicator sprite and a toggled flag;
	/// cleared and rebuilt by changeButtonType.
	/// </summary>
	private List<ToggleSprites> toggleStateSprites = new List<ToggleSprites>();
	
	/// <summary>
	/// Added to the container's local y when placing indicators, since y - (-63) is y + 63.
	/// </summary>
	private float correctionFactor = 63f;
	
	public bool isDPISwitcherButton = false;
	
	private ButtonType currentButtonType = ButtonType.Button_Default;
	
	
	public override void Start()
	{
		base.Start();
	}
	
	protected override void DoOnPressInternal()
	{		
		if(toggleStates == 1)
		{
			switchSingleToggle();
		}
		else if(toggleStates > 1)
		{
			switchMultiToggle();
		}
		base.DoOnPressInternal();
	}

	
	public override void Awake () 
	{
		base.Awake();
		
		// Expects children named IconContainer (holding Icon_0), MainLabel, SubLabel and
		// ButtonLabel; Icon_0 becomes the fallback icon.
		iconContainer = transform.FindChild("IconContainer");
		
		//set the default transforms in the prefab to start with
		defaultIcon = iconContainer.FindChild("Icon_0");
		textLabel = transform.FindChild("MainLabel").GetComponent<UILabel>();
		categoryLabel = transform.FindChild("SubLabel").GetComponent<UILabel>();
		buttonLabel = transform.FindChild("ButtonLabel").GetComponent<UILabel>();
		
		if(toggleIndicatorContainer)
		{
			toggleSpriteContainerWidth = toggleIndicatorContainer.gameObject.GetComponent<UISprite>().width;
			toggleSpriteContainerHeight = toggleIndicatorContainer.gameObject.GetComponent<UISprite>().height;
		}
		
		//clear toggleStateSprites, we want to start fresh 
		changeButtonType();
		
		if(disableTextFields)
		{
			textLabel.gameObject.SetActive(false);
			categoryLabel.gameObject.SetActive(false);
		}
		else
		{
			changeText("0");
			changeCategory("DPI");
		}
		
		//initialize a timer
		myTimer = (ScriptableObject.CreateInstance("Timer")as Timer);
		myTimer.init(timedFunctionTimer, gameObject, "timedFunction");
	}
	
	private void switchSingleToggle()
	{
		currentSingleToggle = !currentSingleToggle;
		
		switchSingleToggleManual(currentSingleToggle);
	}
	
	public void switchSingleToggleManual(bool value)
	{
		// Icon_1 is an optional on-state icon; any exception from the lookup is only logged in
		// debug builds.
		Transform iconTrans = null;
		try{
			iconTrans = iconContainer.FindChild("Icon_1");
		}catch(System.Exception exce){
			if(Debug.isDebugBuild)
			{
				Debug.Log(exce);
			}
		}
		
		currentSingleToggle = value;
		if(currentSingleToggle)
		{
			currentToggle = 1;
		}
		else
		{
			currentToggle = 0;
		}
		toggleStateSprites[0].toggled = currentSingleToggle;
		
		// With Icon_1 present the two icons swap visibility; without it the default icon is shown
		// when on and hidden when off.
		if(iconTrans != null)
		{
			
			iconTrans.gameObject.SetActive(currentSingleToggle);
			defaultIcon.gameObject.SetActive(!currentSingleToggle);
		}
		else
		{
			defaultIcon.gameObject.SetActive(currentSingleToggle);
		}
	}
	
	public virtual void timedFunction()
	{
		
	}
	
	/// <summary>
	/// Clears every flag, then advances currentToggle cyclically and flags that one entry: with 3
	/// states, 1 goes to 2, 2 to 3 and 3 wraps to 1; from 0 or any out-of-range value it goes to 1.
	/// </summary>
	public virtual void switchMultiToggle()
	{
		foreach(ToggleSprites toggleEntry in toggleStateSprites)
		{
			toggleEntry.toggled = false;
		}
		
		if(currentToggle <= toggleStates && currentToggle > 0)
		{
			currentToggle++;
			
			if(currentToggle == (toggleStates + 1))
			{
				currentToggle = 1;
			}
			toggleStateSprites[currentToggle-1].toggled = true;
			
		}
		else if(currentToggle == 0)
		{
			currentToggle = 1;
			toggleStateSprites[currentToggle-1].toggled = true;
		}
		else
		{
			currentToggle = 1;
			toggleStateSprites[currentToggle-1].toggled = true;
		}
	}
	
	/// <summary>
	/// Selects exactly the given one-based state; values outside 1..toggleStates return early and
	/// leave all flags unchanged.
	/// </summary>
	public virtual void switchMultiToggleManual(uint state)
	{
		if(state > toggleStates)
		{
			return;
		}
		
		if(state < 1)
		{
			return;
		}
		
		foreach(ToggleSprites toggleEntry in toggleStateSprites)
		{
			toggleEntry.toggled = false;
		}
		
		currentToggle = (short)state;
		toggleStateSprites[currentToggle-1].toggled = true;
	}
	
	/// <summary>
	/// Waits the same 0.1 seconds as the fade-out started in changeText, then swaps the text and
	/// fades the label back to full alpha.
	/// </summary>
	IEnumerator changeTextTimeShifted(string inputText)
	{
		yield return new WaitForSeconds(0.1f);
		transform.FindChild("MainLabel").GetComponent<UILabel>().text = inputText;
		TweenAlpha.Begin(transform.FindChild("MainLabel").GetComponent<UILabel>().gameObject, 0.1f, 1);
		yield break;
	}
	
	IEnumerator changeCategoryTimeShifted(string inputText)
	{
		yield return new WaitForSeconds(0.1f);
		transform.FindChild("SubLabel").GetComponent<UILabel>().text = inputText;
		TweenAlpha.Begin(transform.FindChild("SubLabel").GetComponent<UILabel>().gameObject, 0.1f, 1);
		yield break;
	}
	
	public void changeText(string inputText)
	{
		TweenAlpha.Begin(transform.FindChild("MainLabel").GetComponent<UILabel>().gameObject, 0.1f, 0);
		StartCoroutine(changeTextTimeShifted(inputText));
	}
	
	public void changeCategory(string inputText)
	{
		TweenAlpha.Begin(transform.FindChild("SubLabel").GetComponent<UILabel>().gameObject, 0.1f, 0);
		StartCoroutine(changeCategoryTimeShifted(inputText));
	}
	
	/// <summary>
	/// Ticks the timer first, then in toggle modes colors each indicator active or inactive from
	/// its flag; only multi-toggle mode also shows just the selected state's icon. With
	/// toggleStates 0 nothing is touched, so the no-toggle color set at build time stays.
	/// </summary>
	public override void Update()
	{
		myTimer.timerUpdate();
		
		for(int i = 0; i < toggleStateSprites.Count; i++)
		{
			if(toggleStates > 0)
			{
				if(toggleStateSprites[i].toggled)
				{
					toggleStateSprites[i].toggleSprite.color = colorIndicatorActiveToggle;
					if(toggleStates != 1)
						toggleStateSprites[i].iconSprite.gameObject.SetActive(true);
				}
				else
				{
					toggleStateSprites[i].toggleSprite.color = colorIndicatorInactiveToggle;
					if(toggleStates != 1)
						toggleStateSprites[i].iconSprite.gameObject.SetActive(false);
				}
			}
			
		}
		
		base.Update();
	}
	
	/// <summary>
	/// Maps toggleStates to a mode; a DPI switcher with one state is forced to 0 states. Only a
	/// change of mode rebuilds, so going from 2 to 3 states stays MultiToggle and keeps the old
	/// indicators.
	/// </summary>
	public void checkCurrentButtonType()
	{
		ButtonType newButtonType = ButtonType.Button_Default;
		
		if(toggleStates == 0)
		{
			newButtonType = ButtonType.Button_Default;
		}
		else if(toggleStates == 1)
		{
			newButtonType = ButtonType.Button_SingleToggle;
		}
		else if(toggleStates >= 1)
		{
			newButtonType = ButtonType.Button_MultiToggle;
		}
		
		if(isDPISwitcherButton && toggleStates == 1)
		{
			toggleStates = 0;
			newButtonType = ButtonType.Button_DPISwitcher;
		}
		
		if(newButtonType != currentButtonType)
		{
			currentButtonType = newButtonType;
			changeButtonType();
		}
	}
	
	public void changeButtonType()
	{
		//start fresh
		toggleStateSprites.Clear();
		// Destroy is deferred to the end of the frame, so the old indicators still exist while the
		// new ones are added.
		foreach(Transform child in toggleIndicatorContainer)
		{
			Destroy(child.gameObject);
		}
		
		currentToggle = 0;
		
		int toggleSpriteLength;
		
		// Each indicator gets an equal share of the container width after 10-unit gaps, in integer
		// division: width 300 with 3 states gives (300 - 20) / 3 = 93.
		if(toggleStates > 0)
			toggleSpriteLength = (toggleSpriteContainerWidth - ((toggleStates - 1)*10)) / toggleStates;
		else if(toggleStates == 0)
			toggleSpriteLength = toggleSpriteContainerWidth;
		else
			toggleSpriteLength = 0;
		
		int currentIcons_Length = 0;
		foreach(Transform child in iconContainer)
		{
			currentIcons_Length++; //we just count the children
		}
		
		// Fewer icons than states: Icon_0 is cloned up to Icon_{toggleStates-1}; more icons:
		// extras are left alone; no icons at all: logs in debug builds and returns with no
		// indicators built.
		if(currentIcons_Length == toggleStates)
		{
			//all good, do nothing
		}
		else if(currentIcons_Length > toggleStates)
		{
		}
		else if(currentIcons_Length < toggleStates && currentIcons_Length > 0)
		{
			for(int i=currentIcons_Length; i < toggleStates; i++)
			{
				GameObject newIconObject = NGUITools.AddChild(iconContainer.gameObject, iconContainer.FindChild("Icon_0").gameObject);
				newIconObject.name = "Icon_"+i.ToString();
			}
		}
		else
		{
			if(Debug.isDebugBuild)
			{
				Debug.LogError("NO ICON FOR SETTINGS BUTTON FOUND");
			}
			return;
		}
		
			
		
		if(toggleStates > 0)
		{
			for(int i=0; i < toggleStates; i++)
			{
				GameObject newToggleSprite = NGUITools.AddChild(toggleIndicatorContainer.gameObject, prefabToggleSprite);
				newToggleSprite.GetComponent<UISprite>().width = toggleSpriteLength;
				// Indicators sit side by side at x = i * (length + 10), so 93-wide ones land at 0,
				// 103 and 206.
				newToggleSprite.transform.localPosition = new Vector3((i * toggleSpriteLength + i*10), toggleIndicatorContainer.localPosition.y - (-correctionFactor),toggleIndicatorContainer.localPosition.z);
				
				newToggleSprite.GetComponent<UISprite>().color = colorIndicatorInactiveToggle;
				
				Transform currentStateTrans = null;
				
				try
				{
					currentStateTrans = iconContainer.FindChild("Icon_"+i.ToString());
				}
				catch(System.Exception)
				{
					
				}
				
				if(currentStateTrans != null)
				{
					toggleStateSprites.Add(new ToggleSprites(currentStateTrans.GetComponent<UISprite>(), newToggleSprite.GetComponent<UISprite>(), false));
				}
				else
				{
					toggleStateSprites.Add(new ToggleSprites(defaultIcon.GetComponent<UISprite>(), newToggleSprite.GetComponent<UISprite>(), false));
				}
								
				// Multi-toggle starts with state 1 selected; a single toggle starts off.
				if(i==0 && toggleStates > 1)
				{
					toggleStateSprites[0].toggled = true;
					currentToggle = 1;
				}
				else if(i==0 && toggleStates == 1)
				{
					toggleStateSprites[0].toggled = false;
					currentToggle = 0;
				}
			}
		
		}
		else if(toggleStates == 0)
		{
			// Plain buttons get one full-width indicator at the container's own position, in the
			// no-toggle color.
			GameObject newToggleSprite = NGUITools.AddChild(toggleIndicatorContainer.gameObject, prefabToggleSprite);
			newToggleSprite.GetComponent<UISprite>().width = toggleSpriteLength;
			newToggleSprite.transform.localPosition = new Vector3(toggleIndicatorContainer.localPosition.x, toggleIndicatorContainer.localPosition.y - (-correctionFactor),toggleIndicatorContainer.localPosition.z);
			newToggleSprite.GetComponent<UISprite>().color = colorIndicatorInactiveToggle;
			
			toggleStateSprites.Add(new ToggleSprites(iconContainer.FindChild("Icon_0").GetComponent<UISprite>(), newToggleSprite.GetComponent<UISprite>(), false));
			if(toggleStateSprites.Count == 1)
			{
				toggleStateSprites[0].toggleSprite.color = colorIndicatorNoToggle;
			}
		}
	}
	
	private enum ButtonType
	{
		Button_None,
		Button_Default,
		Button_SingleToggle,
		Button_MultiToggle,
		Button_DPISwitcher
	}
	
}
