/*
 * Shows one row of the battle league reward table for a single class. Setting classNo swaps the
 * class title sprite and reloads the row from GameManager.groupRankRewardList. Refresh picks the
 * list entries for that class and places each one, by its rank_min, into one of eight card cells
 * with a sprite and a count label. It paints the background columns with the highlighted set when
 * the class is the player's own grade. The owning popup drives the row only through classNo, and
 * nothing changes unless the new value differs from the current one.
 */
using UnityEngine;

public class GroupBattleRewardClass : MonoBehaviour
{
    public const string PREFAB_PATH = "Prefabs/BattleLeagueMode/GroupBattleRewardClass2";
    /// <summary>
    /// HEIGHT is the vertical step between rows, which GroupBattleRewardPopup uses to lay out rows
    /// and track how many have scrolled past.
    /// </summary>
    public const float WIDTH = 1060f;
    public const float HEIGHT = 117f;

    public UISprite titleSprite;    // F클래스, E클래스 ..
    /// <summary>
    /// Refresh indexes this from 0 to 7, one slot per rank bracket.
    /// </summary>
    public UISprite[] cardSprites;  // next card front sprite
    public UISprite[] countSprites; // next card count sprite
    public UILabel[] rewardLabels;  // next card count label
    /// <summary>
    /// Refresh writes indices 0 through 8, so this array needs at least nine entries.
    /// </summary>
    public UISprite[] backSprites;  // next card back sprite

    
    protected int mClassNo;
    protected int mItemCode;
    protected int mCount;
    protected Transform mCachedTransform;

    protected ItemCardBase[] mItemCard;


    /// <summary>
    /// Looks up transform once and reuses the cached reference afterwards.
    /// </summary>
    public Transform cachedTransform
    {
        get
        {
            if (mCachedTransform == null)
            {
                mCachedTransform = transform;
            }

            return mCachedTransform;
        }
    }
    public int classNo
    {
        get { return mClassNo; }
        set
        {
            // Setting the same class again does nothing, so repeated assignments during scrolling
            // do not reload sprites or rows.
            if (mClassNo != value)
            {
                string sprName = null;

                switch (value)
                {
                case 1: sprName = "BattleLeague_Present_Label_F"; break;
                case 2: sprName = "BattleLeague_Present_Label_E"; break;
                case 3: sprName = "BattleLeague_Present_Label_D"; break;
                case 4: sprName = "BattleLeague_Present_Label_C"; break;
                case 5: sprName = "BattleLeague_Present_Label_B"; break;
                case 6: sprName = "BattleLeague_Present_Label_A"; break;
                case 7: sprName = "BattleLeague_Present_Label_S"; break;
                case 8: sprName = "BattleLeague_Present_Label_R"; break;
                case 9: sprName = "BattleLeague_Present_Label_V"; break;
                case 10: sprName = "BattleLeague_Present_Label_VV"; break;
                }

                // Only the spriteName assignment is guarded; MakePixelPerfect runs for every
                // changed value, including values outside 1 to 10.
                if ( string.IsNullOrEmpty(sprName) == false)
                titleSprite.spriteName = sprName;
                titleSprite.MakePixelPerfect();

                // Refresh gets the new value directly because mClassNo is updated only after it
                // returns.
                Refresh(value);
                

                mClassNo = value;


            }
        }
    }

    protected void Awake()
    {
        mClassNo = 0;
        mItemCode = 0;
        mCount = 0;
        // Eight card slots, matching the eight rank brackets in Refresh.
        mItemCard = new ItemCardBase[8];
    }

    protected void Refresh(int classNumber)
    {
        GameManager gm = GameManager.Instance;

        foreach (var temp in gm.groupRankRewardList)
        {
            // Each element is cast, so groupRankRewardList is expected to hold
            // GroupRankRewardTable entries.
            GameManager.GroupRankRewardTable groupRandData = temp as GameManager.GroupRankRewardTable;

            if (groupRandData.classNumber == classNumber)
            {
                int index = -1;

                // rank_min 열의값이 1, 2, 3, 4, 5, 11, 21, 31, 41 일때로 고정해서 배열  ex ) { 1, 2, 3, 4, 5, 11, 21, 31} or { 1, 2, 3, 4, 5, 11, 21, 31, 41 }
                switch (groupRandData.rank_min)
                {
                case 1: index = 0; break;
                case 2: index = 1; break;
                case 3: index = 2; break;
                case 4: index = 3; break;
                case 5: index = 4; break;
                case 11: index = 5; break;
                case 21: index = 6; break;
                case 31: index = 7; break;
                }

                if ( 0 <= index && index < 8)
                {
                    cardSprites[index].spriteName = groupRandData.spriteName;
                    cardSprites[index].MakePixelPerfect();

                    GameManager.PlayerCardPack playerCardPack = gm.GetPlayerCardPack(groupRandData.item);
                    // If the player owns a card pack for the reward item, the pack's count is
                    // shown; otherwise the count from the reward table is used.
                    if (playerCardPack != null)
                    {
                        rewardLabels[index].text = "x" + playerCardPack.count;
                    }
                    else
                    {
                        GameManager.BaseItemCard itemCard = gm.GetBaseItemCard(groupRandData.item);

                        rewardLabels[index].text = "x"+groupRandData.count;
                    }
                }

                
                // This runs once per matching entry with the same result each time. Column 0 gets
                // the first-column sprite and columns 1 to 8 get the repeating one.
                if (gm.myGroupBattleLeagueGrade == classNumber)
                {
                    backSprites[0].spriteName = string.Format("BattleLeague_Present_Me_VColumn01");
                    for (int i = 1; i < 9; i++)
                    {
                        backSprites[i].spriteName = string.Format("BattleLeague_Present_Me_VColumn02");
                    }
                }
                else
                {
                    backSprites[0].spriteName = string.Format("BattleLeague_Present_VColumn01");
                    for (int i = 1; i < 9; i++)
                    {
                        backSprites[i].spriteName = string.Format("BattleLeague_Present_VColumn02");
                    }
                }
            }
        }
    }

}
