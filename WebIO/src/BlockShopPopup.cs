/*
 * Popup that registers itself as GameManager.blockShopPopup on Start and stays hidden until
 * OpenPanel. When OpenPanel shows it in the main lobby, it also releases one lobby scene lock. OK
 * restarts from the first scene through the network error path, and cancel only hides it.
 */
using UnityEngine;

public class BlockShopPopup : MonoBehaviour
{
	public GameObject popupPanelObj;

	// Use this for initialization
	void Start ()
    {
        GameManager.Instance.blockShopPopup = this;
        popupPanelObj.SetActive(false);
    }

    void OnDestroy()
    {
        // Clears the registration only while it still points here, and skips this while
        // GameManager itself is being destroyed.
        if (!GameManager.destroyThis && GameManager.Instance.blockShopPopup == this)
        {
            GameManager.Instance.blockShopPopup = null;
        }
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void OpenPanel()
    {
        popupPanelObj.SetActive(true);

        if(GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.MAIN_LOBBY && GameManager.Instance.mainLobby != null)
        {
            GameManager.Instance.mainLobby.DecreaseSceneLockRef();
        }
    }

    void ClickOkButton()
    {
        GameManager.Instance.GotoFirstSceneByNetworkError();
    }

    void ClickCancelButton()
    {
        popupPanelObj.SetActive(false);
    }
}
