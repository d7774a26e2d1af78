/*
 * Shows the goal cut-in. StartGoalInEffect picks an own goal, an enemy goal or a lucky-body event
 * from the hundreds band of playerIndex. It creates the needed effect on first use, starts an
 * animator state and builds the player card. Update waits one frame to read that state's length,
 * counts down to its end, then calls EndGaolInEffect. That method removes the lucky-body effect,
 * notifies the minimap play and detaches the animator controller.
 */
using UnityEngine;

public class ChangeMode : MonoBehaviour
{
	public UILabel[] BigGoalLabel = new UILabel[3];						// ゴール音リテラル
	public UILabel[] SmallGoalLabel = new UILabel[3];					// ゴール音リテラル
	public GameObject[] Goal = new GameObject[2];						// ゴール&放心GOALの設定

	public GameObject goalinEffectParentObj;
	public CardBase goalinPlayerCard;
	public CardBaseGlobal goalinPlayerCardGlobal;

	public RuntimeAnimatorController animatorController;	/*Animatorコントローラ*/
	public Animator animAnimator;

	private bool		setTimer = false;
	/// <summary>
	/// Holds the absolute Time.time at which the cut-in ends; -1 means no countdown is running.
	/// </summary>
	private float 		showEffectPlayTime = -1.0f;				// エフェクト再生時間
	private GameObject 	luckyboyEffect;
	private GameObject 	goalinEffect;

	void Update()
	{
		if(setTimer)
		{
			// The length is read one frame after Play because the Animator switches to the new
			// state only on its next update.
			setTimer = false;
			AnimatorStateInfo currInfo = animAnimator.GetCurrentAnimatorStateInfo(0);
			
			// For example, a 2.5 s state started at Time.time 10 gives an end time of 12.5.
			showEffectPlayTime = Time.time + currInfo.length;
		}
			
		if(showEffectPlayTime >= 0 &&
		   showEffectPlayTime < Time.time)
		{
			showEffectPlayTime = -1.0f;
			
			// Clearing the timer first means this end step runs only once per StartGoalInEffect
			// call.
			animAnimator.StopPlayback();
			EndGaolInEffect ();
		}
	}

	private void CreateGoalinEffect()
	{
		// The goal-in effect is built once and then reused; it is only shown or hidden afterwards.
		if(goalinEffect != null)
		{
			return;
		}
		goalinEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/GoalIn_EF");
		goalinEffect = Instantiate(goalinEffect) as GameObject;
		goalinEffect.name = "GoalIn_EF";
		goalinEffect.transform.parent = goalinEffectParentObj.transform;
		// The z offset of 101 places the effect along the depth axis under the parent.
		goalinEffect.transform.localPosition = new Vector3(0.0f, 0.0f, 101f);
		goalinEffect.transform.localScale = Vector3.one;
		goalinEffect.transform.localRotation = Quaternion.identity;
		
		// The GOAL objects and labels are looked up by name only after the effect is instantiated,
		// so they can be found inside it.
		Goal[0] = GameObject.Find("Big_Goal");												// "GOAL"表示Object
		BigGoalLabel[0] = (UILabel)GameObject.Find("Big_GoalLabel1").GetComponent<UILabel>();// GOAL! ゴール音
		BigGoalLabel[1] = (UILabel)GameObject.Find("Big_GoalLabel2").GetComponent<UILabel>();// GOAL! ゴール音
		BigGoalLabel[2] = (UILabel)GameObject.Find("Big_GoalLabel3").GetComponent<UILabel>();// GOAL! ゴール音

		Goal[1] = GameObject.Find("Small_Goal");											// "GOAL"表示Object
		SmallGoalLabel[0] = (UILabel)GameObject.Find("Small_GoalLabel1").GetComponent<UILabel>();	// GOAL! ゴール音
		SmallGoalLabel[1] = (UILabel)GameObject.Find("Small_GoalLabel2").GetComponent<UILabel>();	// GOAL! ゴール音
		SmallGoalLabel[2] = (UILabel)GameObject.Find("Small_GoalLabel3").GetComponent<UILabel>();	// GOAL! ゴール音

		goalinEffect.SetActive (true);
	}
	
	private void CreateLuckyboyEffect()
	{
		if(luckyboyEffect != null)
		{
			return;
		}
		
		luckyboyEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/LuckyBoy_EF");
		luckyboyEffect = Instantiate(luckyboyEffect) as GameObject;
		luckyboyEffect.name = "LuckyBoy_EF";
		luckyboyEffect.transform.parent = goalinEffectParentObj.transform;
		luckyboyEffect.transform.localPosition = Vector3.zero;
		luckyboyEffect.transform.localScale = Vector3.one;
		luckyboyEffect.transform.localRotation = Quaternion.identity;
		luckyboyEffect.SetActive (true);
	}

	private void DestroyLuckyboyEffect()
	{
		if(luckyboyEffect == null)
		{
			return;
		}

		// Detaching first removes the object from the parent's hierarchy at once, because Destroy
		// takes effect only at the end of the frame.
		luckyboyEffect.transform.parent = null;
		Destroy (luckyboyEffect);
		luckyboyEffect = null;
	}

	public void StartGoalInEffect(int playerIndex)
	{
		// Bands: below 100 is our scorer, 100-199 the enemy scorer (index minus 100), 200-299 our
		// lucky body (index minus 200).
		if(playerIndex < 100)					//自分シュート
		{
			CreateGoalinEffect();
			
			animAnimator.runtimeAnimatorController = animatorController;
			
			if(goalinEffect != null)
			{
				goalinEffect.SetActive (true);
			}
			
			// Layer 0 is played from normalized time 0, so a repeated goal restarts the animation
			// from the beginning.
			animAnimator.Play("0_CardCutinPanel_GoalIn01",0, 0f);
			Goal[0].SetActive (true);				// "BIG GOAL"表示をオンにする。
			
			for (int i = 0; i < 3; i++)
			{
				BigGoalLabel[i].gameObject.SetActive (true);
				BigGoalLabel[i].text = GameManager.Instance.GetLocalizationSystemTxt ((int)TextDataIdSys.BUTTON_GOAL);
			}
			
			Goal[1].SetActive (false);				// "SMALLLL GOAL"表示をオフにする。
			
			for (int i = 0; i < 3; i++)
			{
				SmallGoalLabel[i].gameObject.SetActive (false);
				SmallGoalLabel[i].text = GameManager.Instance.GetLocalizationSystemTxt ((int)TextDataIdSys.BUTTON_GOAL);
			}
			
			goalinPlayerCardGlobal.MakePlayerCard (GameManager.Instance.gamePlayMyTeamCardList[playerIndex], GameManager.Instance.myTeamUniformIndex.v, false, -1);
		}
		else if(playerIndex < 200)				//敵シュート
		{
			CreateGoalinEffect();
			
			animAnimator.runtimeAnimatorController = animatorController;
			
			if(goalinEffect != null)
			{
				goalinEffect.SetActive (true);
			}
			
			animAnimator.Play("0_CardCutinPanel_GoalIn02",0, 0f);
			Goal[0].SetActive (false);				// "BIG GOAL"表示をオフにする。
			
			for (int i = 0; i < 3; i++)
			{
				BigGoalLabel[i].gameObject.SetActive (false);
				BigGoalLabel[i].text = GameManager.Instance.GetLocalizationSystemTxt ((int)TextDataIdSys.BUTTON_GOAL);
			}
			
			Goal[1].SetActive (true);				// "SMALLLL GOAL"表示をオンにする。
			
			for (int i = 0; i < 3; i++)
			{
				SmallGoalLabel[i].gameObject.SetActive (true);
				SmallGoalLabel[i].text = GameManager.Instance.GetLocalizationSystemTxt ((int)TextDataIdSys.BUTTON_GOAL);
			}
			
			// For example, playerIndex 105 shows the enemy card at list index 5 in the enemy
			// uniform.
			goalinPlayerCardGlobal.MakePlayerCard (GameManager.Instance.gamePlayEnemyTeamCardList[playerIndex - 100], GameManager.Instance.enemyTeamUniformIndex.v, false, -1);
		}
		else if(playerIndex < 300)				//自分ラッキーボディ
		{
			CreateLuckyboyEffect();
			
			animAnimator.runtimeAnimatorController = animatorController;
			
			if(goalinEffect != null)
			{
				// The lucky-body cut-in hides the goal-in effect if it already exists.
				goalinEffect.SetActive (false);
			}
			
			animAnimator.Play("0_CardCutinPanel_LuckyBoy",0, 0f);
			
			goalinPlayerCardGlobal.MakePlayerCard (GameManager.Instance.gamePlayMyTeamCardList[playerIndex - 200], GameManager.Instance.myTeamUniformIndex.v, false, -1);
		}
		
		// The countdown is disarmed here and armed again by Update on the next frame, once the new
		// state's length is known.
		showEffectPlayTime = -1.0f;
		setTimer = true;
	}
	/// <summary>
	/// The lucky-body effect is destroyed on every end and created again on the next lucky event,
	/// while the goal-in effect is kept.
	/// </summary>
	public void EndGaolInEffect()
	{
		DestroyLuckyboyEffect ();
		GameManager.Instance.m_MiniMapPlay.EndGoalinEffect ();
		animAnimator.runtimeAnimatorController = null;
	}
}
