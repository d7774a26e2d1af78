/*
 * Fills a reward slot's sprite with a mask or a mask material. MakeMaskItem looks up the mask card
 * and shows its main bag sprite only after a stage clear with the collection complete; every other
 * case hides the sprite. The two material methods look up the material, load its atlas prefab by
 * name through Resource.Load and point the sprite at the material image. Several paths size the
 * sprite pixel-perfect and then enlarge it by 1.25, but MakeOnlyMaskMaterialItem does not enlarge
 * it.
 */
using UnityEngine;

public class RewardMaskItem : MonoBehaviour {
    public UISprite ActiveMask_Sprite;
    /// <summary>
    /// Set by MakeMaskItem and MakeOnlyMaskMaterialItem but not by MakeMaskMaterialItem, so after
    /// that call it keeps an earlier code.
    /// </summary>
    public int maskCode;


	// Use this for initialization
	void Start () {
        Initialize();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void Initialize()
    {
        
    }

    public void MakeMaskItem(int code, int count, bool bCollectComplete, bool isGetNewMaterial, bool bGetNewMask, bool bStageClear, bool bGetFirstMask)
    {
        maskCode = code;
        GameManager.ItemMaskCard ItemMaskCardData = GameManager.Instance.GetItemMaskCard(code);

        // null 체크
        if (ItemMaskCardData != null)
        {
            if (bStageClear == false)       // 스테이지 클리어 이전
            {
                ActiveMask_Sprite.gameObject.SetActive(false);
            }
            else if (bCollectComplete == true)
            {
                // Collection complete after a stage clear: the main bag sprite is shown at 1.25
                // times pixel-perfect size.
                ActiveMask_Sprite.gameObject.SetActive(true);
                ActiveMask_Sprite.spriteName = ItemMaskCardData.maskbag_main;
                ActiveMask_Sprite.MakePixelPerfect();
                ActiveMask_Sprite.transform.localScale = new Vector3(ActiveMask_Sprite.transform.localScale.x * 1.25f, ActiveMask_Sprite.transform.localScale.y * 1.25f, 1.0f);
            }
            else
            {
                ActiveMask_Sprite.gameObject.SetActive(false);
            }
        }
        else
        {
            // Unknown mask code: the sprite is hidden but still resized to 1.25 times
            // pixel-perfect size.
            ActiveMask_Sprite.gameObject.SetActive(false);
            ActiveMask_Sprite.MakePixelPerfect();
            ActiveMask_Sprite.transform.localScale = new Vector3(ActiveMask_Sprite.transform.localScale.x * 1.25f, ActiveMask_Sprite.transform.localScale.y * 1.25f, 1.0f);
        }
    }

    public void MakeMaskMaterialItem(int code,  int count, bool bCollectComplete, bool isMount, bool isGetNewMaterial, bool isGetNewMask, bool bStageClear)
    {
        GameManager.ItemMaskMaterial itemMaterialData = GameManager.Instance.GetMaskMaterial(code);


        // A missing material record skips the load, leaving both atalsObj and atlas null.
        GameObject atalsObj = itemMaterialData != null ? Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicETC/" + itemMaterialData.atlas_name) : null;
        UIAtlas atlas = atalsObj != null ? atalsObj.GetComponent<UIAtlas>() : null;

        // Without an atlas the sprite keeps its current atlas and sprite name, but it is still
        // shown and resized below.
        if (atlas != null)
        {
            ActiveMask_Sprite.atlas = atlas;
            ActiveMask_Sprite.spriteName = itemMaterialData.item_image_name;
        }

        ActiveMask_Sprite.gameObject.SetActive(true);
        ActiveMask_Sprite.MakePixelPerfect();
        ActiveMask_Sprite.transform.localScale = new Vector3(ActiveMask_Sprite.transform.localScale.x * 1.25f, ActiveMask_Sprite.transform.localScale.y * 1.25f, 1.0f);
    }

    public void MakeOnlyMaskMaterialItem(int code)
    {
        maskCode = code;
        GameManager.ItemMaskMaterial itemMaterialData = GameManager.Instance.GetMaskMaterial(code);
        if (itemMaterialData != null)
        {
            GameObject atalsObj = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicETC/" + itemMaterialData.atlas_name);

            // A missing material record or atlas prefab leaves the sprite untouched; a missing
            // UIAtlas component still shows it with its current image.
            if (atalsObj != null)
            {
                UIAtlas atlas = atalsObj.GetComponent<UIAtlas>();

                if (atlas != null)
                {
                    ActiveMask_Sprite.atlas = atlas;
                    ActiveMask_Sprite.spriteName = itemMaterialData.item_image_name;
                }

                ActiveMask_Sprite.gameObject.SetActive(true);
                ActiveMask_Sprite.MakePixelPerfect();
            }
        }
    }
}
