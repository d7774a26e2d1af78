/*
 * Drops gold coins on the minimap at a player's position and pays them out. It also flies coin
 * sprites from a player toward a corner of the UI. Coin objects come from a pool: GetGoldObj takes
 * or creates one, and ReturnGoldObj puts it back. Update moves each field coin through its rising,
 * landing and collection steps. Collected coins wait in goldDeleteList until their collect
 * animation ends, then go back to the pool. Flying sprites are tracked in goldFlyList until their
 * iTween move completes.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinPlayer : MonoBehaviour
{
	public GameObject coinPanel;
	
	private GameObject luckyboy2XObj;
	private GameObject goldPrefabObj;
	
	private GameObject[] cardGoldEffect1 = new GameObject[11];
	private GameObject[] cardGoldEffect2 = new GameObject[11];
	
	/// <summary>
	/// UI-local targets for flying coins; which side is used depends on the attack direction of our
	/// team.
	/// </summary>
	private Vector3 goldLeftDest = new Vector3(-440.0f,  290.0f, 0.0f);
	private Vector3 goldRightDest = new Vector3(440.0f,  290.0f, 0.0f);
	
	/// <summary>
	/// One second of flight per sprite; goldEffectPlayTime is not read in the code here.
	/// </summary>
	private float goldFlyTime  = 1.0f;
	private float goldEffectPlayTime = 0.7f;
	
	/// <summary>
	/// Maps each flying sprite to the time it was launched, so EndFlyGoldOnPlayer can remove it.
	/// </summary>
	private Dictionary<UISprite, float> goldFlyList = new Dictionary<UISprite, float>();

	private class GoldInfo
	{
		public GameObject gameObject;
		public float createTime;
		public int playerIndex;
		public int gold;
	}

	/// <summary>
	/// Pool of inactive coins, coins on the field, and collected coins whose collect animation is
	/// still playing.
	/// </summary>
	private List<GameObject> goldPoolList = new List<GameObject>();
	private List<GoldInfo> goldFieldList = new List<GoldInfo>();
	private List<GameObject> goldDeleteList = new List<GameObject>();

	void Awake()
	{
		for (int i = 0; i < 11; i++)
		{
			cardGoldEffect1[i] = null;
			cardGoldEffect2[i] = null;
		}
	}

	void Start ()
	{
		goldPrefabObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Gameplay_ground_coin");
	}

	public void Update()
	{
		if(!GameManager.Instance.gamePlay) return;
		
		//削除待ちオブジェクトをプールに戻す
		for( int i = 0; i < goldDeleteList.Count; i++ )
		{
			// Collected coins return to the pool only after the collect animation finishes; the
			// index steps back after RemoveAt so no entry is skipped.
			if( !goldDeleteList[i].animation.isPlaying )
			{
				ReturnGoldObj( goldDeleteList[i] );
				goldDeleteList.RemoveAt( i );
				i--;
			}
		}

		Player[] player = GameManager.Instance.m_MiniMapPlay.player;

		for( int i = 0; i < goldFieldList.Count; i++ )
		{
			GoldInfo gold = goldFieldList[i];
			//5秒経過しているか、選手がコインを拾った時にコインを拾う
			if( Mathf.Abs(gold.createTime) + 5.0f < MTime.time )
			{
				GameManager.Instance.LootingGold( gold.playerIndex, gold.gold );
				gold.gameObject.animation.Play("Gameplay_ground_coin_get");
				goldDeleteList.Add( gold.gameObject );
				goldFieldList.RemoveAt( i );
				i--;
				continue;
			}

			//生成の次のフレームで表示してアニメーションを再生する
			if( gold.createTime >= 0.0f && !gold.gameObject.activeSelf )
			{
				gold.gameObject.SetActive( true );
				gold.gameObject.animation.Play("Gameplay_ground_coin_rising");
				continue;
			}

			//床に落ちた横軸がマイナスになっているのでエフェクトが終了したら再生可能に
			if( gold.createTime >= 0.0f && !gold.gameObject.animation.isPlaying ) 
			{
				gold.gameObject.animation.Play("Gameplay_ground_coin_setup");
				// The negative sign marks the coin as landed and able to be picked up, without a
				// separate flag.
				gold.createTime = -gold.createTime;
			}

			if( gold.createTime < 0.0f )
			{
				for( int j = 0; j < 11; j++ )
				{
					// The coin shares a parent with the mini ball, so its local position is
					// compared directly with the players' mini positions, with a pickup radius of
					// 20.
					if( Vector3.Distance(player[j].GetMiniPlayerObjPos(false),
					                     gold.gameObject.transform.localPosition) < 20.0f )
					{
						//コインを2倍でくれる
						GameManager.Instance.LootingGold( gold.playerIndex, gold.gold * 2 );
						gold.gameObject.animation.Play("Gameplay_ground_coin_get");
						goldDeleteList.Add( gold.gameObject );
						goldFieldList.RemoveAt( i );
						i--;
						break;
					}
				}
			}
		}
	}

	private GameObject GetGoldObj()
	{
		GameObject gameObject = null;
		if(goldPoolList.Count <= 0 )
		{
			gameObject = Instantiate(goldPrefabObj) as GameObject;
			gameObject.transform.parent = GameManager.Instance.m_MiniMapPlay.ball.miniBallObj.transform.parent;
			gameObject.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
			gameObject.transform.localRotation = Quaternion.identity;
		}
		else
		{
			// Pooled coins are reused oldest first; a new one is instantiated only when the pool
			// is empty.
			gameObject = goldPoolList[0];
			goldPoolList.RemoveAt( 0 );
		} 
		gameObject.SetActive( true );
		return gameObject;
	}

	private void ReturnGoldObj( GameObject obj )
	{
		if(obj == null) return;
		// Stopping the animation and deactivating the coin keeps a pooled coin idle until
		// GetGoldObj takes it again.
		obj.animation.Stop();
		obj.SetActive( false );
		goldPoolList.Add( obj );
	}

	public void CreateGoldPlayerPos(int index, int gold)
	{
		// Only indices 0-10 are accepted, matching the 11 players of our team.
		if( index < 0 || index >= 11 ) return;

		//コインエフェクトがプールになければ作る
		GameObject obj = GetGoldObj();
		
		//生成位置の指定
		Vector3 tr = GameManager.Instance.m_MiniMapPlay.player[index].GetMiniPlayerObjPos(false);
		obj.transform.localPosition = tr;
		//アニメーション再生
		obj.animation.Play("Gameplay_ground_coin_rising");
		//どうやっても座標更新に遅れる。表示タイミングずらす事で対応
		obj.gameObject.SetActive( false );

		GoldInfo goldInfo = new GoldInfo();
		goldInfo.gameObject = obj;
		// A positive createTime marks a coin that has not landed yet.
		goldInfo.createTime = MTime.time;
		goldInfo.playerIndex = index;
		goldInfo.gold = gold;
		goldFieldList.Add( goldInfo );
	}

	public void StartGoldOnPlayer(int index)
	{
	}

	public void ClearGold()
	{
		for (int i = 0; i < 11; i++)
		{
			if(cardGoldEffect1[i] != null)
			{
				Destroy (cardGoldEffect1[i]);
				cardGoldEffect1[i] = null;
			}
			if(cardGoldEffect2[i] != null)
			{
				Destroy (cardGoldEffect2[i]);
				cardGoldEffect2[i] = null;
			}
		}
	}
	
	public void StartFlyGoldOnPlayer(int index)
	{
		if(GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
		{
			return;
		}

		// The coin frames come from the atlas on the Card_Event prefab.
		GameObject obj  = Resource.Load<GameObject>("Graphic/UI/Card_Event/Card_Event");
		UIAtlas atlas = obj.GetComponent<UIAtlas>();
		Vector3 ctr = new Vector3();

		// Coins fly to the left target unless our team attacks toward the left, in which case they
		// fly to the right target.
		ctr = goldLeftDest;
		if(GameManager.Instance.bMyTeamAttackDirectionIsLeft)
		{
			ctr = goldRightDest;
		}
		
		ctr.z = 0.0f;
		
		string[] bodyStrArray;
		
		//アニメーション
		bodyStrArray = new string[5];
		for(int j = 0; j <= 4; j++)
		{
			// Builds the frame names coin_roll01 to coin_roll05 for the spin animation.
			bodyStrArray[j] = "coin_roll0" + (j+1).ToString();
		}
		
		for(int i = 0; i < 5; i++)
		{
			// Five sprites are launched per call, each starting at the player's position.
			UISprite goldSprite = NGUITools.AddSprite(coinPanel, atlas, "coin_roll01");
			
			Vector3 prm = GameManager.Instance.m_MiniMapPlay.player[index].GetMiniPlayerObjPos(false);
			prm.z = 0.0f;
			
			float scale = 0.0f;
			if(GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
			{
				if(ZoomCameraController.controllMode == ZoomCameraController.ControllMode.ANALOG_MODE)
				{
					prm.y += 40.0f;
					scale = 1.0f;
				}
				else if(ZoomCameraController.controllMode == ZoomCameraController.ControllMode.TOUCH_MODE)
				{
					prm.y += 40.0f;
					scale = 0.8f;
				}
				else if(ZoomCameraController.controllMode == ZoomCameraController.ControllMode.AI_MODE)
				{
					prm.y += 40.0f;
					scale = 0.8f;
				}
				
				prm = GameManager.Instance.zoomCameraController.GetWorldToScreenPointByMiniObjPos(prm);
			}
			else
			{
				// Lifts the sprite 70 units above the player and halves its pixel-perfect size.
				prm.y += 70;
				scale = 0.5f;
			}
			
			goldSprite.gameObject.transform.localPosition = prm;
			
			goldSprite.MakePixelPerfect();
			goldSprite.gameObject.transform.localScale *= scale;
			
			// Each spin frame is shown for 0.04 s.
			goldSprite.SetAnim(bodyStrArray, 0.04f);
			goldFlyList.Add(goldSprite, Time.time);

			//ゴールドの不透明な状態を0.3秒に変更0.3だけゴールドは透明状態にする
			float fadeTime = 0.3f;
			// Passes a fade of 0.3 s and the remaining 0.7 s of the one-second flight, so the fade
			// fits inside the flight.
			goldSprite.SetFadeAlpha( 0.0f, fadeTime, goldFlyTime - fadeTime, null);
			
			// The sprites are staggered by 0.1 s each (0 to 0.4 s). On completion iTween calls
			// EndFlyGoldOnPlayer on this object with the sprite.
			iTween.MoveTo(goldSprite.gameObject, iTween.Hash("position", ctr, "easeType", "easeOutQuint", "time", goldFlyTime, "delay", i * 0.1f, "islocal",true, "oncompletetarget", this.gameObject, "oncompleteparams", goldSprite, "onComplete", "EndFlyGoldOnPlayer"));
		}
	}
	
	public void EndFlyGoldOnPlayer(object param)
	{
		UISprite a = (UISprite)param;

		//消す
		float value;
		// Only sprites still in the list are destroyed, so a second completion call for the same
		// sprite does nothing.
		if(goldFlyList.TryGetValue(a, out value))
		{
			goldFlyList.Remove(a);
			Destroy(a.gameObject);
		}
	}
}
