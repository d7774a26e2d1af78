/*
 * Fills a uniform card's UI from GameManager's uniform item data. The uniform's grade picks
 * background, buff-backing and type-label sprite names from three parallel ten-entry tables, and
 * the uniform type picks which top/bottom color pair tints the uniform sprites. MakeUniformCard
 * builds the tables and then applies home-player colors, so ChangeUniformCard_Color needs
 * Initialize to have run through it first.
 */
using UnityEngine;


public class UniformCardBase : MonoBehaviour{

	//레이아웃 요소.
	public UISprite Background_Sprite;			//기본배경    	(등급별 4종)
	public UISprite Buffback_Sprite;			//버프 밑 배경
	public UISprite UniformBottom_Sprite;	//유니폼 하의
	public UISprite UniformShadow_Sprite;	//유니폼 전체를 감쌀 그림자.
	public UISprite UniformTop_Sprite;	//유니폼 상의
	public UILabel Buff_Label;			//버프량
	public UILabel UniformName_Label;	//유니폼 이름
	public UILabel UsingCount_Label;	//튜닝완료
	public UISprite CardTypeName_Sprite;
	
	string[] Background_SpriteName;
	string[] Gradeback_SpriteName;
	string[] CardTypeName_SpriteName;

	GameManager.ItemUniformCard UniformInfo;
	int tempgrade; //전단계 등급.
	
	private void Awake()
	{
		
	}
	
	// Use this for initialization
	private void Start () 
	{
		
	}
	
	// Update is called once per frame
	private void Update () 
	{
		
	}
	
	private void Initialize()
	{
		// Indexed by grade 0 to 9, with neighbouring grades sharing entries (grades 1 and 2 both
		// use the special plate); a grade outside 0 to 9 throws IndexOutOfRangeException.
		Background_SpriteName = new string[]{
			"item_normal_plate",
			"item_special_plate",
			"item_special_plate",
			"item_rare_plate",
			"item_rare_plate",
			"item_elite_plate",
			"item_elite_plate",
			"item_legend_plate",
			"item_legend_plate",
			"item_legend_plate"
		};
		Gradeback_SpriteName = new string[]{
			"item_n_ability",
			"item_s_ability",
			"item_s_ability",
			"item_r_ability",
			"item_r_ability",
			"item_e_ability",
			"item_e_ability",
			"item_l_ability",
			"item_l_ability",
			"item_l_ability"
		};
		CardTypeName_SpriteName = new string[]{
			"item_n_uni_rabel",
			"item_s_uni_rabel",
			"item_s_uni_rabel",
			"item_r_uni_rabel",
			"item_r_uni_rabel",
			"item_e_uni_rabel",
			"item_e_uni_rabel",
			"item_l_uni_rabel",
			"item_l_uni_rabel",
			"item_l_uni_rabel"
		};
	}

	public void MakeUniformCard(int uniformIndex)
	{
		Initialize();
		ChangeUniformCard_Color(uniformIndex, CardBase.UniformType.HOME_PLAYER);
	}
	
	
	//디펜스 유니폼은 체크가 필요 없다.
	public void ChangeUniformCard_Color(int uniformIndex, CardBase.UniformType type)
	{
		// A null result leaves the card unchanged. A type other than the three handled keeps both
		// colors at zero, tinting the uniform black; Vector3 components become RGB with alpha 1.
		GameManager.ItemUniformCard UniformOutput = GameManager.Instance.GetItemUniformCard(uniformIndex);
		if(UniformOutput != null)
		{
			tempgrade = UniformOutput.grade;
			Background_Sprite.spriteName = Background_SpriteName[tempgrade];
		
			Vector3 topColor = Vector3.zero;
			Vector3 bottomColor = Vector3.zero;
			
			 if(type == CardBase.UniformType.HOME_PLAYER)
			 {
				topColor = UniformOutput.homeTop;
				bottomColor = UniformOutput.homeBottom;
			 }
			 else if(type == CardBase.UniformType.AWAY_PLAYER)
			 {
				topColor = UniformOutput.awayTop;
				bottomColor = UniformOutput.awayBottom;
			 }
		     else if(type == CardBase.UniformType.HOME_GOALKEEPER)
			 {
				topColor = UniformOutput.homeKeeperTop;
				bottomColor = UniformOutput.homeKeeperBottom;
			 }
			 
			 UniformTop_Sprite.color = new Color(topColor.x,topColor.y,topColor.z);
			 UniformBottom_Sprite.color = new Color(bottomColor.x,bottomColor.y,bottomColor.z);
			
			Background_Sprite.spriteName = Background_SpriteName[tempgrade];
			Buffback_Sprite.spriteName = Gradeback_SpriteName[tempgrade];
			CardTypeName_Sprite.spriteName = CardTypeName_SpriteName[tempgrade];
			// The buff label always shows 1.
			int buffValue = 1;
			Buff_Label.text = buffValue.ToString();
			
			
			UniformName_Label.text = UniformOutput.style;
		}
	}
}
