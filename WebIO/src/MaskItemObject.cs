/*
 * Sets up one slot of a mask-collection grid by showing, hiding and re-skinning child NGUI sprites
 * and labels. A caller uses one of three setup methods. MakeMaskItem builds the full slot, with
 * its name, level and acquire marks. MakeOnlyMaskMaterialItem shows a material icon. MakeMaskItem2
 * shows only the mask art. Each method looks up card or material data by code through
 * GameManager.Instance, loads an atlas prefab through Resource.Load and swaps sprite names. A
 * method sets only the widgets its branch touches, so state left by an earlier call on the same
 * object can remain.
 */
using UnityEngine;

public class MaskItemObject : MonoBehaviour
{
	public UILabel MaskItemCount_Label;

	public UISprite AcquireMark_Sprite;

	public UISprite ActiveMask_Sprite;

	public UISprite DeActiveMask_Sprite;

	public UISprite NotClear_Sprite;

	public UILabel MaskName_Label;

	public UISprite MaskNameBack_Sprite;

	public UISprite MaskItemObjectBackground_Sprite;

	private void Start()
	{
		Initialize();
	}

	private void Update()
	{
	}

	private void Initialize()
	{
	}

	/// <summary>
	/// Picks one of four looks. If the code has no card, the slot shows a locked background. If
	/// bStageClear is false, it shows NotClear_Sprite. If bCollectComplete is true, it shows the
	/// main art with a level label. Otherwise it shows the deactive art. The not-cleared branch
	/// never touches AcquireMark_Sprite, DeActiveMask_Sprite or the background.
	/// </summary>
	public void MakeMaskItem(int code, int count, bool bCollectComplete, bool isGetNewMaterial = false, bool bGetNewMask = false, bool bStageClear = true, bool bGetFirstMask = false)
	{
		GameManager.ItemMaskCard itemMaskCard = GameManager.Instance.GetItemMaskCard(code);
		if (itemMaskCard != null)
		{
			if (!bStageClear)
			{
				MaskNameBack_Sprite.gameObject.SetActive(value: false);
				MaskItemCount_Label.gameObject.SetActive(value: false);
				MaskName_Label.gameObject.SetActive(value: false);
				ActiveMask_Sprite.gameObject.SetActive(value: false);
				NotClear_Sprite.gameObject.SetActive(value: true);
			}
			else
			{
				if (bCollectComplete)
				{
					DeActiveMask_Sprite.gameObject.SetActive(value: false);
					MaskItemObjectBackground_Sprite.gameObject.SetActive(value: true);
					MaskNameBack_Sprite.gameObject.SetActive(value: true);
					ActiveMask_Sprite.gameObject.SetActive(value: true);
					// If the atlas prefab or its UIAtlas component is missing, the sprite keeps
					// its previous atlas and name. It is still shown and rescaled.
					GameObject atlasObject = Resource.Load<GameObject>("Graphic/UI/UI_Main/Team_Managerment/" + itemMaskCard.atlas_name);
					if (atlasObject != null)
					{
						UIAtlas maskAtlas = atlasObject.GetComponent<UIAtlas>();
						if (maskAtlas != null)
						{
							ActiveMask_Sprite.atlas = maskAtlas;
							ActiveMask_Sprite.spriteName = itemMaskCard.maskbag_main;
						}
					}
					ActiveMask_Sprite.MakePixelPerfect();
					// Multiplies the current x and y scale by 1.25 and forces z to 1. For example,
					// a scale of (1, 1, 1) becomes (1.25, 1.25, 1).
					ActiveMask_Sprite.transform.localScale = new Vector3(ActiveMask_Sprite.transform.localScale.x * 1.25f, ActiveMask_Sprite.transform.localScale.y * 1.25f, 1f);
					MaskItemCount_Label.gameObject.SetActive(value: true);
					// The count is shown as a level, so 3 becomes "Lv3". A count of zero or less
					// hides the label instead.
					if (count > 0)
					{
						MaskItemCount_Label.text = "Lv" + count.ToString();
					}
					else
					{
						MaskItemCount_Label.text = string.Empty;
						MaskItemCount_Label.gameObject.SetActive(value: false);
					}
					// bGetFirstMask wins over bGetNewMask when both are true.
					if (bGetFirstMask)
					{
						AcquireMark_Sprite.gameObject.SetActive(value: true);
						AcquireMark_Sprite.spriteName = "MaskBag_Mark03";
					}
					else if (bGetNewMask)
					{
						AcquireMark_Sprite.gameObject.SetActive(value: true);
						AcquireMark_Sprite.spriteName = "MaskBag_Mark01";
					}
				}
				else
				{
					ActiveMask_Sprite.gameObject.SetActive(value: false);
					MaskItemCount_Label.gameObject.SetActive(value: false);
					MaskItemObjectBackground_Sprite.gameObject.SetActive(value: false);
					MaskNameBack_Sprite.gameObject.SetActive(value: false);
					DeActiveMask_Sprite.gameObject.SetActive(value: true);
					GameObject atlasObject = Resource.Load<GameObject>("Graphic/UI/UI_Main/Team_Managerment/" + itemMaskCard.atlas_name);
					if (atlasObject != null)
					{
						UIAtlas maskAtlas = atlasObject.GetComponent<UIAtlas>();
						if (maskAtlas != null)
						{
							DeActiveMask_Sprite.atlas = maskAtlas;
							DeActiveMask_Sprite.spriteName = itemMaskCard.maskbag_deactive;
						}
					}
				}
				MaskName_Label.gameObject.SetActive(value: true);
				MaskName_Label.text = itemMaskCard.name;
				NotClear_Sprite.gameObject.SetActive(value: false);
				// This runs after the collected branch, so a true isGetNewMaterial replaces a
				// first-mask or new-mask mark with the material mark. The mark is hidden only when
				// all three flags are false. In the uncollected branch, a true bGetNewMask or
				// bGetFirstMask leaves the mark as an earlier call set it.
				if (isGetNewMaterial)
				{
					AcquireMark_Sprite.gameObject.SetActive(value: true);
					AcquireMark_Sprite.spriteName = "MaskBag_Mark02";
				}
				else if (!bGetFirstMask && !bGetNewMask)
				{
					AcquireMark_Sprite.gameObject.SetActive(value: false);
				}
			}
		}
		else
		{
			// An unknown code is drawn as a locked slot by swapping the background sprite.
			// ActiveMask_Sprite is rescaled even though it is hidden. DeActiveMask_Sprite and
			// AcquireMark_Sprite are left unchanged.
			ActiveMask_Sprite.gameObject.SetActive(value: false);
			MaskItemObjectBackground_Sprite.gameObject.SetActive(value: true);
			MaskItemObjectBackground_Sprite.spriteName = "MaskBag_Slot_Lock";
			ActiveMask_Sprite.MakePixelPerfect();
			ActiveMask_Sprite.transform.localScale = new Vector3(ActiveMask_Sprite.transform.localScale.x * 1.25f, ActiveMask_Sprite.transform.localScale.y * 1.25f, 1f);
			MaskItemCount_Label.gameObject.SetActive(value: false);
			NotClear_Sprite.gameObject.SetActive(value: false);
			MaskName_Label.gameObject.SetActive(value: false);
			MaskNameBack_Sprite.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Uses a different atlas folder from the mask-card methods. The background and icon are shown
	/// only when the atlas prefab loads, even if it lacks a UIAtlas component. If the code has no
	/// material, only the count label and NotClear_Sprite get hidden.
	/// </summary>
	public void MakeOnlyMaskMaterialItem(int code)
	{
		NotClear_Sprite.gameObject.SetActive(value: false);
		MaskItemCount_Label.gameObject.SetActive(value: false);
		GameManager.ItemMaskMaterial maskMaterial = GameManager.Instance.GetMaskMaterial(code);
		if (maskMaterial != null)
		{
			GameObject atlasObject = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicETC/" + maskMaterial.atlas_name);
			if (atlasObject != null)
			{
				UIAtlas maskAtlas = atlasObject.GetComponent<UIAtlas>();
				if (maskAtlas != null)
				{
					ActiveMask_Sprite.atlas = maskAtlas;
					ActiveMask_Sprite.spriteName = maskMaterial.item_image_name;
				}
				MaskItemObjectBackground_Sprite.gameObject.SetActive(value: true);
				ActiveMask_Sprite.gameObject.SetActive(value: true);
				ActiveMask_Sprite.MakePixelPerfect();
				ActiveMask_Sprite.transform.localScale = new Vector3(ActiveMask_Sprite.transform.localScale.x * 1.25f, ActiveMask_Sprite.transform.localScale.y * 1.25f, 1f);
			}
		}
	}

	/// <summary>
	/// Touches far fewer widgets than MakeMaskItem. It mainly toggles ActiveMask_Sprite, and in the
	/// collected case it also hides the count label and NotClear_Sprite. The name, background,
	/// deactive art and acquire marks keep whatever state they had before.
	/// </summary>
	public void MakeMaskItem2(int code, int count, bool bCollectComplete, bool isGetNewMaterial = false, bool bGetNewMask = false, bool bStageClear = true, bool bGetFirstMask = false)
	{
		GameManager.ItemMaskCard itemMaskCard = GameManager.Instance.GetItemMaskCard(code);
		if (itemMaskCard != null)
		{
			if (!bStageClear)
			{
				ActiveMask_Sprite.gameObject.SetActive(value: false);
			}
			else if (bCollectComplete)
			{
				ActiveMask_Sprite.gameObject.SetActive(value: true);
				GameObject atlasObject = Resource.Load<GameObject>("Graphic/UI/UI_Main/Team_Managerment/" + itemMaskCard.atlas_name);
				if (atlasObject != null)
				{
					UIAtlas maskAtlas = atlasObject.GetComponent<UIAtlas>();
					if (maskAtlas != null)
					{
						ActiveMask_Sprite.atlas = maskAtlas;
						ActiveMask_Sprite.spriteName = itemMaskCard.maskbag_main;
					}
				}
				ActiveMask_Sprite.MakePixelPerfect();
				ActiveMask_Sprite.transform.localScale = new Vector3(ActiveMask_Sprite.transform.localScale.x * 1.25f, ActiveMask_Sprite.transform.localScale.y * 1.25f, 1f);
				MaskItemCount_Label.gameObject.SetActive(value: false);
				NotClear_Sprite.gameObject.SetActive(value: false);
			}
			else
			{
				ActiveMask_Sprite.gameObject.SetActive(value: false);
			}
		}
		else
		{
			// The 1.25 scale is applied here too, while the sprite is hidden, so the next time it
			// is shown it starts from the enlarged scale.
			ActiveMask_Sprite.gameObject.SetActive(value: false);
			ActiveMask_Sprite.MakePixelPerfect();
			ActiveMask_Sprite.transform.localScale = new Vector3(ActiveMask_Sprite.transform.localScale.x * 1.25f, ActiveMask_Sprite.transform.localScale.y * 1.25f, 1f);
		}
	}

	public void ChangeMountState(bool bMount)
	{
	}
}
