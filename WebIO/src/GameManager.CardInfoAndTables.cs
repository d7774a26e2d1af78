using System;
using System.Text;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;

using IFacebookSDKWrapper;

#if UNITY_IPHONE
using System.Runtime.InteropServices;
#endif


public partial class GameManager : MonoBehaviour
{
	
	#region Integrated Card Info
	public partial class PlayerInfo
	{
		public void UpdateSpecialPlayer()
		{
			RugbyPlayer rugbyPlayer = player.GetSpecialPlayer<RugbyPlayer>();
			if (rugbyPlayer != null)
			{
				rugbyPlayer.UpdateForceMoveSpeed();
			}
			SpartaPlayer spartaPlayer = player.GetSpecialPlayer<SpartaPlayer>();
			if (spartaPlayer != null)
			{
				spartaPlayer.UpdateForceMoveSpeed();
			}
		}

		private float			GetBasePassSuccessRate( int passType // 종류
		                                              , bool bLobbing // 로빙인지
		                                              , int defenderCount // 수비수 숫자
		                                              , bool inPenaltyBox // 페널티 박스 내부인지
		                                              , float passDistanceMeter // 이동거리(meter)
		                                              )
		{
			FormulaValue fm = GameManager.Instance.fm;
			
			float value = fm._101501.v + passing_ability * fm._101502.v;
			float conditionValue = 1f;
			if( this.player.myPositionType == Player.PositionType.GOALKEEPER )
			{
				conditionValue = (float)(passType + (bLobbing ? 1 : 0) + defenderCount + (inPenaltyBox ? 1 : 0) + passDistanceMeter * fm._101506.v);
			}
			else
			{
				conditionValue = (float)(passType + (bLobbing ? 1 : 0) + defenderCount + (inPenaltyBox ? 1 : 0) + passDistanceMeter * fm._101505.v);
			}
			
			return value - fm._101503.v * conditionValue;
		}
		
		public float           GetPassSuccessRate( int passType // 종류
		                                         , bool bLobbing // 로빙인지
		                                         , int defenderCount // 수비수 숫자
		                                         , bool inPenaltyBox // 페널티 박스 내부인지
		                                         , float passDistanceMeter // 이동거리(meter)
		                                         )
		{
			FormulaValue fm = GameManager.Instance.fm;
			
			float value = GetBasePassSuccessRate(passType, bLobbing, defenderCount, inPenaltyBox, passDistanceMeter);
			
			value = (value + potential_Value_PASS_SUCCESS_UP) * potential_Percent_PASS_SUCCESS_UP;
			
			value += halfTimePassSuccess;
			value += organizationChartPassSuccess;
			
			return Mathf.Clamp(value, fm._101507.v, fm._101504.v);
		}
		
		public float			GetCrossPassSuccessRate( int passType // 종류
		                                              , bool bLobbing // 로빙인지
		                                              , int defenderCount // 수비수 숫자
		                                              , bool inPenaltyBox // 페널티 박스 내부인지
		                                              , float passDistanceMeter // 이동거리(meter)
		                                              )
		{
			FormulaValue fm = GameManager.Instance.fm;
			
			float value = GetBasePassSuccessRate(passType, bLobbing, defenderCount, inPenaltyBox, passDistanceMeter);
			
			value = (value + potential_Value_CROSS_PASS_SUCCESS_UP) * potential_Percent_CROSS_PASS_SUCCESS_UP;
			
			value += halfTimePassSuccess;
			value += organizationChartPassSuccess;
			
			return Mathf.Clamp(value, fm._101507.v, fm._101504.v);
		}
		
		public float			GetPassMissRange( float passSuccessRate // 패스 성공률
		                                       , float passDistance // 패스 이동 거리
		                                       )
		{
			FormulaValue fm = GameManager.Instance.fm;

			return Mathf.Max(passDistance * fm._101601.v * (100 - passSuccessRate), fm._101602.v * Ball.oneMeter.v);
		}
		
		public float				GetValidShootRate( float distance // 미터 단위 거리값
		                                             , int nManCount
		                                             , int nManCountInFrontOfMe
		                                             , bool headingShoot
		                                             , bool adjustGauge
		                                             , float gaugeState
		                                             )
		{
			if (potential_Value_NO_SHOOT_PENALTY_BY_FIGHT != 0f || potential_Percent_NO_SHOOT_PENALTY_BY_FIGHT != 1f)
			{
				nManCount = 0;
				nManCountInFrontOfMe = 0;
			}
			
			FormulaValue fm = GameManager.Instance.fm;
			
			float value = fm._102034.v - distance * fm._102031.v / Ball.oneMeter.v - nManCount * fm._102032.v - nManCountInFrontOfMe * fm._102033.v;
			
			float shootingRate = headingShoot ? this.shoot_onTarget_rate_Heading : this.shoot_onTarget_rate;
			shootingRate *= value * 0.01f;
			
			shootingRate += potential_Value_VALID_SHOOT_SUCCESS_UP;
			shootingRate *= potential_Percent_VALID_SHOOT_SUCCESS_UP;
			shootingRate += halfTimeValidShoot;
			
			// 게이지에 따른 슛 성공률
			if (adjustGauge)
			{
				shootingRate += fm._104501.v + (fm._104511.v - fm._104501.v) * gaugeState;
			}
			
			return Mathf.Clamp(shootingRate, 0f, 100f); // 0%이하는 슛 성공 가능 or 불가능으로 퍼센트로 계산이 애매할 것으로 평가하고 예외처리해도 된다고 판단 (아예 확률 없는 슈팅은 있을 수가 없다는 뜻)
		}
		
		public void				UpdateStaminaPenalty(bool setParam, float newValue)
		{
			if (setParam)
			{
				this.stamina_penalty = newValue;
			}
			else
			{
				FormulaValue fm = GameManager.Instance.fm;
				this.stamina_penalty = fm._103731.v + this.stamina_now / this.stamina_max * fm._103732.v;
				this.stamina_penalty *= 0.01f;
			}
			
			UpdateBaseAbilities();
		}
		
		public int				GetPotentialIndex()
		{
			int nPotentialIndex = 0;
			if (activePotentialIndex > 0 && activePotentialIndex <= 3)
			{
				nPotentialIndex = this.tableOriginCardInfo.potential[activePotentialIndex - 1];
			}
			return nPotentialIndex;
		}
		
		//팀 전술에 태클 옵션에 따른 태클 성공률 반환
		public float				GetTackleRate()
		{
			float fTackleSuccess = this.tackle_rate;
			
			TacticsManager.TacticsPlayerInfo[] tacticsPlayerInfo = null;
			if (this.player.bMyTeam)
			{
				tacticsPlayerInfo = TacticsManager.Instance.myTacticsPlayerInfo;
			}
			else
			{
				tacticsPlayerInfo = TacticsManager.Instance.enemyTacticsPlayerInfo;
			}
			
			if (tacticsPlayerInfo != null)
			{
				FormulaValue fm = GameManager.Instance.fm;
				
				if (tacticsPlayerInfo[player.nMyIndex].defenseType == TacticsManager.TacticsPlayerInfo.DefenseType.ONLY_PRESS)
				{
					fTackleSuccess *= fm._105961.v;
				}
				else if (tacticsPlayerInfo[player.nMyIndex].defenseType == TacticsManager.TacticsPlayerInfo.DefenseType.PRESS)
				{
					fTackleSuccess *= fm._105962.v;
				}
				else if (tacticsPlayerInfo[player.nMyIndex].defenseType == TacticsManager.TacticsPlayerInfo.DefenseType.DEFAULT)
				{
					fTackleSuccess *= fm._105963.v;
				}
				else if (tacticsPlayerInfo[player.nMyIndex].defenseType == TacticsManager.TacticsPlayerInfo.DefenseType.TACKLE)
				{
					fTackleSuccess *= fm._105964.v;
				}
				else if (tacticsPlayerInfo[player.nMyIndex].defenseType == TacticsManager.TacticsPlayerInfo.DefenseType.ONLY_TACKLE)
				{
					fTackleSuccess *= fm._105965.v;
				}
			}
			
			return fTackleSuccess;
		}
		
		public int				maxLevel
		{
			get
			{
				int max_level = 0;
				
				switch (this.tableOriginCardInfo.grade)
				{
				case 0:
					max_level = 10;
					break;
				case 1:
					max_level = 15;
					break;
				case 2:
					max_level = 15;
					break;
				case 3:
					max_level = 20;
					break;
				case 4:
					max_level = 20;
					break;
				case 5:
					max_level = 25;
					break;
				case 6:
					max_level = 25;
					break;
				case 7:
					max_level = 30;
					break;
				case 8:
					max_level = 30;
					break;
				case 9:
					max_level = 35;
					break;
				default:
					break;
				}
				
				return max_level;
			}
		}
		
		public bool				isMaxLevel
		{
			get
			{
				return this.level == this.maxLevel;
			}
		}
		
		public int				currentLevelExp
		{
			get
			{
				string strColumnName = string.Format("{0}star", this.tableOriginCardInfo.grade + 1);
				
				if (tableOriginCardInfo.type3 != 1)
				{
					LevelupIndexTable table = GameManager.Instance.GetLevelupIndexTable(strColumnName);
					return this.exp - table.totallevelupindex[this.level - 1];
				}
				else
				{
					LevelupIndexExTable table = GameManager.Instance.GetLevelupExIndexTable(strColumnName);
					return this.exp - table.totallevelupindex[this.level - 1];
				}
			}
		}
		
		#region 컨디션에 따른 능력치 계산 값 리턴 함수
		private void			GetPlayerConditionValues(ref float conditionStatValue, ref float positionConditionRate)
		{
			FormulaValue fm = GameManager.Instance.fm;
			
			positionConditionRate = GameManager.Instance.GetPlayerPositionMatchingRate( tableOriginCardInfo.index
			                                                                          , player.nMyIndex
			                                                                          , player.bMyTeam ? GameManager.Instance.myTeamFormation.v : GameManager.Instance.enemyTeamFormation.v );
			
			conditionStatValue = 0.0f;
			
			switch( (CardBase.CardCondition)this.condition )
			{
			case CardBase.CardCondition.CONDITION_BEST:
				conditionStatValue  = fm._104406.v;
				positionConditionRate = positionConditionRate * fm._104401.v;
				break;
			case CardBase.CardCondition.CONDITION_GOOD:
				conditionStatValue  = fm._104407.v;
				positionConditionRate = positionConditionRate * fm._104402.v;
				break;
			case CardBase.CardCondition.CONDITION_NORMAL:
				conditionStatValue  = fm._104408.v;
				positionConditionRate = positionConditionRate * fm._104403.v;
				break;
			case CardBase.CardCondition.CONDITION_BAD:
				conditionStatValue  = fm._104409.v;
				positionConditionRate = positionConditionRate * fm._104404.v;
				break;
			case CardBase.CardCondition.CONDITION_WORST:
				conditionStatValue  = fm._104410.v;
				positionConditionRate = positionConditionRate * fm._104405.v;
				break;
			}
		}
		#endregion 컨디션에 따른 능력치 계산 값 리턴 함수
		
		
		// 슛력을 리턴한다
		public float				GetCurrentShootAbility( float conditionStatValue = -1f // 컨디션 능력치 보정치 - 외부에서 있으면 외부에서 받아옴
		                                                  , float positionConditionRate = -1f) // 컨디션 포지션 능력치 보정치 - 외부에서 있으면 외부에서 받아옴
		{
			float fVipEffect = 0f;
			if (player.bMyTeam)
			{
				fVipEffect = Mathf.Max(0f, BoostManager.ability75MinUp);
			}
			
			if (conditionStatValue < 0f && positionConditionRate < 0f)
			{
				GetPlayerConditionValues(ref conditionStatValue, ref positionConditionRate);
			}
			
			float shootAbility = ((tableOriginCardInfo.shoot_ability * baseAbilityRate + add_shoot_ability.v + conditionStatValue) * positionConditionRate + cards_shoot_ability + potential_Value_SHOOT_ABILITY_UP + potential_Value_ALL_ABILITY_UP + fVipEffect) * potential_Percent_SHOOT_ABILITY_UP * potential_Percent_ALL_ABILITY_UP;
			return shootAbility;
		}
		
		
	}
	
	public class ManagerInfo
	{
		public ManagerCardTable tableOriginCardInfo;
		
		public int              slotIndex;
		public int              activeSkillCount;
		
		public System.DateTime  potentialCompleteTime;
		public bool             IsPotential;
		
		public ManagerInfo()
		{
			activeSkillCount = 1;
		}
		
		public int				GetSkillIndex(int index)
		{
			int nSkillIndex = 0;
			if (activeSkillCount > 0 && activeSkillCount <= 3)
			{
				nSkillIndex = tableOriginCardInfo.skill_type[index];
			}
			return nSkillIndex;
		}
	}
	#endregion Integrated Card Info
	
	
	
	/*************************************************
	 * GDE3 
	 *************************************************/
	#region Level table classes
	public class LevelupTable: TableElement
	{
		public string	index;
		public float[] 	basic_percent = new float[35];
		
		public LevelupTable() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref this.index, "lv");
			
			for (int i = 0; i < (int)MAX_INGAME_FRIEND_REQUESTS; ++i)
			{
				helper.Bind(ref this.basic_percent[i], (i + 1).ToString(), false);
			}
		}
	}
	
	public class LevelupExTable: TableElement
	{
		public string	index;
		public float[] 	basic_percent = new float[35];
		
		public LevelupExTable() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref this.index, "lv");
			
			for (int i = 0; i < (int)MAX_INGAME_FRIEND_REQUESTS; ++i)
			{
				helper.Bind(ref this.basic_percent[i], (i + 1).ToString(), false);
			}
		}
	}

	public class LevelupIndexTable: TableElement
	{
		public string	index;
		public int[] 	levelupindex = new int[35];
		public int[]	totallevelupindex = new int[35];
		
		public LevelupIndexTable() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref this.index, "lv");
			
			for (int i = 0; i < (int)MAX_INGAME_FRIEND_REQUESTS; ++i)
			{
				helper.Bind(ref this.levelupindex[i], (i + 1).ToString());
				this.totallevelupindex[i] = this.levelupindex[i];
			}
			
			for (int i = 1; i < this.levelupindex.Length; ++i)
			{
				this.totallevelupindex[i] += this.totallevelupindex[i - 1];
			}
		}
	}

	public class LevelupIndexExTable: TableElement
	{
		public string	index;
		public int[] 	levelupindex = new int[35];
		public int[]	totallevelupindex = new int[35];
		
		public LevelupIndexExTable() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref this.index, "lv");
			
			for (int i = 0; i < (int)MAX_INGAME_FRIEND_REQUESTS; ++i)
			{
				helper.Bind(ref this.levelupindex[i], (i + 1).ToString());
				this.totallevelupindex[i] = this.levelupindex[i];
			}
			
			for (int i = 1; i < this.levelupindex.Length; ++i)
			{
				this.totallevelupindex[i] += this.totallevelupindex[i - 1];
			}
		}
	}
	#endregion
	
	
	/*************************************************
	 * 차지 가격 정보
	 *************************************************/
	#region Item table classes
	public class ChargeTable: TableElement
	{
		public int		type;
		public int		grade;
		public int		cost;
		
		public ChargeTable() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref type, "type");
			helper.Bind(ref grade, "grade");
			helper.Bind(ref cost, "cost");
		}
	}
	
	
	public class ChargeTable2: TableElement
	{
		public int		type;
		public int		paytype;
		public int		grade;
		public string	name;		
		public int		cost;
		
		public ChargeTable2() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref type, "type");
			helper.Bind(ref paytype, "pay type");
			helper.Bind(ref grade, "league grade");
			helper.Bind(ref name, "league name");			
			helper.Bind(ref cost, "cost");
		}
	}
	
	
	public class ChargeTable3: TableElement
	{
		public int		round;
		public int		tryIndex;
		public int		costType;
		public int		cost;
		
		public ChargeTable3() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref round, "round");
			helper.Bind(ref tryIndex, "try index");
			helper.Bind(ref costType, "cost type");
			helper.Bind(ref cost, "cost");
		}
	}
	
	
	public class ChargeTable4: TableElement
	{
		public int		round;
		public int		tryIndex;
		public int		costType;
		public int		cost;
		
		public ChargeTable4() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref round, "round");
			helper.Bind(ref tryIndex, "try index");
			helper.Bind(ref costType, "cost type");
			helper.Bind(ref cost, "cost");
		}
	}
	#endregion Item table classes
	
	
	
	/*************************************************
	 * 마스크 재료 정보
	 *************************************************/
	#region Mask material table classes
	public class ItemMaskMaterial : BaseItemCard, TableElement
	{
		public int 	code;
		public string name;
		public int	max_count;
		public string atlas_name;
		public string item_image_name;
		public string	explanation1;
		
		public int mask_code; // item_use_type에 저장되어 있는 code
		
		public ItemMaskMaterial()
		{
			baseItemType = ITEM_TYPE.MASK_MATERIAL;
		}
		
		public override int GetItemCode()
		{
			return this.code;
		}
		
		public override string GetItemName()
		{
			return this.name;
		}
		
		public override int GetMaxCount()
		{
			return this.max_count;
		}
		
		public int	GetMaskCode()
		{
			return this.mask_code;
		}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref code, "code");
			helper.Bind(ref name, "name");
			helper.Bind(ref max_count, "max count");
			helper.Bind(ref atlas_name, "atlas name");
			helper.Bind(ref item_image_name, "item image name");
			helper.Bind(ref explanation1, "explanation1");
			
			helper.Bind(ref mask_code, "mask code");
		}
	}
	#endregion Mask material table classes
	
	
	/*************************************************
	 * Tutorial Contents
	 *************************************************/
	#region TutorialTable classes
	public class TutorialTable : TableElement
	{
		public int						category; // 카테고리 (타이틀)
		public int						scene; // 씬
		public int						cut; // 컷
		public Background				background;
		public string					anchorType; // 앵커 타입
		public Dialog					dialog;
		public int						collision;
		public Rect						collider;
		public Vector4					addImageBackground;
		
		public Vector2[]				emphasis = new Vector2[2];
		public Arrow[]					arrow = new Arrow[2];
		public AddImage[]				addImage = new AddImage[2];
		
		public int						rewardType;
		
		public int						skipButton;
		public int						skipTargetScene;
		public int						skipTargetCut;
		public string					skipReward;
		
		public TutorialTable() {}
		
		
		public struct Background
		{
			public int			type;
			public Vector4		whitezone1;
			public Vector4		whitezone2;
		}
		
		public struct Dialog
		{
			public int			position; // 위치 left: 0, right: 1
			public int			portraitIndex; // 초상화 인덱스
			public int			stringIndex; // 대사 인덱스
		}
		
		public struct Rect
		{
			public float		left;
			public float		top;
			public float		right;
			public float		bottom;
		}
		
		public struct Arrow
		{
			public Vector2		position;
			public float		angle;
			public int			animation;
			
			public Arrow(Vector2 position, float angle = 0f, int animation = 0)
			{
				this.position = position;
				this.angle = angle;
				this.animation = animation;
			}
		}
		
		public struct AddImage
		{
			public string		atlas;
			public string		image;
			public float		scale;
			public Vector2		position;
		}
		
		
		public override string ToString ()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("category: {0}, scene: {1}, cut: {2}", this.category, this.scene, this.cut).AppendLine();
			sb.AppendFormat("dialog - positionIndex: {0}, portraitIndex: {1}, stringIndex: {2}", this.dialog.position, this.dialog.portraitIndex, this.dialog.stringIndex).AppendLine();
			sb.AppendFormat("emphasis - {0}, {1}", this.emphasis[0], this.emphasis[1]).AppendLine();
			return sb.ToString();
		}
		
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref category, "title");
			helper.Bind(ref scene, "scene");
			helper.Bind(ref cut, "cut");
			
			helper.Bind(ref background.type, "background");
			
			helper.Bind(ref anchorType, "anchor_type");
			
			helper.Bind(ref background.whitezone1.x, "whitezone1_center_x", false);
			helper.Bind(ref background.whitezone1.y, "whitezone1_center_y", false);
			helper.Bind(ref background.whitezone1.z, "whitezone1_radius_horizontal", false);
			helper.Bind(ref background.whitezone1.w, "whitezone1_radius_vertical", false);
			
			helper.Bind(ref background.whitezone2.x, "whitezone2_center_x", false);
			helper.Bind(ref background.whitezone2.y, "whitezone2_center_y", false);
			helper.Bind(ref background.whitezone2.z, "whitezone2_radius_horizontal", false);
			helper.Bind(ref background.whitezone2.w, "whitezone2_radius_vertical", false);

			helper.Bind(ref dialog.position, "dialog");
			helper.Bind(ref dialog.portraitIndex, "portrait");
			helper.Bind(ref dialog.stringIndex, "string_index");
			
			helper.Bind(ref collision, "collider");
			helper.Bind(ref collider.left, "collider_left", false);
			helper.Bind(ref collider.top, "collider_top", false);
			helper.Bind(ref collider.right, "collider_right", false);
			helper.Bind(ref collider.bottom, "collider_bottom", false);
			
			helper.Bind(ref addImageBackground.x, "imagebg_center_x", false);
			helper.Bind(ref addImageBackground.y, "imagebg_center_y", false);
			helper.Bind(ref addImageBackground.z, "imagebg_width", false);
			helper.Bind(ref addImageBackground.w, "imagebg_height", false);
			
			for (int i = 0; i < 2; ++i)
			{
				helper.Bind(ref emphasis[i].x, string.Format("emphasis{0}_x", i + 1), false);
				helper.Bind(ref emphasis[i].y, string.Format("emphasis{0}_y", i + 1), false);
				
				helper.Bind(ref arrow[i].position.x, string.Format("arrow{0}_x", i + 1), false);
				helper.Bind(ref arrow[i].position.y, string.Format("arrow{0}_y", i + 1), false);
				helper.Bind(ref arrow[i].angle, string.Format("arrow{0}_direction", i + 1), false);
				helper.Bind(ref arrow[i].animation, string.Format("arrow{0}_animation", i + 1));
				
				helper.Bind(ref addImage[i].atlas, string.Format("addimage{0}_at", i + 1));
				helper.Bind(ref addImage[i].image, string.Format("addimage{0}", i + 1));
				helper.Bind(ref addImage[i].scale, string.Format("addimage{0}_scale", i + 1), false);
				helper.Bind(ref addImage[i].position.x, string.Format("addimage{0}_x", i + 1), false);
				helper.Bind(ref addImage[i].position.y, string.Format("addimage{0}_y", i + 1), false);
			}
			
			helper.Bind(ref rewardType, "reward");
			
			helper.Bind(ref skipButton, "SkipButton");
			helper.Bind(ref skipTargetScene, "TargetScene");
			helper.Bind(ref skipTargetCut, "TargetCut");
			helper.Bind(ref skipReward, "SkipReward");
		}
		
		
		public UnityEngine.Rect GetColliderRect()
		{
			if (this.collision == 0)
			{
				return UnityEngine.Rect.MinMaxRect(0f, 0f, 1280f, 720f);
			}
			
			return UnityEngine.Rect.MinMaxRect(
				this.collider.left, 
				this.collider.top, 
				this.collider.right, 
				this.collider.bottom
			);
		}
	}
	
	public class TutorialReward : TableElement
	{
		public int		no;
		public int		tutorialNo;
		
		public TutorialReward() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref no, "no");
			helper.Bind(ref tutorialNo, "tutocode");
		}
	}
	#endregion TutorialTable classes
	
	
	/*************************************************
	 * DLCPackage Contents
	 *************************************************/
	#region DLCPackageTable classes
	public class BuyEvent1 : TableElement
	{
		public int				index;
		public string			atlas_name; // 판넬 아이콘 이미지 아틀라스
		public string			buyitem_image; // 구매할 아이템 이미지 (DLC는 제외)
		public string			buyitem_name; // 구매할 아이템 이름
		public string			additem_image1; // 추가 지급할 아이템 이미지(구단버프 등)
		public string			additem_name1; // 추가 지급할 아이템 이름(구단버프 등)
		public string			additem_image2; // 추가 지급할 아이템 이미지(선수카드 등)
		public string			additem_name2; // 추가 지급할 아이템 이름(선수카드 등)
		public string			price_image; // 가격 이미지
		
		public BuyEvent1() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			helper.Bind(ref atlas_name, "atlas name");
			helper.Bind(ref buyitem_image, "buyitem image");
			helper.Bind(ref buyitem_name, "buyitem name");
			helper.Bind(ref additem_image1, "additem1 image");
			helper.Bind(ref additem_name1, "additem1 name");
			helper.Bind(ref additem_image2, "additem2 image");
			helper.Bind(ref additem_name2, "additem2 name");
			helper.Bind(ref price_image, "price");
		}
	}
	#endregion DLCPackageTable classes
	
	
	/*************************************************
	 * collaboAnimationReward Contents
	 *************************************************/
	#region collaboAnimationRewardTable classes
	public class CollaboAnimationReward : TableElement
	{
		public int index;
		public int[] itemCode = new int[10];
		
		public CollaboAnimationReward() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			for (int i = 0; i < 10; ++i)
			{
				helper.Bind(ref this.itemCode[i], string.Format("itemcode{0}", i + 1));
			}
		}
	}
	#endregion collaboAnimationRewardTable classes
	
	#region Collabo match info class
	public class CollaboTeamTable : TableElement
	{
		public int index;
		public int collaboIndex; // index of this collabo match set (currently, team index)
		public string collaboName;
		public int teamNumber; // team number of this collabo match set in this collabo match
		public int difficulty;
		public string teamName;
		public int emblemIndex;
		public int condition;
		public int[] playerCode = new int[11];
		public int managerCode;
		public int formation;
		public float teamBalance;
		public int representPlayerCode;
		public int uniformCode;
		public int defenseType;
		public int playerLevel;
		public string spriteCollectionPath;
		public string logoName;
		public string explain;
		
		public CollaboTeamTable() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			helper.Bind(ref collaboIndex, "collavo index");
			helper.Bind(ref collaboName, "collavo name");
			helper.Bind(ref teamNumber, "team number");
			helper.Bind(ref difficulty, "diffiiculty");
			helper.Bind(ref teamName, "team name");
			helper.Bind(ref emblemIndex, "emblem number");
			helper.Bind(ref condition, "condition");
			for (int i = 0; i < 11; ++i)
			{
				helper.Bind(ref this.playerCode[i], string.Format("player{0}", i + 1));
			}
			helper.Bind(ref managerCode, "manager");
			helper.Bind(ref formation, "formation");
			helper.Bind(ref teamBalance, "team balance", false);
			helper.Bind(ref representPlayerCode, "rep player");
			helper.Bind(ref uniformCode, "uniform number");
			helper.Bind(ref defenseType, "defence type");
			helper.Bind(ref playerLevel, "lv");
			helper.Bind(ref spriteCollectionPath, "sprite collection path");
			helper.Bind(ref logoName, "logo name");
			helper.Bind(ref explain, "team explain");
		}
	}
	#endregion Collabo match info class
	
	#region CalendarReward Contents
	public class MonthlyAttendanceRewardTable : TableElement
	{
		public int 		day;
		public string 	spriteName;
		public string 	itemName;
		public string 	countName;
		public int		grade;
		public int[] 	itemCode = new int[3];
		public int[] 	itemCount = new int[3];
		
		public MonthlyAttendanceRewardTable() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref day, "day");
			
			for (int i = 0; i < 3; ++i)
			{
				helper.Bind(ref this.itemCode[i], "itemcode" + (i + 1).ToString());
				helper.Bind(ref this.itemCount[i], "count" + (i + 1).ToString());
			}
			
			helper.Bind(ref this.spriteName, "sprite name");
			helper.Bind(ref this.itemName, "item2 name");
			helper.Bind(ref this.countName, "lable name");
			helper.Bind(ref grade, "grade");
		}
	}
	#endregion CalendarReward Contents
	
	#region reward View Contents
	public class RewardViewTable : TableElement
	{
		public int 		type;
		public string[] 	spriteName = new string[5];
		public string[] 	itemName = new string[5];
		
		public RewardViewTable() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref type, "type");
			
			for (int i=0; i<5; ++i)
			{
				helper.Bind(ref this.spriteName[i], string.Format("item{0} sprite name", i + 1));
				helper.Bind(ref this.itemName[i], string.Format("item{0} name", i + 1));
			}
		}
	}
	#endregion reward View Contents
	
	/*************************************************
	 * Shop detail comment Contents
	 *************************************************/
	#region Shop Detail Table classes
	public class ShopCommentTable: TableElement
	{
		public int		shop_page;
		public string	comment;
		public string	b_comment;
		
		public ShopCommentTable() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref shop_page, "shop_page");
			helper.Bind(ref comment, "comment");
			helper.Bind(ref b_comment, "b_comment");
		}
	}
	#endregion Shop Detail Table classes
	
	/*************************************************
	 * 리그초기화 가격 정보
	 *************************************************/
	#region Item table classes
	public class ResetChargeTable: TableElement
	{
		public int		type;
		public int		pay_type;
		public int		league_grade;
		public int		league_year;
		public string   league_name;		
		public int		cost;
		
		public ResetChargeTable() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref type, "type");
			helper.Bind(ref pay_type, "pay type");
			helper.Bind(ref league_grade, "league grade");
			helper.Bind(ref league_year, "year");
			helper.Bind(ref league_name, "league name");		
			helper.Bind(ref cost, "cost");
		}
	}
		
	#endregion Item table classes
	
	#region VIPbuffTable classes
	public class VIPbuffTable: TableElement
	{
		public int		index; //index
		public string	name; //name
		public int		function_type; //function type
		public int    	percent; //percent buff
		public int		value; //value
	    
		public VIPbuffTable() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			helper.Bind(ref name, "name");			
			helper.Bind(ref function_type, "function type");
			helper.Bind(ref percent, "percent");
			helper.Bind(ref value, "value");			
		}
	}	
	#endregion VIPbuffTable classes
	
	#region VIPgradeTable classes
	public class VIPgradeTable: TableElement
	{
		public int		grade; //grade
		public string	title; // title
		public int		cost; //cost
		public int    	add_coverage_percent; //Additional insurance coverage
		public int[]	buff = new int[5];//add buffs
	    
		public VIPgradeTable() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref grade, "grade");
			helper.Bind(ref title, "title");		
			helper.Bind(ref cost, "cost");
			helper.Bind(ref add_coverage_percent, "add coverage percent");
			for(int i = 0; i < 5;)
			{
				helper.Bind(ref buff[i], "add buff number"+(i+1));
				i++;
			}
		}
	}	
	#endregion VIPgradeTable classes
	
	#region VIPshopbuyableTable classes
	public class VIPshopbuyableTable: TableElement
	{
		public int		grade; //index
		public string	title; //name
		public int[]	purchaseableitem = new int[19];//add buffs
	    
		public VIPshopbuyableTable() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref grade, "grade");
			helper.Bind(ref title, "title");		
			for(int i = 0; i < 19; i++)
			{
				helper.Bind(ref purchaseableitem[i], "purchasable item"+(i+1));
			}
		}
	}	
	#endregion VIPshopbuyableTable classes
	
	#region CombineMileageTable classes
	public class CombineMileageTable: TableElement
	{
		public int		grade_index; //grade index
		public int		get_mileage; //get mileage
	    
		public CombineMileageTable() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref grade_index, "grade index");
			helper.Bind(ref get_mileage, "get mileage");
		}
	}	
	#endregion CombineMileageTable classes
	
	#region Cup Cut In Table
	public class CupCutInTable : TableElement
	{
		public int index;
		public int adventtype;
		public int adventpoint;
		public int targetactNum;
		public int targetcupindex;
		public int maxsequence;
		public int sequence;
		public int speakername;
		public int speakerdialogue;
		public string speakersprite;
		public string speakerface;
		public int speakeruniform;
		public int placement;
		public int mirror;
		
		public CupCutInTable() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind( ref index, "Index" );
			helper.Bind( ref adventtype, "Advent_Type" );
			helper.Bind( ref adventpoint, "Advent_Point" );
			helper.Bind( ref targetactNum, "Target_ActNum" );
			helper.Bind( ref targetcupindex, "Target_Cup_Index" );
			helper.Bind( ref maxsequence, "Max_Sequence" );
			helper.Bind( ref sequence, "Sequence" );
			helper.Bind( ref speakername, "Speaker_Name" );
			helper.Bind( ref speakerdialogue, "Speaker_Dialogue" );
			helper.Bind( ref speakersprite, "Speaker_Sprite" );
			helper.Bind( ref speakerface, "Speaker_Face" );
			helper.Bind( ref speakeruniform, "Speaker_Uniform" );
			helper.Bind( ref placement, "Placement" );
			helper.Bind( ref mirror, "mirror" );
		}
	}
	
	public class CupActInfo : TableElement
	{
		public int index;
		public int actnum;
		public string actname;
		public int group;
		public int difficulty;
		public int[] cupindex = new int[10];
		public string atlas;
		public string flag;
		public string topcup;
		public string topcupbg;
		public string centercup;
		public string bottomcup;
		public string nonclearatlas;
		public string clearatlas;
		public string nonclearback;
		public string clearback;
		public string bottombg;
		public string createcupflag;
		
		public CupActInfo() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind( ref index, "Index" );
			helper.Bind( ref actnum, "ActNum" );
			helper.Bind( ref actname, "ActName" );
			helper.Bind( ref group, "Group" );
			helper.Bind( ref difficulty, "Difficulty" );
			for( int i = 0 ; i < 10 ; ++i )
			{
				helper.Bind( ref cupindex[i], "CupIndex" + ( i + 1 ).ToString() );
			}
			helper.Bind( ref atlas, "Atlas" );
			helper.Bind( ref flag, "Flag" );
			helper.Bind( ref topcup, "TopCup" );
			helper.Bind( ref topcupbg, "TopCupBG" );
			helper.Bind( ref centercup, "CenterCup" );
			helper.Bind( ref bottomcup, "BottomCup" );
			helper.Bind( ref nonclearatlas, "NonClearAtlas" );
			helper.Bind( ref clearatlas, "ClearAtlas" );
			helper.Bind( ref nonclearback, "NonClearBack" );
			helper.Bind( ref clearback, "ClearBack" );
			helper.Bind( ref bottombg, "BottomBG" );
			helper.Bind( ref createcupflag, "CreateCupFlag" );
		}
	}
	
	public class CupInfoTable : TableElement
	{
		public int index;
		public int group;
		public int difficulty;
		public string mark;
		public string title;
		public string informationtext;
		public int[] reward = new int[3];
		
		public CupInfoTable() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind( ref index, "Index" );
			helper.Bind( ref group, "Group" );
			helper.Bind( ref difficulty, "Difficulty" );
			helper.Bind( ref mark, "Mark" );
			for( int i = 0 ; i < 3 ; ++i )
			{
				helper.Bind( ref reward[i], "Reward" + ( i + 1 ).ToString() );
			}
			helper.Bind( ref title, "Title" );
			helper.Bind( ref informationtext, "InformationText" );
		}
	}
	#endregion Cup Cut In Table
	
	#region Cup list table
	public class CupListTable : TableElement
	{
		public int index; 
		public string name;
		public int group;
		public int difficulty;
		public int stage;
		public int needwhistl;
		public int needball;
		public int finishnow;
		public int teampowmin;
		public int teampowmax;
		public string mark;
		public int[] teams = new int[15];
		public int missionindex;
		public int rewardindex;
		public int rewardcost;
		
		public CupListTable() {}
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind( ref index, "Cup Index" ); 
			helper.Bind( ref name, "Cup Name" );
			helper.Bind( ref group, "Group" );
			helper.Bind( ref difficulty, "Difficulty" );
			helper.Bind( ref stage, "Stage" );
			helper.Bind( ref needwhistl, "Need Whistl" );
			helper.Bind( ref needball, "Need Ball" );
			helper.Bind( ref finishnow, "FinishNow" );
			helper.Bind( ref teampowmin, "TeamPowMin" );
			helper.Bind( ref teampowmax, "TeamPowMax" );
			helper.Bind( ref mark, "Cup Mark" );
			for( int i = 0 ; i < 15 ; ++i )
			{
				helper.Bind( ref teams[i], "Team" + ( i + 1 ).ToString() );
			}
			helper.Bind( ref missionindex, "Mission" );
			helper.Bind( ref rewardindex, "Reward" );
			helper.Bind( ref rewardcost, "PlusRewardCost" );
		}
	}
	#endregion Cup list table
}
