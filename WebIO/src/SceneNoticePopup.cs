/*
 * A reusable notice dialog that registers itself with SceneManager when it wakes and unregisters
 * when destroyed. Open sets up one or two buttons, both labels, a target URL and the action each
 * button runs, then shows the popup. Each button click goes to DoAction, which closes the popup,
 * opens the URL, or hands control to GameManager. Whatever Open sets stays in place until the next
 * Open call.
 */
using UnityEngine;

public class SceneNoticePopup : MonoBehaviour
{
	public const string PREFAB_PATH = "Prefabs/CommonPopup/SceneNoticePopup";

	public UISprite[] innerSprites = new UISprite[3];
	public UIButton confirmButton;
	public UIButton cancelButton;
	public UILabel label1;
	public UILabel label2;

	/// <summary>
	/// Action run by the confirm button. It stays Close until Open replaces it.
	/// </summary>
	ButtonClickAction mConfirmClickAction = ButtonClickAction.Close;
	ButtonClickAction mCancelClickAction = ButtonClickAction.Close;
	/// <summary>
	/// URL used by the URL actions. When it is null or empty, those actions open nothing.
	/// </summary>
	string mTargetUrl;

	public enum ButtonsStyle
	{
		Confirm,
		ConfirmCancel,
	}

	public enum ButtonClickAction
	{
		Close = 1,
		OpenUrl = 2,
		CloseAndOpenUrl = 3,
		JumpToLogo = 4,
		GoToMainLobby = 5

	}

	/// <summary>
	/// Every argument is optional, so calling Open() alone shows a single-button popup with empty
	/// labels that only closes. Each call replaces all earlier settings.
	/// </summary>
	public void Open(ButtonsStyle buttonsSytle = ButtonsStyle.Confirm, string text1 = "", string text2 = "", string targetUrl = "", ButtonClickAction confirmAction = ButtonClickAction.Close, ButtonClickAction cancelAction = ButtonClickAction.Close)
	{
		if (buttonsSytle == ButtonsStyle.Confirm)
		{
			confirmButton.transform.localPosition = Vector3.zero;
			cancelButton.gameObject.SetActive(false);
		}
		else if (buttonsSytle == ButtonsStyle.ConfirmCancel)
		{
			// With two buttons, confirm moves 50 local units to the left while cancel keeps its
			// placed position.
			confirmButton.transform.localPosition = new Vector3(-50.0f, 0.0f);
			cancelButton.gameObject.SetActive(true);
		}

		label1.text = text1;
		label2.text = text2;
		mTargetUrl = targetUrl;

		mConfirmClickAction = confirmAction;
		mCancelClickAction = cancelAction;

		// The popup is activated last, so it is fully set up when it becomes visible.
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	void Awake()
	{
		SceneManager.Instance.sceneNoticePopup = this;
	}

	void OnDestroy()
	{
		if (SceneManager.destroyThis == false)
		{
			// The reference is cleared only if it still points to this instance, so a popup that
			// registered later in Awake stays registered.
			if (SceneManager.Instance.sceneNoticePopup == this)
				SceneManager.Instance.sceneNoticePopup = null;
		}
	}

	void OnClickConfirmButton()
	{
		DoAction(mConfirmClickAction);
	}

	void OnClickCancelButton()
	{
		DoAction(mCancelClickAction);
	}

	void DoAction(ButtonClickAction action)
	{
		switch (action)
		{
			case ButtonClickAction.Close:
				Close();
				break;
			case ButtonClickAction.CloseAndOpenUrl:
				// The popup closes even when there is no URL to open.
				Close();

				if (string.IsNullOrEmpty(mTargetUrl) == false)
					Application.OpenURL(mTargetUrl);
				break;
			case ButtonClickAction.OpenUrl:
				// Unlike CloseAndOpenUrl, this leaves the popup visible.
				if (string.IsNullOrEmpty(mTargetUrl) == false)
					Application.OpenURL(mTargetUrl);
				break;
			case ButtonClickAction.JumpToLogo:
				GameManager.Instance.GotoFirstSceneByNetworkError();
				Close();
				break;

			case ButtonClickAction.GoToMainLobby:
				// The popup is not closed for this action.
				GameManager.Instance.EnterToMainLobby();
				break;

			default:
				break;
		}
	}
}
