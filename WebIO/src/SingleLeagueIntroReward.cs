/*
 * Fills the single-league intro reward panel each time it is enabled. It reads the player's
 * current grade and year from GameManager and combines them into one table key. From that key's
 * reward row it draws the grade shield, the year digits, the gold amounts for each placing and the
 * two completion reward cards. It then checks for active multi-set decks with effect types 2 and
 * 15 and shows their explanations in a tooltip, which it creates the first time it is needed and
 * reuses after that. Closing hides the panel and hands control back to the parent scene's popups.
 */
using UnityEngine;

public class SingleLeagueIntroReward : MonoBehaviour {
		public UISprite yearShield;
		public UISprite yearValue1;
		public UISprite yearValue2;
		public UISprite[] rewardItemImage;
		public UILabel[] rewardItemValue;
		public UILabel[] completeRewardValue;
		public ItemCardBase[] completeRewardCard;
		private MultiSetDeckTooltip multiSetDeckTooltip;
		public UILabel discription2;
		/// <summary>
		/// curGrade indexes both shieldAtlasName and shieldName, so it must be between 0 and 4 when
		/// the panel is enabled.
		/// </summary>
		private int curGrade;
		private int curYear;
		private int preGrade;
		private int preYear;
		private int mapKey;
		private GameManager.SingleLeagueIntroRewardTable introRewardMap;
		
		/// <summary>
		/// Both arrays are indexed by the same grade, so the atlas at a position and the sprite
		/// name at that position must stay paired.
		/// </summary>
		private string[] shieldAtlasName = {
				"Intro01_Mark_rookie_125Scale",
				"Intro01_Mark_amateur_125Scale",
				"Intro01_Mark_pro_125Scale",
				"Intro01_Mark_allstar_125Scale",
				"Intro01_Mark_superstar_125Scale"
		};
		private string[] shieldName = {
				"Intro01_Mark01_rookie",
				"Intro01_Mark02_amateur",
				"Intro01_Mark03_pro",
				"Intro01_Mark04_allstar",
				"Intro01_Mark05_superstar"
		};
		
		private void OnEnable() {
				curGrade = GameManager.Instance.mySingleLeagueGrade;
				curYear = GameManager.Instance.mySingleLeagueYear;
				
                preGrade = GameManager.Instance.myPreviousSingleLeagueGrade;
				preYear = GameManager.Instance.myPreviousSingleLeagueYear;
				
				// The key puts the grade in the hundreds and the year in the low digits, e.g.
				// grade 2, year 3 gives 203; keys stay distinct only while the year is below 100.
				mapKey = (curGrade * 100) + curYear;

				// mapKey must be set before these calls because both reward methods look up the
				// reward table with it.
				SetLeagueDisplay();				
				SetRewardItemList();
				SetCompleteRewardItemCard();

				CheckMultiDeckEffect();
		}

		private void CheckMultiDeckEffect() {
				GameManager.MultiSetDeckTable multi0MultiSetDeckTable = null;
				GameManager.MultiSetDeckTable multi15MultiSetDeckTable = null;

				multi0MultiSetDeckTable = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType(2);
				multi15MultiSetDeckTable = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType(15);

				// The tooltip is built and opened only if at least one of the two effect types is
				// active; otherwise nothing is created.
				if (multi0MultiSetDeckTable != null || multi15MultiSetDeckTable != null) {
						// The tooltip object is created once and parented to this panel, so later
						// enables reuse it instead of instantiating another.
						if (multiSetDeckTooltip == null) {
								GameObject res = Resource.Load<GameObject>("Prefabs/CommonPopup/MultiSetDeckTooltipPanel");
								if (res != null) {
										var obj = Instantiate(res) as GameObject;
										obj.transform.parent = this.transform;
										obj.transform.localPosition = new Vector3(-420f, 280f, -2f);
										obj.transform.localScale    = Vector3.one;
										obj.transform.localRotation = Quaternion.identity;

										multiSetDeckTooltip = obj.GetComponent<MultiSetDeckTooltip>();
								}
						}

						if (multiSetDeckTooltip != null) {
							string desc = string.Empty;
							// With both effects active, their explanations are joined on two
							// lines, effect type 2 first and type 15 second.
							if (multi0MultiSetDeckTable != null && multi15MultiSetDeckTable != null) {
								desc = string.Format("{0}\n{1}", multi0MultiSetDeckTable.function_explanation, multi15MultiSetDeckTable.function_explanation);
							} else if (multi0MultiSetDeckTable != null) {
								desc = multi0MultiSetDeckTable.function_explanation;
							} else if (multi15MultiSetDeckTable != null) {
								desc = multi15MultiSetDeckTable.function_explanation;
							}

							multiSetDeckTooltip.OpenTooltip(desc, MultiSetDeckTooltip.Align.NONE);
						}
				}
		}
		
		private void SetCompleteRewardItemCard() {
				// If no row exists for the key, both card slots and their counts keep whatever
				// they showed before.
				introRewardMap = GameManager.Instance.GetSingleLeagueIntroRewardTable(mapKey);
				if(introRewardMap != null) {
						completeRewardCard[0].MakeCard(introRewardMap.itemImage1, 1);
						completeRewardCard[1].MakeCard(introRewardMap.itemImage2, 1);

						completeRewardValue[0].text = "x" + introRewardMap.itemCount1.ToString();
						completeRewardValue[1].text = "x" + introRewardMap.itemCount2.ToString();
				}
		}
		
		private void SetRewardItemList() {
				introRewardMap = GameManager.Instance.GetSingleLeagueIntroRewardTable(mapKey);
				if(introRewardMap != null) {
						// Only indices 0 to 3 have a source value (top1, top2, top3, normal); any
						// further labels in the array are left untouched.
						for(int i = 0; i < rewardItemValue.Length; i++) {
								switch(i) {
								case 0:
										rewardItemValue[i].text = introRewardMap.top1.ToString() + "G";
										break;
								case 1:
										rewardItemValue[i].text = introRewardMap.top2.ToString() + "G";
										break;
								case 2:
										rewardItemValue[i].text = introRewardMap.top3.ToString() + "G";
										break;
								case 3:
										rewardItemValue[i].text = introRewardMap.normal.ToString() + "G";
										break;
								default:
										break;
								}
						}
				}
		}
		
		private void SetLeagueDisplay() {
				// The atlas prefab is chosen by grade from this folder plus shieldAtlasName, and
				// the sprite inside it comes from shieldName at the same index.
				GameObject shieldRes = Resource.Load<GameObject>("Graphic/UI/UI_Main/NEW_SingleLeague/" + shieldAtlasName[curGrade]);
				
				yearShield.atlas = shieldRes.GetComponent<UIAtlas>();
				yearShield.spriteName = shieldName[curGrade];
				yearShield.MakePixelPerfect();;
				
				// Years up to 9 use a single digit sprite in yearValue1 and hide yearValue2; any
				// larger year is drawn with the fixed sprites Count1 and Count0.
				if(curYear <= 9) {
						yearValue2.gameObject.SetActive(false);
					
						yearValue1.gameObject.SetActive(true);
						yearValue1.spriteName = "Intro01_Count" + curYear.ToString();
						yearValue1.MakePixelPerfect();
				}
				else { // 10년 이상
						yearValue2.gameObject.SetActive(true);
						yearValue2.spriteName = "Intro01_Count1";
						yearValue2.MakePixelPerfect();
					
						yearValue1.gameObject.SetActive(true);
						yearValue1.spriteName = "Intro01_Count0";
						yearValue1.MakePixelPerfect();
				}
		}
		
		private void OnClickClose() {
				// The parent transform must carry a SingleLeagueScene component, whose ShowPopups
				// runs after this panel is hidden.
				this.gameObject.SetActive(false);
				transform.parent.GetComponent<SingleLeagueScene>().ShowPopups();
		}
}
