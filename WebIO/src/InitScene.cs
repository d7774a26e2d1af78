/*
 * On scene start, battle minimap mode is set. If a battle league tutorial has a pending step,
 * scene 2 of that tutorial starts and the match kicks off when its scene ends. Otherwise the game
 * is readied, and the opening panels show unless the lucky-boy intro is skipped.
 */
using UnityEngine;

public class InitScene : MonoBehaviour {
	public GameOpeningPanel					gameOpeningPanel;
	public GameOpeningPanel					gameTopOpeningPanel;

	void Start () {
		GameManager.Instance.gameMode = GameManager.GameMode.BATTLE_MINIMAP_MODE;
        TutorialManager mgr = TutorialManager.Instance;
        if (mgr.GetProperty(Tutorial.Category.BATTLE_LEAGUE) > 0)
        {
			// Receivers are cleared before the end-of-scene callback is replaced, so only this
			// kick-off handler reacts.
			mgr.ClearReceiver();
            mgr.onEndScene = new TutorialManager.SceneEvent((int sceneNo) => {
				GameManager.Instance.m_MiniMapPlay.KickOff(1.0f, true, true);
            });
			Tutorial.Instance.StartScene(Tutorial.Category.BATTLE_LEAGUE, 2);
			GameManager.Instance.ReadyGame();
        }
        else if (mgr.GetProperty(Tutorial.Category.BATTLE_LEAGUE2) > 0)
        {
			mgr.ClearReceiver();
            mgr.onEndScene = new TutorialManager.SceneEvent((int sceneNo) => {
				GameManager.Instance.m_MiniMapPlay.KickOff(1.0f, true, true);
            });
			Tutorial.Instance.StartScene(Tutorial.Category.BATTLE_LEAGUE2, 2);
			GameManager.Instance.ReadyGame();
        }
        else
        {
            GameManager.Instance.ReadyGame();

            if (GameManager.Instance.IsSkipLuckyBoy() == false)
            {
                gameTopOpeningPanel.OpenPanel();
                gameOpeningPanel.OpenPanel();
            }
        }
	}
}
