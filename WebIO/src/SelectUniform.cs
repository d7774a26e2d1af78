/*
 * Runs a carousel of three uniform cards, each showing one entry from a shared list of uniform
 * card codes, and dresses a standing player model in the uniform of the centred card. Awake builds
 * the code list once, fills the cards and records each panel's starting local position and scale
 * as the left, centre and right slots. A swipe or button press tweens the panels one slot over. A
 * coroutine then rotates the panel indices and the uniform indices, rebuilds the three cards and
 * recolours the model and sprites. tweenState blocks new moves until that coroutine finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelectUniform : MonoBehaviour {

    // 3개의 카드 패널 생성 
    public UIPanel[] UniformCard_Panel;
    /// <summary>
    /// Card objects indexed the same way as UniformCard_Panel; UpdateUniformColor looks up the
    /// ItemCardBase on each and rebuilds it.
    /// </summary>
    public GameObject[] UniformCardObject;
    /// <summary>
    /// Tinted in UpdateStandPlayerUniformColor with the home, away and keeper top colours of the
    /// centred uniform.
    /// </summary>
    public UISprite UniformHome_Sprite;
    public UISprite UniformAwaySprite;
    public UISprite UniformKeeper_Sprite;
    public UISprite UniformFrameCheckSprite;
    /// <summary>
    /// Player model whose face and uniform are replaced whenever the centred uniform or the chosen
    /// kit type changes.
    /// </summary>
    public RepresentPlayerObject representPlayerComp;
	
    // 하나의 카드 패널 위치 
    Vector3 LeftCard_Position;
    Vector3 CenterCard_Position;
    /// <summary>
    /// Local positions of panels 0, 1 and 2, recorded in SetUniformData; tweens and coroutines move
    /// panels between these three points.
    /// </summary>
    Vector3 RightCard_Position;

    /// <summary>
    /// Set to Tweening by PlayCardMoveTween and back to Ready by the coroutine it starts, so
    /// NextCardButtonDown and PrevCardButtonDown ignore presses while cards are moving.
    /// </summary>
    public enum TweenState { Ready, Tweening };
    public TweenState tweenState { get; private set; }

    Vector3 PlayerCard0_Scale;
    Vector3 PlayerCard1_Scale;
    Vector3 PlayerCard2_Scale;


    private int CurrentUniformCardIndex = 0;
    private Vector3 CurrentUniformCardColor = Vector3.zero; // 유니폼 카드 전체 색상

    /// <summary>
    /// Panel indices 0 to 2 for the centre and right slots; UpdateThreeCardIndex keeps the three
    /// values distinct and wraps them around.
    /// </summary>
    private int CenterCardIndex = 1;
    private int RightCardIndex = 2;
    const int MaxUniformIndex = 10;
    const int MaxCardIndex = 3;

    /// <summary>
    /// Positions in the ten-entry ring of uniforms, each 0 to 9, turned into card codes by
    /// GetUniformCardCode.
    /// </summary>
    private int CenterUniformIndex;
    private int LeftUniformIndex;
    private int RightUniformIndex;

    private int LeftCardIndex = 0;


    /// <summary>
    /// Holds the result of the timing check in the button handlers, and holds Time.time after a
    /// move is accepted.
    /// </summary>
    private float LRSelectButtonLastPressTime = 0;
    const float LRSelectButtonPressDelayTime = 0.4f;

    /// <summary>
    /// SetUniformCardData runs before SetUniformData assigns the uniform indices, so all three
    /// fields are still 0 and every card is first built from code index 0; SetUniformData then
    /// rebuilds them with the real indices.
    /// </summary>
    void Awake()
    {
        InitUniformData();

        SetUniformCardData();

        SetUniformData();

      
        tweenState = TweenState.Ready;
    }

    // UniformCard를 터치한 경우에만 조정 가능
    private bool bUniformCardTouch = false;
    void Update()
    {
        CheckDrag();
    }

    /// <summary>
    /// Acts only between TouchPanelPress and TouchPanelRelease, and reads only the first touch
    /// while it is moving.
    /// </summary>
    void CheckDrag()
    {
        if (bUniformCardTouch == false)
        {
            return;
        }
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Moved)
            {
                float getAxis = Input.GetAxis("Mouse X");
                // A horizontal axis below -1 is a leftward swipe and advances to the next card;
                // above 1 goes back. Values from -1 to 1 do nothing.
                if (getAxis < -1)
                {
                    NextCardButtonDown();
                    // Clearing the flag limits each press to one move, so a long drag cannot
                    // scroll several cards.
                    bUniformCardTouch = false;
                }
                else if (getAxis > 1)
                {
                    PrevCardButtonDown();
                    bUniformCardTouch = false;
                }

            }
        }
    }

    /// <summary>
    /// Static and shared by every instance; once filled it is never rebuilt, even if the item map
    /// changes later.
    /// </summary>
    public static int[] baseUniformCard = null;

    /// <summary>
    /// Uses two passes over the item map, the first to size the array and the second to fill it,
    /// keeping the keys of entries whose createCode is 1 in enumeration order.
    /// </summary>
    public static void InitUniformData()
    {
        if(baseUniformCard != null)
        {
            return;
        }
        int cardCount = 0;
        foreach(var v in GameManager.Instance.itemUniformCardMap)
        {
            GameManager.ItemUniformCard card = v.Value as GameManager.ItemUniformCard;
            if (card.createCode == 1)
            {
                ++cardCount;
            }
        }

        baseUniformCard = new int[cardCount];

        int i = 0;
        foreach (var v in GameManager.Instance.itemUniformCardMap)
        {
            GameManager.ItemUniformCard card = v.Value as GameManager.ItemUniformCard;
            if(card.createCode == 1)
            {
                baseUniformCard[i] = v.Key;
                ++i;
            }
        }
    }

    /// <summary>
    /// Returns 0 for any index outside the array, e.g. index 9 when only six codes exist. Needs
    /// InitUniformData to have run first, because it reads baseUniformCard.Length.
    /// </summary>
    public static int GetUniformCardCode(int index)
    {
        if (index < 0 || baseUniformCard.Length <= index)
        {
            return 0;
        }

        return baseUniformCard[index];
    }

    /// <summary>
    /// Returns the ring position 0 to 9, not a card code; pass it to GetUniformCardCode to get the
    /// code.
    /// </summary>
    public int GetSelectedUniforIndex()
    {
        return CenterUniformIndex;
    }

    /// <summary>
    /// Looks up the card of the centred uniform, resets the model's face, then applies only the kit
    /// that type selects. The three sprites always show all three kits.
    /// </summary>
    void UpdateStandPlayerUniformColor(CardBase.UniformType type)
    {
        GameManager.ItemUniformCard card =
            GameManager.Instance.GetItemUniformCard(
			GetUniformCardCode(CenterUniformIndex)) as GameManager.ItemUniformCard;


        // 선수 얼굴부터 바꾼다....
        representPlayerComp.ChangeFace("2041", false);
        // When the code has no item card, e.g. code 0 from an index past the end, the face still
        // changes but the uniform and sprites keep their previous look.
        if (card != null)
        {
            if(type == CardBase.UniformType.HOME_PLAYER)
                representPlayerComp.ChangeUniform(card, RepresentPlayerObject.UniformType.HOME_PLAYER);
            else if(type == CardBase.UniformType.AWAY_PLAYER)
                representPlayerComp.ChangeUniform(card, RepresentPlayerObject.UniformType.AWAY_PLAYER);
            else if(type == CardBase.UniformType.HOME_GOALKEEPER)
                representPlayerComp.ChangeUniform(card, RepresentPlayerObject.UniformType.HOME_GOALKEEPER);

            

            // Uses the x, y and z of each Vector3 as red, green and blue; the three-argument Color
            // constructor sets alpha to 1.
            UniformHome_Sprite.color = new Color(card.homeTop.x, card.homeTop.y, card.homeTop.z);
            UniformAwaySprite.color = new Color(card.awayTop.x, card.awayTop.y, card.awayTop.z);
            UniformKeeper_Sprite.color = new Color(card.homeKeeperTop.x, card.homeKeeperTop.y, card.homeKeeperTop.z);
        }
    }

    /// <summary>
    /// Turns the three panel indices as a ring: true moves the centre one step right and false one
    /// step left, wrapping within 0 to 2.
    /// </summary>
    void UpdateThreeCardIndex(bool bMoveLeftOrRight)
    {
        if (bMoveLeftOrRight)
        {
            CenterCardIndex++;
        }
        else
        {
            CenterCardIndex--;
        }

        // Traced from left 0, centre 1, right 2: true gives centre 2 with left 1 and right 0; true
        // again gives 3, rewritten to left 2, centre 0, right 1; false from centre 0 gives -1,
        // rewritten to centre 2, left 1, right 0.
        if (CenterCardIndex == 0)
        {
            LeftCardIndex = 2;
            RightCardIndex = CenterCardIndex + 1;
        }
        else if (CenterCardIndex == -1)
        {
            CenterCardIndex = 2;
            LeftCardIndex = CenterCardIndex - 1;
            RightCardIndex = 0;
        }
        else if (CenterCardIndex == 2)
        {
            CenterCardIndex = 2;
            LeftCardIndex = CenterCardIndex - 1;
            RightCardIndex = 0;
        }
        else if (CenterCardIndex == 3)
        {
            LeftCardIndex = CenterCardIndex - 1;
            CenterCardIndex = 0;
            RightCardIndex = CenterCardIndex + 1;
        }
        else
        {
            LeftCardIndex = CenterCardIndex - 1;
            RightCardIndex = CenterCardIndex + 1;
        }


    }


    /// <summary>
    /// Same ring rotation as UpdateThreeCardIndex over ten uniforms. Going left from 0 gives -1,
    /// which becomes centre 9, left 8, right 0. Going right from 9 gives 10 (MaxUniformIndex),
    /// which becomes left 9, centre 0, right 1.
    /// </summary>
    void UpdateThreeUniformIndex(bool bMoveLeftOrRight)
    {
        if (bMoveLeftOrRight)
        {
            CenterUniformIndex++;
        }
        else
        {
            CenterUniformIndex--;
        }

        if (CenterUniformIndex == 0)
        {
            LeftUniformIndex = 9;
            RightUniformIndex = CenterUniformIndex + 1;
        }
        else if (CenterUniformIndex == -1)
        {
            CenterUniformIndex = 9;
            LeftUniformIndex = CenterUniformIndex - 1;
            RightUniformIndex = 0;
        }
        else if (CenterUniformIndex == 9)
        {
            CenterUniformIndex = 9;
            LeftUniformIndex = CenterUniformIndex - 1;
            RightUniformIndex = 0;
        }
        else if (CenterUniformIndex == MaxUniformIndex)
        {
            LeftUniformIndex = CenterUniformIndex - 1;
            CenterUniformIndex = 0;
            RightUniformIndex = CenterUniformIndex + 1;
        }
        else
        {
            LeftUniformIndex = CenterUniformIndex - 1;
            RightUniformIndex = CenterUniformIndex + 1;
        }
    }


    /// <summary>
    /// Pairs each slot's panel index with that slot's uniform index, so the card in the left slot
    /// always shows LeftUniformIndex whichever panel is there.
    /// </summary>
    void UpdateUniformColor(CardBase.UniformType type)
    {
        ItemCardBase cardComp;

        cardComp = UniformCardObject[LeftCardIndex].GetComponent<ItemCardBase>();
        if (cardComp != null)
        {
            cardComp.MakeCard(GetUniformCardCode(LeftUniformIndex), type);
        }
        cardComp = UniformCardObject[CenterCardIndex].GetComponent<ItemCardBase>();
        if (cardComp != null)
        {
            cardComp.MakeCard(GetUniformCardCode(CenterUniformIndex), type);
        }
        cardComp = UniformCardObject[RightCardIndex].GetComponent<ItemCardBase>();
        if (cardComp != null)
        {
            cardComp.MakeCard(GetUniformCardCode(RightUniformIndex), type);
        }
    }

    // 카드에 출력할 내용 
    void SetUniformData()
    {
        // Starts the ring at uniform 0, with the last entry, 9, on its left.
        this.CenterUniformIndex = 0;
        this.LeftUniformIndex = 9;
        this.RightUniformIndex = CenterUniformIndex + 1;

        // Parents the panels to this object so the localPosition values below and in the tweens
        // are measured in its space.
        UniformCard_Panel[0].transform.parent = this.gameObject.transform;
        UniformCard_Panel[1].transform.parent = this.gameObject.transform;
        UniformCard_Panel[2].transform.parent = this.gameObject.transform;


        // Records the slots while panels 0, 1 and 2 still sit left, centre and right; later moves
        // rely on this order matching the initial card indices.
        LeftCard_Position = UniformCard_Panel[0].transform.localPosition;
        CenterCard_Position = UniformCard_Panel[1].transform.localPosition;
        RightCard_Position = UniformCard_Panel[2].transform.localPosition;

        PlayerCard0_Scale = UniformCard_Panel[0].transform.localScale;
        PlayerCard1_Scale = UniformCard_Panel[1].transform.localScale;
        PlayerCard2_Scale = UniformCard_Panel[2].transform.localScale;

        UpdateUniformColor(CardBase.UniformType.HOME_PLAYER);
        UpdateStandPlayerUniformColor(CardBase.UniformType.HOME_PLAYER);
    }

    /// <summary>
    /// Builds cards 0 to 2 without a uniform type argument, pairing them by fixed array position
    /// with the left, centre and right uniforms.
    /// </summary>
    void SetUniformCardData()
    {
        ItemCardBase cardComp;

        cardComp = UniformCardObject[0].GetComponent<ItemCardBase>();
        if (cardComp != null)
        {
            cardComp.MakeCard(GetUniformCardCode(LeftUniformIndex));
        }
        cardComp = UniformCardObject[1].GetComponent<ItemCardBase>();
        if (cardComp != null)
        {
            cardComp.MakeCard(GetUniformCardCode(CenterUniformIndex));
        }
        cardComp = UniformCardObject[2].GetComponent<ItemCardBase>();
        if (cardComp != null)
        {
            cardComp.MakeCard(GetUniformCardCode(RightUniformIndex));
        }
    }
	
    /// <summary>
    /// The three kit buttons change only which kit the model wears; the centred card and the
    /// sprites stay the same.
    /// </summary>
    public void UniformAwayButtonDown()
    {
        UpdateStandPlayerUniformColor(CardBase.UniformType.AWAY_PLAYER);
        SoundManager.Instance.PlaySound(1001, 0f, 1f, false, 0f, null);
    }

    public void UniformHomeButtonDown()
    {
        UpdateStandPlayerUniformColor(CardBase.UniformType.HOME_PLAYER);
        SoundManager.Instance.PlaySound(1001, 0f, 1f, false, 0f, null);
    }

    public void UniformKeeperButtonDown()
    {
        UpdateStandPlayerUniformColor(CardBase.UniformType.HOME_GOALKEEPER);
        SoundManager.Instance.PlaySound(1001, 0f, 1f, false, 0f, null);
    }

    /// <summary>
    /// true shifts every card one slot left and false one slot right. The panel leaving the view is
    /// hidden at once, and the other two tween over 0.2 seconds.
    /// </summary>
    void PlayCardMoveTween(bool bLeftOrRight)
    {

        if (bLeftOrRight)
        {
            // The outgoing left panel has nowhere to tween to, so it is hidden and later reappears
            // in the right slot.
            UniformCard_Panel[LeftCardIndex].gameObject.SetActive(false);

            iTween.MoveTo(UniformCard_Panel[CenterCardIndex].gameObject, iTween.Hash("position", LeftCard_Position,
                                                                     "time", 0.2f,
                                                                     "easetype", "easeInQuad",
                                                                     "islocal", true));
            // The panel leaving the centre shrinks to 0.8 and the panel entering it grows to full
            // size, so the centred card stands out.
            iTween.ScaleTo(UniformCard_Panel[CenterCardIndex].gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1),
                                                                    "time", 0.2f,
                                                                    "easetype", "easeInQuad",
                                                                    "islocal", true));

            iTween.MoveTo(UniformCard_Panel[RightCardIndex].gameObject, iTween.Hash("position", CenterCard_Position,
                                                                     "time", 0.2f,
                                                                     "easetype", "easeInQuad",
                                                                     "islocal", true));

            iTween.ScaleTo(UniformCard_Panel[RightCardIndex].gameObject, iTween.Hash("scale", Vector3.one,
                                                                    "time", 0.2f,
                                                                    "easetype", "easeInQuad",
                                                                    "islocal", true));
            // The 0.2 second delay matches the tween time, so the indices rotate only after the
            // panels have arrived.
            StartCoroutine("MoveLeftSideCard", 0.2f);
        }
        else
        {
            UniformCard_Panel[RightCardIndex].gameObject.SetActive(false);
            iTween.MoveTo(UniformCard_Panel[CenterCardIndex].gameObject, iTween.Hash("position", RightCard_Position,
                                                                     "time", 0.2f,
                                                                     "easetype", "easeInQuad",
                                                                     "islocal", true));
            iTween.ScaleTo(UniformCard_Panel[CenterCardIndex].gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1),
                                                                    "time", 0.2f,
                                                                    "easetype", "easeInQuad",
                                                                    "islocal", true));

            iTween.MoveTo(UniformCard_Panel[LeftCardIndex].gameObject, iTween.Hash("position", CenterCard_Position,
                                                                     "time", 0.2f,
                                                                     "easetype", "easeInQuad",
                                                                     "islocal", true));

            iTween.ScaleTo(UniformCard_Panel[LeftCardIndex].gameObject, iTween.Hash("scale", Vector3.one,
                                                                    "time", 0.2f,
                                                                    "easetype", "easeInQuad",
                                                                    "islocal", true));


            StartCoroutine("MoveRightSideCard", 0.2f);
        }

        // Grey marks the carousel as busy until the coroutine restores white.
        UniformFrameCheckSprite.color = Color.gray;
        tweenState = TweenState.Tweening;
    }

    /// <summary>
    /// The old LeftCardIndex must be used to place the hidden panel before UpdateThreeCardIndex
    /// rotates it. With panels left 0, centre 1, right 2, panel 0 goes to the right slot and the
    /// indices become left 1, centre 2, right 0.
    /// </summary>
    IEnumerator MoveLeftSideCard(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        UniformCard_Panel[LeftCardIndex].gameObject.SetActive(true);
        UniformCard_Panel[LeftCardIndex].transform.localPosition = RightCard_Position;
        UpdateThreeCardIndex(true);

        UpdateThreeUniformIndex(true);
        // Rebuilds the cards and the model in the home kit, so any away or keeper kit chosen with
        // the buttons resets to home after each move.
        UpdateUniformColor(CardBase.UniformType.HOME_PLAYER);
        
        UpdateStandPlayerUniformColor(CardBase.UniformType.HOME_PLAYER);
        UniformFrameCheckSprite.color = Color.white;
        
        tweenState = TweenState.Ready;
    }

    /// <summary>
    /// Mirror of MoveLeftSideCard. With panels left 0, centre 1, right 2, panel 2 goes to the left
    /// slot and the indices become left 2, centre 0, right 1.
    /// </summary>
    IEnumerator MoveRightSideCard(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        UniformCard_Panel[RightCardIndex].gameObject.SetActive(true);
        UniformCard_Panel[RightCardIndex].transform.localPosition = LeftCard_Position;
        UpdateThreeCardIndex(false);
        UpdateThreeUniformIndex(false);
        UpdateUniformColor(CardBase.UniformType.HOME_PLAYER);

        UpdateStandPlayerUniformColor(CardBase.UniformType.HOME_PLAYER);
        UniformFrameCheckSprite.color = Color.white;
        tweenState = TweenState.Ready;
    }

    /// <summary>
    /// Puts panels back by array position, not by the current slot indices, so after any rotation
    /// the panel positions and the index fields can disagree.
    /// </summary>
    IEnumerator GoBack(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        UniformCard_Panel[1].transform.localPosition = CenterCard_Position;
        UniformCard_Panel[0].transform.localPosition = LeftCard_Position;
        UniformCard_Panel[2].transform.localPosition = RightCard_Position;
    }

    public void NextCardButtonDown()
    {
        if (tweenState != TweenState.Ready)
        {
            return;
        }

        // Subtracts the stored value from Time.time and moves only when the result exceeds 0.4
        // seconds. At the first press after Awake the stored value is 0, so the move is accepted
        // once 0.4 seconds of game time have passed.
        LRSelectButtonLastPressTime = Time.time - LRSelectButtonLastPressTime;
        if (LRSelectButtonLastPressTime > LRSelectButtonPressDelayTime)
        {
            PlayCardMoveTween(true);
            LRSelectButtonLastPressTime = Time.time;
        }
        // The click sound plays even when the timing check rejects the move, but not while a tween
        // is running.
        SoundManager.Instance.PlaySound(1001, 0f, 1f, false, 0f, null);
    }

    public void PrevCardButtonDown()
    {
        if (tweenState != TweenState.Ready)
        {
            return;
        }

        LRSelectButtonLastPressTime = Time.time - LRSelectButtonLastPressTime;
        if (LRSelectButtonLastPressTime > LRSelectButtonPressDelayTime)
        {
            PlayCardMoveTween(false);
            LRSelectButtonLastPressTime = Time.time;
        }
        SoundManager.Instance.PlaySound(1001, 0f, 1f, false, 0f, null);
    }

	/// <summary>
	/// Sets the flag that lets CheckDrag turn the next swipe into a card move.
	/// </summary>
	void TouchPanelPress()
    {
        bUniformCardTouch = true;
	}

    /// <summary>
    /// Clearing the flag stops CheckDrag from reading touches until the panel is pressed again.
    /// </summary>
    void TouchPanelRelease()
    {
        bUniformCardTouch = false;
    }
}
