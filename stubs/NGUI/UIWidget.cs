// Stand-in for the NGUI kit's widgets (UIWidget, UISprite, UILabel, UITexture) and the atlas and
// font they name: each holds what is set on it and draws nothing. Also the kit's local extras on
// widgets: SetFadeAlpha/StopFadeAlpha/IsFadeAlpha, UISprite.SetAnim and UILabel.Effect.Outline2.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}

public class UIFont : MonoBehaviour
{
	public enum SymbolStyle
	{
		None,
	}

	int m_Size = 20;
	Font m_DynamicFont;

	/// <summary>
	/// Height of a line in pixels.
	/// </summary>
	public int size { get { return m_Size; } }

	public Font dynamicFont { get { return m_DynamicFont; } }

	/// <summary>
	/// Size of the printed text in lines of this font: a wide (CJK) character is one line high
	/// and as wide, any other half as wide. With encoding, [rrggbb] and [-] colour codes take no
	/// room.
	/// </summary>
	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		return Measure(text, encoding);
	}

	static internal Vector2 Measure(string text, bool encoding)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;

		float width = 0f, lineWidth = 0f;
		int lines = 1;

		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];

			if (c == '\n')
			{
				++lines;
				lineWidth = 0f;
				continue;
			}
			if (encoding && c == '[')
			{
				int end = text.IndexOf(']', i);
				if (end == i + 2 && text[i + 1] == '-' || end == i + 7)
				{
					i = end;
					continue;
				}
			}
			lineWidth += (c >= 0x1100) ? 1f : 0.5f;
			width = Mathf.Max(width, lineWidth);
		}
		return new Vector2(width, lines);
	}
}

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		Top,
		Left,
		Center,
		Right,
		Bottom,
	}

	public delegate void OnFadeFinished(UIWidget widget);

	Color m_Color = Color.white;
	Pivot m_Pivot = Pivot.Center;
	int m_Depth;

	bool m_Fading;
	float m_FadeFrom, m_FadeTo, m_FadeTime, m_FadeStart;
	OnFadeFinished m_OnFadeFinished;

	public Color color { get { return m_Color; } set { m_Color = value; } }

	public float alpha
	{
		get { return m_Color.a; }
		set { Color c = m_Color; c.a = value; m_Color = c; }
	}

	public Pivot pivot { get { return m_Pivot; } set { m_Pivot = value; } }

	public int depth { get { return m_Depth; } set { m_Depth = value; } }

	public Transform cachedTransform { get { return transform; } }

	public GameObject cachedGameObject { get { return gameObject; } }

	/// <summary>
	/// Size of the widget before its transform's scale: one by one, except for labels.
	/// </summary>
	public virtual Vector3 relativeSize { get { return Vector3.one; } }

	/// <summary>
	/// Where the pivot sits on the widget, from (0, 0) at the top left to (1, 1) at the bottom
	/// right.
	/// </summary>
	internal Vector2 pivotOffset
	{
		get
		{
			switch (m_Pivot)
			{
				case Pivot.Top:		return new Vector2(0.5f, 0f);
				case Pivot.Left:	return new Vector2(0f, 0.5f);
				case Pivot.Right:	return new Vector2(1f, 0.5f);
				case Pivot.Bottom:	return new Vector2(0.5f, 1f);
				default:			return new Vector2(0.5f, 0.5f);
			}
		}
	}

	/// <summary>
	/// Moves the widget onto whole pixels.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y), Mathf.RoundToInt(pos.z));
	}

	/// <summary>
	/// After delay seconds, takes alpha from its value then to toAlpha over fadeTime seconds, then
	/// calls onFinished.
	/// </summary>
	public void SetFadeAlpha(float toAlpha, float fadeTime, float delay, OnFadeFinished onFinished = null)
	{
		m_FadeFrom = alpha;
		m_FadeTo = toAlpha;
		m_FadeTime = fadeTime;
		m_FadeStart = Time.time + delay;
		m_OnFadeFinished = onFinished;
		m_Fading = true;
	}

	/// <summary>
	/// Ends a fade without its callback and sets alpha.
	/// </summary>
	public void StopFadeAlpha(float alpha)
	{
		m_Fading = false;
		this.alpha = alpha;
	}

	public bool IsFadeAlpha()
	{
		return m_Fading;
	}

	protected virtual void Update()
	{
		if (m_Fading == false) return;

		float t = Time.time - m_FadeStart;
		if (t < 0f) return;

		float f = (m_FadeTime > 0f) ? Mathf.Clamp01(t / m_FadeTime) : 1f;
		alpha = Mathf.Lerp(m_FadeFrom, m_FadeTo, f);

		if (f >= 1f)
		{
			m_Fading = false;
			if (m_OnFadeFinished != null) m_OnFadeFinished(this);
		}
	}
}

public class UISprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
	}

	UIAtlas m_Atlas;
	string m_SpriteName;
	float m_FillAmount = 1f;
	Type m_Type = Type.Simple;

	string[] m_AnimNames;
	float m_AnimFrameTime, m_AnimStart;

	public UIAtlas atlas { get { return m_Atlas; } set { m_Atlas = value; } }

	public string spriteName { get { return m_SpriteName; } set { m_SpriteName = value; } }

	public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

	public Type type { get { return m_Type; } set { m_Type = value; } }

	/// <summary>
	/// Shows the sprites of names in turn, each for frameTime seconds, looping.
	/// </summary>
	public void SetAnim(string[] names, float frameTime)
	{
		m_AnimNames = names;
		m_AnimFrameTime = frameTime;
		m_AnimStart = Time.time;
		if (names != null && names.Length > 0) spriteName = names[0];
	}

	protected override void Update()
	{
		base.Update();

		if (m_AnimNames == null || m_AnimNames.Length == 0 || m_AnimFrameTime <= 0f) return;

		int frame = Mathf.FloorToInt((Time.time - m_AnimStart) / m_AnimFrameTime);
		spriteName = m_AnimNames[frame % m_AnimNames.Length];
	}
}

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
		Outline2,
	}

	string m_Text = "";
	UIFont m_Font;
	int m_LineWidth;
	Effect m_EffectStyle = Effect.None;
	Color m_EffectColor = Color.black;
	Vector2 m_EffectDistance = new Vector2(1f, 1f);

	public string text { get { return m_Text; } set { m_Text = value ?? ""; } }

	public UIFont font { get { return m_Font; } set { m_Font = value; } }

	/// <summary>
	/// Width in pixels that lines wrap at; 0 means no wrapping.
	/// </summary>
	public int lineWidth { get { return m_LineWidth; } set { m_LineWidth = value; } }

	public Effect effectStyle { get { return m_EffectStyle; } set { m_EffectStyle = value; } }

	public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }

	public Vector2 effectDistance { get { return m_EffectDistance; } set { m_EffectDistance = value; } }

	/// <summary>
	/// The printed size of the text in lines of the font, wrapped at lineWidth.
	/// </summary>
	public override Vector3 relativeSize
	{
		get
		{
			Vector2 size = UIFont.Measure(m_Text, true);
			float fontSize = (m_Font != null) ? m_Font.size : 20f;

			if (m_LineWidth > 0 && size.x * fontSize > m_LineWidth)
			{
				float wrap = m_LineWidth / fontSize;
				size.y += Mathf.CeilToInt(size.x / wrap) - 1;
				size.x = wrap;
			}
			return new Vector3(Mathf.Max(size.x, 1f), Mathf.Max(size.y, 1f), 1f);
		}
	}
}

public class UITexture : UIWidget
{
	Texture m_MainTexture;
	Material m_Material;

	public Texture mainTexture { get { return m_MainTexture; } set { m_MainTexture = value; } }

	public Material material { get { return m_Material; } set { m_Material = value; } }
}
