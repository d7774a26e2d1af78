/*
 * Runs a five-slot material gacha screen in which each draw needs five world coins, and the coin
 * total divided by five is the number of draws shown. Start fills the slots from the first
 * world-cup mask material table, creates any effect objects not set in the Inspector, draws the
 * coin and draw counters and plays the intro animation. The GoGacha button starts a chain of timed
 * coroutines: the machine appears, then the red button is enabled, then a ball rises and
 * WorldcupGachaRequest is sent. On success, the won materials are shown from
 * m_cWorldCupMaterialList, and 3.5 seconds later they are added to the owned counts and that list
 * is cleared. The flags waitServerResponse and bButtonClickEnabled gate the clicks along this
 * chain.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using ChaGuPacketLib;

public class BallRaffle : MonoBehaviour {
    public GameObject panel_Step1;

    public Animator animator;
    public RuntimeAnimatorController aniController;

    public GameObject panel_Step1Effect;

    public GameObject uprisingBallEffect;
    public GameObject machineEffect;

    public GameObject fingerEff;
    public GameObject clickPointEff;
    public UISprite spr_click;

    public UISprite spr_text1;

    public GameObject[] itemEffect;
    public GameObject[] gotItem;

    public int nWorldCoinSprNumber;  // 월드코인 글자수
    public UISprite[] spr_WorldCoin;    // 월드코인

    public int nGochaCount;      // 뽑기가능 카운트
    public UISprite[] spr_GachaCount;   // 뽑기가능 갯수

    public UIButton btn_GoGacha;
    public UIButton btn_Red;
    public UIButton btn_Exit;

    [HideInInspector]
    public bool waitServerResponse;

    [HideInInspector]
    public bool bButtonClickEnabled;

    public System.Action onClose;
    public System.Action onGacha;
    public System.Action onGacha2;

    public System.Action onGachaStart;

   /// <summary>
   /// InitItems overwrites these starting codes from the material table, and ResetMaterialCount
   /// uses the array to map a card code to its slot index.
   /// </summary>
   private int[] itemcode = { 800101, 800102, 800103, 800104, 800105 };
    void Start()
    {
        // Replaces any Animator set in the Inspector with the one on panel_Step1.
        animator = panel_Step1.gameObject.GetComponent<Animator>();

        InitItems();

        // LoadEffect assigns the animator's controller, so it must run before
        // StartEffect_Step1Start plays a state on that animator.
        LoadEffect();
        Set_WorldCoin();

        StartEffect_Step1Start();

        bButtonClickEnabled = false;
        btn_Red.isEnabled = false;

        fingerEff.SetActive(false);
        clickPointEff.SetActive(false);
        spr_click.gameObject.SetActive(false);

        // Integer division gives the number of whole draws, so 4 coins give 0 and disable the
        // button, while 12 coins give 2.
        if ((GameManager.Instance.worldcupCoinCount.v / 5) <= 0)
        {
            btn_GoGacha.isEnabled = false;
        }
        else
        {
            btn_GoGacha.isEnabled = true;
        }
    }

    void Update()
    {

    }

    public void InitItems()
    {
        // Reads table 0 and copies its first five codes; the table, itemEffect and gotItem must
        // each hold at least five entries.
        GameManager.WorldcupMaskMaterialTable kWorldcupMaskMaterialTable = GameManager.Instance.GetWorldcupMaskMaterialTable(0);

        for (int j = 0; j < 5; j++)
        {
            itemcode[j] = kWorldcupMaskMaterialTable.itemCode[j];
        }

        for (int k = 0; k < 5; k++)
        {
            // Won-item slots start at zero, while owned slots take the remaining count of the
            // first matching card in m_cMaskMaterialList and stay at zero when no card matches.
            itemEffect[k].GetComponent<WorldCupItem>().SetItem(itemcode[k], 0);
            gotItem[k].GetComponent<WorldCupItem>().SetItem(itemcode[k], 0);

            for (int l = 0; l < GameManager.Instance.m_cMaskMaterialList.Count; l++)
            {
                ChaGuPacketLib.PktStruct.ITEM_CARD iTEM_CARD = GameManager.Instance.m_cMaskMaterialList[l];
                if (iTEM_CARD.m_nCode == itemcode[k])
                {
                    gotItem[k].GetComponent<WorldCupItem>().SetItem(itemcode[k], iTEM_CARD.m_nRemainCount);
                    break;
                }
            }
        }
        
    }

    /// <summary>
    /// Subtracts from every owned slot the smallest remaining count across the five slots; counts
    /// 3,5,2,4,6 give a minimum of 2, so each slot loses 2.
    /// </summary>
    public void ResetMaterialCount()
    {
        int minCnt = 0;
        int[] cardNums = new int[5];
        
        foreach(PktStruct.ITEM_CARD maskMaterial in GameManager.Instance.m_cMaskMaterialList)
        {
            // When itemcode holds a code twice, FindIndex returns only the first slot; when the
            // list holds a code twice, the later card overwrites the earlier count.
            int slot = System.Array.FindIndex(itemcode, v => v == maskMaterial.m_nCode);
            if (slot != -1)
            {
                cardNums[slot] = maskMaterial.m_nRemainCount;
            }
        }

        // Seeds the minimum from the first slot rather than from the starting 0; a slot with no
        // card still counts as 0, so the minimum becomes 0 and nothing is subtracted.
        bool first = true;
        foreach(int count in cardNums)
        {
            if(first || count < minCnt)
            {
                first = false;
                minCnt = count;
            }
        }

        for (int k = 0; k < 5; k++)
        {
            gotItem[k].GetComponent<WorldCupItem>().MinusCount(minCnt);
        }
    }

    public void MinusEventMaskMaterialCount(int nCount)
    {
        for (int k = 0; k < 5; k++)
        {
            gotItem[k].GetComponent<WorldCupItem>().MinusCount(nCount);
        }
    }

    /// <summary>
    /// Each effect is loaded by path and instantiated only when its Inspector field is null, then
    /// parented under panel_Step1, given a local transform and hidden until a later step shows it.
    /// </summary>
    void LoadEffect()
    {
        if (panel_Step1Effect == null)
        {
            panel_Step1Effect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Panel_Step1_EF");
            panel_Step1Effect = Instantiate(panel_Step1Effect) as GameObject;
            panel_Step1Effect.transform.parent = panel_Step1.transform;
            panel_Step1Effect.transform.localPosition = new Vector3(0, 0, -1);
            panel_Step1Effect.transform.localScale = new Vector3(1, 1, 1);
            panel_Step1Effect.SetActive(false);
            panel_Step1Effect.name = "Panel_Step1_EF";
        }

        if (uprisingBallEffect == null)
        {
            uprisingBallEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/UI_Gacha_Machine_Uprising_Ball_EF");
            uprisingBallEffect = Instantiate(uprisingBallEffect) as GameObject;
            uprisingBallEffect.transform.parent = panel_Step1.transform;
            uprisingBallEffect.transform.localPosition = new Vector3(0, 0, -2);
            uprisingBallEffect.transform.localScale = new Vector3(1, 1, 1);
            uprisingBallEffect.SetActive(false);
            uprisingBallEffect.name = "UI_Gacha_Machine_Uprising_Ball_EF";
        }

        if (machineEffect == null)
        {
            machineEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/UI_Gacha_Machine_EF");
            machineEffect = Instantiate(machineEffect) as GameObject;
            machineEffect.transform.parent = panel_Step1.transform;
            machineEffect.transform.localPosition = new Vector3(0, 0, -1);
            machineEffect.transform.localScale = new Vector3(1, 1, 1);
            machineEffect.SetActive(false);
            machineEffect.name = "UI_Gacha_Machine_EF";
        }
        
        if (fingerEff == null)
        {
            fingerEff = Resource.Load<GameObject>("Graphic/Effect/Prefab/Finger_Ani");
            fingerEff = Instantiate(fingerEff) as GameObject;
            fingerEff.transform.parent = panel_Step1.transform;
            fingerEff.transform.localPosition = new Vector3(65, -189, -12);
            fingerEff.transform.localScale = new Vector3(1, 1, 1);
            fingerEff.transform.localRotation = Quaternion.Euler(0, 180, 310);
            fingerEff.SetActive(false);
            fingerEff.name = "Finger_Ani";

            Animator finger_Animator = fingerEff.gameObject.GetComponent<Animator>();
            finger_Animator.Play("Finger_Ani_click");

        }

        if (clickPointEff == null)
        {
            clickPointEff = Resource.Load<GameObject>("Graphic/Effect/Prefab/ClickPoint_tutorial");
            clickPointEff = Instantiate(clickPointEff) as GameObject;
            clickPointEff.transform.parent = panel_Step1.transform;
            clickPointEff.transform.localPosition = new Vector3(50, -185, -7);
            clickPointEff.transform.localScale = new Vector3(500, 500, 1);
            clickPointEff.SetActive(false);
            clickPointEff.name = "ClickPoint_tutorial";
        }
       

        // The controller must be set before any Play call on animator.
        animator.runtimeAnimatorController = aniController;
    }

    /// <summary>
    /// Ignores clicks during a server wait or before the machine has finished appearing, then
    /// disables the button and hides the hint objects at once so that a second click cannot start
    /// another request.
    /// </summary>
    public void onClick_RedButton()
    {
        if (waitServerResponse)
            return;

        if (!bButtonClickEnabled)
            return;

        btn_Red.isEnabled = false;

        fingerEff.SetActive(false);
        clickPointEff.SetActive(false);
        spr_click.gameObject.SetActive(false);

        StartCoroutine(Wait_ClickRedButton(0.2f));

        // onGachaStart fires at the click, before the 0.2 second delay and the rising-ball effect.
        if (onGachaStart != null)
            onGachaStart();

        Debug.Log("머신 버튼 누름");
    }

    /// <summary>
    /// Every Wait_ coroutine follows the same pattern: yield 0 skips one frame, then it waits the
    /// given number of seconds.
    /// </summary>
    IEnumerator Wait_ClickRedButton(float aniTime)
    {
        yield return 0;

        yield return new WaitForSeconds(aniTime);

        Start_UprisingEffect();
    }

    public void onClick_Exit()
    {
        StartEffect_End();
    }

    public void onClick_GoGacha()
    {
        // Checks the coin count again at click time, because the count may have changed since
        // Start set the button state.
        if ((GameManager.Instance.worldcupCoinCount.v / 5) <= 0)
            return;

        StartEffect_StartGachaButton();

        Debug.Log("재료 뽑기 버튼 Go");
    }


    #region Effect

    public void StartEffect_Step1Start(float aniTime = 0)
    {
        animator.enabled = true;
        animator.Play("Panel_Step1_Start", 0, 0);
        StartCoroutine(Wait_Step1Start(1.033333f));
    }

    IEnumerator Wait_Step1Start(float aniTime)
    {
        yield return 0;
        yield return new WaitForSeconds(aniTime);
    }

    /// <summary>
    /// Clears the click gate so that the red button is ignored until Wait_AppearMachine sets it
    /// again.
    /// </summary>
    public void StartEffect_StartGachaButton(float aniTime = 0)
    {
        bButtonClickEnabled = false;

        animator.enabled = true;
        animator.Play("Panel_Step1_StartGacha", 0, 0);
        StartCoroutine(Wait_StartGachaButton(0.33f));
    }
    
    IEnumerator Wait_StartGachaButton(float aniTime)
    {
        yield return 0;
        yield return new WaitForSeconds(aniTime);

        Start_AppearMachine();

    }

    public void StartEffect_End(float aniTime = 0)
    {
        animator.enabled = true;
        animator.Play("Panel_Step1_End", 0, 0);
        StartCoroutine(Wait_End(0.333333f));
    }

    /// <summary>
    /// Hides every effect and hint and then deactivates this object; onClose still runs, because no
    /// yield follows the deactivation.
    /// </summary>
    IEnumerator Wait_End(float aniTime)
    {
        yield return 0;
        yield return new WaitForSeconds(aniTime);

        panel_Step1Effect.SetActive(false);
        uprisingBallEffect.SetActive(false);
        machineEffect.SetActive(false);

        fingerEff.SetActive(false);
        clickPointEff.SetActive(false);
        spr_click.gameObject.SetActive(false);


        this.gameObject.SetActive(false);

        if (onClose != null)
            onClose();
    }

    /// <summary>
    /// Re-parents the effect and resets its transform before showing it on each draw.
    /// </summary>
    public void Start_UprisingEffect()
    {
        uprisingBallEffect.transform.parent = panel_Step1.transform;
        uprisingBallEffect.transform.localPosition = new Vector3(0, 0, -2);
        uprisingBallEffect.transform.localScale = new Vector3(1, 1, 1);
        uprisingBallEffect.SetActive(true);

        StartCoroutine(Wait_UprisingEffect(1.12f));
    }

    /// <summary>
    /// After the rise effect, sends the gacha request with WorldcupGacha_fromNet as its callback.
    /// </summary>
    IEnumerator Wait_UprisingEffect(float waitTime)
    {
        yield return 0;
        yield return new WaitForSeconds(waitTime);

        uprisingBallEffect.SetActive(false);

        NetManager.Instance.WorldcupGachaRequest(WorldcupGacha_fromNet);
    }

    public void Start_DisapperaMachine( )
    {
        Animator effectAni;
        effectAni = machineEffect.gameObject.GetComponent<Animator>();
        effectAni.Play("UI_Gacha_Machine_EF_End");

        StartCoroutine(Wait_DisappearMachine(0.5f));
    }

    IEnumerator Wait_DisappearMachine(float waitTime)
    {
        yield return 0;
        yield return new WaitForSeconds(waitTime);


    }

    /// <summary>
    /// While waitServerResponse is set, the get-ball animation is skipped and Add_gotItem is never
    /// reached.
    /// </summary>
    public void Start_GetBall()
    {
        if (waitServerResponse)
            return;

        animator.Play("Panel_Step1_GetGacha", 0, 0);
        StartCoroutine(Wait_GetBall(3.5f));
    }

    /// <summary>
    /// After 3.5 seconds, clears the server-wait flag and moves the won counts into the owned
    /// slots.
    /// </summary>
    IEnumerator Wait_GetBall(float waitTime)
    {
        yield return 0;
        yield return new WaitForSeconds(waitTime);

        waitServerResponse = false;

        Add_gotItem();
    }

    public void Start_AppearMachine()
    {
        machineEffect.SetActive(true);

        Animator effectAni;
        effectAni = machineEffect.gameObject.GetComponent<Animator>();
        effectAni.Play("UI_Gacha_Machine_EF_Start");

        StartCoroutine(Wait_AppearMachine(1.916f));
    }

    /// <summary>
    /// After the appear clip, enables the red button, shows the finger, click-point and click
    /// hints, and switches the machine to its looping clip.
    /// </summary>
    IEnumerator Wait_AppearMachine(float waitTime)
    {

        yield return 0;
        yield return new WaitForSeconds(waitTime);

        bButtonClickEnabled = true;

        btn_Red.isEnabled = true;

        fingerEff.SetActive(true);
        clickPointEff.SetActive(true);
        spr_click.gameObject.SetActive(true);

        Start_MachineLooping();
    }
   
    public void Start_MachineLooping()
    {
        Animator effectAni;
        effectAni = machineEffect.gameObject.GetComponent<Animator>();
        effectAni.Play("UI_Gacha_Machine_EF_Looping");
    }

    public void Start_BallEffect()
    {
        
    }


    #endregion



    /// <summary>
    /// On success the order matters: Reset_ItemEffect reads m_cWorldCupMaterialList before
    /// Add_gotItem clears it 3.5 seconds later, and the exit button stays disabled for that
    /// interval. On failure only a log is written, and the red button stays disabled.
    /// </summary>
    public void WorldcupGacha_fromNet(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            waitServerResponse = false;

            Reset_ItemEffect();

            Start_DisapperaMachine();
            Start_GetBall();
            
            Debug.Log("가차 정보 받음 ..");

            Set_WorldCoin();

            // Reads the coin count again after the draw, so the button turns off once fewer than
            // five coins remain.
            btn_GoGacha.isEnabled = (GameManager.Instance.worldcupCoinCount.v / 5) > 0;

            btn_Exit.isEnabled = false;

            if (onGacha != null)
                onGacha();
        }
        else
        {
            Debug.Log("가차 정보 못받음..");
        }
    }

    

    /// <summary>
    /// Writes the coin count into the digit sprites from the most significant digit down; leading
    /// zeros are hidden, but the ones digit always shows. With 3 sprites and 47 coins: 47/100 gives
    /// 0 (hidden), 47/10 gives 4, and 7 gives 7, so "47" is shown.
    /// </summary>
    public void Set_WorldCoin()
    {
        bool bFoundSignificant = false;

        // 월드코인 갯수
        int nUseWorldCoin = (int)GameManager.Instance.worldcupCoinCount;

        for (int i = nWorldCoinSprNumber - 1; i >= 0; i--)
        {
            // When the value has more digits than there are sprites, the top sprite takes the
            // whole quotient; with 3 sprites, 1234/100 gives 12.
            int nSignificant = nUseWorldCoin / (int)Mathf.Pow(10, i);

            if (bFoundSignificant == false)
            {
                if (nSignificant > 0)
                    bFoundSignificant = true;
            }

            spr_WorldCoin[i].spriteName = "WR_num" + string.Format("{0}_80scale", nSignificant);
            spr_WorldCoin[i].MakePixelPerfect();

            if (i == 0)
                spr_WorldCoin[i].gameObject.SetActive(true);
            else
                spr_WorldCoin[i].gameObject.SetActive(bFoundSignificant);

            nUseWorldCoin %= (int)Mathf.Pow(10, i);
        }

        float fMoveXPos = 0;

        bFoundSignificant = false;

        // 뽑기가능 카운트
        int nUseGachaCount = (int)GameManager.Instance.worldcupCoinCount / 5;

        // Builds the draw-count digits the same way and adds up the localScale.x of every visible
        // digit as the row's width.
        for (int i = nGochaCount - 1; i >= 0; i--)
        {
            int nSignificant = nUseGachaCount / (int)Mathf.Pow(10, i);

            if (bFoundSignificant == false)
            {
                if (nSignificant > 0)
                    bFoundSignificant = true;
            }
            
            spr_GachaCount[i].spriteName = "WR_num_" + nSignificant;
            spr_GachaCount[i].MakePixelPerfect();

            if (i == 0)
                spr_GachaCount[i].gameObject.SetActive(true);
            else
                spr_GachaCount[i].gameObject.SetActive(bFoundSignificant);

            nUseGachaCount %= (int)Mathf.Pow(10, i);

            if (i == 0 || bFoundSignificant)
                fMoveXPos += spr_GachaCount[i].transform.localScale.x;
        }

        fMoveXPos += spr_text1.transform.localScale.x;

        // Adds the label width and a 6-unit gap, then halves and negates the total to find the
        // left edge that centers the row at x 0. Digits of width 20 and 20 with a label of 60 give
        // -(100+6)/2 = -53, so the digits sit at -53 and -33 and the label at -7.
        fMoveXPos = -(fMoveXPos + 6) / 2f;

        
        // Places the visible digits from the highest index down, so the most significant digit is
        // leftmost; the label then follows after the 6-unit gap.
        for (int i = nGochaCount - 1; i >= 0; i--)
        {
            if (spr_GachaCount[i].gameObject.activeSelf)
            {
                Vector3 originPos = spr_GachaCount[i].transform.localPosition;
                spr_GachaCount[i].transform.localPosition = new Vector3(fMoveXPos, originPos.y, originPos.z);

                fMoveXPos += spr_GachaCount[i].transform.localScale.x;
            }
          }
        spr_text1.transform.localPosition = new Vector3(fMoveXPos + 6, spr_text1.transform.localPosition.y, spr_text1.transform.localPosition.z);

    }

    /// <summary>
    /// First hides all five won-item displays and their "slot1" to "slot5" children under
    /// panel_Step1Effect. It then shows only the slots whose code appears in
    /// m_cWorldCupMaterialList, with that card's count. Each card fills the first slot whose code
    /// matches it.
    /// </summary>
    public void Reset_ItemEffect()
    {
        for (int i = 0; i < 5; i++)
        {
            itemEffect[i].GetComponent<WorldCupItem>().SetCount(0);
            itemEffect[i].gameObject.SetActive(false);

            //hide material all
            String name = String.Format("slot{0}", i + 1);
            for (int j = 0; j < panel_Step1Effect.transform.childCount; ++j )
            {
                Transform child = panel_Step1Effect.transform.GetChild(j);
                if (child != null && child.name == name)
                    child.gameObject.SetActive(false);
            }
        }

        foreach (ChaGuPacketLib.PktStruct.ITEM_CARD card in GameManager.Instance.m_cWorldCupMaterialList)
        {
            for (int i = 0; i < 5; i++)
            {
                if (itemEffect[i].GetComponent<WorldCupItem>().GetItemCode() == card.m_nCode)
                {
                    itemEffect[i].GetComponent<WorldCupItem>().SetCount(card.m_nRemainCount);

                    itemEffect[i].gameObject.SetActive(true);

                    //show material for effect
                    String name = String.Format("slot{0}", i + 1);
                    for (int j = 0; j < panel_Step1Effect.transform.childCount; ++j)
                    {
                        Transform child = panel_Step1Effect.transform.GetChild(j);
                        if (child != null && child.name == name)
                            child.gameObject.SetActive(true);
                    }

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Adds each won card's count to the first owned slot with the same code and ignores cards with
    /// no matching slot. It then clears the list so the same reward is not counted again on the
    /// next draw, and it enables the exit button again.
    /// </summary>
    public void Add_gotItem()
    {
        foreach (ChaGuPacketLib.PktStruct.ITEM_CARD card in GameManager.Instance.m_cWorldCupMaterialList)
        {
            for (int i = 0; i < 5; i++)
            {
                if (gotItem[i].GetComponent<WorldCupItem>().GetItemCode() == card.m_nCode)
                {
                    gotItem[i].GetComponent<WorldCupItem>().AddCount(card.m_nRemainCount);
                  
                    break;
                }
            }
        }
        GameManager.Instance.m_cWorldCupMaterialList.Clear();

        if ( onGacha2 != null )
            onGacha2();

        btn_Exit.isEnabled = true;
    }



}
