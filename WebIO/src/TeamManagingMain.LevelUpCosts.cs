/*
 * Checks whether a player card can evolve, works out level-up experience, success bonuses and gold
 * costs from GameManager tables, and drives several UI helpers of TeamManagingMain. The evolution
 * checks resolve the target card, read the evolution entry for the next grade and compare owned
 * item counts against it, adding requirements together when the same item code fills several
 * slots. The level-up helpers turn a grade into a sheet name such as "3star" or "3st_Pos", cap
 * levels with GetMaxLevel and read 1-based per-level values; the aggregate methods sum these over
 * parallel material arrays. Gold costs for other actions read charge table entries at grade-offset
 * keys. The message panel, notice effects, popup closing and the recommended-lineup cost estimate
 * work through fields this class declares elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class TeamManagingMain : MonoBehaviour
{
    /// <summary>
    /// Returns true only when the target card exists, a different owned card with the same origin
    /// index is not yet evolved, and the items for the next grade are owned. For example, if slots
    /// 1 and 2 both use the same code with counts 3 and 2 and 4 are owned, each slot passes alone
    /// but the combined check 4 &lt; 5 fails.
    /// </summary>
    public bool FindEvolvableChaeck(long id, GameManager.PlayerInfo _playerInfo = null)
    {
        bool bHasDuplicatedPlayer = false;
        // An explicitly passed card takes priority; id is used for the lookup only when
        // _playerInfo is null.
        GameManager.PlayerInfo target = _playerInfo;

        if (target == null)
        {
            target = GameManager.Instance.GetMyPlayerCardInfo(id);
        }
        if (target == null)
        {
            return false;
        }

        // Scans every owned card for a duplicate of the target; the search stops at the first
        // match.
        foreach (var item in GameManager.Instance.myAllPlayerCardMap)
        {
            GameManager.PlayerInfo temp = item.Value as GameManager.PlayerInfo;

            // Reference inequality skips the entry that is the same object as target, so the
            // target cannot count as its own duplicate.
            if (temp != target)
            {
                if (temp.tableOriginCardInfo.index == target.tableOriginCardInfo.index)
                {
                    // Only a non-evolved copy counts as a duplicate; evolved copies with the same
                    // origin index are ignored.
                    if (temp.IsEvolution == false)
                    {
                        bHasDuplicatedPlayer = true;
                        break;
                    }
                }
            }
        }

        if (bHasDuplicatedPlayer == false)
        {
            return false;
        }

        // The requirement is read for grade + 1, the grade the card would reach after evolving.
        GameManager.EvolutionGlobal evolutionGlobal = GameManager.Instance.GetEvolutionGlobalTable(target.tableOriginCardInfo.grade + 1);

		// Holds the slot counts in order so later slots can add earlier requirements when they
		// share an item code.
		List<int> listAskCount = new List<int> ();

		if (evolutionGlobal.itemCode_1 != 0)
		{
			if (GetItemTotalCount (evolutionGlobal.itemCode_1) < evolutionGlobal.itemCodeCount_1)
			{
				return false;
			}
		}

		// Slot 1's count is added even when its code is zero, which keeps index 0 tied to slot 1;
		// index 1 is read later only when slot 2 has a nonzero code equal to slot 3's, so slot 2's
		// count has been added by then.
		listAskCount.Add (evolutionGlobal.itemCodeCount_1);

		if (evolutionGlobal.itemCode_2 != 0)
		{
			if (GetItemTotalCount (evolutionGlobal.itemCode_2) < evolutionGlobal.itemCodeCount_2)
			{
				return false;
			}

			// When slots 1 and 2 name the same item, one stock must cover both, so the owned count
			// is tested against the sum.
			if (evolutionGlobal.itemCode_1 == evolutionGlobal.itemCode_2)
			{
				if (GetItemTotalCount (evolutionGlobal.itemCode_2) < evolutionGlobal.itemCodeCount_2 + listAskCount [0])
				{
					return false;
				}
			}

			listAskCount.Add (evolutionGlobal.itemCodeCount_2);
		}

		if (evolutionGlobal.itemCode_3 != 0)
		{
			if (GetItemTotalCount (evolutionGlobal.itemCode_3) < evolutionGlobal.itemCodeCount_3)
			{
				return false;
			}

			// Slot 3 is checked against every earlier slot with the same code: all three equal
			// needs count1 + count2 + count3, only slot 1 equal needs count1 + count3, and only
			// slot 2 equal needs count2 + count3.
			if (evolutionGlobal.itemCode_1 == evolutionGlobal.itemCode_3)
			{
				if (evolutionGlobal.itemCode_2 == evolutionGlobal.itemCode_3)
				{
					if (GetItemTotalCount (evolutionGlobal.itemCode_3) < evolutionGlobal.itemCodeCount_3 + listAskCount [0] + listAskCount [1])
					{
						return false;
					}
				}
				else
				{
					if (GetItemTotalCount (evolutionGlobal.itemCode_3) < evolutionGlobal.itemCodeCount_3 + listAskCount [0])
					{
						return false;
					}
				}
			}
			else
			{
				if (evolutionGlobal.itemCode_2 == evolutionGlobal.itemCode_3)
				{
					if (GetItemTotalCount (evolutionGlobal.itemCode_3) < evolutionGlobal.itemCodeCount_3 + listAskCount [1])
					{
						return false;
					}
				}
			}
		}

        return true;
    }

    /// <summary>
    /// Same item test as the first overload without the duplicate-card requirement, stopped early
    /// by ChaekIndex: 1 checks slot 1 only, 2 checks slots 1 and 2, and any other value checks all
    /// three slots.
    /// </summary>
    public bool FindEvolvableChaeck(long id, int ChaekIndex, GameManager.PlayerInfo _playerInfo = null)
    {        
        GameManager.PlayerInfo target = _playerInfo;

        if (target == null)
        {
            target = GameManager.Instance.GetMyPlayerCardInfo(id);
        }
        if (target == null)
        {
            return false;
        }        

        GameManager.EvolutionGlobal evolutionGlobal = GameManager.Instance.GetEvolutionGlobalTable(target.tableOriginCardInfo.grade + 1);
        
        List<int> listAskCount = new List<int>();

        if (evolutionGlobal.itemCode_1 != 0)
        {
            if (GetItemTotalCount(evolutionGlobal.itemCode_1) < evolutionGlobal.itemCodeCount_1)
            {
                return false;
            }
        }

        listAskCount.Add(evolutionGlobal.itemCodeCount_1);        
        
        // Returning here skips slots 2 and 3 entirely, including their combined-code sums.
        if (ChaekIndex == 1)
            return true;
                       

        if (evolutionGlobal.itemCode_2 != 0)
        {
            if (GetItemTotalCount(evolutionGlobal.itemCode_2) < evolutionGlobal.itemCodeCount_2)
            {
                return false;
            }

            if (evolutionGlobal.itemCode_1 == evolutionGlobal.itemCode_2)
            {
                if (GetItemTotalCount(evolutionGlobal.itemCode_2) < evolutionGlobal.itemCodeCount_2 + listAskCount[0])
                {
                    return false;
                }
            }

            listAskCount.Add(evolutionGlobal.itemCodeCount_2);
        }

        // Slot 3 and its combined checks are skipped when only two slots are asked for.
        if (ChaekIndex == 2)
            return true;

        if (evolutionGlobal.itemCode_3 != 0)
        {
            if (GetItemTotalCount(evolutionGlobal.itemCode_3) < evolutionGlobal.itemCodeCount_3)
            {
                return false;
            }

            if (evolutionGlobal.itemCode_1 == evolutionGlobal.itemCode_3)
            {
                if (evolutionGlobal.itemCode_2 == evolutionGlobal.itemCode_3)
                {
                    if (GetItemTotalCount(evolutionGlobal.itemCode_3) < evolutionGlobal.itemCodeCount_3 + listAskCount[0] + listAskCount[1])
                    {
                        return false;
                    }
                }
                else
                {
                    if (GetItemTotalCount(evolutionGlobal.itemCode_3) < evolutionGlobal.itemCodeCount_3 + listAskCount[0])
                    {
                        return false;
                    }
                }
            }
            else
            {
                if (evolutionGlobal.itemCode_2 == evolutionGlobal.itemCode_3)
                {
                    if (GetItemTotalCount(evolutionGlobal.itemCode_3) < evolutionGlobal.itemCodeCount_3 + listAskCount[1])
                    {
                        return false;
                    }
                }
            }
        }
        
      

        return true;
    }

    /// <summary>
    /// Starts the panel's TweenAlpha from its reset state, then clears the show flag and start time
    /// even when the panel or tween is missing.
    /// </summary>
    private void PlayMessageHideTween()
    {
        if (Message_Panel != null)
        {
            TweenAlpha tween = Message_Panel.GetComponent<TweenAlpha>();

            if (tween != null)
            {
                tween.Reset();
                tween.Play(true);

                // The finish callback is EndMessageTween, whose body is empty, so nothing further
                // happens when the fade ends.
                tween.onFinished = this.EndMessageTween;
            }
        }

        bShowMessage = false;
        fShowMessageStartTime = 0.0f;

    }

    void EndMessageTween(UITweener tweener)
    {
    }

    /// <summary>
    /// Rewinds the fade and hides the panel at once, then leaves bShowMessage set with the start
    /// time zeroed.
    /// </summary>
    void ResetMessageTween()
    {
        TweenAlpha tween = Message_Panel.GetComponent<TweenAlpha>();

        if (tween != null)
        {
            tween.Reset();
        }
        
        Message_Panel.gameObject.SetActive(false);
        bShowMessage = true;
        fShowMessageStartTime = 0.0f;
    }

    /// <summary>
    /// Shows the panel at full alpha with localized text and restarts the message timing by zeroing
    /// the start time.
    /// </summary>
    public void ShowMessage_SelectComparePlayer()
    {
        Message_Panel.gameObject.SetActive(true);

        Message_Panel.alpha = 1.0f;
        Message_Text.text = GameManager.Instance.GetLocalizationSystemTxt(2540); //"선수를 선택해 주세요.";
        
        bShowMessage = true;
        fShowMessageStartTime = 0.0f;
    }

    public void ShowMessage_SelectChangePlayer()
    {
        Message_Panel.gameObject.SetActive(true);

        Message_Panel.alpha = 1.0f;
        Message_Text.text = GameManager.Instance.GetLocalizationSystemTxt(2541); //"교체할 선수를 선택해 주세요.";

        bShowMessage = true;
        fShowMessageStartTime = 0.0f;
    }


    /// <summary>
    /// Keeps up to three notice effects in slots 0 to 2 and ignores any other index. A slot's
    /// prefab is instantiated on its first call only, so parent, position and scale apply only
    /// then; later calls just toggle it and replay the animation when shown.
    /// </summary>
    public void ShowNewNoticeEffect(int index, bool bShow, Vector3 position, Vector3 scale, Transform parent)
    {
        if (0 <= index && index < 3)
        {
            // The slot array is allocated lazily on the first valid call.
            if (NewNoticeEffect == null)
                NewNoticeEffect = new GameObject[3];

            Animator animator = null;
            if (NewNoticeEffect[index] == null)
            {
                GameObject loadResource = Resource.Load<GameObject>("Graphic/Effect/Prefab/UI_HOT_NEW_EF");
                NewNoticeEffect[index] = Instantiate(loadResource) as GameObject;

                Vector3 temp;
                temp.x = 0.0f;
                temp.y = 150.0f;
                temp.z = -1.0f;

                NewNoticeEffect[index].transform.parent = parent;
                NewNoticeEffect[index].transform.localPosition = position;
                NewNoticeEffect[index].transform.localScale = scale;
            }
            // Activation is set before the Animator lookup so Play runs on an active object.
            NewNoticeEffect[index].SetActive(bShow);

            if (bShow)
            {
                animator = NewNoticeEffect[index].GetComponent<Animator>();
                if (animator != null)
                {
                    animator.Play("UI_NEW_MINI_EF");
                }

            }
        }
    }

    /// <summary>
    /// Hides all three slots; because slots are created on demand, any slot not yet created is
    /// instantiated here with a null parent and then deactivated.
    /// </summary>
    public void ClearNewNoticeEffect()
    {
        for(int i = 0; i < 3; ++i)
        {
            ShowNewNoticeEffect(i, false, Vector3.zero, Vector3.one, null);
        }
    }
    
    /// <summary>
    /// Only the opening case does anything; closing the popup leaves the position mismatch message
    /// as it is.
    /// </summary>
    void OnPopupOpen(bool bShow)
    {
        if (bShow)
        {
            // Arguments are passed as they stand: -1 and 0f.
            SelectionPlayerScript.ShowPositionMissMatchMessage(-1, 0f);
        }

    }

    /// <summary>
    /// Toggles the list, its scroll view, counters and action buttons together with bShow.
    /// </summary>
    public void ShowAllPlayerPanel( bool bShow = true)
    {
        AllPlayerScript.gameObject.SetActive(bShow);
        AllPlayerScript.ScrollView_Panel.gameObject.SetActive(bShow);
        AllPlayerScript.Counter_Label.gameObject.SetActive(bShow);
        AllPlayerScript.MaxCounter_Label.gameObject.SetActive(bShow);
        AllPlayerScript.Combine_Button.gameObject.SetActive(bShow);
        AllPlayerScript.Recommend_Button.gameObject.SetActive(bShow);
        AllPlayerScript.Redo_Button.gameObject.SetActive(bShow);
		// The sort buttons panel is hidden whatever bShow is.
		AllPlayerScript.SortButtons_Panel.gameObject.SetActive(false);
    }

    /// <summary>
    /// The bag is moved to local z 450 and its data refreshed on every call, including when it is
    /// being hidden.
    /// </summary>
    public void ShowMaskBag(bool bShow = true)
    {
        MaskBagScript.gameObject.SetActive(bShow);

      
        MaskBagScript.transform.localPosition = new Vector3(0, 0, 450f);
        MaskBagScript.SetMaskData();

    }

    /// <summary>
    /// Each popup is null-checked on its own, so a missing one does not stop the others from
    /// closing. The combine, level-up and evolution popups are reset before deactivation, and the
    /// sell popup is closed through its own Close method.
    /// </summary>
    public void CloseAllPopupPanel()
    {
        if (CardDetail != null)
        {
            CardDetail.gameObject.SetActive(false);
            // Both tooltip panels are indexed directly, so MultiSetDeckTooltipPanel must hold at
            // least two entries whenever CardDetail is set.
            MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);
            MultiSetDeckTooltipPanel[1].gameObject.SetActive(false);            
        }

        if (PlayerComparePopupScript != null)
        {
            PlayerComparePopupScript.gameObject.SetActive(false);
        }

        if (PlayerCombinePopupScript != null)
        {
            PlayerCombinePopupScript.Reset();
            PlayerCombinePopupScript.gameObject.SetActive(false);
        }

        if (PlayerLevelUpPopupScript != null)
        {
            PlayerLevelUpPopupScript.Reset();
            PlayerLevelUpPopupScript.gameObject.SetActive(false);
        }

        if ( ItemMainScript != null )
        {
            ItemMainScript.gameObject.SetActive(false);
        }

        if ( PotentialDevPopupScript != null )
        {
            PotentialDevPopupScript.gameObject.SetActive(false);
        }

        if( GotoShopPopupScript!= null )
        {
            GotoShopPopupScript.gameObject.SetActive(false);
        }

        if( SetDeckMainScript != null )
        {
            SetDeckMainScript.gameObject.SetActive(false);
        }

        if (PlayerEvolutionPopupScript != null)
        {
            PlayerEvolutionPopupScript.Reset();
            PlayerEvolutionPopupScript.gameObject.SetActive(false);
        }

        if (CardSellPopup != null)
        {
            CardSellPopup.Close();
        }
    }

	/// <summary>
	/// Grades come in pairs after 0: 0 gives 10, 1 and 2 give 15, and so on up to 9 giving 35. Any
	/// other grade gives 0, so for such grades every positive level counts as above the cap in the
	/// table lookups below.
	/// </summary>
	public int GetMaxLevel( int grade )
    {
        int retValue = 0;
        switch (grade)
        {
            case 0:
                retValue = 10; break;
            case 1:
                retValue = 15; break;
            case 2:
                retValue = 15; break;
            case 3:
                retValue = 20; break;
            case 4:
                retValue = 20; break;
            case 5:
                retValue = 25; break;
            case 6:
                retValue = 25; break;
            case 7:
                retValue = 30; break;
            case 8:
                retValue = 30; break;
            case 9:
                retValue = 35; break;
        }
        return retValue;
    }


    /// <summary>
    /// Sums a bonus per material: (all-exp + level + 10) * 3, divided by the level-up card's grade
    /// value, then by gap + 0.5 when the gap is positive, with each term floored to tenths. For
    /// example, level-up grade 3 (value 4), material grade 1 (value 2), level 5 and all-exp 20 give
    /// 105 / 4 = 26.25, then 26.25 / 2.5 = 10.5. matCount must not exceed the array lengths.
    /// </summary>
    public float GetCardLevelUpAddtionalSuccessPercent( int levelUpCardGrade, int[] matLevel, int[] matGrade, int matCount )
    {
        float[] result = new float[matCount];
        float totalValue = 0f;

        string retvalueString = "GetCardLevelUpAddtionalSuccessPercent\r\n";

        for( int i = 0; i < matCount; i++ )
        {
            int grade_gap = -1;

            result[i] = 0f;

            grade_gap = CardLevelUpGradeGap(levelUpCardGrade, matGrade[i], matCount );

            if( grade_gap < 0 )
                grade_gap = 0;

            retvalueString += "(" + GetLevelAllExp(matLevel[i], matGrade[i], false) + "+" + matLevel[i] + "+10)*3/" + CardLevelUpGradeValue(levelUpCardGrade) + "/" + grade_gap + "+0.5";
            // All-exp is always read from the basic table here, never the Comer variant.
            result[i] += GetLevelAllExp(matLevel[i], matGrade[i], false);
            result[i] += matLevel[i];
            result[i] += 10;
            result[i] *= 3;
            result[i] /= CardLevelUpGradeValue(levelUpCardGrade);

            // The gap is recomputed; zero or negative (material grade equal to or above the
            // level-up card's) leaves the term undivided.
            grade_gap = CardLevelUpGradeGap(levelUpCardGrade, matGrade[i], matCount);
            if (grade_gap <= 0)
            {
                grade_gap = 1;
                result[i] /= 1f;
            }
            else
            {
                result[i] /= CardLevelUpGradeGap(levelUpCardGrade, matGrade[i], matCount) + 0.5f;
            }
            
            retvalueString += "=" + (Mathf.Floor(result[i] * 10f) / 10f) + "\r\n";

            // Flooring before summing means tenths lost on each material are not recovered in the
            // total.
            totalValue += Mathf.Floor(result[i] * 10f) / 10f;
        }

        retvalueString += " : " + (totalValue);

        return totalValue;
    }
    

    // 셀렉트 포지션 실행 부분
    public float GetCardLevelUpAddtional(int[] matLevel, int[] matGrade, bool[] matComer, bool[] bPostion, int matCount)
    {
        // Sums the experience each material gives, taking the Comer table when matComer is set and
        // the position sheet when bPostion is set. Entries with level 0 are skipped, which also
        // keeps the 1-based table lookups away from index -1. The breakdown is written to the
        // Unity log.
        float retValue = 0f;

        string retvalueString = "GetCardLevelUpAddtionalRate\r\n";
        for (int i = 0; i < matCount; i++)
        {
            if (matLevel[i] == 0)
                continue;

            if (matComer[i] == false)
            {
                retValue += GetLevelUpExp(matLevel[i], matGrade[i], bPostion[i]);
                retvalueString += "(" + GetLevelUpExp( matLevel[i], matGrade[i] )+ "+" + matLevel[i] + "/" + matGrade[i] + "/" + bPostion[i] + ")";
            }
            else
            {
                retValue += GetLevelUpComerExp(matLevel[i], matGrade[i], bPostion[i]);
                retvalueString += "(" + GetLevelUpComerExp(matLevel[i], matGrade[i], bPostion[i]) + "+" + matLevel[i] + "/" + matGrade[i] + "/" + bPostion[i] + ")";
            }
        }
        retvalueString += "retValue " + retValue;
        Debug.Log(retvalueString);
        return retValue;

    }
    /// <summary>
    /// Sums the gold for each material with a nonzero level, using the half-cost sheets when half
    /// is true. A material whose sheet is missing adds -1, and one above the level cap adds 0.
    /// </summary>
    public int GetCardLevelUpCost(int[] matLevel, int[] matGrade, bool[] isComer, int matCount, bool half)
    {
        int retValue = 0;

        string retvalueString = "GetCardLevelUpAddtionalRate\r\n";

        for (int i = 0; i < matCount; i++)
        {
            if (matLevel[i] == 0)
                continue;

            if (!half)
            {
                retValue += GetLevelUpGoldCost(matLevel[i], matGrade[i], isComer[i]);
            }
            else
            {
                retValue += GetLevelUpSaleGoldCost(matLevel[i], matGrade[i], isComer[i]);
            }

            retvalueString += "(" + matLevel[i] + "/" + matGrade[i] + ")";
        }

        retvalueString += "retValue " + retValue;
        return retValue;

    }



    /// <summary>
    /// Reads total experience from sheet "{grade + 1}star", for example grade 2 gives "3star", at
    /// index level - 1 because levels are 1-based. A nonpositive level, negative grade, level above
    /// GetMaxLevel or missing sheet gives 0; isComer switches to the Ex table.
    /// </summary>
    public int GetLevelAllExp( int level, int grade, bool isComer = false  )
    {
        if (level <= 0 || grade <= -1)
            return 0;

        string sheetname = string.Format("{0}star", grade + 1);

        if (isComer == false)
        {
            GameManager.LevelupIndexTable one = GameManager.Instance.GetLevelupIndexTable(sheetname);

            if (one != null)
            {
                if (level > GetMaxLevel(grade))
                {
                    return 0;
                }

                return one.levelupindex[level - 1];
            }
        }
        else
        {
            GameManager.LevelupIndexExTable one = GameManager.Instance.GetLevelupExIndexTable(sheetname);

            if (one != null)
            {
                if (level > GetMaxLevel(grade))
                {
                    return 0;
                }

                return one.levelupindex[level - 1];
            }
        }
        return 0;
    }

    /// <summary>
    /// Picks "{n}star" or, for a position match, "{n}st_Pos" with n = grade + 1, and returns
    /// basic_percent[level - 1]. Grade 10 or more, a level above the cap or a missing sheet gives
    /// 0; level 0 is not guarded here.
    /// </summary>
    public float GetLevelUpExp(int level, int grade, bool bPostion = false)
    {
        string sheetname = string.Empty;
        
        if (bPostion == false)
        {
            sheetname = string.Format("{0}star", grade + 1);
        }
        else
        {
            sheetname = string.Format("{0}st_Pos", grade + 1);
        }

        GameManager.LevelupTable one = GameManager.Instance.GetLevelupTable(sheetname);

        if (one != null)
        {
            if (grade >= 10 || level > GetMaxLevel(grade))
            {
                return 0;
            }

            return one.basic_percent[level - 1];
        }

        return 0;

    }

    /// <summary>
    /// Same lookup as GetLevelUpExp but on the Ex tables, with bPostion required rather than
    /// optional.
    /// </summary>
    public float GetLevelUpComerExp(int level, int grade, bool bPostion)
    {
        string sheetname = string.Empty;

        if (bPostion == false)
        {
            sheetname = string.Format("{0}star", grade + 1);
        }
        else
        {
            sheetname = string.Format("{0}st_Pos", grade + 1);
        }
        GameManager.LevelupExTable one = GameManager.Instance.GetLevelupExTable(sheetname);

        if (one != null)
        {
            if (grade >= 10 || level > GetMaxLevel(grade))
            {
                return 0;
            }

            return one.basic_percent[level - 1];
        }
        return 0;
    }

    /// <summary>
    /// Grade indexes the array of twelve sheet names directly, and basic_percent is indexed by
    /// level itself, not level - 1. Grade 10 or more, a level above the cap or a missing sheet
    /// gives 0.
    /// </summary>
    public float GetLevelUpSuccessPercent(int level, int grade)
    {
        string[] sheetname = { "normal", "special", "rare", "elite", "master", "legend", "normal lucky ", "special lucky", "rare lucky", "elite lucky", "master lucky", "legend lucky" };
        GameManager.LevelupTable one = GameManager.Instance.GetLevelupTable(sheetname[grade] );

        if (one != null)
        {
            if (grade >= 10 || level > GetMaxLevel(grade))
            {
                return 0;
            }

            return one.basic_percent[level];
        }

        return 0;
    }

    /// <summary>
    /// Maps grades 0 to 9 to 1 to 10 and any other grade to 0.
    /// </summary>
    public int CardLevelUpGradeValue( int grade )
    {
        switch (grade)
        {
            case 0: return 1;
            case 1: return 2;
            case 2: return 3;
            case 3: return 4;
            case 4: return 5;
            case 5: return 6;
            case 6: return 7;
            case 7: return 8;
            case 8: return 9;
            case 9: return 10;
        }

        return 0;
    }

    /// <summary>
    /// For grades 0 to 9 this is the level-up grade minus the material grade; for example, 5 and 2
    /// give 6 - 3 = 3. The count argument does not change the result.
    /// </summary>
    public int CardLevelUpGradeGap(int levelupCardGrade, int materialCardGrade, int materialCardCount  )
    {
        return CardLevelUpGradeValue(levelupCardGrade) - CardLevelUpGradeValue(materialCardGrade);
    }
    /// <summary>
    /// Reads "{grade + 1}star_cost" at index level - 1. A missing sheet gives -1, which callers can
    /// tell apart from the 0 given for a level above the cap.
    /// </summary>
    public int GetLevelUpGoldCost(int level, int grade, bool isComer = false)
    {
        string sheetname = string.Format("{0}star_cost", grade + 1);

        if (isComer == false)
        {
            GameManager.LevelupIndexTable one = GameManager.Instance.GetLevelupIndexTable(sheetname);

            if (one != null)
            {
                if (level > GetMaxLevel(grade))
                {
                    return 0;
                }
                return one.levelupindex[level - 1];
            }

            return -1;
        }
        else
        {
            GameManager.LevelupIndexExTable one = GameManager.Instance.GetLevelupExIndexTable(sheetname);

            if (one != null)
            {
                if (level > GetMaxLevel(grade))
                {
                    return 0;
                }
                return one.levelupindex[level - 1];
            }

            return -1;
        }
    }

    /// <summary>
    /// Same as GetLevelUpGoldCost but on the "_half_cost" sheets, with the same -1 and 0 results.
    /// </summary>
    public int GetLevelUpSaleGoldCost(int level, int grade, bool isComer = false)
    {
        string sheetname = string.Format("{0}star_half_cost", grade + 1);

        if (isComer == false)
        {
            GameManager.LevelupIndexTable one = GameManager.Instance.GetLevelupIndexTable(sheetname);

            if (one != null)
            {

                if (level > GetMaxLevel(grade))
                {
                    return 0;
                }
                return one.levelupindex[level - 1];
            }

            return -1;
        }
        else
        {
            GameManager.LevelupIndexExTable one = GameManager.Instance.GetLevelupExIndexTable(sheetname);

            if (one != null)
            {

                if (level > GetMaxLevel(grade))
                {
                    return 0;
                }
                return one.levelupindex[level - 1];
            }

            return -1;
        }
    }

    /// <summary>
    /// Reads charge entry 24 + grade, for example 26 for grade 2, and gives -1 when no entry
    /// exists.
    /// </summary>
    public int GetPlusLevelUpGoldCost(int grade)
    {
        GameManager.ChargeTable one = GameManager.Instance.GetChargeTable(24 + grade);

        if (one != null)
        {
            return one.cost;
        }


        return -1;
    }

    /// <summary>
    /// Reads charge entry grade + 1, so grade 0 reads entry 1; -1 when missing.
    /// </summary>
    public int GetGradeUpGoldCost(int grade)
    {
        GameManager.ChargeTable one = GameManager.Instance.GetChargeTable(grade + 1);

        if (one != null)
        {
            return one.cost;
        }


        return -1;
    }

    /// <summary>
    /// Reads charge entry 6 + grade; -1 when missing.
    /// </summary>
    public int GetPotentialDevGoldCost(int grade)
    {
        GameManager.ChargeTable one = GameManager.Instance.GetChargeTable(6 + grade);

        if (one != null)
        {
            return one.cost;
        }


        return -1;
        
    }

    /// <summary>
    /// Reads charge entry 12 + grade; -1 when missing.
    /// </summary>
    public int GetPotentialInitGoldCost(int grade)
    {
        GameManager.ChargeTable one = GameManager.Instance.GetChargeTable(12 + grade);

        if (one != null)
        {
            return one.cost;
        }


        return -1;
    }

    /// <summary>
    /// Reads charge entry 30 + grade; -1 when missing.
    /// </summary>
    public int GetLeaderShipDevGoldCost(int grade)
    {
        GameManager.ChargeTable one = GameManager.Instance.GetChargeTable(30 + grade);

        if (one != null)
        {
            return one.cost;
        }


        return -1;
    }

    /// <summary>
    /// Gives 0 for every grade.
    /// </summary>
    public int GetLevelUpFreeGoldCost(int grade)
    {
        return 0;
    }

    /// <summary>
    /// Gives 0 for every grade.
    /// </summary>
    public int GetRedistributeAbilityCost(int grade)
    {
        return 0;
    }

    /// <summary>
    /// The block object's active state simply follows bLock.
    /// </summary>
    public void TouchBlock( bool bLock )
    {
        if (bLock)
        {
            TouchBlockObject.SetActive(true);
        }
        else
        {
            TouchBlockObject.SetActive(false);
        }
        
    }


    // 아래 추가 함수는 6월 5일 날짜로 추가되었음.
    void SetRecommendPlayerCard_preProccess()
    {
        // Walks the seven positions in this fixed order and, for each, every formation entry of
        // ChangeFormation at that position, filling the parallel recommend arrays and a Korean
        // label at consecutive slots. The slot order therefore follows this position list rather
        // than the map order. The arrays must hold one slot per matching entry.
        string[] PositionName = { "CF", "WF", "GK", "CB", "WB", "WM", "CM" };
        int i = 0;

        for ( int positionCounter = 0; positionCounter < PositionName.Length; positionCounter++ )
        {
            foreach (KeyValuePair<int, object> item in GameManager.Instance.formationMap)
            {
                GameManager.Formation one = item.Value as GameManager.Formation;

                if (one.formation == ChangeFormation && one.position == PositionName[positionCounter])
                {
                    RecommendPlayerPositionIndex[i] = one.playerIndex;
                    RecommendPlayerPositionName[i] = one.position;

                    switch (PositionName[positionCounter])
                    {
                        case "WF":
                            debugpositionname[i] = "측면공격수";
                            break;

                        case "CF":
                            debugpositionname[i] = "중앙공격수";
                            break;

                        case "GK":
                            debugpositionname[i] = "골키퍼";
                            break;
                        case "CB":
                            debugpositionname[i] = "중앙수비수";
                            break;
                        case "WB":
                            debugpositionname[i] = "측면수비수";
                            break;
                        case "WM":
                            debugpositionname[i] = "측면미드필더";
                            break;
                        case "CM":
                            debugpositionname[i] = "중앙미드필더";
                            break;
                    }

                    // i advances only on a match, so slots stay packed with no gaps between
                    // positions.
                    i++;
                }

            }
        }
    }

    // 서버에 유효한 퍼포먼스 코스트 가져오기.
    int GetRecommendableCost(int count, int usedCost, long[] id)
    {
        // Estimates the cost left for the recommended lineup. Each slot from count + 1 to 10 takes
        // the cheapest owned card of that slot's position below 20, and a slot with none counts as
        // 20. The slot costs are summed, capped at the cost limit, and subtracted from it along
        // with usedCost. For example, limit 100, usedCost 30 and count 8 with slots 9 and 10
        // costing 4 and 6 give 100 - 30 - 10 = 60.
        string DebugStr = string.Empty;
        string UnabelToCreate = string.Empty;

        bool[] debug_bDoubleContainID = new bool[11];

        for (int i = 0; i < 11; i++)
        {
            // 20 is the starting cost per slot; with the strict comparison below, only cards
            // costing less than 20 can replace it.
            RemainPositionCost[i] = 20;
            debug_bDoubleContainID[i] = false;
        }

        string[] debug_name = new string[11];
        string[] debug_position = new string[11];
        long[] debug_id = new long[11];

        // count 갯수만큼 돌아라
        for (int baseCounter = count + 1; baseCounter < 11; baseCounter++)
        {
            foreach (KeyValuePair<long, object> item in GameManager.Instance.myAllPlayerCardMap)
            {
                GameManager.PlayerInfo one = item.Value as GameManager.PlayerInfo;

                if (one.tableOriginCardInfo.position == RecommendPlayerPositionName[baseCounter])
                {
                    // debug_id, 이미 추가한 인원?
                    // item.Key는 내 카드 번호
                    bool bFound = false;

                    // A card already chosen for any slot is skipped, so one card fills at most one
                    // slot; a card replaced by a cheaper one in the same slot is freed, because
                    // that slot's id is overwritten.
                    for (int qq = 0; qq < 11; qq++)
                    {
                        if (debug_id[qq] == item.Key)
                        {
                            bFound = true;
                        }
                    }

                    if (bFound)
                    {
                        continue;
                    }


                    if (RemainPositionCost[baseCounter] > one.tableOriginCardInfo.cost)
                    {
                        RemainPositionCost[baseCounter] = one.tableOriginCardInfo.cost;

                        debug_name[baseCounter] = one.tableOriginCardInfo.targetName;
                        debug_position[baseCounter] = one.tableOriginCardInfo.position;
                        DebugStr += baseCounter + "," + debug_name[baseCounter] + "," + debug_position[baseCounter] + "," + RemainPositionCost[baseCounter] + "\r\n";

                        debug_id[baseCounter] = item.Key;
                    }
                }

            }

            // A slot still at 20 found no usable card, and its details go into the UnabelToCreate
            // text.
            if (RemainPositionCost[baseCounter] == 20)
            {
                UnabelToCreate += baseCounter + "," + debug_name[baseCounter] + "," + debug_position[baseCounter] + "," + RecommendPlayerPositionName[baseCounter] + "\r\n";
            }
        }

        int usedCost_temp = 0;
        DebugStr = string.Empty;
        // 이미 사용한 Cost가 다 몇이지 계산하기
        for (int back = count + 1; back < 11; back++)
        {
            string doubleidstring = string.Empty;

            if (debug_bDoubleContainID[back])
                doubleidstring = "이미 뽑힘";

            DebugStr += back + " : " + debug_name[back] + "," + debugpositionname[back] + "," + debug_position[back] + "," + RemainPositionCost[back] + "," + doubleidstring + "\r\n";
            usedCost_temp += RemainPositionCost[back];
        }

        // The cap keeps the summed cost from exceeding the limit by itself.
        if (usedCost_temp > GameManager.Instance.myLimitCost.v)
            usedCost_temp = GameManager.Instance.myLimitCost.v;

        // The result can be negative when usedCost plus the capped sum is above the limit.
        return GameManager.Instance.myLimitCost.v - usedCost - usedCost_temp;
    }

}
