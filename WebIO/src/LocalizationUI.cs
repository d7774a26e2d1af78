using UnityEngine;

/// <summary>
/// Puts a UI label's text through the UI localisation table. The key is what the label holds
/// when it first wakes, unless one is set. A screen that writes its own text turns the component
/// off first, and turning it on again brings the table text back.
/// </summary>
public class LocalizationUI : MonoBehaviour
{
	public string key = string.Empty;

	private UILabel label;

	void Awake()
	{
		label = GetComponent<UILabel>();
		if (string.IsNullOrEmpty(key) && label != null)
			key = label.text;
	}

	void OnEnable()
	{
		if (label != null && string.IsNullOrEmpty(key) == false)
			label.text = GameManager.Instance.GetLocalizationUITxt(key);
	}
}
