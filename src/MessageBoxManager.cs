/*
 * Drives one shared message box. MoveIn fills the text and buttons, switches the panel on and
 * scales it in without delay. Closing scales the panel out and records the real time, and Update
 * switches it off once the shrink time has passed. canBeClosed sets both the OK button's
 * visibility and whether the close handler acts, so a box opened with it false stays up until
 * SetCanBeClosed(true) is called.
 */
using UnityEngine;

/// <summary>
/// The popup message box of both scenes: a message, an OK button shown while the box can be
/// closed, and an optional second (cancel) button. A Quit box's OK button quits the game.
/// </summary>
public class MessageBoxManager : MonoBehaviour
{
	private MenuPopupTweener panelMessageBox;
	private GameObject panelMessageBoxObj;
	private UILabel lblMessageBoxText;
	private GameObject btnMessageBoxOK;
	private UILabel lblMessageBoxOK;
	private GameObject btnMessageBoxCancel;
	private UILabel lblMessageBoxCancel;
	
	private MessageBoxType messageBoxType;
	private bool isActive = false;
	private bool canBeClosed = false;
	private bool isAdAvailable = false;
	private float closeTime;
	
	void Awake()
	{
		panelMessageBoxObj = GameObject.Find("panelMessageBox");
		panelMessageBox = panelMessageBoxObj.GetComponent<MenuPopupTweener>();
		lblMessageBoxText = GameObject.Find("lblMessageBoxText").GetComponent<UILabel>();
		btnMessageBoxOK = GameObject.Find("btnMessageBoxOK");
		lblMessageBoxOK = GameObject.Find("lblMessageBoxOK").GetComponent<UILabel>();
		btnMessageBoxCancel = GameObject.Find("btnMessageBoxCancel");
		lblMessageBoxCancel = GameObject.Find("lblMessageBoxCancel").GetComponent<UILabel>();
		
		// The panel starts switched off and MoveIn switches it on. GameObject.Find only finds
		// active objects, so the panel must be active in the scene for this lookup to work.
		panelMessageBoxObj.SetActive(false);
	}
	
	void Update()
	{
		// Switch the panel off once its shrink animation is over
		if (!isActive && panelMessageBoxObj.activeSelf && Time.realtimeSinceStartup - closeTime > MenuGlobals.menuButtonMoveOutTime)
		{
			panelMessageBoxObj.SetActive(false);
		}
	}
	
	public void MoveIn(MessageBoxType type, string message, string buttonText)
	{
		// Short form: one OK button, closable, no ad.
		MoveIn(type, message, buttonText, false, true, false);
	}
	
	public void MoveIn(MessageBoxType type, string message, string buttonText, bool hasSecondButton, bool canBeClosed, bool isAdAvailable)
	{
		messageBoxType = type;
		this.isAdAvailable = isAdAvailable;
		isActive = true;
		
		lblMessageBoxText.text = message;
		lblMessageBoxOK.text = buttonText;
		lblMessageBoxCancel.text = LanguageHelper.GetMessageBoxCancelText();
		btnMessageBoxCancel.SetActive(hasSecondButton);
		SetOKButtonActive(canBeClosed);
		// Both settings come from the same argument here, but SetOKButtonActive and SetCanBeClosed
		// can change them separately later.
		SetCanBeClosed(canBeClosed);
		
		panelMessageBoxObj.SetActive(true);
		// The box pops up at once, whatever delay the last menu animation set
		MenuGlobals.menuButtonGlobalDelay = 0.0f;
		panelMessageBox.MoveIn();
	}
	
	public bool IsActive()
	{
		return isActive;
	}
	
	public bool CanBeClosed()
	{
		return canBeClosed;
	}
	
	public void OnMessageBoxCloseClicked()
	{
		// A box that cannot be closed ignores the request, so isActive stays true and Update
		// leaves the panel on.
		if (!canBeClosed) return;
		
		isActive = false;
		closeTime = Time.realtimeSinceStartup;
		MenuGlobals.menuButtonGlobalDelay = 0.0f;
		panelMessageBox.MoveOut();
	}
	
	public void OnMessageBoxOKClicked()
	{
		// A Quit box quits instead of closing. If ads were allowed, at most one cached
		// interstitial is shown first, trying the first ad network and then the second.
		if (messageBoxType == MessageBoxType.Quit)
		{
			if (isAdAvailable)
			{
				if (TPChartboostManager.HasCachedInterstitial())
				{
					TPChartboostManager.DisplayAd();
				}
				else if (TPAdmobManager.HasCachedInsterstitial())
				{
					TPAdmobManager.ShowInterstitial();
				}
			}
			Application.Quit();
		}
		else
		{
			OnMessageBoxCloseClicked();
		}
	}
	
	public void SetMessage(string message)
	{
		lblMessageBoxText.text = message;
	}
	
	public void SetOKButtonActive(bool active)
	{
		btnMessageBoxOK.SetActive(active);
	}
	
	public void SetCanBeClosed(bool canBeClosed)
	{
		this.canBeClosed = canBeClosed;
	}
}
