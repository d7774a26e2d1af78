using UnityEngine;

/// <summary>
/// Types a label's text in, one character after another, over duration seconds. Reset takes the
/// label's current text as the line to type and starts again from an empty label.
/// </summary>
public class UILableTween : UITweener
{
	private UILabel mLabel;
	private string fullText = string.Empty;

	public new void Reset()
	{
		if (mLabel == null)
			mLabel = GetComponent<UILabel>();
		if (mLabel != null)
			fullText = mLabel.text;

		Play(true);
		base.Reset();
	}

	protected override void OnUpdate(float factor)
	{
		if (mLabel == null || fullText == null)
			return;

		int count = Mathf.Clamp(Mathf.RoundToInt(fullText.Length * factor), 0, fullText.Length);
		mLabel.text = fullText.Substring(0, count);
	}
}
