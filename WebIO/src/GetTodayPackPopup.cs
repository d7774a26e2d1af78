/*
 * Shows a daily card pack and opens it through the server. Open looks the pack up by item code
 * and, if its atlas prefab loads, draws the pack body sprite before showing the panels.
 * GetButtonDown hides the pack and sends the open request. GetTodayPackResult then reads the card
 * code stored by SetResultData and shows it in a result panel that is built once. Close brings
 * back the lobby popups.
 */
using UnityEngine;

public class GetTodayPackPopup : MonoBehaviour {
    public UISprite PackBody_Sprite;
    public UISprite PackHead_Sprite;
    public UIPanel Pack_Panel;
    public UIPanel Background_Panel;
    public UISprite BackgroundBlind_Sprite;

    private PackItemOpenResultPanel resultPanel;
    private int PackItemCode;
    private int ResultCardCode;
	// Use this for initialization
	void Start () {
	    
	}

	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// If the pack or its atlas can't be found, the sprites keep their previous atlas and names.
    /// The panels still open and the item code is still stored for the result panel.
    /// </summary>
    public void Open(int itemCode)
    {
        GameManager.PlayerCardPack packItem = GameManager.Instance.GetPlayerCardPack(itemCode);

        if(packItem != null)
        {
            GameObject tempPrefab = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicTeamManager/" + packItem.pack_atlas_name);
            UIAtlas tempAtlas = null;
            if (tempPrefab != null)
            {
                tempAtlas = tempPrefab.GetComponent<UIAtlas>();
                if (tempAtlas != null)
                {
                    PackBody_Sprite.atlas = tempAtlas;
                    PackHead_Sprite.atlas = tempAtlas;

                    PackBody_Sprite.spriteName = packItem.pack_sprite_name;
                    PackHead_Sprite.spriteName = packItem.pack_head_sprite_name;

                    PackBody_Sprite.transform.localPosition = new Vector3(-2f, 29f, 0f);
                    PackBody_Sprite.gameObject.SetActive(true);
                    // Only the body sprite is shown; the head sprite gets its name but stays
                    // hidden.
                    PackHead_Sprite.gameObject.SetActive(false);
                }
            }
        }
        

        Pack_Panel.gameObject.SetActive(true);
        Background_Panel.gameObject.SetActive(true);
        BackgroundBlind_Sprite.gameObject.SetActive(true);
        PackItemCode = itemCode;
        gameObject.SetActive(true);
    }

    void GetButtonDown()
    {
        Pack_Panel.gameObject.SetActive(false);
        Background_Panel.gameObject.SetActive(false);

        NetManager.Instance.OpenTodayPackRequest(GetTodayPackResult);
    }

    public void SetResultData(int code)
    {
        ResultCardCode = code;
    }

    /// <summary>
    /// The code is looked up in the player card table first and then in the manager table. A code
    /// found in neither adds no card, but SetResult still runs with the stored pack code.
    /// </summary>
    void GetTodayPackResult(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            BackgroundBlind_Sprite.gameObject.SetActive(false);
            GetPackItemOpenResult().gameObject.SetActive(true);
            GetPackItemOpenResult().Initialize();
			GameManager.PlayerCard data = GameManager.Instance.GetPlayerCardTable(ResultCardCode);
			if(data != null) {
            	GetPackItemOpenResult().AddPlayerCard(ResultCardCode);
			}
			else {
				GameManager.ManagerCardTable managerData = GameManager.Instance.GetManagerTableData(ResultCardCode);
				if(managerData != null) {
					GetPackItemOpenResult().AddManagerCard(ResultCardCode);
				}
			}
            GetPackItemOpenResult().SetResult(0, PackItemCode, false);
        }
        else
        {
            GameManager.Instance.mainLobby.OpenNormalPopup("잘못된 요청", NormalPopup.ButtonsStyle.Ok);
        }      
    }
    /// <summary>
    /// Builds the result panel once from its prefab as a child of this popup at z 50, then reuses
    /// it. It returns null while the prefab fails to load.
    /// </summary>
    public PackItemOpenResultPanel GetPackItemOpenResult()
    {
        if(resultPanel == null)
        {
            GameObject tempPrefab = Resource.Load<GameObject>("Prefabs/PackItemOpenResult");
            if (tempPrefab != null)
            {
                tempPrefab = Instantiate(tempPrefab) as GameObject;
                resultPanel = tempPrefab.GetComponent<PackItemOpenResultPanel>();

                resultPanel.transform.parent = transform;
                resultPanel.transform.localPosition = new Vector3(0f, 0f, 50f);
                resultPanel.transform.localScale = Vector3.one;
                resultPanel.transform.localRotation = Quaternion.identity;
            }
        }
        return resultPanel;
    }
    /// <summary>
    /// Restores the lobby popups before hiding itself.
    /// </summary>
    public void Close()
    {
        GameManager.Instance.mainLobby.ShowPopups();
        gameObject.SetActive(false);
    }
}
