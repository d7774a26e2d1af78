// Stand-in for the NGUI kit's controls: UIButton, UIButtonMessage, UIButtonScale, UICheckbox,
// UIInput and UISlider. They act on the messages the kit's UI camera sends (OnClick, OnSelect,
// OnInput) and call their targets by name through SendMessage. Also the kit's local extras
// UIButtonMessage.blockSendClickMessage and UICheckbox.SetCheckAndNoNotify.
using UnityEngine;

/// <summary>
/// A button is enabled while its collider is (a button without a collider keeps the flag
/// itself); a disabled one shows its widget in grey.
/// </summary>
public class UIButton : MonoBehaviour
{
	bool m_IsEnabled = true;
	bool m_ColorTaken;
	Color m_DefaultColor = Color.white;

	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return (col != null) ? col.enabled : m_IsEnabled;
		}
		set
		{
			bool was = isEnabled;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			m_IsEnabled = value;
			if (was != value) UpdateColor(value, false);
		}
	}

	/// <summary>
	/// Gives the button's widget its own colour, or grey when shouldBeEnabled is false. Colours
	/// change at once, so immediate changes nothing.
	/// </summary>
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		UIWidget widget = gameObject.GetComponentInChildren<UIWidget>();
		if (widget == null) return;

		if (m_ColorTaken == false)
		{
			m_DefaultColor = widget.color;
			m_ColorTaken = true;
		}
		widget.color = shouldBeEnabled ? m_DefaultColor : Color.gray;
	}
}

/// <summary>
/// On a click, calls functionName on target (or on its own object), with the object clicked.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
	}

	/// <summary>
	/// While set, clicks send nothing (set during scene changes and network errors).
	/// </summary>
	static public bool blockSendClickMessage = false;

	public GameObject target;

	public string functionName;

	public Trigger trigger = Trigger.OnClick;

	void OnClick()
	{
		if (enabled == false || blockSendClickMessage || trigger != Trigger.OnClick || string.IsNullOrEmpty(functionName)) return;

		GameObject go = (target != null) ? target : gameObject;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>
/// Scales its button on hover and press; with no pointer here it holds only its enabled state.
/// </summary>
public class UIButtonScale : MonoBehaviour
{
}

/// <summary>
/// A click flips isChecked; a change of isChecked calls OnActivate(bool) on the checkbox's object.
/// </summary>
public class UICheckbox : MonoBehaviour
{
	bool m_Checked;

	public bool isChecked
	{
		get { return m_Checked; }
		set
		{
			if (m_Checked == value) return;

			m_Checked = value;
			gameObject.SendMessage("OnActivate", value, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Sets the state without calling the handlers.
	/// </summary>
	public void SetCheckAndNoNotify(bool state)
	{
		m_Checked = state;
	}

	void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}
}

/// <summary>
/// A text field: while selected, the text typed (OnInput) goes through validator into text;
/// Enter hands text to onSubmit. defaultText shows on the label while text is empty.
/// </summary>
public class UIInput : MonoBehaviour
{
	public delegate char Validator(string currentText, char nextChar);

	public delegate void OnSubmit(string inputString);

	public UILabel label;

	public Validator validator;

	public OnSubmit onSubmit;

	string m_Text = "";
	string m_DefaultText = "";
	bool m_Selected;

	public string text
	{
		get { return m_Text; }
		set
		{
			m_Text = value ?? "";
			if (label != null) label.text = (m_Text.Length == 0 && !m_Selected) ? m_DefaultText : m_Text;
		}
	}

	public string defaultText
	{
		get { return m_DefaultText; }
		set { m_DefaultText = value ?? ""; text = m_Text; }
	}

	public bool selected { get { return m_Selected; } }

	void OnSelect(bool isSelected)
	{
		m_Selected = isSelected;
		text = m_Text;
	}

	void OnInput(string input)
	{
		if (m_Selected == false || enabled == false) return;

		string s = m_Text;
		foreach (char c in input)
		{
			if (c == '\b')
			{
				if (s.Length > 0) s = s.Substring(0, s.Length - 1);
			}
			else if (c == '\r' || c == '\n')
			{
				text = s;
				if (onSubmit != null) onSubmit(s);
				return;
			}
			else
			{
				char ch = (validator != null) ? validator(s, c) : c;
				if (ch != 0) s += ch;
			}
		}
		text = s;
	}
}

/// <summary>
/// A bar: sliderValue (0 to 1) stretches foreground across the width it had at the first set.
/// </summary>
public class UISlider : MonoBehaviour
{
	public Transform foreground;

	float m_Value = 1f;
	Vector3 m_FullSize = Vector3.zero;

	public float sliderValue
	{
		get { return m_Value; }
		set
		{
			m_Value = Mathf.Clamp01(value);
			if (foreground == null) return;

			if (m_FullSize == Vector3.zero) m_FullSize = foreground.localScale;
			foreground.localScale = new Vector3(m_FullSize.x * m_Value, m_FullSize.y, m_FullSize.z);
		}
	}
}
