/*
 * Provides a general popup with a title, a message and zero, one or two buttons, each with
 * optional OK and cancel callbacks. OpenWarning and Open differ only in whether obj_Warning is
 * shown; both pass through SettingPopup, which fills in default button text, sets button
 * visibility, stores the callbacks and marks the popup as opened. OK, Cancel and Close each hide
 * the popup and clear its labels or callbacks before any callback runs.
 */
using UnityEngine;

public class DebugCommonPopup : MonoBehaviour
{
	public delegate void CallBackFunc ();

	// OpenWarning 의 buttonNum
	public enum PopupButtonType
	{
		/// <summary>
		/// Matches the buttonNum value 2 that SettingPopup treats as the two-button layout.
		/// </summary>
		OkCancel = 2,
	}
	
	public UILabel CommonPopupResult_Label;
	public UILabel CommonPopupTitle_Label;
	public UILabel Dual1Button_Label;
	public UILabel Dual2Button_Label;
	public UILabel OneButton_Label;

	public UIButton One_Button;
	public UIButton Dual1_Button;
	public UIButton Dual2_Button;
	
	public GameObject TopMostCollider;
	public GameObject obj_Warning;

	/// <summary>
	/// Replaced on every SettingPopup call, so only the callbacks from the most recent open can
	/// run.
	/// </summary>
	private CallBackFunc OkCallBackFunc;
	private CallBackFunc CancelCallBackFunc;
	
	private bool Opened;
	
	public bool isOpened
	{
		get { return Opened; }
	}

	void Awake ()
	{
		SoundManager.Instance.PlaySound (1000, 0, 1, false, 0, null);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}


	#region UI Callback Event

	public void OpenWarning (string sub_text, string text, string button1Text = "", string button2Text = "", int buttonNum = 1, CallBackFunc delOk = null, CallBackFunc delCancel = null)
	{
		if(obj_Warning)
		{
			obj_Warning.SetActive(true);
		}		
		SettingPopup (sub_text, text, button1Text, button2Text, buttonNum, delOk, delCancel);
	}

	public void Open (string sub_text, string text, string button1Text = "", string button2Text = "", int buttonNum = 1, CallBackFunc delOk = null, CallBackFunc delCancel = null)
	{
		if(obj_Warning)
		{
			obj_Warning.SetActive(false);
		}		
		SettingPopup (sub_text, text, button1Text, button2Text, buttonNum, delOk, delCancel);
	}

	/// <summary>
	/// An empty button text is replaced with localized defaults. A buttonNum other than 0, 1 or 2
	/// leaves the buttons as they were from the last open.
	/// </summary>
	void SettingPopup (string sub_text, string text, string button1Text = "", string button2Text = "", int buttonNum = 1, CallBackFunc delOk = null, CallBackFunc delCancel = null)
	{
		if (button1Text == string.Empty)
		{
			button1Text = GameManager.Instance.GetLocalizationSystemTxt (1619);
		}

		if (button2Text == string.Empty)
		{
			button2Text = GameManager.Instance.GetLocalizationSystemTxt (1620);
		}

		gameObject.SetActive (true);

		if (CommonPopupTitle_Label)
		{
			CommonPopupTitle_Label.text = sub_text;
		}
		CommonPopupResult_Label.text = text;
		
		if (buttonNum == 1)
		{
			One_Button.gameObject.SetActive(true);
			Dual1_Button.gameObject.SetActive(false);
			Dual2_Button.gameObject.SetActive(false);

			// The Dual1 label is also set in one-button mode, so it already holds button1Text if
			// the layout switches later.
			Dual1Button_Label.text = button1Text;
			OneButton_Label.text = button1Text;
		}
		else if (buttonNum == 2)
		{
			One_Button.gameObject.SetActive(false);
			Dual1_Button.gameObject.SetActive(true);
			Dual2_Button.gameObject.SetActive(true);
			
			Dual1Button_Label.text = button1Text;
			Dual2Button_Label.text = button2Text;
		}
		else if (buttonNum == 0)
		{
			One_Button.gameObject.SetActive(false);
			Dual1_Button.gameObject.SetActive(false);
			Dual2_Button.gameObject.SetActive (false);
		}
		
		OkCallBackFunc = delOk;
		CancelCallBackFunc = delCancel;
		
		Opened = true;
	}

	public void SetText(string text)
	{
		CommonPopupResult_Label.text = text;
	}

	void OK ()
	{
		// While a tutorial is running, OK only acts if the category is MULTIDECK or
		// Progress(false) returns true.
		if( TutorialManager.Instance.isRunning() == true && Tutorial.Instance.category != Tutorial.Category.MULTIDECK && Tutorial.Instance.Progress( false ) == false )
		{
			return;
		}
		gameObject.SetActive (false);

		if( CommonPopupTitle_Label )
		{
			CommonPopupTitle_Label.text = string.Empty;
		}
		
		CommonPopupResult_Label.text = string.Empty;
		
		// The callback runs after the labels and Opened are cleared, so a callback that opens the
		// popup again leaves it open.
		Opened = false;
		if (OkCallBackFunc != null)
		{
			OkCallBackFunc ();
		}			
	}

	void Cancel ()
	{
		gameObject.SetActive(false);
		
		if (CommonPopupTitle_Label)
		{
			CommonPopupTitle_Label.text = string.Empty;
		}
		
		CommonPopupResult_Label.text = string.Empty;
		
		OkCallBackFunc = null;
		// Both callbacks are cleared before cancelFunc runs, so a cancel callback that opens a new
		// popup keeps the new callbacks it sets.
		CallBackFunc cancelFunc = CancelCallBackFunc;
		CancelCallBackFunc = null;
		Opened = false;
		if (cancelFunc != null)
		{			
			cancelFunc ();
		}			
	}
	
	/// <summary>
	/// Hides the popup and drops both callbacks without calling either of them.
	/// </summary>
	void Close ()
	{
		OkCallBackFunc = null;
		CancelCallBackFunc = null;
		gameObject.SetActive (false);
		Opened = false;
	}

	#endregion UI Callback Event
	
	
}
