/*
 * Shows a panel announcing a newly opened game mode and its reward. OpenGameMode activates the
 * panel and uses the enum value as the key into the mode-open reward table. It fills the title,
 * messages, sprite, reward count and button texts, then builds a player card from the
 * tutorial-selected card to supply the reward's player name. The move button returns to the main
 * lobby with a flag set so that the lobby opens its game mode panel.
 */
using UnityEngine;

public class GameModeOpen : MonoBehaviour {

    public UILabel TitleLabel;
    public UISprite ModeSprite;
    public UILabel[] MessageLabel = new UILabel[2];
    public UISprite RewardSprite;
    public UILabel[] RewardInfoLabel = new UILabel[4];
    public UILabel[] ButtonLabel = new UILabel[2];

    public GameObject cardObject;
    public CardBaseGlobal cardBaseClass;

    void Start () {
	
	}
	
	void Update () {
	
	}

    public void OpenGameMode(GameModeOpenState mode)
    {
        gameObject.SetActive(true);
        // Enum values start at 1, so WITHMYPLAY, DUALMODE and SPECIALMODE map to keys 1, 2 and 3.
        int key = (int)mode;

        GameManager.ModeopenRewardTable tmpModeOpenReward = null;
        GameManager.Instance.GetModeopenRewardTable(key, out tmpModeOpenReward);

       

        TitleLabel.text = tmpModeOpenReward.title_name;
        MessageLabel[0].text = tmpModeOpenReward.message1;
        MessageLabel[1].text = tmpModeOpenReward.message2;
        ModeSprite.spriteName = tmpModeOpenReward.open_sprite;
        RewardInfoLabel[0].text = "Reward";
		// The reward count is shown with an X prefix, so a count of 5 becomes X5.
		RewardInfoLabel[3].text = "X" + tmpModeOpenReward.count;
        ButtonLabel[0].text = tmpModeOpenReward.button1_txt;
        ButtonLabel[1].text = tmpModeOpenReward.button2_txt;

        GameManager.CupListTable tmpCup;
        GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out tmpCup);

        GameManager.CupRewardTable tmpReward;
        GameManager.Instance.GetCupRewardTable(tmpCup.rewardindex, out tmpReward);

        cardBaseClass.MakePlayerCard(GameManager.Instance.m_nTutoSelectedPlayerCard, 1, 0, GameManager.Instance.myUniformDeckCode.v);
        RewardInfoLabel[1].text = cardBaseClass.lb_PlayerName.text;
        RewardInfoLabel[2].text = cardBaseClass.lb_PlayerName.text;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    void ClickClose()
    {
        gameObject.SetActive(false);
    }
    void ClickModeOpenMove()
    {
        GameManager.Instance.bMainlobby_AutoOpenGameModePanel = true;
        GameManager.Instance.SetGameScene(GameManager.GameScene.MAIN_LOBBY);
        // The first-complete reward list is cleared before the lobby loads.
        GameManager.Instance.m_nFirstCompleteRewardList.Clear();
        SceneManager.Instance.LoadLevel("MainLobby");
    }

    public enum GameModeOpenState
    {
        WITHMYPLAY = 1,
        DUALMODE,
        SPECIALMODE,
    }

}
