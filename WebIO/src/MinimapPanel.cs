/*
 * Draws a HUD minimap of the ball and both teams' eleven players. Each frame Update sets the map's
 * visibility from the camera controller's minimap option, forced off during gameplay tutorials. It
 * places the map at its editor position while the potential gauge panel shows, and at a lowered y
 * of -292 otherwise. The ball converts each object's minimap position into rates, and SetSpritePos
 * scales those rates by the half-field sizes. Own-team icons switch between a normal and a
 * selected sprite name, chosen in multiplayer by MultiGameManager's ball-owner index and otherwise
 * by ball ownership or the pressed defender.
 */
using UnityEngine;

public class MinimapPanel : MonoBehaviour 
{
	// 피파온 좌표계상 Field 의 절반 크기.
	const float halfFieldX = 103f;
	const float halfFieldY = 60f;
	
	// 스프라이트 네임.
	const string normalSpriteName = "Top_Hud_Navigation_Me";
	const string selectSpriteName = "Top_Hud_Navigation_Me_Selected";
	
	public PotentialGaugeData potentialGaugeComp;
	public GameObject minimapParentObj;
	public UISprite ballSprite;
	public UISprite[] myPlayerSprite;
	public UISprite[] enemyPlayerSprite;
	
	/// <summary>
	/// Both are set in Start: base is the editor-placed position and bottom is the same point with
	/// y at -292. Update snaps between the two.
	/// </summary>
	private Vector3 baseMinimapPos = Vector3.zero;
	private Vector3 bottomMinimapPos = Vector3.zero;

	void Start () 
	{
		baseMinimapPos = minimapParentObj.transform.localPosition;
		
		bottomMinimapPos = baseMinimapPos;
		bottomMinimapPos.y = -292f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( GameManager.Instance.m_MiniMapPlay == null) {
			return;
		}
		
		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		if( ball == null) {
			return;
		}
		
		ZoomCameraController comp = GameManager.Instance.zoomCameraController;
		if( comp != null) {
			// Re-evaluated every frame. SetActive is called only when the wanted state differs
			// from the current one.
			bool isShowMinimap = GameManager.Instance.zoomCameraController.IsShowMinimapOption();
			
			if( GameManager.Instance.IsTutorialForGamePlay()) {
				isShowMinimap = false;
			}
			
			if( minimapParentObj.activeSelf == false && isShowMinimap == true) {
				minimapParentObj.SetActive(true);
			}
			else if( minimapParentObj.activeSelf == true && isShowMinimap == false) {
				minimapParentObj.SetActive(false);
			}
		}



		
		// While the map is inactive, no sprite is moved.
		if( minimapParentObj.activeSelf == false) {
			return;
		}
		
		// 20130528 POTENTIAL UI 표시하기전 처리.
		if( potentialGaugeComp.IsShowPanel() == true) {
			// 업 한다.
			if( minimapParentObj.transform.localPosition.y != baseMinimapPos.y) {
				// Comparing y alone is enough because base and bottom differ only in y.
				minimapParentObj.transform.localPosition = baseMinimapPos;
			}
		}
		else {
			// 내린다.
			if( minimapParentObj.transform.localPosition.y != bottomMinimapPos.y) {
				minimapParentObj.transform.localPosition = bottomMinimapPos;
			}
		}
		// Reused for the ball and for every player. Each conversion call overwrites both values
		// before SetSpritePos reads them.
		float rateX;
		float rateY;

		// 공
		ball.GetRateByMiniObjectPos( ball.GetMiniBallObjPos(), out rateX, out rateY);
		SetSpritePos( ballSprite, rateX, rateY);

		// 선수.
		for( int i = 0 ; i < 11 ; ++i) {
			// 우리편.
			ball.GetRateByMiniObjectPos( ball.player[i].GetMiniPlayerObjPos(), out rateX, out rateY);
			// The loop is fixed at 11, so ball.player, ball.enemy, myPlayerSprite and
			// enemyPlayerSprite each need at least 11 entries.
			SetSpritePos( myPlayerSprite[i], rateX, rateY);
			
            // In multiplayer the highlight follows the ball-owner index alone, and the attacking
            // and defending rules below are not consulted.
            if (MultiGameManager.IsMultiGame()) {
                if (i == MultiGameManager.Instance.currentBallOwnerIndex)
                {
                    if (myPlayerSprite[i].spriteName != selectSpriteName) {
                        // The name is compared first so that MakePixelPerfect, which resizes to
                        // the new sprite, runs only on a change.
                        myPlayerSprite[i].spriteName = selectSpriteName;
                        myPlayerSprite[i].MakePixelPerfect();
                    }
                }
                else {
                    if (myPlayerSprite[i].spriteName != normalSpriteName) {
                        myPlayerSprite[i].spriteName = normalSpriteName;
                        myPlayerSprite[i].MakePixelPerfect();
                    }
                }
            }
            else {
			// In single play, the ball holder is highlighted while attacking. While defending, the
			// player held in ZoomCameraController.pressDefensePlayer is highlighted instead.
			if( ball.player[i].bAttacking) {
				if( ball.player[i].bOwnBall) {
					if( myPlayerSprite[i].spriteName != selectSpriteName) {
						myPlayerSprite[i].spriteName = selectSpriteName;
						myPlayerSprite[i].MakePixelPerfect();
					}
				}
				else {
					if( myPlayerSprite[i].spriteName != normalSpriteName) {
						myPlayerSprite[i].spriteName = normalSpriteName;
						myPlayerSprite[i].MakePixelPerfect();
					}
				}
			}
			else if( ZoomCameraController.pressDefensePlayer == ball.player[i]) {
				if( myPlayerSprite[i].spriteName != selectSpriteName) {
					myPlayerSprite[i].spriteName = selectSpriteName;
					myPlayerSprite[i].MakePixelPerfect();
				}
			}
			else {
				if( myPlayerSprite[i].spriteName != normalSpriteName) {
					myPlayerSprite[i].spriteName = normalSpriteName;
					myPlayerSprite[i].MakePixelPerfect();
				}
			}
            }
        
			// 적편.
			ball.GetRateByMiniObjectPos( ball.enemy[i].GetMiniPlayerObjPos(), out rateX, out rateY);
			// Enemy icons are only repositioned, and their sprite name never changes here.
			SetSpritePos( enemyPlayerSprite[i], rateX, rateY);
		}
	}
	
	/// <summary>
	/// Maps rates to local minimap units and keeps the sprite's z. For example, rateX 0.5 and rateY
	/// -1 give (51.5, -60).
	/// </summary>
	void SetSpritePos( UISprite sprite, float rateX, float rateY) {
		sprite.transform.localPosition = new Vector3( (halfFieldX * rateX), (halfFieldY * rateY), sprite.transform.localPosition.z);
	}
}
