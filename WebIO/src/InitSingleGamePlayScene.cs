/*
 * Prepares a single-player minimap match when the scene starts. It switches GameManager to single
 * minimap mode and readies either a golden-goal game or a normal one. Outside special-mode games
 * it then starts the first pending intro tutorial and binds the tutorial manager's callbacks to
 * the scene's tutorial handler. With no tutorial to run, it opens the golden-goal panel, creating
 * it from a prefab when none exists, or the two opening panels unless IsSkipLuckyBoy says
 * otherwise.
 */
using UnityEngine;

public class InitSingleGamePlayScene : MonoBehaviour 
{
	public TutorialSingleGamePlay tutorialSingleGamePlay;
	public GameOpeningPanel gameTopOpeningPanel;
	public GameOpeningPanel gameOpeningPanel;
	public GameObject rootAnchorObj;

	void Start () 
	{
        GameManager gameManager = GameManager.Instance;
        gameManager.gameMode = GameManager.GameMode.SINGLE_MINIMAP_MODE;

		if( gameManager.goldenGoalGame) {
			gameManager.ReadyGoldenGoalGame();
		}
		else {
			gameManager.ReadyGame();
		}
	
		bool specialModeGame = GameManager.Instance.specialModeGame;
		TutorialManager tutorialManager = TutorialManager.Instance;
		// INTRO is checked first, so when both properties are above zero only INTRO starts.
		if( specialModeGame == false && tutorialManager.GetProperty( Tutorial.Category.INTRO) > 0) {
			tutorialManager.ClearReceiver();

			tutorialManager.afterEnterCut = tutorialSingleGamePlay.OnEnterIntroTutorialCut;
			tutorialManager.onEndScene = tutorialSingleGamePlay.OnEndIntroTutorialScene;
			// Skipping first restores the control mode through the scene's tutorial handler, then
			// notifies Tutorial.Receiver.
			tutorialManager.onSkip = delegate() {
				tutorialSingleGamePlay.RestoreControlMode();
				Tutorial.Receiver.OnSkipIntroTutorial();
			};

			tutorialManager.StartScene( Tutorial.Category.INTRO, 4, 0);
		}
		else if( specialModeGame == false && tutorialManager.GetProperty( Tutorial.Category.INTRO2) > 0) {
			tutorialManager.ClearReceiver();

			tutorialManager.afterEnterCut = tutorialSingleGamePlay.OnEnterIntroTutorialCut;
			tutorialManager.onEndScene = tutorialSingleGamePlay.OnEndIntroTutorialScene;
			tutorialManager.onSkip = delegate() {
				tutorialSingleGamePlay.RestoreControlMode();
				Tutorial.Receiver.OnSkipIntroTutorial();
			};

			tutorialManager.StartScene( Tutorial.Category.INTRO2, 4, 0);
		}
		else {
			if( gameManager.goldenGoalGame) {
				// The panel is created once and cached on GameManager, so a later scene start
				// reuses it instead of loading the prefab again.
				if( gameManager.goldengoalGamePanel == null) {
					GameObject goldengoalPanel = Resource.Load<GameObject>("Prefabs/Goldengoal/GoldenGoalPanel");
					goldengoalPanel = Instantiate(goldengoalPanel) as GameObject;
					// The parent is set before position, scale and rotation, so those values are
					// local to the root anchor.
					goldengoalPanel.transform.parent = rootAnchorObj.transform;
					goldengoalPanel.transform.localPosition = new Vector3(0, 0, -50f);
					goldengoalPanel.transform.localScale = Vector3.one;
					goldengoalPanel.transform.localRotation = Quaternion.identity;
					goldengoalPanel.SetActive(true);
					gameManager.goldengoalGamePanel = goldengoalPanel.GetComponent<GoldengoalGamePanel>();
				}
				gameManager.goldengoalGamePanel.OpenPanel();
			}
			else {
				// When IsSkipLuckyBoy is true, neither opening panel is opened.
				if( gameManager.IsSkipLuckyBoy() == false) {
					gameOpeningPanel.OpenPanel();
					gameTopOpeningPanel.OpenPanel();
				}
			}
		}
	}
}
