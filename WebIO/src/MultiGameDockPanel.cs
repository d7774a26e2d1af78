/*
 * Runs the in-match dock for multiplayer games: preset buttons, an emoticon picker and display, a
 * camera zoom button and a message popup. A preset click disables the chosen button and sends the
 * index through MultiGameManager. OnDestroy saves and requests the active preset unless a manager
 * is being destroyed or a big-match replay is playing. Emoticons from either side hide 3 seconds
 * after being shown, and only the local player's pick is sent. The timed message popup counts down
 * in real time and closes itself at zero.
 */
using UnityEngine;

public class MultiGameDockPanel : MonoBehaviour 
{
	public UILabel[] presetLabel;
	public UIButton[] presetButton;
	public UISprite[] imoticonSprite;
	public UILabel[] imoticonLabel;
	public UILabel cameraButtonLable;
	public GameObject imoticonCandidatePopupObj;
	public UISprite myImoticonSprite;
	public UISprite enemyImoticonSprite;
	public UILabel myImoticonLabel;
	public UILabel enemyImoticonLabel;
	public GameObject messagePopupObj;
	public GameObject messageNormalPopupObj;
	public UILabel messageNormalPopupLabel;
	public GameObject messageTimePopupObj;
	public UILabel messageTimePopupLabel;
	public UILabel messageTimePopupTimeLabel;
	
	/// <summary>
	/// -1 means nothing has been shown yet. Update checks expiry only once a start time of 0 or
	/// more has been set.
	/// </summary>
	private float myImoticonStartTime = -1f;
	private float enemyImoticonStartTime = -1f;
	
	/// <summary>
	/// An absolute Time.realtimeSinceStartup deadline, so the countdown ignores time scale.
	/// </summary>
	private float messageTimePopupDestTime = -1f;

	/// <summary>
	/// Entry i pairs with imoticonSprite[i] and imoticonLabel[i]. Both ShowMyImoticon and
	/// ShowEnemyImoticon index into it.
	/// </summary>
	private string[] imoticonText = {"크하하", "흑흑", "부르르~", "메롱~", "휴우~", "하이~", "최고!!", "우~~", "헉!!", "하암~"};
	
	void Start () 
	{
		CloseImoticonCandidatePopup();
		CloseMessagePopup();
		
		myImoticonSprite.gameObject.SetActive(false);
		enemyImoticonSprite.gameObject.SetActive(false);
		myImoticonLabel.gameObject.SetActive(false);
		enemyImoticonLabel.gameObject.SetActive(false);
		
		UpdatePresetName();
		// Disables the button of TacticsManager's active preset, so the current preset cannot be
		// clicked again.
		UpdateButtonEnable(TacticsManager.Instance.myActivePresetIndex);
		
		if( GameManager.Instance.zoomCameraController != null) {
			int cameraZoomType   = GameManager.Instance.zoomCameraController.GetCameraZoomType();
			UpdateCameraButton( cameraZoomType);
		}
		
		// Fills the picker labels, so imoticonLabel and imoticonText each need at least 10
		// entries.
		for( int i = 0 ; i < 10 ; ++i) {
			imoticonLabel[i].text = imoticonText[i];
		}
	}
	
	void OnDestroy() {
		// The save and the request run only on a normal teardown. They are skipped when either
		// manager flags destroyThis or a big-match replay is running.
		if( GameManager.destroyThis == false && MultiGameManager.destroyThis == false && MultiGameManager.IsBigMatchReplay() == false) {
			TacticsManager.Instance.SaveActivePreset( GameManager.Instance.myTeamFormation.v, TacticsManager.Instance.myActivePresetIndex);
			NetManager.Instance.ChangeActivePresetRequest( null, GameManager.Instance.myTeamFormation.v, TacticsManager.Instance.myActivePresetIndex);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( myImoticonStartTime >= 0f) {
			// Hides 3 s after the start time. Time.time follows the game's time scale, unlike the
			// popup countdown.
			if( myImoticonStartTime + 3f < Time.time) {
				myImoticonSprite.gameObject.SetActive(false);
				myImoticonLabel.gameObject.SetActive(false);
			}
		}	
		
		if( enemyImoticonStartTime >= 0f) {
			if( enemyImoticonStartTime + 3f < Time.time) {
				enemyImoticonSprite.gameObject.SetActive(false);
				enemyImoticonLabel.gameObject.SetActive(false);
			}
		}
		
		if( messagePopupObj.activeSelf && messageTimePopupObj.activeSelf) {
			// The shown value is truncated to whole seconds, so 2.7 s left shows 2. The popup
			// closes once leftTime is 0 or less.
			float leftTime = messageTimePopupDestTime - Time.realtimeSinceStartup;
			float showTime = Mathf.Max( 0f, leftTime);
			messageTimePopupTimeLabel.text = ((int)showTime).ToString();
			
			if( leftTime <= 0f) {
				CloseMessagePopup();
			}
		}
	}
	
	public void OpenMessageNormalPopup( string msg) {
		Vector3 p = messagePopupObj.transform.localPosition;
		// z is reset to -800 on every open, while x and y are kept.
		p.z = -800f;
		messagePopupObj.transform.localPosition = p;
		messagePopupObj.SetActive(true);
		messageNormalPopupObj.SetActive(true);
		messageNormalPopupLabel.text = msg;
		// Only one of the normal and timed sub-popups is active at a time. Update's countdown runs
		// only while the timed one is active.
		messageTimePopupObj.SetActive(false);
	}
	
	public void OpenMessageTimePopup( string msg, float setTime) {
		Vector3 p = messagePopupObj.transform.localPosition;
		p.z = -800f;
		messagePopupObj.transform.localPosition = p;
		messagePopupObj.SetActive(true);
		messageTimePopupObj.SetActive(true);
		messageTimePopupLabel.text = msg;
		messageTimePopupTimeLabel.text = ((int)setTime).ToString();
		// For example, setTime 10 at realtime 100 gives a deadline of 110. The label starts at 10
		// and Update counts it down.
		messageTimePopupDestTime = Time.realtimeSinceStartup + setTime;
		messageNormalPopupObj.SetActive(false);
	}
	
	public void CloseMessagePopup() {
		// Only the parent is hidden. The sub-popup states stay as they are until the next Open
		// call sets them.
		messagePopupObj.SetActive(false);
	}
	
	public void OpenImoticonCandidatePopup() {
		imoticonCandidatePopupObj.SetActive(true);
	}
	
	public void CloseImoticonCandidatePopup() {
		imoticonCandidatePopupObj.SetActive(false);
	}
	
	void ClickCameraButton() 
	{
		if( GameManager.Instance.zoomCameraController != null) {
			// The controller returns the new zoom type, and that value drives the button label.
			int cameraZoomType = GameManager.Instance.zoomCameraController.ChangeCameraZoomForMultiGame();	
			UpdateCameraButton( cameraZoomType);
		}
	}
	
	/// <summary>
	/// Any type other than the three listed leaves the label unchanged.
	/// </summary>
	void UpdateCameraButton( int cameraType) {
		if( GameManager.Instance.zoomCameraController != null) {
			if( cameraType == (int)ZoomCameraController.CameraZoomType.CAMERA_TYPE_1) {
				cameraButtonLable.text = "카메라 좁게";
			}
			else if( cameraType == (int)ZoomCameraController.CameraZoomType.CAMERA_TYPE_2) {
				cameraButtonLable.text = "카메라 보통";
			}
			else if( cameraType == (int)ZoomCameraController.CameraZoomType.CAMERA_TYPE_3) {
				cameraButtonLable.text = "카메라 넓게";
			}
		}	
	}
	
	void ClickImoticonPopupButton() {
		if( imoticonCandidatePopupObj.activeSelf) {
			CloseImoticonCandidatePopup();
		}
		else {
			OpenImoticonCandidatePopup();
		}
	}
	
	void ClickPresetButton1() {
		ChangePreset( 0);
	}

	void ClickPresetButton2() {
		ChangePreset( 1);
	}

	void ClickPresetButton3() {
		ChangePreset( 2);
	}

	void ClickPresetButton4() {
		ChangePreset( 3);
	}

	void ClickPresetButton5() {
		ChangePreset( 4);
	}
	
	void ChangePreset( int index)
	{
		// The button state changes locally before the index is sent, with no check against the
		// current preset.
		UpdateButtonEnable( index);
		
		MultiGameManager.Instance.SendActivePreset( index);
	}

	
	void ClickImoticon1() {
		ClickShowImoticon( 0);
	}
	
	void ClickImoticon2() {
		ClickShowImoticon( 1);
	}
	
	void ClickImoticon3() {
		ClickShowImoticon( 2);
	}
	
	void ClickImoticon4() {
		ClickShowImoticon( 3);
	}
	
	void ClickImoticon5() {
		ClickShowImoticon( 4);
	}
	
	void ClickImoticon6() {
		ClickShowImoticon( 5);
	}
	
	void ClickImoticon7() {
		ClickShowImoticon( 6);
	}
	
	void ClickImoticon8() {
		ClickShowImoticon( 7);
	}
	
	void ClickImoticon9() {
		ClickShowImoticon( 8);
	}
	
	void ClickImoticon10() {
		ClickShowImoticon( 9);
	}
	
	/// <summary>
	/// Picker handlers are numbered from one and indexes from zero, so ClickImoticon3 shows index
	/// 2.
	/// </summary>
	void ClickShowImoticon( int index) {
		ShowMyImoticon( index);
		CloseImoticonCandidatePopup();
	}
	
	public void ShowMyImoticon( int index) {
		// An out-of-range index or a missing sprite entry does nothing, and nothing is sent.
		if( imoticonSprite != null && index >= 0 && index < imoticonSprite.Length && imoticonSprite[index] != null) {
			myImoticonSprite.gameObject.SetActive(true);
			myImoticonSprite.spriteName = imoticonSprite[index].spriteName;
			myImoticonSprite.MakePixelPerfect();
			myImoticonStartTime = Time.time;
			myImoticonLabel.text = imoticonText[index];
			myImoticonLabel.gameObject.SetActive(true);
			
			MultiGameManager.Instance.SendImoticon( index);
		}
	}
	
	public void ShowEnemyImoticon( int index) {
		// Same display as ShowMyImoticon, but nothing is sent through MultiGameManager.
		if( imoticonSprite != null && index >= 0 && index < imoticonSprite.Length && imoticonSprite[index] != null) {
			enemyImoticonSprite.gameObject.SetActive(true);
			enemyImoticonSprite.spriteName = imoticonSprite[index].spriteName;
			enemyImoticonSprite.MakePixelPerfect();
			enemyImoticonStartTime = Time.time;
			enemyImoticonLabel.text = imoticonText[index];
			enemyImoticonLabel.gameObject.SetActive(true);
		}	
	}
	
	void UpdateButtonEnable( int index)
	{
		// An out-of-range index leaves every button as it was. Otherwise only the chosen button is
		// disabled.
		if( index >= 0 && index < presetButton.Length) {
			for( int i=0 ; i<presetButton.Length ; ++i) {
				if( index == i) {
					presetButton[i].isEnabled = false;
				}
				else {
					presetButton[i].isEnabled = true;
				}
			}
		}
	}
	
	void UpdatePresetName() 
	{
		// Fixed at five, matching the five preset click handlers, so presetLabel needs at least 5
		// entries.
		for( int i=0 ; i<5 ; ++i) {
			presetLabel[i].text = TacticsManager.Instance.GetPresetName( i, true);
		}
	}
}
