/*
 * Defines the row types for the game's data tables, each nested in GameManager: shop entries,
 * billing code mappings, special player functions, single stages with their missions and teams,
 * system friends, emblems, player cards, mini-game tuning, potentials and potential gauges. Each
 * type has a Serialize method that passes a reference to each field, one after another, to a
 * TableElementSerializer helper together with a column key string, so the helper can move a value
 * between that column and the field. Fixed-size arrays are allocated in their field initializers,
 * so Serialize can bind their elements by index straight away. Some types also add small queries
 * over the loaded values, such as sorting a special function code into its family or testing a
 * stage's clear types.
 */
using UnityEngine;

public partial class GameManager : MonoBehaviour
{	
	//-------------------------------------------------
	#region ## 상점 ##
	public partial class Shop : TableElement
	{
		/// <summary>
		/// Kinds of charge popup. Serialize sets chargePopup by casting the raw integer column, and
		/// a C# enum cast never fails, so a table value outside 0 to 3 becomes an unnamed
		/// CHARGE_TYPE value.
		/// </summary>
		public enum CHARGE_TYPE
		{
			NONE = 0,
			CHAGUBALL,
			WHISTLE,
			GOLD
		};

		/// <summary>
		/// The values are explicit and leave gaps: GOLD 0, CHAGUBALL 1, REAL_CASH 2, SOCIAL_POINT
		/// 3, then MILEAGE 5 and SYSTEM_GIFT 100, so 4 has no name. The paytype column holds these
		/// numbers directly, so renumbering any member changes how existing rows are read.
		/// </summary>
		public enum PAY_TYPE
		{
			GOLD = 0,
			CHAGUBALL,
			REAL_CASH,
            SOCIAL_POINT,
            MILEAGE = 5,
			SYSTEM_GIFT = 100,
		};
		
		/// <summary>
		/// Binds each column to its field under a key that often differs from the field name, for
		/// example 'shop labelname' to name_pack_title and 'view direct' to viewDirect. The key
		/// strings are passed exactly as typed, so editing one changes which column feeds the
		/// field.
		/// </summary>
		public void Serialize( TableElementSerializer helper )
		{
			helper.Bind(ref index, "index");
			helper.Bind(ref name, "name");
			helper.Bind(ref name_pack_title, "shop labelname");
			helper.Bind(ref title_prefab_name, "name prefab");
			helper.Bind(ref present, "present");
			helper.Bind(ref viewtype, "view list type");
			helper.Bind(ref viewDirect, "view direct");
			helper.Bind(ref type, "type");
			helper.Bind(ref tempPayType, "paytype");
			helper.Bind(ref product_id, "productid");
			helper.Bind(ref showCount, "show count");
			helper.Bind(ref addMark, "add mark");
			helper.Bind(ref count, "count");
			// Three price columns carry an 'F_' key prefix: F_price, F_ios price and F_default
			// price. Of these, only iosPrice passes false as a third argument.
			helper.Bind(ref basePrice, "F_price");
			helper.Bind(ref iosPrice, "F_ios price", false);
			helper.Bind(ref repurchasePrice, "repurchase price");
			helper.Bind(ref itemIndex, "itemindex");
			helper.Bind(ref atlas, "atlas");
			helper.Bind(ref itemImageName, "item image name");
			helper.Bind(ref plateName, "plate name");
			helper.Bind(ref dynamic_name, "dynamic name");
			helper.Bind(ref explanation1, "explanation1");
			helper.Bind(ref explanation2, "explanation2");
			helper.Bind(ref sortValue, "sort value");
			helper.Bind(ref eventmarkType, "eventmark type");
			helper.Bind(ref tempChargePopup, "charge popup");
			helper.Bind(ref defaultBasePrice, "F_default price");
			
			// Pay type and charge popup are bound as raw integers and cast to their enums only
			// here. These two casts must stay after the Bind calls for 'paytype' and 'charge
			// popup'. If they ran earlier, they would cast whatever the temp fields held before
			// binding.
			payType = (PAY_TYPE)tempPayType;
			chargePopup = (CHARGE_TYPE)tempChargePopup;
			
			// min star and max star are bound after the casts. Their position has no effect on
			// payType or chargePopup.
			helper.Bind(ref minStar, "min star");
			helper.Bind(ref maxStar, "max star");
		}
	}
	#endregion
	//-------------------------------------------------
	#region ## 구매 코드변환 ##
	public class BillingCode : TableElement
	{
		/// <summary>
		/// Pairs a product id string with the reward item code, reward item count and explanation
		/// text read from the same row.
		/// </summary>
		public string product_id;
		public int rewardItemCode;
		public int rewardItemCount;
		public string explanation;
		
		/// <summary>
		/// Empty parameterless constructor. The fields keep their defaults, null strings and zero
		/// ints, until Serialize binds them.
		/// </summary>
		public BillingCode()
		{
		}
		
		/// <summary>
		/// The key strings here mix spaces and capitals ('Reward Item Code', 'Reward Item Count').
		/// Renaming a field leaves its key unchanged, but editing a key string changes which column
		/// fills the field.
		/// </summary>
		public void Serialize( TableElementSerializer helper )
		{
			helper.Bind(ref product_id, "productid");
			helper.Bind(ref rewardItemCode, "Reward Item Code");
			helper.Bind(ref rewardItemCount, "Reward Item Count");
			helper.Bind(ref explanation, "explain");
		}
	}
	#endregion
	//-------------------------------------------------
	#region ## 스페셜 플레이어 기능 테이블 ##
	public class SpecialPlayerFunctionTable : TableElement
	{
        /// <summary>
        /// Names the numbers stored in obstcleCreateType. That field is a plain int, so this enum
        /// only labels the values: 0 is NONE, and the other members follow in order up to
        /// FUNCTION_KEY_CREATE at 4.
        /// </summary>
        public enum ObjectCreateType
        {
            NONE = 0,			//없다.
            AUTO_CREATE,		//자동생성
            COOLTIME_CREATE,	//쿨타임으로 생성
            COUNT_CREATE,		//지정 개수를 생성
            FUNCTION_KEY_CREATE	//기능키를 눌러서 생성
        }

        /// <summary>
        /// Codes held in functionType. Most families have a single-digit code, codes from 1000 up
        /// and a code from 5000 up. For example, the bomb family is 1, 1000, 1001 and 5001. The
        /// Is... methods below test these family sets. Members are not declared in numeric order,
        /// so declaration order means nothing, and no member uses 1015.
        /// </summary>
        public enum FunctionType
        {
            NONE = 0,
            NUCLEAR_BOMB = 1,	//엄청 큰 핵폭탄

            THROW_BOMB_MAN = 1000,		//포물선 폭탄맨
            SUICIDE_BOMB_MAN = 1001,	//일정 거리에서 터지는 폭탄맨
            USER_MASK_BOMB_MAN = 5001,	//조작 폭탄맨
            
            PUMPKIN_BALL = 2,	//몸에 붙는 호박 공

            ROLL_PUMPKIN_MAN = 1002,		//호박굴림맨
            THROW_PUMPKIN_MAN = 1003,		//호박던짐맨
            USER_MASK_PUMPKIN_MAN = 5002,	//조작 호박맨

            FRANKEN_BALL = 3,	//프랑켄 맨이 잡고 있는 공

            FRANKEN_FENCE_MAN = 1004,   //몸에 붙어있는 철조망
            ANGRY_FRANKEN_MAN  = 1005,  //흥분 프랑켄맨
            USER_MASK_FRANKEN_MAN = 5003, //조작 프랑켄맨

            RUGBY_STRAIGHT_THROW_DODGE_MAN = 4,	//자동 일직선 공 피하는 맨

            RUGBY_ATTACK_MAN = 1006,        //럭비공으로 어택하는맨
            RUGBY_PRESS_MAN = 1007,         //프레스하는맨
            RUGBY_STRAIGHT_THROW_MAN = 1008,//일직선 공으로 어택
            USER_MASK_RUGBY_MAN = 5004,     //조작 럭비공맨
            
            USER_MASK_THUNDER_MAN = 5005,   //조작 번개맨
            USER_MASK_KAKSI_MAN = 5010,     //조작맨
            
            OIL_FALL = 5,	//기름 통을 계속 떨어뜨림

            OIL_BUYING_REFEREE = 1009,		//기름을 사오는 심판
            OIL_MONEY = 1010,				//돈
            OIL_ROLL_DRUM = 1011,			//굴러가는 기름

            OIL_MASK = 5006, //조작 기름맨

            SPARTA_ARROW = 6,          //기둥
            SPARTA_PRESS_KICK = 1012,  //메시지 + 앞으로 밀기 + 눌린 동료 일어나게 하기 + 부활시키기 + 슈퍼메시지 + (에너지 충전)
            SPARTA_TEAM_ATTACK = 1013, //메시지 + 어택 + 선수 선물 드리기
            SPARTA_SHIELD = 1014,      //쉴드 + 눌린 동료 일어나게 하기 + 부활시키기  (에너지 충전)
            SPARTA_MASK = 5007,        //스파르타 조작맨

            MUMMY_SCORPION = 7,	//스콜피온 땅밑에서 튀어나옴
            MUMMY_TACKLE = 1016,//태클
            MUMMY_STUN = 1017,//스턴(화면 띵)                                              //이펙트  
            MUMMY_BANDAGE = 1018, //번대 풀기(다른 미라맨 어프로치)                         //이펙트
            MUMMY_MASK = 5008,  //미라 조작맨

            PHARAOH_TORNADO = 8,//회오리
            PHARAOH_CURSE_MARBLE = 1019, //저주구슬
            PHARAOH_STARGATE = 1020, //스타게이트                                       //이펙트
            PHARAOH_MASK = 5009, //파라오맨

            PROST_MASK = 5011
        };

		/// <summary>
		/// Values for the four movePattern fields, which are stored as ints. A field left at its
		/// default of 0 equals NONE.
		/// </summary>
		public enum MovePattern
		{
            NONE = 0,        //없다.

            FIX = 1, //움직이지 않음
            RANDOM = 2,
            PLAYER_DIR = 3, //특정위치로 움직입니다
            FORWARD_FIX = 4, //앞으로 직진
            BALL_OWNER = 5, //볼 캐리어를 쫒아가기
            BALL_OWNER_DIR = 6, //볼 캐리어를 바라보면서 움직입니다
            NEAR_DEFENDER = 7, //볼캐리어와 가장 가까운 수비수를 쫒아가기
		};

        /// <summary>
        /// Values for the deubffType field, which is stored as an int. 0 equals NONE, and the other
        /// members are numbered 1 to 3 explicitly.
        /// </summary>
        public enum DebuffType
        {
            NONE = 0,                               //없다
            CANNOT_ACTION = 1,                      //패스, 이동 불가능
            MOVE_SPEED_DOWN_AND_STAMINA_DEC_UP = 2, //이동속도 감소, 체력소모 증가
			ALL_ABILITY_DOWN = 3,            		//모든 능력치 감소
        };

		public int index;
		public int useType;
		public string name;
		/// <summary>
		/// A raw int compared against FunctionType members by each Is... method. A code that
		/// matches no member makes all of them return false.
		/// </summary>
		public int functionType;
		/// <summary>
		/// Holds an ObjectCreateType number as a plain int.
		/// </summary>
		public int obstcleCreateType;
		public float obstcleCreateValue;
		public int obstcleCreateCount;
		public float obstcleIntervalMin;
		public float obstcleIntervalMax;
		public float holdingTime;          //멈추는 시도
		public float damageRange;          //데미지 범위
		public float scale;                //몹 사이즈
		public int moveType;
		public int moveStandard;
		public float moveSpeed;
		public int movePatternUserAttack;  //유저가 공잡으면 움직이는 방식
		public int movePatternUserDefense; //유저가 공 잃었을때 움직이는 방식
		public int movePatternAiAttack;    //ai가 공잡으면 움직이는 방식
		public int movePatternAiDefense;   //ai가 공 잃었을때 움직이는 방식
		public float moveMinDistance;
		public float moveMaxDistance;
		public float targetFrontMinDistance;
		public float targetFrontMaxDistance;
		/// <summary>
		/// Holds a DebuffType number as a plain int, bound from the 'debuff type' column.
		/// </summary>
		public int deubffType;
		public float debuffTime;           //디버프 시간
		public float debuffValue;
		public string resourceForAssetbundle;
		public float spairValue;           //놓치게 하는건지 랜덤으로 범위의 놓치게 하는건지
		public string myTeamBallSpriteName;  //자기 팀이 가질때 공 이미지
		public string enemyTeamBallSpriteName; //다른 팀이 가질때 공 이미지

        /// <summary>
        /// 폭탄맨 여부를 확인합니다.
        /// </summary>
        /// <returns></returns>
        public bool IsBomb()
        {
            // Returns true for NUCLEAR_BOMB (1), THROW_BOMB_MAN (1000), SUICIDE_BOMB_MAN (1001)
            // and USER_MASK_BOMB_MAN (5001). For example, functionType 1001 passes the third test,
            // while 1002 belongs to the pumpkin set and returns false here.
            if (this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.NUCLEAR_BOMB ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.THROW_BOMB_MAN ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.SUICIDE_BOMB_MAN ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.USER_MASK_BOMB_MAN)
                return true;

            return false;
        }

        /// <summary>
        /// 펌킨맨 여부를 확인합니다.
        /// </summary>
        /// <returns></returns>
        public bool IsPumpkin()
        {
            // Matches 2, 1002, 1003 and 5002. The code sets tested by the Is... methods share no
            // values, so at most one of them returns true for a given functionType.
            if (this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.PUMPKIN_BALL ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.ROLL_PUMPKIN_MAN ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.THROW_PUMPKIN_MAN ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.USER_MASK_PUMPKIN_MAN)
                return true;

            return false;
        }

        /// <summary>
        /// 프랑켄맨 여부를 확인합니다.
        /// </summary>
        /// <returns></returns>
        public bool IsFranken()
        {
            // Matches 3, 1004, 1005 and 5003. Each test is a plain equality, so their order does
            // not change the result.
            if (this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.FRANKEN_BALL ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.FRANKEN_FENCE_MAN ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.ANGRY_FRANKEN_MAN ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.USER_MASK_FRANKEN_MAN)
                return true;

            return false;
        }

        /// <summary>
        /// 럭비맨 여부 확인합니다.
        /// </summary>
        /// <returns></returns>
        public bool IsRugby()
        {
            // Five codes count as rugby: 1006, 1007, 5004, 1008, and also
            // RUGBY_STRAIGHT_THROW_DODGE_MAN (4), which is tested last here.
            if (this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.RUGBY_ATTACK_MAN ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.RUGBY_PRESS_MAN ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.USER_MASK_RUGBY_MAN ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.RUGBY_STRAIGHT_THROW_MAN ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.RUGBY_STRAIGHT_THROW_DODGE_MAN)
                return true;

            return false;
        }

        /// <summary>
        /// 번개맨 여부를 확인합니다.
        /// </summary>
        /// <returns></returns>
        public bool IsThunder()
        {
            // This family has one code only, 5005. No single-digit or 1000-range member belongs to
            // it.
            if (this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.USER_MASK_THUNDER_MAN)
                return true;

            return false;
        }
        
        public bool IsKaksi()
        {
            // True only when functionType is 5010.
            if (this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.USER_MASK_KAKSI_MAN)
                return true;

            return false;
        }

        /// <summary>
        /// 기름 확인합니다...
        /// </summary>
        /// <returns></returns>
        public bool IsOil()
        {
            // Matches 5, 1009, 1010, 1011 and 5006. OIL_MASK lacks the USER_MASK prefix but is
            // still in this set.
            if (this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.OIL_FALL ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.OIL_BUYING_REFEREE ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.OIL_MONEY ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.OIL_ROLL_DRUM ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.OIL_MASK)
                return true;

            return false;
        }

        /// <summary>
        /// 스파르타맨 여부를 확인합니다.
        /// </summary>
        /// <returns></returns>
        public bool IsSparta()
        {
            // Matches 6, 1012, 1013, 1014 and 5007. For example, functionType 1013 returns true
            // here and false from every other Is... method.
            if (this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.SPARTA_ARROW ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.SPARTA_PRESS_KICK ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.SPARTA_TEAM_ATTACK ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.SPARTA_SHIELD ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.SPARTA_MASK)
                return true;
			
            return false;
        }

        /// <summary>
        /// 파라오맨 여부를 확인합니다.
        /// </summary>
        /// <returns></returns>
        public bool IsPharaoh()
        {
            // Matches 8, 1019, 1020 and 5009. PHARAOH_STARGATE (1020) is tested last, and its
            // position makes no difference.
            if (this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.PHARAOH_TORNADO ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.PHARAOH_CURSE_MARBLE ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.PHARAOH_MASK ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.PHARAOH_STARGATE)
                return true;

            return false;
        }

        /// <summary>
        /// 미라맨 여부를 확인합니다.
        /// </summary>
        /// <returns></returns>
        public bool IsMummy()
        {
            // Matches 7, 1016, 1017, 1018 and 5008. No member is numbered 1015, so that code falls
            // into no family.
            if (this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.MUMMY_SCORPION ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.MUMMY_MASK ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.MUMMY_BANDAGE ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.MUMMY_TACKLE ||
                this.functionType == (int)SpecialPlayerFunctionTable.FunctionType.MUMMY_STUN)
                return true;

            return false;
        }

        public bool IsProst()
        {
            // The unqualified FunctionType names the same nested enum as the qualified form used
            // in the other checks. Returns true only for 5011.
            if (this.functionType == (int)FunctionType.PROST_MASK)
                return true;

            return false;
        }

        /// <summary>
        /// Binds every field declared above, in declaration order. Some keys are spelled
        /// differently from their fields ('funtion type', 'obstcle create type', 'spair value'),
        /// and they are passed as written.
        /// </summary>
        public void Serialize(TableElementSerializer helper)
        {
			helper.Bind(ref index, "index");
			helper.Bind(ref useType, "use type");
			helper.Bind(ref name, "name");
			helper.Bind(ref functionType, "funtion type");
			helper.Bind(ref obstcleCreateType, "obstcle create type");
			// In this method, each float field passes false as the third argument, and each int or
			// string field is bound without one.
			helper.Bind(ref obstcleCreateValue, "obstcle create value", false);
			helper.Bind(ref obstcleCreateCount, "obstcle create count");
			helper.Bind(ref obstcleIntervalMin, "obstcle interval min", false);
			helper.Bind(ref obstcleIntervalMax, "obstcle interval max", false);
			helper.Bind(ref holdingTime, "holding time", false);
			helper.Bind(ref damageRange, "damage range", false);
			helper.Bind(ref scale, "scale", false);
			helper.Bind(ref moveType, "move type");
			helper.Bind(ref moveStandard, "move standard");
			helper.Bind(ref moveSpeed, "move speed", false);
			helper.Bind(ref movePatternUserAttack, "move pattern user attack");
			helper.Bind(ref movePatternUserDefense, "move pattern user defense");
			helper.Bind(ref movePatternAiAttack, "move pattern ai attack");
			helper.Bind(ref movePatternAiDefense, "move pattern ai defense");
			helper.Bind(ref moveMinDistance, "move min distance", false);
			helper.Bind(ref moveMaxDistance, "move max distance", false);
			helper.Bind(ref targetFrontMinDistance, "target front min distance", false);
			helper.Bind(ref targetFrontMaxDistance, "target front max distance", false);
			helper.Bind(ref deubffType, "debuff type");
			helper.Bind(ref debuffTime, "debuff time", false);
			helper.Bind(ref debuffValue, "debuff value", false);
			helper.Bind(ref resourceForAssetbundle, "resource for assetbundle");
			helper.Bind(ref spairValue, "spair value", false);
			helper.Bind(ref myTeamBallSpriteName, "myteam spriteball name");
			helper.Bind(ref enemyTeamBallSpriteName, "enemyteam spriteball name");
		}
	}
	#endregion
	//-------------------------------------------------
	#region ## 싱글 스테이지 테이블 ##
	public class SpecialStage : TableElement
	{
		public int stageNumber;                      //스테이지 번호
		public int worldGroup;
		public int relatedHidden;
		public string stageName;                     //이름
		public int teamNumber;                       //상대 기본 팀
		public int needBall;                         //필요한 공 개수
		public int needMissionStar;                  //미션 보상 획득 필요 스타
		public int needClearStage;
		public int needBlueStarCard;
		public int needHeartPoint;
		/// <summary>
		/// The five clear arrays run in parallel, with three slots each. Slot i holds clear
		/// condition i+1's type, required value and three potentials, all filled in the same
		/// iteration of Serialize's first loop.
		/// </summary>
		public int[] clearType = new int[3];         //스테이지 클리어 타입 1번 2번 3번
		public int[] clearValue = new int[3];        //스테이지 클리어 필요 정보 1번 2번 3번
		public int[] clearPotential1 = new int[3];    //스테이지 클리어 잠재력1
		public int[] clearPotential2 = new int[3];    //스테이지 클리어 잠재력2
		public int[] clearPotential3 = new int[3];    //스테이지 클리어 잠재력3
		public int obstcleIndex;                     //장애물 index
		public string stageExplain;                  //스테이지 설명
		public string teamExplain;                   //상대 팀 설명
		/// <summary>
		/// Eight reward slots. Serialize loops up to rewardItems.Length, so resizing this array
		/// changes how many 'rewardN' columns are bound.
		/// </summary>
		public int[] rewardItems = new int[8];       //보상 아이템 코드
		public string entrance;                      //스테이지 출현 조건
		public string spriteCollectionPath;          //해당 스테이지 아틀라스 들어있는 Resource 경로
		public string logoName;                      //스테이지 이름 png
		public string stageAtalsName;                //스테이지 버튼 png atlas
		public string statgeThumbnail;               //스테이지 버튼 png 파일 명
		
		//발견 팝업에 표시
		public string popupCharacterAtlasName;		//캐릭터 사진 atlas
		public string popupCharacterFace;			//캐릭터 사진
		public string popupSpeech;					//말풍선
		/// <summary>
		/// Three slots bound from 'find popup item1' to 'find popup item3'. That loop uses a fixed
		/// 3, not the array length, so the array size and the loop bound must change together.
		/// </summary>
		public int[] findItems = new int[3];		//보상 아이템

		/// <summary>
		/// Binds the scalar requirements first, then the clear arrays, then the stage text and art
		/// fields, then the rewards and the find popup fields.
		/// </summary>
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref stageNumber, "stage number");
			helper.Bind(ref worldGroup, "world group");
			helper.Bind(ref relatedHidden, "related hidden");
			helper.Bind(ref stageName, "stage name");
			helper.Bind(ref teamNumber, "team number");
			helper.Bind(ref needBall, "need ball");
			helper.Bind(ref needMissionStar, "need mission star");
			helper.Bind(ref needClearStage, "need clear stage");
			helper.Bind(ref needBlueStarCard, "need bluestarcard");
			helper.Bind(ref needHeartPoint, "need heartpoint");
			// Each key appends the 1-based slot number. For i = 0, the keys are 'clear type1',
			// 'clear value1', 'clear1 potential1', 'clear1 potential2' and 'clear1 potential3'.
			// The number follows 'type' and 'value' directly, but for potentials it sits between
			// 'clear' and ' potentialN'.
			for(int i = 0; i < 3; ++i)
			{
				helper.Bind(ref clearType[i], "clear type" + (i + 1));
				helper.Bind(ref clearValue[i], "clear value" + (i + 1));
				helper.Bind(ref clearPotential1[i], "clear" + (i + 1) + " potential1");
				helper.Bind(ref clearPotential2[i], "clear" + (i + 1) + " potential2");
				helper.Bind(ref clearPotential3[i], "clear" + (i + 1) + " potential3");
			}
			helper.Bind(ref obstcleIndex, "obstcle index");
			helper.Bind(ref stageExplain, "stage explain");
			helper.Bind(ref teamExplain, "team explain");
			// entrance is declared after rewardItems but bound before the reward loop. The order
			// of the Bind calls, not of the declarations, sets the order the helper sees.
			helper.Bind(ref entrance, "entrance");
			helper.Bind(ref spriteCollectionPath, "sprite collection path");
			helper.Bind(ref logoName, "logo name");
			helper.Bind(ref stageAtalsName, "stage atlas name");
			helper.Bind(ref statgeThumbnail, "stage thumbnail name");
			for( int i = 0; i < rewardItems.Length; ++i )
			{
				// string.Format gives 'reward1' for i = 0, up to 'reward8' for i = 7.
				helper.Bind(ref rewardItems[i], string.Format("reward{0}", i + 1));
			}
			
			helper.Bind(ref popupCharacterAtlasName, "find popup character atlas name");
			helper.Bind(ref popupCharacterFace, "find popup character face");
			helper.Bind(ref popupSpeech, "find popup speech");
			for( int i = 0; i < 3; ++i )
			{
				helper.Bind(ref findItems[i], string.Format("find popup item{0}", i + 1));
			}
		}
		
		/// <summary>
		/// Returns true if any clear slot holds this type number. For example, with clearType {2,
		/// 0, 5}, CheckType(5) returns true at i = 2 and CheckType(3) returns false. A slot holding
		/// 0 makes CheckType(0) true.
		/// </summary>
		public bool CheckType(int typeValue)
		{
			// clearType is allocated in its initializer, so this test matters only if something
			// assigns null to it later.
			if( clearType == null )
				return false;
			
			for( int i = 0; i < clearType.Length; i++ )
			{
				if( clearType[i] == typeValue )
					return true;
			}
			
			return false;
		}
	}
	#endregion
	//-------------------------------------------------
    #region ## 싱글 스테이지 미션 테이블 ##
    public class SpecialStageMission : TableElement
	{
		public int index;               //타입 인덱스
		public string explain;          //설명용 스트링

		public SpecialStageMission()
		{

		}


		/// <summary>
		/// Binds only the mission index and its explanation text.
		/// </summary>
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			helper.Bind(ref explain, "explain");
		}
	}
	#endregion
            //-------------------------------------------------
	#region ## 싱글 모드 팀 테이블 ##
	public class SpecialStageTeam : TableElement
	{
		public int teamNumber;                       //팀번호마다 다른 숫자이기는 하지만, 이걸로 게임 시작시에 생성.
		public string teamName;                      //팀이름
		public int emblemIndex;                      //엠블럼 매핑 코드
		public int uniformIndex;                     //유니폼 매핑코드
		/// <summary>
		/// playerIndex, playerFunction1 and playerFunction2 run in parallel, with 11 slots each,
		/// one per player number 01 to 11. All three are filled in the same loop iteration.
		/// </summary>
		public int[] playerIndex = new int[11];                   //플레이어 매핑될 코드
		public int[] playerFunction1 = new int[11];                   //특정 플레이어 기능
		public int[] playerFunction2 = new int[11];                   //특정 플레이어 기능
		public int managerCode;                      //감독코드
		public int formationIndex;                   //기본 포메이션 
		public float teamBalance;                    //팀 성향
		public int representPlayerIndex;             //대표플레이어
		public int defenseType;                      //수비 타입
		public float pressDistance;                  //압박 거리(미터)
		public int teamLevel;                        //팀 레벨
		
		public float shoot_ability;                  //슛 파워
		public float passing_ability;                //패스력
		public float dribble_ability;                //드리블
		public float defensive_ability;              //수비 기술
		public float speed_ability;                  //스피드
		public float catch_ability;                  //바디 밸런스
		public float stamina_ability;                //체력
		
		public string repCardName;                   //대표카드 코드
		public string description;                   //팀 소개
		public string weapon1;                       //무기1
		public string weapon2;                       //무기2
		public int condition;                        //도발, 폭력, 중립 여부

		/// <summary>
		/// Binds identity and mapping codes first, then the three per-player arrays in one loop,
		/// then team tuning, the seven ability floats and the descriptive text. Every float here
		/// passes false as the third argument.
		/// </summary>
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref teamNumber, "team number");
			helper.Bind(ref teamName, "team name");
			// emblemIndex reads the 'mark name' column and uniformIndex reads 'uniform number', so
			// the keys differ from the field names.
			helper.Bind(ref emblemIndex, "mark name");
			helper.Bind(ref uniformIndex, "uniform number");
			// {0:D2} zero-pads the player number. i = 0 gives 'player01', 'player01 function1' and
			// 'player01 function2', and i = 10 gives 'player11' and its function keys. The fixed
			// bound 11 matches the array sizes.
			for( int i = 0; i < 11; i++ )
			{
				helper.Bind(ref playerIndex[i], "player" + string.Format("{0:D2}", (i + 1)));
				helper.Bind(ref playerFunction1[i], "player" + string.Format("{0:D2}", (i + 1)) + " function1");
				helper.Bind(ref playerFunction2[i], "player" + string.Format("{0:D2}", (i + 1)) + " function2");
			}
			helper.Bind(ref managerCode, "manager");
			helper.Bind(ref formationIndex, "formation");
			helper.Bind(ref teamBalance, "team balance", false);
			helper.Bind(ref representPlayerIndex, "rep player");
			helper.Bind(ref defenseType, "defence type");
			helper.Bind(ref pressDistance, "press meter", false);
			helper.Bind(ref teamLevel, "team lv");
			helper.Bind(ref shoot_ability, "shoot ability", false);
			helper.Bind(ref passing_ability, "passing ability", false);
			helper.Bind(ref dribble_ability, "dribble ability", false);
			helper.Bind(ref defensive_ability, "defensive ability", false);
			helper.Bind(ref speed_ability, "speed ability", false);
			helper.Bind(ref catch_ability, "catch ability", false);
			helper.Bind(ref stamina_ability, "stamina ability", false);
			helper.Bind(ref repCardName, "rep cardname");
			helper.Bind(ref description, "description");
			helper.Bind(ref weapon1, "weapon1");
			helper.Bind(ref weapon2, "weapon2");
			helper.Bind(ref condition, "condition");
		}
	}
	#endregion
	//-------------------------------------------------
	#region ## 시스템 친구 테이블 ##
	public class SystemFriend : TableElement
	{
		/// <summary>
		/// One player code per row, read from the 'PlayerCode' column.
		/// </summary>
		public int playerCode;
		
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref playerCode, "PlayerCode");
		}
	}
	#endregion
	//-------------------------------------------------
	#region ## 엠블럼 테이블 ##
	public class Emblem : TableElement
	{
		public int index;                                    //마크 코드
		public string name;                                  //마크 이름
		public string relation_team;                         //연관팀
		public string hometown;                              //연고지
		public int set_code;                              //셋트코드
		public int sprite_number;                              //한장짜리 리소스 번호
		public int create;                              //상품과 가능여부
		public string explain;                               //설명

		public void Serialize(TableElementSerializer helper)
		{
			// The index field is filled from the 'code' column, not from an 'index' key.
			helper.Bind(ref index, "code");
			helper.Bind(ref name, "name");
			helper.Bind(ref relation_team, "relation team");
			helper.Bind(ref hometown, "hometown");
			helper.Bind(ref set_code, "set code");
			helper.Bind(ref sprite_number, "sprite number");
			helper.Bind(ref create, "create");
			helper.Bind(ref explain, "explain");
		}
	}
	#endregion
	//-------------------------------------------------
	#region ## 선수 카드 테이블 ##
	public class PlayerCard : TableElement
	{
		/// <summary>
		/// Maximum level per grade. Grades 2 and 3 share 15, 4 and 5 share 20, 6 and 7 share 25,
		/// and 8 and 9 share 30, with grade 1 at 10 and grade 10 at 35.
		/// </summary>
		public const int GradeMaxLevel_NORMAL_1 = 10;
		public const int GradeMaxLevel_SPECIAL_2 = 15;
		public const int GradeMaxLevel_SPECIAL_3 = 15;
		public const int GradeMaxLevel_RARE_4 = 20;
		public const int GradeMaxLevel_RARE_5 = 20;
		public const int GradeMaxLevel_ELITE_6 = 25;
		public const int GradeMaxLevel_ELITE_7 = 25;
		public const int GradeMaxLevel_MASTER_8 = 30;
		public const int GradeMaxLevel_MASTER_9 = 30;
		public const int GradeMaxLevel_LEGEND_10 = 35;

		/// <summary>
		/// Grade ids are zero-based, the suffix number minus one, so GRADE_LEGEND_10 is 9.
		/// GRADE_MAX, 10, is one past the last id and equals the number of grades.
		/// </summary>
		public const int GRADE_NORMAL_1 = 0;
		public const int GRADE_SPECIAL_2 = 1;
		public const int GRADE_SPECIAL_3 = 2;
		public const int GRADE_RARE_4 = 3;
		public const int GRADE_RARE_5 = 4;
		public const int GRADE_ELITE_6 = 5;
		public const int GRADE_ELITE_7 = 6;
		public const int GRADE_MASTER_8 = 7;
		public const int GRADE_MASTER_9 = 8;
		public const int GRADE_LEGEND_10 = 9;
		public const int GRADE_MAX = 10;

		public int index;                                  //선수코드
		public int worldcupType;                           //월드컵 대표팀
		public int type2;                                  //2번째 타입<필요시 테이블 준비>
		public int type3;                                  //3번째 타입<필요시 테이블 준비>
		public float scale;                                //스케일 비율
		public int special_npc;                            //스페셜 카드 선수 여부
		public string name;                                //선수이름
		public string facename;                            //페이스 이름
		public string cardName;                            //카드 이미지
		public string position;                            //포지션
		public int grade;                                  //등급
		public int maxgrade;                               //강화 최대값
		public int cost;                                   //코스트
		public string material_path;                       //재질 리소스 경로 (Resorce 폴더 기반)
		public string targetName;                          //TO용 가상의 이름
		public int targetNameIndex;                        //TO용 가상이름 Match코드
		
		public float shoot_ability;                        //대미지 쎄기
		public float dribble_ability;                      //드리블
		public float defensive_ability;                    //대미지 받기
		public float passing_ability;                      //패스
		public float speed_ability;                        //무게
		public float catch_ability;                        //대미지 무시
		public float stamina_ability;                      //슈퍼타임
		
		public float shoot_range1;                         //사정거리 1 비율.
		public float shoot_range2;                         //사정거리 2 비율.
		public float dribble_rate;                         //드리블 비율.
		public float pass_rate;                            //일반패스 비율.
		public float cross_rate;                           //긴 패스 비율.
		public float tackle_rate;                          //태클 비율.
		public float boundary_extension_x;                 //좌우 영역 범위 숫자.
		public float boundary_extension_z;                 //상하 영역 범위 숫자.
		public float forward_pass;                         //앞으로 가는 패스 (엑셀Column : ขานน้ำหน้า)
		public float forward_pass_type1;                   //나의 위치 타입 1인 사람에게 줄 때의 앞쪽 패스.
		public float cross_pass;                           //크로스 패스. (엑셀Column : ขานสูงที่กะพุ่ง) : 줄인어이기 때문에 뽑을때 -1로 곱해서 계산한다.
		public float cross_pass_type1;                     //크로스 패스 대상이 타입 1번인 사람에게 줄 때 추가 되는 값.
		public float back_pass;                            //백패스. (엑셀Column : ขานน้ำหลัง)
		public float back_pass_type1;                      //나의 위치 타입이 1번인 사람에게 줄 때 추가 되는 값.
		public float pass_delay;                           //패스 딜레이.
		public float press_delay;                          //프레스 딜레이.
		public float tackle_delay;                         //태클 딜레이.
		public int buff_type;                              //선수 고유 버프 타입.
		public float buff_value;                           //선수 고유 버프 수치.
		public string skinName;                            //스킨 이름(Null 체크 후 뽑아서 사용)
		public string headName;                            //헤드 이름(Null 체크 후 뽑아서 사용)
		
		/// <summary>
		/// Three potentials, each bound by an explicit index in Serialize ('potential1' to
		/// 'potential3').
		/// </summary>
		public int[] potential = new int[3];               //잠재력 1,2,3
		public int aiPotentialIndex;                       //잠재력 코드
		public int set_nation_code;                        //셋트 네이션 코드
		public int set_club_code;                          //셋트 클럽 코드
		public float height;                               //신장 (cm단위)
		public float weight;                               //체중 (kg단위)
		public string birthday;                            //생일
		public int creat_code;                             //생성시 코드 <단발>
		public int creat_code_tutorial;                    //튜토리얼 선물상자 코드 확률값
		public string nation;                              //국적
		public string master_club;                         //주클럽
		public int league;                                 //리그
		public float chaseTiming;                          //추격 시작 시간동안 공을 바라보게 한다.
		public int combineAble;
		public int price;
		public int transferTime;
		public int transferRound;
		public int howToGet_evolution;
		/// <summary>
		/// Five cup indexes, bound one by one from GetCupIndex1 to GetCupIndex5 rather than in a
		/// loop.
		/// </summary>
		public int[] howToGet_tournamentCupIndexArr = new int[5];
		public int howToGet_event;
		public int buyable;
		public int evolutionTime;       //진화에 필요한 시간(분)
		public int evolution;           //진화 정보
        public string callName;

		public PlayerCard()
		{

		}


		/// <summary>
		/// The bind order differs from the declaration order. For example, targetName and
		/// targetNameIndex are bound before position. The ability, rate, boundary, main pass,
		/// delay, height and weight floats pass true, while scale, the three type1 pass values,
		/// buff_value and chaseTiming pass false.
		/// </summary>
		public void Serialize(TableElementSerializer helper)
		{
			// index is filled from the 'code' column, as in Emblem.
			helper.Bind(ref index, "code");
			helper.Bind(ref worldcupType, "worldcup player");
			helper.Bind(ref type2, "type2");                                    //인덱스 단위로 묶어줌
			helper.Bind(ref type3, "type3");                                    //인덱스 단위로 묶어줌

			helper.Bind(ref scale, "scale", false);
			helper.Bind(ref special_npc, "special npc");
			helper.Bind(ref name, "name");
			helper.Bind(ref facename, "facename");
			helper.Bind(ref cardName, "cardname");
			helper.Bind(ref targetName, "targetname");
			helper.Bind(ref targetNameIndex, "targetname index");
			helper.Bind(ref position, "position");
			// grade and maxgrade read the '_global' columns 'grade_global' and 'maxgrade_global'.
			helper.Bind(ref grade, "grade_global");
			helper.Bind(ref maxgrade, "maxgrade_global");
			helper.Bind(ref cost, "cost");
			helper.Bind(ref material_path, "material path");

			// 3 get
			helper.Bind(ref shoot_ability, "shoot ability", true);
			helper.Bind(ref dribble_ability, "dribble ability", true);
			helper.Bind(ref defensive_ability, "defensive ability", true);
			helper.Bind(ref passing_ability, "passing ability", true);
			helper.Bind(ref speed_ability, "speed ability", true);
			helper.Bind(ref catch_ability, "catch ability", true);
			helper.Bind(ref stamina_ability, "stamina ability", true);

			// 6 get
			helper.Bind(ref shoot_range1, "F_shoot range1", true);
			helper.Bind(ref shoot_range2, "F_shoot range2", true);
			helper.Bind(ref dribble_rate, "F_dribble rate", true);
			helper.Bind(ref pass_rate, "F_pass rate", true);
			helper.Bind(ref cross_rate, "F_cross rate", true);
			helper.Bind(ref tackle_rate, "F_tackle rate", true);

			// 2 get
			helper.Bind(ref boundary_extension_x, "F_boundary extension  x", true);
			// The key for boundary_extension_x, just above, has two spaces before 'x', while this
			// key has one. Each key string is passed exactly as typed.
			helper.Bind(ref boundary_extension_z, "F_boundary extension z", true);

			// 2 compute
			helper.Bind(ref forward_pass, "forward pass", true);
			helper.Bind(ref forward_pass_type1, "forward pass type1", false);

			// 2 compute
			helper.Bind(ref cross_pass, "cross pass", true);
			helper.Bind(ref cross_pass_type1, "cross pass type1", false);

			// 2 compute
			helper.Bind(ref back_pass, "back pass", true);
			helper.Bind(ref back_pass_type1, "back pass type1", false);

			// 3 compute
			helper.Bind(ref pass_delay, "F_pass delay", true);
			helper.Bind(ref press_delay, "F_press delay", true);
			helper.Bind(ref tackle_delay, "F_tackle delay", true);

			// 2 get
			helper.Bind(ref buff_type, "buff type");
			helper.Bind(ref buff_value, "buff value", false);

			helper.Bind(ref skinName, "skin");
			helper.Bind(ref headName, "head");

			// potential is indexed directly, so the array must keep at least three elements.
			helper.Bind(ref potential[0], "potential1");
			helper.Bind(ref potential[1], "potential2");
			helper.Bind(ref potential[2], "potential3");
			helper.Bind(ref aiPotentialIndex, "potential ai");

			helper.Bind(ref set_nation_code, "set nation code");
			helper.Bind(ref set_club_code, "set club code");

			helper.Bind(ref height, "height", true);
			helper.Bind(ref weight, "weight", true);

			helper.Bind(ref birthday, "birthday");

			// creat_code and creat_code_tutorial read 'creat code1' and 'creat code2'
			// respectively.
			helper.Bind(ref creat_code, "creat code1");
			helper.Bind(ref creat_code_tutorial, "creat code2");
			helper.Bind(ref nation, "nation");
			helper.Bind(ref master_club, "master club");
			helper.Bind(ref league, "league");
			helper.Bind(ref chaseTiming, "F_chase timing", false);
			helper.Bind(ref combineAble, "combine able");
			helper.Bind(ref price, "Price");
			helper.Bind(ref transferTime, "TransferTime(s)");
			helper.Bind(ref transferRound, "TransferRound");

			// Each cup column fills the array slot one lower than its number: GetCupIndex1 goes to
			// slot 0 and GetCupIndex5 to slot 4.
			helper.Bind(ref howToGet_tournamentCupIndexArr[0], "GetCupIndex1");
			helper.Bind(ref howToGet_tournamentCupIndexArr[1], "GetCupIndex2");
			helper.Bind(ref howToGet_tournamentCupIndexArr[2], "GetCupIndex3");
			helper.Bind(ref howToGet_tournamentCupIndexArr[3], "GetCupIndex4");
			helper.Bind(ref howToGet_tournamentCupIndexArr[4], "GetCupIndex5");

			helper.Bind(ref howToGet_evolution, "GetEvolution");
			helper.Bind(ref howToGet_event, "GetEvent");

			helper.Bind(ref buyable, "buyable");
			helper.Bind(ref evolutionTime, "evolution_time");
			helper.Bind(ref evolution, "evolution");
            helper.Bind(ref callName, "CallName");
        }
	}
	#endregion
	//-------------------------------------------------
	#region ## 미니게임데이터 테이블 ##
	public class MiniGameData : TableElement
	{
		public int index;
		/// <summary>
		/// Eight touch slot positions. Serialize can pass ref touch_slot_position[i].x because an
		/// array element is a variable, so the helper writes into the stored Vector2 itself and not
		/// into a copy.
		/// </summary>
		public Vector2[] touch_slot_position = new Vector2[8];
		/// <summary>
		/// The tier arrays differ in size. touch_range has three slots (good, great, perfect), and
		/// so does combo_score. range_damage, hit_score and shooting_speed have four (bad, good,
		/// great, perfect). The meaning of each slot comes from the column bound to it.
		/// </summary>
		public float[] touch_range = new float[3];
		public float[] range_damage = new float[4];
		public int user_damage_per_second;
		public float[] hit_score = new float[4];
		public float[] combo_score = new float[3];
		public float[] shooting_speed = new float[4];

		public void Serialize(TableElementSerializer helper)
		{
			// Every float here passes false. Only index and user_damage_per_second, both ints, are
			// bound without a third argument.
			helper.Bind(ref index, "index");
			// Each slot's x and y come from separate columns. For slot index 0, the keys are
			// 'touch slot 1 x' and 'touch slot 1 y'. The numbering is 1-based, up to slot index 7
			// with 'touch slot 8'.
			helper.Bind(ref touch_slot_position[0].x, "touch slot 1 x", false);
			helper.Bind(ref touch_slot_position[0].y, "touch slot 1 y", false);
			helper.Bind(ref touch_slot_position[1].x, "touch slot 2 x", false);
			helper.Bind(ref touch_slot_position[1].y, "touch slot 2 y", false);
			helper.Bind(ref touch_slot_position[2].x, "touch slot 3 x", false);
			helper.Bind(ref touch_slot_position[2].y, "touch slot 3 y", false);
			helper.Bind(ref touch_slot_position[3].x, "touch slot 4 x", false);
			helper.Bind(ref touch_slot_position[3].y, "touch slot 4 y", false);
			helper.Bind(ref touch_slot_position[4].x, "touch slot 5 x", false);
			helper.Bind(ref touch_slot_position[4].y, "touch slot 5 y", false);
			helper.Bind(ref touch_slot_position[5].x, "touch slot 6 x", false);
			helper.Bind(ref touch_slot_position[5].y, "touch slot 6 y", false);
			helper.Bind(ref touch_slot_position[6].x, "touch slot 7 x", false);
			helper.Bind(ref touch_slot_position[6].y, "touch slot 7 y", false);
			helper.Bind(ref touch_slot_position[7].x, "touch slot 8 x", false);
			helper.Bind(ref touch_slot_position[7].y, "touch slot 8 y", false);
			helper.Bind(ref touch_range[0], "good range", false);
			helper.Bind(ref touch_range[1], "great range", false);
			helper.Bind(ref touch_range[2], "perfect range", false);
			// Slot 0 is bad, 1 good, 2 great and 3 perfect, so range_damage is offset by one from
			// touch_range, whose slot 0 is good. The keys 'greate damage' and 'perfect damag' are
			// passed as spelled.
			helper.Bind(ref range_damage[0], "bad damage", false);
			helper.Bind(ref range_damage[1], "good damage", false);
			helper.Bind(ref range_damage[2], "greate damage", false);
			helper.Bind(ref range_damage[3], "perfect damag", false);
			helper.Bind(ref user_damage_per_second, "user damage per second");
			helper.Bind(ref hit_score[0], "hit bad score", false);
			helper.Bind(ref hit_score[1], "hit good score", false);
			helper.Bind(ref hit_score[2], "hit great score", false);
			helper.Bind(ref hit_score[3], "hit perfect score", false);
			helper.Bind(ref combo_score[0], "combo good score", false);
			helper.Bind(ref combo_score[1], "combo great score", false);
			helper.Bind(ref combo_score[2], "combo perfect score", false);
			helper.Bind(ref shooting_speed[0], "bad speed", false);
			helper.Bind(ref shooting_speed[1], "good speed", false);
			helper.Bind(ref shooting_speed[2], "great speed", false);
			helper.Bind(ref shooting_speed[3], "perfect speed", false);
		}
	}
	#endregion
	//-------------------------------------------------
	#region ## 잠재력 테이블 ##
	public class PotentialTable : TableElement
	{
		public int index;
		public string name;
		public int type;                                //잠재력 종류1(타입)
		public int actionType;                          //잠재력 종류2(시전타입)
		public int specialMissionType;                  //스페셜 미션 클리어 타입
		public float cooltime;                          //쿨타임
		public float bufftime;                          //버프 시간
		public int exercisetime;                        //사용횟수
		public int probabilitySingleMode;               //단일 모드 사용 확률
		public int probabilityBattleMode;               //대국 모드 사용 확률

		/// <summary>
		/// Three effect slots: function_typeN goes with valueN, percentN and targetN for the same
		/// N, and each is bound under its own numbered key.
		/// </summary>
		public int function_type1;                      //적용 타입1
		public int function_type2;                      //적용 타입2
		public int function_type3;                      //적용 타입3

		public float value1;                            //적용타입1(능력치)의 수치
		public float value2;                            //적용타입2(능력치)의 수치
		public float value3;                            //적용타입3(능력치)의 수치
		public float percent1;                          //적용타입1(퍼센트)의 수치
		public float percent2;                          //적용타입2(퍼센트)의 수치
		public float percent3;                          //적용타입3(퍼센트)의 수치
		public int target1;                             //만일 버프라면 발동 적용 대상 1
		public int target2;                             //만일 버프라면 발동 적용 대상 2
		public int target3;                             //만일 버프라면 발동 적용 대상 3
		public int unbeatable;                          //상대 행동 동안 무적
		public int useGauge;                            //에너지 소모
		public string explanation;                      //설명

		/// <summary>
		/// Two effect slots. The four player effect arrays run in parallel and are filled in one
		/// loop iteration each in Serialize.
		/// </summary>
		public string[] player_effect_resource = new string[2]; //플레이어 몸에 붙이는 이펙트 리소스 FX
		public int[] playerEffectRotationType = new int[2];						//이펙트 회전 타입						
		public int[] playerEffectAttachType = new int[2];						//0 : ball , 1 : 메인 본, 2 : 왼발, 3. 오른발			
		public int[] playerEffectDeleteType = new int[2];		//0 : 스킬 시간 종료 시, 1 : 스킬 실행 시, 2 : 스킬 사용 시	
		public int soundIndex;

		public int mentSoundIndex;

		public string ball_effect_resource;             //공 몸에 붙이는 이펙트 리소스 FX
		public string sprite_resource;                  //잠재력 아틀라스 스프라이트 
		public string atlasname;                        //잠재력 양민 이미지 경로
		public string resource;                         //잠재력 몸체(커튼) 리소스 (결작, 몰수시합)
		public string thumbnail_character;              //요약창 선수사진
		public string thumbnail_string1;                //요약창 조건
		public string thumbnail_string2;                //요약창 효과

		/// <summary>
		/// Binds the scalars and the three numbered effect groups, then the two player effect
		/// slots, then the ball, sprite, sound and art fields. soundIndex is declared before
		/// mentSoundIndex but read from 'sound_resource', and mentSoundIndex from 'ment_resource',
		/// so both int fields come from columns named as resources.
		/// </summary>
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			helper.Bind(ref name, "name");
			helper.Bind(ref type, "type");
			helper.Bind(ref actionType, "action type");
			helper.Bind(ref specialMissionType, "special mission type");
			helper.Bind(ref cooltime, "cooltime", false);
			helper.Bind(ref bufftime, "bufftime", false);
			helper.Bind(ref exercisetime, "exercise time");
			helper.Bind(ref probabilitySingleMode, "probability single");
			helper.Bind(ref probabilityBattleMode, "probability battle");

			helper.Bind(ref function_type1, "function type1");
			helper.Bind(ref function_type2, "function type2");
			helper.Bind(ref function_type3, "function type3");
			
			helper.Bind(ref value1, "value1", false);
			helper.Bind(ref value2, "value2", false);
			helper.Bind(ref value3, "value3", false);
			helper.Bind(ref percent1, "percent1", false);
			helper.Bind(ref percent2, "percent2", false);
			helper.Bind(ref percent3, "percent3", false);
			helper.Bind(ref target1, "target1");
			helper.Bind(ref target2, "target2");
			helper.Bind(ref target3, "target3");
			helper.Bind(ref unbeatable, "unbeatable");
			helper.Bind(ref useGauge, "use gauge");

			helper.Bind(ref explanation, "explanation");

			// For i = 0, the keys are 'player_effect_resource1',
			// 'player_effect_resource_rotation1', 'player_effect_attach_type1' and
			// 'player_effect_delete_type1'. The fixed bound 2 matches the array sizes.
			for(int i = 0; i < 2; ++i)
			{
				helper.Bind(ref player_effect_resource[i], "player_effect_resource" + (i + 1)); //몸체에 붙이는 이펙트
				helper.Bind(ref playerEffectRotationType[i], "player_effect_resource_rotation" + (i + 1)); //몸체에 붙이는 이펙트
				helper.Bind(ref playerEffectAttachType[i], "player_effect_attach_type" + (i + 1)); //몸체에 붙이는 이펙트
				helper.Bind(ref playerEffectDeleteType[i], "player_effect_delete_type" + (i + 1)); //몸체에 붙이는 이펙트
			}

			helper.Bind(ref ball_effect_resource, "ball_effect_resource");   //공 이펙트나 신체부위에 붙이는 이펙트가 따로 나오고 있다..
			helper.Bind(ref sprite_resource, "sprite_resource");             //몸체 종류
			helper.Bind(ref soundIndex, "sound_resource");               //사운드 리소스

			helper.Bind(ref mentSoundIndex, "ment_resource");
			helper.Bind(ref atlasname, "atlasname");
			helper.Bind(ref resource, "resource");
			helper.Bind(ref thumbnail_character, "thumbnail_character");
			helper.Bind(ref thumbnail_string1, "thumbnail_string1");
			helper.Bind(ref thumbnail_string2, "thumbnail_string2");

		}
	}
	#endregion
	//-------------------------------------------------
	#region ## 잠재력 게이지 테이블 ##
	public class PotentialGaugeTable : TableElement
	{
		public int index;
		public string name;
		public int type;
		public int exercise_type;
		public int function_type;
		public int count;
		public float time;
		public int value;

		/// <summary>
		/// Binds eight columns in declaration order. Only time, the one float, passes false, and
		/// function_type reads the 'funtion type' key as spelled.
		/// </summary>
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			helper.Bind(ref name, "name");
			helper.Bind(ref type, "type");
			helper.Bind(ref exercise_type, "exercise type");
			helper.Bind(ref function_type, "funtion type");
			helper.Bind(ref count, "count");
			helper.Bind(ref time, "time", false);
			helper.Bind(ref value, "value");
		}
	}
	#endregion
	//-------------------------------------------------
}
