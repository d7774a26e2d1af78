/*
 * Keeps match-wide boost modifiers in static fields so that gameplay code can read them without a
 * reference to this component. SetBoostTime first puts every field back to its neutral value, then
 * applies each positive item code through SetBoostItem. Update follows the match clock and fires
 * the three timed boosts, each at most once per arming. When one fires, it asks all 11 players to
 * recompute their base abilities from the new value.
 */
using UnityEngine;

public class BoostManager : MonoBehaviour {

	public static bool finalGoldUp = false;		//結果画面でゴールドアップ
	public static int potentialGaugeUp = 1;		//ポテンシャルゲージアップ
	public static float staminaRecoveryUp = 1;	//スタミナ回復速度アップ
	public static float passSpeedUp = 1;		//パス速度UP
	public static float dribbleSpeedUp = 1;		//ドリブル速度UP
	public static bool refreeFoulDown = false;	//レフェリーの反則率ダウン
	public static int luckyBodyGoldUp = 1;		//ラッキーボディのゴールド倍率
	public static float staminaMaxUp = 1;		//スタミナ総量UP
	public static float shoesAbilityUp = 0;		//靴能力UP
	public static int winpointUp = 1;			//リーグのポイントアップ
	public static float shootSuccessUp = 1;		//シュート成功率UP
	/// <summary>
	/// Timed boost state: -1 means off, 0 means armed by item 600012, and 5 means active once the
	/// clock passes 75 minutes.
	/// </summary>
	public static float ability75MinUp = -1;	//75分以降の能力アップ
	/// <summary>
	/// -1 means off, 2 means armed by item 600013, and Update drops it to 0 once the clock passes
	/// 20 minutes.
	/// </summary>
	public static float saving20MinUp = -1;		//20分以降の能力アップ
	/// <summary>
	/// -1 means off, 0 means armed by item 600014, and Update raises it to 2 once the clock passes
	/// 70 minutes.
	/// </summary>
	public static float saving70MinUp = -1;		//70分以降の能力アップ
	public static float tackleStunTime = 0;		//タックルの気絶時間アップ
	public static int startCombo20;				//スタート時20コンボ
	public static bool passFirstBad;			//始めのパスをミスしない
	public static float hitRangeUp = 1f;			//ヒット範囲UP
	public static bool lastChance;				//バトルモードの最後の宝箱チャンス
	public static float criticalUp = 1f;			//バトルモードのクリティカル倍率
	public static int hitComboUp = 1;			//バトルモードのヒットコンボ倍率
	public static int hitScoreUp = 0;			//バトルモードのヒットスコアUP値
	public static float goalKeeperDamageUp = 1f;	//キーパーのダメージアップ
	public static int shootLevelUp = 0;			//バトルモードのシュートレベルアップ
	public static int speedLevelUp = 0;			//バトルモードのスピードレベルアップ
	public static int hpLevelUp = 0;				//バトルモードのHPレベルアップ
	
	void Start () {}

	public void Update()
	{
		MiniMapPlay miniMap = GameManager.Instance.m_MiniMapPlay;
        if (!GameManager.Instance.gamePlay || miniMap == null) return;

		// The clamps below treat this product as seconds into the current half, on a 90-minute
		// (5400 s) match scale.
		float nowPlayTime = miniMap.play_Time.v * MiniMapPlay.time_variable.v;
		if( miniMap.playState == MiniMapPlay.InPlay.FIRST_HALF)
		{
			nowPlayTime = Mathf.Clamp( nowPlayTime, 0f, 45f * 60f );
		}
		else if( miniMap.playState == MiniMapPlay.InPlay.SECOND_HALF)
		{
			// The second half counts on from 2700 s, so 1900 s into the half gives 4600 s, which
			// is past the 75-minute mark of 4500 s.
			nowPlayTime += 45f * 60f;
			nowPlayTime = Mathf.Clamp( nowPlayTime, 45f * 60f, 90f * 60f );
		}
		else if( miniMap.playState == MiniMapPlay.InPlay.HALF_TIME)
		{
			nowPlayTime = 45f * 60f;
		}
		else if( miniMap.playState == MiniMapPlay.InPlay.GAMEOVER)
		{
			nowPlayTime = 90f * 60f;
		}

		//75分以降のイベント
		if( ability75MinUp == 0f && nowPlayTime > 75f * 60f)
		{
			// Leaving the armed value 0 makes this block fire only once per SetBoostTime call.
			ability75MinUp = 5;
			// Each player recomputes its abilities so the changed boost value takes effect; this
			// assumes the player array holds at least 11 entries.
			for( int i = 0; i < 11; i++ )
			{
				miniMap.player[i].playerInfo.UpdateBaseAbilities();
			}
		}
		
		//20分以降のイベント
		if( saving20MinUp > 0f && nowPlayTime > 20f * 60f)
		{
			// Dropping to 0 moves it out of the armed (>0) state, so the 20-minute change runs
			// once.
			saving20MinUp = 0;
			for( int i = 0; i < 11; i++ )
			{
				miniMap.player[i].playerInfo.UpdateBaseAbilities();
			}
		}

		//70分以降のイベント
		if( saving70MinUp == 0f && nowPlayTime > 70f * 60f)
		{
			saving70MinUp = 2;
			for( int i = 0; i < 11; i++ )
			{
				miniMap.player[i].playerInfo.UpdateBaseAbilities();
			}
		}
    }
	
	/// <summary>
	/// The boost fields are static and outlive a match, so all of them are reset before this
	/// match's items are applied.
	/// </summary>
	public void SetBoostTime( int[] normalBoost, int[] randomBoost)
	{
		finalGoldUp = false;
		potentialGaugeUp = 1;
		staminaRecoveryUp = 1;
		passSpeedUp = 1f;
		dribbleSpeedUp = 1f;
		refreeFoulDown = false;
		luckyBodyGoldUp = 1;
		staminaMaxUp = 1f;
		shoesAbilityUp = 0f;
		winpointUp = 1;
		shootSuccessUp = 1f;
		ability75MinUp = -1f;
		saving20MinUp = -1f;
		saving70MinUp = -1f;
		tackleStunTime = 0f;
		startCombo20 = 0;
		passFirstBad = false;
		hitRangeUp = 1f;
		lastChance = false;
		criticalUp = 1f;
		hitComboUp = 1;
		hitScoreUp = 0;
		goalKeeperDamageUp = 1f;
		shootLevelUp = 0;
		speedLevelUp = 0;
		hpLevelUp = 0;
		
		//先にノーマルブースト設定
		for( int i = 0; i < normalBoost.Length; i++ )
		{
			// Zero or negative slots stand for empty boost slots and are skipped.
			if( normalBoost[i] > 0 ) SetBoostItem(normalBoost[i]);
		}
		//最後にランダムブースト設定
		for( int i = 0; i < randomBoost.Length; i++ )
		{
			if( randomBoost[i] > 0 ) SetBoostItem(randomBoost[i]);
		}
	}
	
	private void SetBoostItem(int itemCode)
	{
		// Each code writes a fixed constant into a field of its own, so a repeated code does not
		// stack. Codes not listed leave every field unchanged.
		switch(itemCode)
		{
			case 600001:		//試合後ゴールドアップ
				finalGoldUp = true;
				break;
			case 600002:		//ポテンシャルゲージ増減値アップ
				potentialGaugeUp = 2;
				break;
			case 600003:		//スタミナ回復アップ
				staminaRecoveryUp = 2;
				break;
			case 600004:		//パス速度アップ
				passSpeedUp = 1.1f;
				break;
			case 600005:		//ドリブル速度アップ
				dribbleSpeedUp = 1.1f;
				break;
			case 600006:		//レフェリーの反則率ダウン
				refreeFoulDown = true;
				break;
			case 600007:		//ラッキーボディのゴールドアップ
				luckyBodyGoldUp = 2;
				break;
			case 600008:		//スタミナ総量アップ
				staminaMaxUp = 1.2f;
				break;
			case 600009:		//靴による能力アップ
				shoesAbilityUp = 1f;
				break;
			case 600010:		//リーグポイントアップ
				winpointUp = 2;
				break;
			case 600011:		//シュート成功率UP
				shootSuccessUp = 1.1f;
				break;
			case 600012:		//75分以降15分の間ステータスアップ
				ability75MinUp = 0f;
				break;
			case 600013:		//キーパー以外20分以降ステータスダウン
				saving20MinUp = 2f;
				break;
			case 600014:		//70分以降キーパーステータスアップ
				saving70MinUp = 0f;
				break;
			case 600015:		//スライディング硬直時間アップ
				tackleStunTime = 90f;
				break;
			case 600016:		//ゲーム開始時にコンボ20
				startCombo20 = 20;
				break;
			case 600017:		//1回目のシュートをミスしない
				passFirstBad = true;
				break;
			case 600018:		//ヒット範囲UP
				hitRangeUp = 1.2f;
				break;
			case 600019:		//最後のお宝。敵をヒットすると必ず1ゲット。
				lastChance = true;
				break;
			case 600020:		//クリティカル倍率UP
				criticalUp = 1.05f;
				break;
			case 600021:		//ヒットコンボアップ
				hitComboUp = 2;
				break;
			case 600022:		//敵をヒットしたらスコアアップ
				hitScoreUp = 100;
				break;
			case 600023:		//キーパーダメージアップ
				goalKeeperDamageUp = 1.2f;
				break;
			case 600024:		//シュートレベルアップ
				shootLevelUp = 1;
				break;
			case 600025:		//移動速度レベルアップ
				speedLevelUp = 1;
				break;
			case 600026:		//HPレベルアップ
				hpLevelUp = 1;
				break;
		}
	}
}
