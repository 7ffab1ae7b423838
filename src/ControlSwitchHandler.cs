/*
 * Drives a two-position slider that chooses between button and joystick controls. Start loads the
 * stored method into the slider. A press records the target, a release snaps it to the nearer end,
 * and a click that leaves the target as it was when pressed flips it. Update then moves the slider
 * to the target, and on arrival ValueChanged sets the label, saves the choice to PlayerPrefs and
 * tells GamemodeManager.
 */
using UnityEngine;

public class ControlSwitchHandler : MonoBehaviour 
{

	public UILabel SelectedControlLabel;

	private UISlider SelfSlider;
	private bool WantToLerp = false;
	
	
	private int TargetValue;
	private int TargetValuePrePress; // used in onPress to stop it jumping from possitions 0 -> 100

	
	void Awake ()
	{
		SelfSlider = GetComponent<UISlider>();
	}
	
	// Use this for initialization
	void Start () 
	{
		LoadControlMethod();
	}
	
	void OnClick()
	{
		// If the release rounded back to the pressed target, as in a short tap, the click flips
		// between 0 and 1; after a drag into the other half the two differ and the click does
		// nothing.
		if(TargetValuePrePress == TargetValue)
		{
			TargetValue = (TargetValue==1?0:1);
			WantToLerp = true;
		}
	}
	
	void LoadControlMethod()
	{
		switch(GamemodeManager.Instance.SelectedControlMethod)
		{
		case GamemodeManager.ControlMethods.Buttons:
			SelfSlider.value = 0;
			TargetValue = 0;
			break;
		case GamemodeManager.ControlMethods.Joystick:
			SelfSlider.value = 1;
			TargetValue = 1;
			break;
		}
		
		switch(TargetValue)
		{
		case 0:
			SelectedControlLabel.text = "(Buttons)";
			break;
		case 1:
			SelectedControlLabel.text = "(Joystick)";
			break;
		}
		
		GamemodeManager.Instance.UpdateControlMethod();
	}

	
	void OnPress (bool IsDown)
	{
		if (!IsDown)
		{
			// Rounding snaps to the nearer end: a release at 0.6 targets 1, one at 0.4 targets 0.
			TargetValue = Mathf.RoundToInt(SelfSlider.value);
			WantToLerp = true;
		}
		else
		{
			TargetValuePrePress = TargetValue;
		}
	}
	
	void Update ()
	{
		if (WantToLerp)
		{
			// Lerp the slider towards the TargetValue
			SelfSlider.value = Mathf.Clamp(TargetValue > SelfSlider.value? SelfSlider.value + (RealTime.deltaTime*5) : SelfSlider.value - (RealTime.deltaTime*5), 0, 1);
			
			// When Equal to TargetValue - The control method has changed.
			if (SelfSlider.value == TargetValue)
			{
				WantToLerp = false;
				ValueChanged();
			}
		}
	}
	
	void ValueChanged()
	{
		switch(TargetValue)
		{
		case 0:
			SelectedControlLabel.text = "(Buttons)";
			break;
		case 1:
			SelectedControlLabel.text = "(Joystick)";
			break;
		}
		
		PlayerPrefs.SetInt("ControlMethod", TargetValue);
		GamemodeManager.Instance.SelectedControlMethod = (TargetValue==1?GamemodeManager.ControlMethods.Joystick:GamemodeManager.ControlMethods.Buttons);
		GamemodeManager.Instance.UpdateControlMethod();
	}
}
