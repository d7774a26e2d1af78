/*
 * Draws one row of the single-league reward list. Given a row index, it looks up that intro reward
 * entry and marks whether the entry matches the player's current grade and year. From the entry it
 * sets the title badge, year label, background sprites, reward icons and reward texts. The row
 * redraws only when classNum is given a different value, so a scrolling list can reuse the same
 * row object for many entries. HEIGHT is the vertical spacing the popup uses between rows.
 */
using UnityEngine;

public class SingleLeagueRewardClass : MonoBehaviour {
    public const string PREFAB_PATH                     = "Prefabs/SingleLeagueMode/SingleLeagueRewardClass";
    public const float WIDTH = 1060.0f;
    public const float HEIGHT = 159.0f;

    public UISprite                         titleSprite;
    public UISprite                         titleBGSprite;
    public UILabel                          yearLabel;
    public UISprite[]                       rewardItemSprite;
    public UILabel[]                        rewardLabels;
    public UISprite[]                       backSprites;
    private bool                            myClass = false;
    private int                             mClassNum;
    private Transform                       mCachedTransform;

    /// <summary>
    /// The setter calls Refresh with the new value before storing it. Assigning the current value
    /// does nothing, and because the field starts at 0, assigning 0 to a fresh row draws nothing.
    /// </summary>
    public int classNum {
        get { return mClassNum; }
        set {
            if(mClassNum != value) {
                Refresh(value);
                mClassNum = value;
            }
        }
    }

    /// <summary>
    /// Caches the transform on first access, so the repeated position updates made while scrolling
    /// reuse it.
    /// </summary>
    public Transform cachedTransform {
        get {
            if(mCachedTransform == null) {
                mCachedTransform = this.transform;
            }
            return mCachedTransform;
        }
    }

    private void Refresh(int classIndex) {
        // 1. 나의 클래스 여부 판단 
        myClass = false;
        // If the index has no entry, the row returns early and keeps its previous sprites and
        // texts.
        GameManager.SingleLeagueIntroRewardTable singleLeagueIntroRewardTable = GameManager.Instance.GetsingleLeaguIntroRewardList(classIndex);
        if(singleLeagueIntroRewardTable == null) {
            return;
        }

        // A row counts as the player's own only when both values match, e.g. grade 1, year 3
        // matches only the entry with leagueGrade 1 and year 3.
        if(GameManager.Instance.mySingleLeagueGrade == singleLeagueIntroRewardTable.leagueGrade
           && GameManager.Instance.mySingleLeagueYear == singleLeagueIntroRewardTable.year) {
            myClass = true;
        }
        else {
            myClass = false;
        }
        // 2. 아이템 필드의 BG 적용 
        SetItemFieldBG(myClass);

        // 3. 타이틀 파츠 적용
        SetClassTitle(classIndex);

        // 3. 보상 아이템 파츠 적용
        rewardItemSprite[0].spriteName = ReturnLinkedSpriteName(singleLeagueIntroRewardTable.top1);
        rewardItemSprite[1].spriteName = ReturnLinkedSpriteName(singleLeagueIntroRewardTable.top2);
        rewardItemSprite[2].spriteName = ReturnLinkedSpriteName(singleLeagueIntroRewardTable.top3);
        rewardItemSprite[3].spriteName = ReturnLinkedSpriteName(singleLeagueIntroRewardTable.normal);
        // Slots 4 and 5 take their sprite names straight from the entry instead of going through
        // the gold-amount ladder.
        rewardItemSprite[4].spriteName = singleLeagueIntroRewardTable.spriteName1;
        rewardItemSprite[5].spriteName = singleLeagueIntroRewardTable.spriteName2;
        // All six sprites are resized to their native pixel size, so rewardItemSprite needs at
        // least six elements.
        for (int i = 0; i < 6; i++) {
            rewardItemSprite[i].MakePixelPerfect();
        }

        // 4. 보상 아이템 레이블 텍스트 적용 
        rewardLabels[0].text = singleLeagueIntroRewardTable.top1.ToString() + " 골드";
        rewardLabels[1].text = singleLeagueIntroRewardTable.top2.ToString() + " 골드";
        rewardLabels[2].text = singleLeagueIntroRewardTable.top3.ToString() + " 골드";
        rewardLabels[3].text = singleLeagueIntroRewardTable.normal.ToString() + " 골드";

        // The item name comes from the base card for itemImage1. If no card is found, label 4
        // keeps its previous text, and the same holds for label 5 with itemImage2.
        GameManager.BaseItemCard baseItemCard = GameManager.Instance.GetBaseItemCard(singleLeagueIntroRewardTable.itemImage1);
        if(baseItemCard != null) {
			rewardLabels[4].text = baseItemCard.GetItemName() + " " + singleLeagueIntroRewardTable.itemCount1.ToString() + "개";
            baseItemCard = null;
        }
        baseItemCard = GameManager.Instance.GetBaseItemCard(singleLeagueIntroRewardTable.itemImage2);
        if(baseItemCard != null) {
            rewardLabels[5].text = baseItemCard.GetItemName() + " " + singleLeagueIntroRewardTable.itemCount2.ToString() + "개";
        }
    }

    /// <summary>
    /// The "Me" sprite set marks the player's own row. In either set, the first four backgrounds
    /// share column 02, and the fifth and sixth use 03 and 04.
    /// </summary>
    private void SetItemFieldBG(bool myClass) {
        if(myClass) {
            titleBGSprite.spriteName = "SingleLeague_Present_Me_VColumn01";
            for (int i = 0; i < 6; i++) {
                if (i < 4) {
                    backSprites[i].spriteName = "SingleLeague_Present_Me_VColumn02";
                }
                else if (i == 4) {
                    backSprites[i].spriteName = "SingleLeague_Present_Me_VColumn03";
                }
                else if (i == 5) {
                    backSprites[i].spriteName = "SingleLeague_Present_Me_VColumn04";
                }
            }
        }
        else {
            titleBGSprite.spriteName = "SingleLeague_Present_VColumn01";
            for (int i = 0; i < 6; i++) {
                if (i < 4) {
                    backSprites[i].spriteName = "SingleLeague_Present_VColumn02";
                }
                else if (i == 4) {
                    backSprites[i].spriteName = "SingleLeague_Present_VColumn03";
                }
                else if (i == 5) {
                    backSprites[i].spriteName = "SingleLeague_Present_VColumn04";
                }
            }
        }
    }

    private void SetClassTitle(int classIndex) {
        GameManager.SingleLeagueIntroRewardTable singleLeagueIntroRewardTable = GameManager.Instance.GetsingleLeaguIntroRewardList(classIndex);
        if(singleLeagueIntroRewardTable == null) {
            return;
        }
        // The year label is shown by default and hidden again only in the lowest grade branch
        // below.
        yearLabel.gameObject.SetActive(true);
        yearLabel.text = singleLeagueIntroRewardTable.year + "년차";

        // The grade is scaled by 100 and compared against thresholds, e.g. grade 2 gives 200 and
        // Label03. Grade 0 or below gives Label01, and any grade of 4 or more gives Label05.
        int gradeValue = singleLeagueIntroRewardTable.leagueGrade * 100;
        string titleSpriteName;
        if (gradeValue >= 400) titleSpriteName = "SingleLeague_Present_Label05";
        else if (gradeValue >= 300) titleSpriteName = "SingleLeague_Present_Label04";
        else if (gradeValue >= 200) titleSpriteName = "SingleLeague_Present_Label03";
        else if (gradeValue >= 100) titleSpriteName = "SingleLeague_Present_Label02";
        else {
            titleSpriteName = "SingleLeague_Present_Label01";
            yearLabel.gameObject.SetActive(false);
        }

        titleSprite.spriteName = titleSpriteName;
        titleSprite.MakePixelPerfect();
    }

    /// <summary>
    /// Maps a gold amount to an icon by checking thresholds from highest to lowest, e.g. 20000 is
    /// below 25000 but reaches 19000 and gets "52_Gold10000". Any negative amount returns an empty
    /// sprite name.
    /// </summary>
    private string ReturnLinkedSpriteName(int rewardValue) {
        if(rewardValue >= 25000)
            return "52_Gold30000";
        else if(rewardValue >= 19000)
            return "52_Gold10000";
        else if(rewardValue >= 13000)
            return "39_gold1500";
        else if(rewardValue >= 8000)
            return "38_gold1000";
        else if(rewardValue >= 0)
            return "37_gold500";
        return string.Empty;
    }
}
