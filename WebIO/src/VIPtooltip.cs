/*
 * Shows a text tooltip in one of two layouts: a plain panel with one stretched background, or a
 * framed box with an arrow on one side. OpenTooltip puts the text in the layout's label and
 * measures it with the label's font. It pads that size and centres the layout on this object's
 * origin. It then places and stretches the frame pieces around the padded box. On the arrow side,
 * the edge is split into two segments around the arrow, and each segment is hidden when its length
 * is zero. The sprite and label references are set from outside and read on every call, and
 * sprites keep their active state between calls.
 */
using UnityEngine;

public class VIPtooltip : MonoBehaviour {

	public GameObject parentObj;

	/// <summary>
	/// Root of the plain layout, which is active only when the alignment is NONE.
	/// </summary>
	public GameObject type1Obj;
	public UISprite type1BgSprite;
	public UISprite type1NameSprite;
	public UILabel type1Label;

	/// <summary>
	/// Root of the framed layout, which is active for the four side alignments.
	/// </summary>
	public GameObject type2Obj;
	
	/// <summary>
	/// Edge sprites are stretched along one axis to the box width or height and keep their prefab
	/// thickness on the other axis. Corner sprites are only moved to the box corners.
	/// </summary>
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
	public UILabel type2Label;

	/// <summary>
	/// Second segment of an edge, used only on the side that carries the arrow and placed after the
	/// arrow.
	/// </summary>
	public UISprite type2BaseLeftSprite2;
	public UISprite type2BaseRightSprite2;
	public UISprite type2BaseTopSprite2;
	public UISprite type2BaseBottomSprite2;

	/// <summary>
	/// Picks the side that holds the arrow; NONE selects the plain layout with no arrow.
	/// </summary>
	public enum Align {
		NONE,
		LEFT,
		RIGHT,
		TOP,
		BOTTOM
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Every branch assigns the text, activates one layout root and deactivates the other, so calls
	/// can switch layouts freely.
	/// </summary>
	public void OpenTooltip(string text, Align align) {
		if (align == Align.NONE) {
			type1Obj.SetActive(true);
			type2Obj.SetActive(false);

			type1Label.text = text;

			// The printed size is multiplied by the font's size so that it is in the same units as
			// the positions and scales set below.
			Vector2 labelSize = type1Label.font.CalculatePrintedSize(type1Label.text, false, UIFont.SymbolStyle.None) * type1Label.font.size;
			// Fixed padding around the text. For example, a 155x50 label gives a 200x100
			// background.
			float sizeX = labelSize.x + 45;
			float sizeY = labelSize.y + 50;
			
			// The layout's top-left sits at (-sizeX/2, sizeY/2), so the box is centred on this
			// object's origin. With 200x100 that is (-100, 50).
			type1Obj.transform.localPosition = new Vector3(-sizeX * 0.5f, sizeY * 0.5f, 0);

			// Offsets are measured from the layout's top-left, and y grows downward as negative
			// values.
			type1Label.transform.localPosition = new Vector3(29, -42, 0);
			type1NameSprite.transform.localPosition = new Vector3(58, -6, 1);
			
			// The background is resized through its scale, not through a size property.
			type1BgSprite.transform.localScale = new Vector3(sizeX, sizeY, 1);

		}else{
			type1Obj.SetActive(false);
			type2Obj.SetActive(true);
			
			type2Label.text = text;
			
			Vector2 labelSize = type2Label.font.CalculatePrintedSize(type2Label.text, false, UIFont.SymbolStyle.None) * type2Label.font.size;
			// The framed layout uses much smaller padding than the plain one, because the frame
			// pieces add their own border.
			float sizeX = labelSize.x + 3;
			float sizeY = labelSize.y + 8;
			
			type2Obj.transform.localPosition = new Vector3(-sizeX * 0.5f, sizeY * 0.5f, 0);
			
			type2Label.transform.localPosition = new Vector3(11, -28, 0);
			type2NameSprite.transform.localPosition = new Vector3(40, 7, 1);

			// All frame pieces are laid out relative to this origin, so the box spans from (0,0)
			// to (sizeX,-sizeY). Its z of 1 differs from the label's 0.
			Vector3 pos = new Vector3(0, 0, 1);

			type2BaseCenterSprite.transform.localScale = new Vector3(sizeX, sizeY, 1);
			type2BaseCenterSprite.transform.localPosition = pos;
			
			// Corners are placed at the four box corners, and their scale is left unchanged.
			type2BaseLeftTopSprite.transform.localPosition = pos;
			type2BaseRightTopSprite.transform.localPosition = pos + new Vector3(sizeX, 0, 0);
			type2BaseLeftBottomSprite.transform.localPosition = pos + new Vector3(0, -sizeY, 0);
			type2BaseRightBottomSprite.transform.localPosition = pos + new Vector3(sizeX, -sizeY, 0);

			// These hold the edge lengths before and after the arrow. Only the Y pair is used for
			// LEFT and RIGHT, and only the X pair for TOP and BOTTOM.
			float aligmentSizeY1 = 0;
			float aligmentSizeY2 = 0;
			float aligmentSizeX1 = 0;
			float aligmentSizeX2 = 0;

			if (align == Align.LEFT) {
				type2BaseRightSprite.gameObject.SetActive(true);
				type2BaseTopSprite.gameObject.SetActive(true);
				type2BaseBottomSprite.gameObject.SetActive(true);
				
				// Second segments on edges without the arrow are hidden explicitly, because a
				// previous call with another alignment may have left them active.
				type2BaseRightSprite2.gameObject.SetActive(false);
				type2BaseTopSprite2.gameObject.SetActive(false);
				type2BaseBottomSprite2.gameObject.SetActive(false);

				type2LeftArrowSprite.gameObject.SetActive(true);
				type2RightArrowSprite.gameObject.SetActive(false);
				type2TopArrowSprite.gameObject.SetActive(false);
				type2BottomArrowSprite.gameObject.SetActive(false);

				// The arrow is centred on the edge, and any odd leftover pixel goes to the lower
				// segment. For sizeY 40 and arrow height 15, Y1 = floor(12.5) = 12 and Y2 = 40 -
				// 15 - 12 = 13. If the arrow is taller than the box, both values clamp to 0.
				aligmentSizeY1 = Mathf.Floor(Mathf.Max(0, (sizeY - type2LeftArrowSprite.transform.localScale.y) * 0.5f));
				aligmentSizeY2 = Mathf.Max(0, sizeY - type2LeftArrowSprite.transform.localScale.y - aligmentSizeY1);
				
				type2BaseRightSprite.transform.localPosition = pos + new Vector3(sizeX, 0, 0);
				type2BaseTopSprite.transform.localPosition = pos;
				type2BaseBottomSprite.transform.localPosition = pos + new Vector3(0, -sizeY, 0);
				
				// Full edges on the three sides without the arrow span the whole box length.
				type2BaseRightSprite.transform.localScale = new Vector3(type2BaseRightSprite.transform.localScale.x, sizeY, 1);
				type2BaseTopSprite.transform.localScale = new Vector3(sizeX, type2BaseTopSprite.transform.localScale.y, 1);
				type2BaseBottomSprite.transform.localScale = new Vector3(sizeX, type2BaseBottomSprite.transform.localScale.y, 1);

				// The upper segment runs from the top corner down to the arrow. It is hidden when
				// centring leaves no room above the arrow.
				if (aligmentSizeY1 > 0) {
					type2BaseLeftSprite.gameObject.SetActive(true);
					type2BaseLeftSprite.transform.localPosition = pos;
					type2BaseLeftSprite.transform.localScale = new Vector3(type2BaseLeftSprite.transform.localScale.x, aligmentSizeY1, 1);
				}else{
					type2BaseLeftSprite.gameObject.SetActive(false);
				}

				if (aligmentSizeY2 > 0) {
					type2BaseLeftSprite2.gameObject.SetActive(true);
					// The lower segment starts just below the arrow, at a y offset of Y1 plus the
					// arrow's height.
					type2BaseLeftSprite2.transform.localPosition = pos + new Vector3(0, -aligmentSizeY1 - type2LeftArrowSprite.transform.localScale.y, 0);
					type2BaseLeftSprite2.transform.localScale = new Vector3(type2BaseLeftSprite2.transform.localScale.x, aligmentSizeY2, 1);
				}else{
					type2BaseLeftSprite2.gameObject.SetActive(false);
				}
				
				// The arrow sits at x 0 on the left edge, below the upper segment.
				type2LeftArrowSprite.transform.localPosition = pos + new Vector3(0, -aligmentSizeY1, 0);

			}else if (align == Align.RIGHT) {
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

				// Uses the right arrow's height, so the arrow sprites may differ in size. The same
				// rounding applies as on the left.
				aligmentSizeY1 = Mathf.Floor(Mathf.Max(0, (sizeY - type2RightArrowSprite.transform.localScale.y) * 0.5f));
				aligmentSizeY2 = Mathf.Max(0, sizeY - type2RightArrowSprite.transform.localScale.y - aligmentSizeY1);
				
				type2BaseLeftSprite.transform.localPosition = pos;
				type2BaseTopSprite.transform.localPosition = pos;
				type2BaseBottomSprite.transform.localPosition = pos + new Vector3(0, -sizeY, 0);
				
				type2BaseLeftSprite.transform.localScale = new Vector3(type2BaseLeftSprite.transform.localScale.x, sizeY, 1);
				type2BaseTopSprite.transform.localScale = new Vector3(sizeX, type2BaseTopSprite.transform.localScale.y, 1);
				type2BaseBottomSprite.transform.localScale = new Vector3(sizeX, type2BaseBottomSprite.transform.localScale.y, 1);
				
				if (aligmentSizeY1 > 0) {
					type2BaseRightSprite.gameObject.SetActive(true);
					type2BaseRightSprite.transform.localPosition = pos + new Vector3(sizeX, 0, 0);
					type2BaseRightSprite.transform.localScale = new Vector3(type2BaseRightSprite.transform.localScale.x, aligmentSizeY1, 1);
				}else{
					type2BaseRightSprite.gameObject.SetActive(false);
				}
				
				if (aligmentSizeY2 > 0) {
					type2BaseRightSprite2.gameObject.SetActive(true);
					type2BaseRightSprite2.transform.localPosition = pos + new Vector3(sizeX, -aligmentSizeY1 - type2RightArrowSprite.transform.localScale.y, 0);
					type2BaseRightSprite2.transform.localScale = new Vector3(type2BaseRightSprite2.transform.localScale.x, aligmentSizeY2, 1);
				}else{
					type2BaseRightSprite2.gameObject.SetActive(false);
				}
				
				// The arrow is anchored at x = sizeX, which matches the right segments and the
				// right corners.
				type2RightArrowSprite.transform.localPosition = pos + new Vector3(sizeX, -aligmentSizeY1, 0);

			}else if (align == Align.TOP) {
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

				// For sizeX 200 and arrow width 31: X1 = floor(84.5) = 84 and X2 = 200 - 31 - 84 =
				// 85.
				aligmentSizeX1 = Mathf.Floor(Mathf.Max(0, (sizeX - type2TopArrowSprite.transform.localScale.x) * 0.5f));
				aligmentSizeX2 = Mathf.Max(0, sizeX - type2TopArrowSprite.transform.localScale.x - aligmentSizeX1);
				
				type2BaseLeftSprite.transform.localPosition = pos;
				type2BaseRightSprite.transform.localPosition = pos + new Vector3(sizeX, 0, 0);
				type2BaseBottomSprite.transform.localPosition = pos + new Vector3(0, -sizeY, 0);
				
				type2BaseLeftSprite.transform.localScale = new Vector3(type2BaseLeftSprite.transform.localScale.x, sizeY, 1);
				type2BaseRightSprite.transform.localScale = new Vector3(type2BaseRightSprite.transform.localScale.x, sizeY, 1);
				type2BaseBottomSprite.transform.localScale = new Vector3(sizeX, type2BaseBottomSprite.transform.localScale.y, 1);
				
				if (aligmentSizeX1 > 0) {
					type2BaseTopSprite.gameObject.SetActive(true);
					type2BaseTopSprite.transform.localPosition = pos;
					type2BaseTopSprite.transform.localScale = new Vector3(aligmentSizeX1, type2BaseTopSprite.transform.localScale.y, 1);
				}else{
					type2BaseTopSprite.gameObject.SetActive(false);
				}
				
				if (aligmentSizeX2 > 0) {
					type2BaseTopSprite2.gameObject.SetActive(true);
					// The right-hand top segment starts after the first segment plus the arrow's
					// width.
					type2BaseTopSprite2.transform.localPosition = pos + new Vector3(aligmentSizeX1 + type2TopArrowSprite.transform.localScale.x, 0, 0);
					type2BaseTopSprite2.transform.localScale = new Vector3(aligmentSizeX2, type2BaseTopSprite2.transform.localScale.y, 1);
				}else{
					type2BaseTopSprite2.gameObject.SetActive(false);
				}
				
				// The arrow lies between the two top segments, at the top edge's y of 0.
				type2TopArrowSprite.transform.localPosition = pos + new Vector3(aligmentSizeX1, 0, 0);

			}else if (align == Align.BOTTOM) {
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
				
				aligmentSizeX1 = Mathf.Floor(Mathf.Max(0, (sizeX - type2BottomArrowSprite.transform.localScale.x) * 0.5f));
				aligmentSizeX2 = Mathf.Max(0, sizeX - type2BottomArrowSprite.transform.localScale.x - aligmentSizeX1);
				
				type2BaseLeftSprite.transform.localPosition = pos;
				type2BaseRightSprite.transform.localPosition = pos + new Vector3(sizeX, 0, 0);
				type2BaseTopSprite.transform.localPosition = pos;
				
				type2BaseLeftSprite.transform.localScale = new Vector3(type2BaseLeftSprite.transform.localScale.x, sizeY, 1);
				type2BaseRightSprite.transform.localScale = new Vector3(type2BaseRightSprite.transform.localScale.x, sizeY, 1);
				type2BaseTopSprite.transform.localScale = new Vector3(sizeX, type2BaseTopSprite.transform.localScale.y, 1);
				
				if (aligmentSizeX1 > 0) {
					type2BaseBottomSprite.gameObject.SetActive(true);
					type2BaseBottomSprite.transform.localPosition = pos + new Vector3(0, -sizeY, 0);
					type2BaseBottomSprite.transform.localScale = new Vector3(aligmentSizeX1, type2BaseBottomSprite.transform.localScale.y, 1);
				}else{
					type2BaseBottomSprite.gameObject.SetActive(false);
				}
				
				if (aligmentSizeX2 > 0) {
					type2BaseBottomSprite2.gameObject.SetActive(true);
					// The second bottom segment keeps the y of -sizeY and starts after the arrow.
					type2BaseBottomSprite2.transform.localPosition = pos + new Vector3(aligmentSizeX1 + type2BottomArrowSprite.transform.localScale.x, -sizeY, 0);
					type2BaseBottomSprite2.transform.localScale = new Vector3(aligmentSizeX2, type2BaseBottomSprite2.transform.localScale.y, 1);
				}else{
					type2BaseBottomSprite2.gameObject.SetActive(false);
				}
				
				type2BottomArrowSprite.transform.localPosition = pos + new Vector3(aligmentSizeX1, -sizeY, 0);
			}	
		}
		
		// Deactivating then reactivating shows the tooltip and fires OnDisable and OnEnable on its
		// components. This happens even when the tooltip is already visible.
		gameObject.SetActive(false);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides the whole tooltip. The layouts keep their last positions and active states until
	/// OpenTooltip is called again.
	/// </summary>
	public void CloseTooltip() {
		gameObject.SetActive(false);
	}
}
