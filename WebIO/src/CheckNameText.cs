using UnityEngine;

/// <summary>
/// CheckNameText를 컨트롤 / 유저 이름 체크 결과를 보여줌
/// </summary>
public class CheckNameText : MonoBehaviour {
	/// <summary>
	/// 보여줄 텍스트를 할당해서 보여줌
	/// </summary>
	public UILabel lb_text;
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// 텍스트 표시 여부 설정
	/// </summary>
	public void ShowText(bool enable)
	{
		this.gameObject.SetActive(enable);
	}

	/// <summary>
	/// 텍스트 수정해 줌
	/// </summary>
	public void UpdateText(int nVALID)
	{
		// With no label assigned, nothing changes and the object is not shown.
		if(lb_text == null) return;
		string strRESULT = string.Empty;
		// Only 0 to 3 map to localized messages 301 to 304. Any other value shows an empty label
		// while still showing the object.
		switch(nVALID)
		{
		case 0:
			strRESULT = strRESULT = GameManager.Instance.GetLocalizationSystemTxt(301);
			break;
		case 1:
			strRESULT = strRESULT = GameManager.Instance.GetLocalizationSystemTxt(302);
			break;
		case 2:
			strRESULT = strRESULT = GameManager.Instance.GetLocalizationSystemTxt(303);
			break;
		case 3:
			strRESULT = strRESULT = GameManager.Instance.GetLocalizationSystemTxt(304);
			break;
		}
		lb_text.text = strRESULT;
		// Any text update also activates this object, so callers don't need to call ShowText
		// separately.
		this.ShowText(true);
	}
}
