/*
 * Shows the result popup after a player card evolves. Open looks up the card, leaves if it is
 * missing, turns on the share option and sends a chat notice for grade 5 and above, builds the
 * card view once, sets the text and starts a timed reveal. ClickOK either opens a share feed
 * dialog and closes when it returns, or closes at once. The info field carries the card from Open
 * to ClickOK, so Open must run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Notice_EvolutionPopup : MonoBehaviour
{
    /// <summary>
    /// Created by LoadPrefabs on the first Open and reused on every later Open.
    /// </summary>
    private CardBaseGlobal cardBase;

    public GameObject obj_content;
    public GameObject cardEffect;

    public UILabel lb_text;
    public UIButton btn_ok;

    public GameObject facebookFeedbackUI;
    public UICheckbox check_facebook;

    private GameManager.PlayerInfo info;

    /// <summary>
    /// Seconds the effect plays before the content and OK button show.
    /// </summary>
    float t_effectTime = 1.5f;

    // Update is called once per frame
    void Update()
    {

    }

    public void Open(long playerID)
    {
        //알림으로 열렸더라도 해당 카드가 없다면, 나가기
        info = GameManager.Instance.GetMyPlayerCardInfo(playerID);
        // Close hides any effect or content left showing from an earlier open.
        if (playerID == -1 || info == null)
        {
            Close();
            return;
        }

        gameObject.SetActive(true);
        //페이스 북 공유 기능 일오리티 선수일 경우에만 
        if (info.tableOriginCardInfo.grade >= 5)
        {
            facebookFeedbackUI.SetActive(true);

            // Starts from the saved option, so the player's last choice is kept.
            check_facebook.isChecked = GameManager.Instance.gameOption.facebookUpdate_GoodCard;
        }
        else
        {
            check_facebook.isChecked = false;
            facebookFeedbackUI.SetActive(false);
        }

        //월드 공지 5레밸 이상부터
        if (info.tableOriginCardInfo.grade >= 5)
        {
            // Grades 5 and 6 send a notice with worldNotice false; grade 7 and above set it true.
            bool worldNotice = info.tableOriginCardInfo.grade > 6;
            ChattingManager.Instance.BroadcastNotiMessage(KakaoManager.Instance.myUserId, info.tableOriginCardInfo.index, 2, worldNotice);
        }

        // Must run before MakePlayerCard, because cardBase stays null until the first load.
        LoadPrefabs();

        if (cardBase != null)
        {
            cardBase.MakePlayerCard(info, TeamManagingMain.Instance.ChangeUniform, false, -1f);
        }

        lb_text.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2543), info.tableOriginCardInfo.targetName);

        StartCoroutine(EffectOn());
    }

    IEnumerator EffectOn()
    {
        obj_content.SetActive(false);
        // Disabling OK keeps the popup from being dismissed before the reveal ends.
        btn_ok.isEnabled = false;

        cardEffect.SetActive(true);

        yield return new WaitForSeconds(t_effectTime);

        obj_content.SetActive(true);
        btn_ok.isEnabled = true;
    }

    public void ClickOK()
    {
        //페이스북 전송
        if (facebookFeedbackUI.activeSelf && check_facebook.isChecked)
        {
            //((레벨)진화 후 선수명) 선수 강화 성공!
            string name = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3031), info.tableOriginCardInfo.grade + 1, info.tableOriginCardInfo.targetName);
            //특별 진화된 강-화 카드를 봐주세요!
            string content = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3032));
            string link = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3110), info.tableOriginCardInfo.index);

            // Close runs only in the callback, so the popup stays open until the dialog returns.
            KakaoManager.Instance.FacebookFeedDialog(name, content, link, (p, s) =>
            {
                Close();
            });
        }
        else
        {
            Close();
        }
    }

    void Close()
    {
        cardEffect.SetActive(false);
        obj_content.SetActive(false);
        gameObject.SetActive(false);
    }

    void LoadPrefabs()
    {
        if (cardBase == null)
        {
            GameObject objCardBase = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
            objCardBase = Instantiate(objCardBase) as GameObject;
            cardBase = objCardBase.GetComponent<CardBaseGlobal>();
            // Parenting under obj_content makes the card hide and show with the content during the
            // effect.
            objCardBase.transform.parent = obj_content.transform;
            objCardBase.transform.localPosition = new Vector3(-3f, 5f, -50);
            objCardBase.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
            objCardBase.transform.localRotation = Quaternion.identity;
            objCardBase.gameObject.SetActive(true);
        }
    }
}
