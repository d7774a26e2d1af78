/*
 * Shows a tooltip sized to its text in one of two frames. OpenTooltip measures the label, then
 * either stretches one background (NONE, SMALL) or builds a nine-part frame with an arrow on the
 * side named by the Align value, splitting that side into two pieces around the arrow. Each frame
 * is laid out from its top-left corner with y going down, then offset so its center sits on this
 * object's origin. CloseTooltip only hides the object, and the next OpenTooltip redoes the whole
 * layout.
 */
using UnityEngine;

public class MultiSetDeckTooltip : MonoBehaviour
{
	/// <summary>
	/// NONE and SMALL use the type1 frame with different padding; LEFT, RIGHT, TOP and BOTTOM use
	/// the type2 frame with the arrow on that side.
	/// </summary>
	public enum Align
	{
		NONE,
		LEFT,
		RIGHT,
		TOP,
		BOTTOM,
		SMALL,
	}

	// Common
	public GameObject parentObj;

	/// <summary>
	/// Single-background frame; its background sprite is scaled to the padded text size.
	/// </summary>
	public GameObject type1Obj;
	public UISprite type1BgSprite;
	public UISprite type1NameSprite;
	public UILabel 	type1Label;

	/// <summary>
	/// Nine-part frame: four corners, four edges and a stretched center, plus one arrow per side;
	/// the sprites ending in 2 are the second piece of whichever edge holds the arrow.
	/// </summary>
	public GameObject type2Obj;
	public UISprite type2BaseLeftSprite;
	public UISprite type2BaseLeftTopSprite;
	public UISprite type2BaseLeftBottomSprite;
	public UISprite type2BaseCenterSprite;
	public UISprite type2BaseTopSprite;
	public UISprite type2BaseBottomSprite;
	public UISprite type2BaseRightSprite;
	public UISprite type2BaseRightTopSprite;
	public UISprite type2BaseRightBottomSprite;
	public UISprite type2LeftArrowSprite;
	public UISprite type2TopArrowSprite;
	public UISprite type2RightArrowSprite;
	public UISprite type2BottomArrowSprite;
	public UISprite type2NameSprite;
	public UILabel 	type2Label;
	public UISprite type2BaseLeftSprite2;
	public UISprite type2BaseRightSprite2;
	public UISprite type2BaseTopSprite2;
	public UISprite type2BaseBottomSprite2;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Exactly one of type1Obj and type2Obj is left active, and which frame sprites are on depends
	/// only on align, so a later call with another align fully replaces the previous layout.
	/// </summary>
	public void OpenTooltip(string text, Align align)
	{
		if (align == Align.NONE)
		{
			type1Obj.SetActive(true);
			type2Obj.SetActive(false);

			type1Label.text = text;
			// Multiplying the printed size by font.size gives the text extent in the units used
			// for the positions and scales below; the padding is then added around it.
			Vector2 labelSize = type1Label.font.CalculatePrintedSize(type1Label.text, false, UIFont.SymbolStyle.None) * type1Label.font.size;
			float sizeX = labelSize.x + 45f;
			float sizeY = labelSize.y + 50f;
			// For a 200 by 40 label, sizeX is 245 and sizeY is 90, so the frame's top-left goes to
			// (-122.5, 45) and its center lands on the origin.
			type1Obj.transform.localPosition = new Vector3(-sizeX * 0.5f, sizeY * 0.5f, 0);
			type1Label.transform.localPosition = new Vector3(29f, -42f, 0);
			type1NameSprite.transform.localPosition = new Vector3(58f, -6f, 1f);
			type1BgSprite.transform.localScale = new Vector3(sizeX, sizeY, 1);
		}
		else if (align == Align.SMALL)
		{
			type1Obj.SetActive(true);
			type2Obj.SetActive(false);

			type1Label.text = text;
			Vector2 labelSize = type1Label.font.CalculatePrintedSize(type1Label.text, false, UIFont.SymbolStyle.None) * type1Label.font.size;
			float sizeX = labelSize.x + 141f;
			float sizeY = labelSize.y + 27f;
			type1Obj.transform.localPosition = new Vector3(-sizeX * 0.5f, sizeY * 0.5f, 0);
			type1Label.transform.localPosition = new Vector3(132f, -24f, 0);
			type1NameSprite.transform.localPosition = new Vector3(58, -20f, 1f);
			type1BgSprite.transform.localScale = new Vector3(sizeX, sizeY, 1);
		}
		else
		{
			type1Obj.SetActive(false);
			type2Obj.SetActive(true);

			type2Label.text = text;
			Vector2 labelSize = type2Label.font.CalculatePrintedSize(type2Label.text, false, UIFont.SymbolStyle.None) * type2Label.font.size;
			float sizeX = labelSize.x + 3f;
			float sizeY = labelSize.y + 8f;
			type2Obj.transform.localPosition = new Vector3(-sizeX * 0.5f, sizeY * 0.5f, 0);
			type2Label.transform.localPosition = new Vector3(11f, -28f, 0);
			type2NameSprite.transform.localPosition = new Vector3(40, 7f, 1f);
			Vector3 basePos = new Vector3(0f, 0f, 1f);

			// The center fills the sizeX by sizeY rectangle from the top-left corner, and the four
			// corners go to its vertices at x 0 or sizeX and y 0 or -sizeY.
			type2BaseCenterSprite.transform.localScale = new Vector3(sizeX, sizeY, 1);
			type2BaseCenterSprite.transform.localPosition = basePos;
			type2BaseLeftTopSprite.transform.localPosition = basePos;
			type2BaseRightTopSprite.transform.localPosition = basePos + new Vector3(sizeX, 0, 0);
			type2BaseLeftBottomSprite.transform.localPosition = basePos + new Vector3(0, -sizeY, 0);
			type2BaseRightBottomSprite.transform.localPosition = basePos + new Vector3(sizeX, -sizeY, 0);

			// Lengths of the two pieces of the arrow side: the ScaleY pair for LEFT and RIGHT, the
			// ScaleX pair for TOP and BOTTOM; the unused pair stays 0.
			float baseLeftScaleY = 0f;
			float baseLeft2ScaleY = 0f;
			float baseTopScaleX = 0f;
			float baseTop2ScaleX = 0f;

			// LEFT: the right, top and bottom edges are whole, the left edge is cut into a piece
			// above the arrow and one below it, and the spare second pieces of the other sides are
			// turned off.
			if (align == Align.LEFT)
			{
				type2BaseRightSprite.gameObject.SetActive(true);
				type2BaseTopSprite.gameObject.SetActive(true);
				type2BaseBottomSprite.gameObject.SetActive(true);
				type2BaseRightSprite2.gameObject.SetActive(false);
				type2BaseTopSprite2.gameObject.SetActive(false);
				type2BaseBottomSprite2.gameObject.SetActive(false);
				type2LeftArrowSprite.gameObject.SetActive(true);
				type2RightArrowSprite.gameObject.SetActive(false);
				type2TopArrowSprite.gameObject.SetActive(false);
				type2BottomArrowSprite.gameObject.SetActive(false);

				// The arrow's height is taken out, the rest is halved and floored for the upper
				// piece, and the remainder goes to the lower one, so all three add up to sizeY
				// when the arrow fits. For sizeY 49 and an arrow 20 high: upper 14, arrow from 14
				// to 34, lower 15.
				baseLeftScaleY = Mathf.Floor(Mathf.Max(0, (sizeY - type2LeftArrowSprite.transform.localScale.y) * 0.5f));
				baseLeft2ScaleY = Mathf.Max(0, sizeY - type2LeftArrowSprite.transform.localScale.y - baseLeftScaleY);

				type2BaseRightSprite.transform.localPosition = basePos + new Vector3(sizeX, 0, 0);
				type2BaseTopSprite.transform.localPosition = basePos;
				type2BaseBottomSprite.transform.localPosition = basePos + new Vector3(0, -sizeY, 0);
				type2BaseRightSprite.transform.localScale = new Vector3(type2BaseRightSprite.transform.localScale.x, sizeY, 1);
				type2BaseTopSprite.transform.localScale = new Vector3(sizeX, type2BaseTopSprite.transform.localScale.y, 1);
				type2BaseBottomSprite.transform.localScale = new Vector3(sizeX, type2BaseBottomSprite.transform.localScale.y, 1);

				// A zero-length piece is turned off rather than scaled to 0; if the arrow is
				// taller than sizeY both pieces are 0 and only the arrow shows on that side.
				if (baseLeftScaleY > 0)
				{
					type2BaseLeftSprite.gameObject.SetActive(true);
					type2BaseLeftSprite.transform.localPosition = basePos;
					type2BaseLeftSprite.transform.localScale = new Vector3(type2BaseLeftSprite.transform.localScale.x, baseLeftScaleY, 1);
				}
				else
				{
					type2BaseLeftSprite.gameObject.SetActive(false);
				}

				if (baseLeft2ScaleY > 0)
				{
					type2BaseLeftSprite2.gameObject.SetActive(true);
					// The lower piece starts right under the arrow, at y minus (upper length plus
					// arrow height).
					type2BaseLeftSprite2.transform.localPosition = basePos + new Vector3(0, -baseLeftScaleY - type2LeftArrowSprite.transform.localScale.y, 0);
					type2BaseLeftSprite2.transform.localScale = new Vector3(type2BaseLeftSprite2.transform.localScale.x, baseLeft2ScaleY, 1);
				}
				else
				{
					type2BaseLeftSprite2.gameObject.SetActive(false);
				}

				type2LeftArrowSprite.transform.localPosition = basePos + new Vector3(0, -baseLeftScaleY, 0);
			}
			else if (align == Align.RIGHT)
			{
				type2BaseLeftSprite.gameObject.SetActive(true);
				type2BaseTopSprite.gameObject.SetActive(true);
				type2BaseBottomSprite.gameObject.SetActive(true);
				type2BaseLeftSprite2.gameObject.SetActive(false);
				type2BaseTopSprite2.gameObject.SetActive(false);
				type2BaseBottomSprite2.gameObject.SetActive(false);
				type2LeftArrowSprite.gameObject.SetActive(false);
				type2RightArrowSprite.gameObject.SetActive(true);
				type2TopArrowSprite.gameObject.SetActive(false);
				type2BottomArrowSprite.gameObject.SetActive(false);

				baseLeftScaleY = Mathf.Floor(Mathf.Max(0, (sizeY - type2RightArrowSprite.transform.localScale.y) * 0.5f));
				baseLeft2ScaleY = Mathf.Max(0, sizeY - type2RightArrowSprite.transform.localScale.y - baseLeftScaleY);

				type2BaseLeftSprite.transform.localPosition = basePos;
				type2BaseTopSprite.transform.localPosition = basePos;
				type2BaseBottomSprite.transform.localPosition = basePos + new Vector3(0, -sizeY, 0);
				type2BaseLeftSprite.transform.localScale = new Vector3(type2BaseLeftSprite.transform.localScale.x, sizeY, 1);
				type2BaseTopSprite.transform.localScale = new Vector3(sizeX, type2BaseTopSprite.transform.localScale.y, 1);
				type2BaseBottomSprite.transform.localScale = new Vector3(sizeX, type2BaseBottomSprite.transform.localScale.y, 1);

				if (baseLeftScaleY > 0)
				{
					type2BaseRightSprite.gameObject.SetActive(true);
					type2BaseRightSprite.transform.localPosition = basePos + new Vector3(sizeX, 0, 0);
					type2BaseRightSprite.transform.localScale = new Vector3(type2BaseRightSprite.transform.localScale.x, baseLeftScaleY, 1);
				}
				else
				{
					type2BaseRightSprite.gameObject.SetActive(false);
				}

				if (baseLeft2ScaleY > 0)
				{
					type2BaseRightSprite2.gameObject.SetActive(true);
					type2BaseRightSprite2.transform.localPosition = basePos + new Vector3(sizeX, -baseLeftScaleY - type2RightArrowSprite.transform.localScale.y, 0);
					type2BaseRightSprite2.transform.localScale = new Vector3(type2BaseRightSprite2.transform.localScale.x, baseLeft2ScaleY, 1);
				}
				else
				{
					type2BaseRightSprite2.gameObject.SetActive(false);
				}

				type2RightArrowSprite.transform.localPosition = basePos + new Vector3(sizeX, -baseLeftScaleY, 0);
			}
			else if (align == Align.TOP)
			{
				type2BaseLeftSprite.gameObject.SetActive(true);
				type2BaseRightSprite.gameObject.SetActive(true);
				type2BaseBottomSprite.gameObject.SetActive(true);
				type2BaseLeftSprite2.gameObject.SetActive(false);
				type2BaseRightSprite2.gameObject.SetActive(false);
				type2BaseBottomSprite2.gameObject.SetActive(false);
				type2LeftArrowSprite.gameObject.SetActive(false);
				type2RightArrowSprite.gameObject.SetActive(false);
				type2TopArrowSprite.gameObject.SetActive(true);
				type2BottomArrowSprite.gameObject.SetActive(false);

				// For sizeX 103 and an arrow 30 wide, the first piece is floor(36.5) = 36, the
				// arrow covers x 36 to 66 and the second piece is 37.
				baseTopScaleX = Mathf.Floor(Mathf.Max(0, (sizeX - type2TopArrowSprite.transform.localScale.x) * 0.5f));
				baseTop2ScaleX = Mathf.Max(0, sizeX - type2TopArrowSprite.transform.localScale.x - baseTopScaleX);

				type2BaseLeftSprite.transform.localPosition = basePos;
				type2BaseRightSprite.transform.localPosition = basePos + new Vector3(sizeX, 0, 0);
				type2BaseBottomSprite.transform.localPosition = basePos + new Vector3(0, -sizeY, 0);
				type2BaseLeftSprite.transform.localScale = new Vector3(type2BaseLeftSprite.transform.localScale.x, sizeY, 1);
				type2BaseRightSprite.transform.localScale = new Vector3(type2BaseRightSprite.transform.localScale.x, sizeY, 1);
				type2BaseBottomSprite.transform.localScale = new Vector3(sizeX, type2BaseBottomSprite.transform.localScale.y, 1);

				if (baseTopScaleX > 0)
				{
					type2BaseTopSprite.gameObject.SetActive(true);
					type2BaseTopSprite.transform.localPosition = basePos;
					type2BaseTopSprite.transform.localScale = new Vector3(baseTopScaleX, type2BaseTopSprite.transform.localScale.y, 1);
				}
				else
				{
					type2BaseTopSprite.gameObject.SetActive(false);
				}

				if (baseTop2ScaleX > 0)
				{
					type2BaseTopSprite2.gameObject.SetActive(true);
					type2BaseTopSprite2.transform.localPosition = basePos + new Vector3(baseTopScaleX + type2TopArrowSprite.transform.localScale.x, 0, 0);
					type2BaseTopSprite2.transform.localScale = new Vector3(baseTop2ScaleX, type2BaseTopSprite2.transform.localScale.y, 1);
				}
				else
				{
					type2BaseTopSprite2.gameObject.SetActive(false);
				}

				type2TopArrowSprite.transform.localPosition = basePos + new Vector3(baseTopScaleX, 0, 0);
			}
			else if (align == Align.BOTTOM)
			{
				type2BaseLeftSprite.gameObject.SetActive(true);
				type2BaseRightSprite.gameObject.SetActive(true);
				type2BaseTopSprite.gameObject.SetActive(true);
				type2BaseLeftSprite2.gameObject.SetActive(false);
				type2BaseRightSprite2.gameObject.SetActive(false);
				type2BaseTopSprite2.gameObject.SetActive(false);
				type2LeftArrowSprite.gameObject.SetActive(false);
				type2RightArrowSprite.gameObject.SetActive(false);
				type2TopArrowSprite.gameObject.SetActive(false);
				type2BottomArrowSprite.gameObject.SetActive(true);

				baseTopScaleX = Mathf.Floor(Mathf.Max(0, (sizeX - type2BottomArrowSprite.transform.localScale.x) * 0.5f));
				baseTop2ScaleX = Mathf.Max(0, sizeX - type2BottomArrowSprite.transform.localScale.x - baseTopScaleX);

				type2BaseLeftSprite.transform.localPosition = basePos;
				type2BaseRightSprite.transform.localPosition = basePos + new Vector3(sizeX, 0, 0);
				type2BaseTopSprite.transform.localPosition = basePos;
				type2BaseLeftSprite.transform.localScale = new Vector3(type2BaseLeftSprite.transform.localScale.x, sizeY, 1);
				type2BaseRightSprite.transform.localScale = new Vector3(type2BaseRightSprite.transform.localScale.x, sizeY, 1);
				type2BaseTopSprite.transform.localScale = new Vector3(sizeX, type2BaseTopSprite.transform.localScale.y, 1);

				if (baseTopScaleX > 0)
				{
					type2BaseBottomSprite.gameObject.SetActive(true);
					type2BaseBottomSprite.transform.localPosition = basePos + new Vector3(0, -sizeY, 0);
					type2BaseBottomSprite.transform.localScale = new Vector3(baseTopScaleX, type2BaseBottomSprite.transform.localScale.y, 1);
				}
				else
				{
					type2BaseBottomSprite.gameObject.SetActive(false);
				}

				if (baseTop2ScaleX > 0)
				{
					type2BaseBottomSprite2.gameObject.SetActive(true);
					type2BaseBottomSprite2.transform.localPosition = basePos + new Vector3(baseTopScaleX + type2BottomArrowSprite.transform.localScale.x, -sizeY, 0);
					type2BaseBottomSprite2.transform.localScale = new Vector3(baseTop2ScaleX, type2BaseBottomSprite2.transform.localScale.y, 1);
				}
				else
				{
					type2BaseBottomSprite2.gameObject.SetActive(false);
				}

				type2BottomArrowSprite.transform.localPosition = basePos + new Vector3(baseTopScaleX, -sizeY, 0);
			}
		}
		
		// Turning the object off and on makes Unity run OnDisable and OnEnable on its components
		// after the new layout is set, and leaves the tooltip shown even if it was hidden.
		gameObject.SetActive(false);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Only hides; the layout stays until the next OpenTooltip.
	/// </summary>
	public void CloseTooltip()
	{
		gameObject.SetActive(false);
	}
}
