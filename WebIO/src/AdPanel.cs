/*
 * Runs the lobby ad carousel: it builds one button per ad table entry, auto-scrolls between them,
 * and shows the current ad's description, page dots and countdown. ResetAdPanelButtons refreshes
 * the ad data and destroys the old buttons, then after a short wait creates new ones and springs
 * the panel to the first. Each AdPanelButton reports through SetAdDescription when it sits near
 * the panel centre, which sets curIndex. Update reads curIndex both to pick the next auto-scroll
 * target and to draw the timer. The promotion shop popup is created on demand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdPanel : MonoBehaviour
{
    private const float autoScrollTime = 5.0f;   // 드래깅 안할시 자동이동 시간

    public UIGrid grid;
    public UILabel descriptionLabel;
    public GameObject timerObj;
    public UILabel timerLabel;
    public GameObject timerEffectObj;

    /// <summary>
    /// -1 means no ad is current yet; only SetAdDescription changes it, and a rebuild resets it.
    /// </summary>
    [NonSerialized]
    public int curIndex = -1;
    private List<GameObject> adBtnList = new List<GameObject>();
    private AdShopPopup adShopPopup = null;
    public GameObject adShopPopupContainer;
    public GameObject dotParentObj;
    public GameObject[] dotObjs;
    public UISprite[] dotBGs;

    /// <summary>
    /// Real-time mark of the last auto-scroll or rebuild, so the interval ignores timeScale.
    /// </summary>
    private float lastScrollTime = 0.0f;
    private UIDraggablePanel dragPanel;

    public MainLobby mainLobby;

    private void Awake()
    {
        dragPanel = gameObject.GetComponent<UIDraggablePanel>();

        ResetAdPanelButtons();
    }

    public void ResetAdPanelButtons()
    {
        GameManager.Instance.CheckAdData();
        // Cleared so the first button to reach the centre after the rebuild updates the
        // description and dots, since SetAdDescription ignores a repeated index.
        curIndex = -1;

        DestroyAdPanelButtons();

        StartCoroutine(CreateCoroutine());
    }

    IEnumerator CreateCoroutine()
    {
        // 서버 세이브를 수시로 하다 보면 서버 정보가 잠깐 초기화되는 경우가 발생하는데 그때 처리하기 위해 0.1초 기다린다.
        yield return new WaitForSeconds(0.1f);
        CreateAdPanelButtons();

        lastScrollTime = Time.realtimeSinceStartup;
    }

    private void DestroyAdPanelButtons()
    {
        if (grid == null)
        {
            return;
        }

        if (adBtnList.Count > 0)
        {
            for (int i = 0; i < adBtnList.Count; i++)
            {
                Destroy(adBtnList[i]);
            }
        }

        adBtnList.Clear();
    }

    private void CreateAdPanelButtons()
    {
        if (grid == null)
        {
            return;
        }

        UnityEngine.Object obj = Resources.Load("Prefabs/MainLobby/AdPanelElement");

        if (obj == null)
        {
            return;
        }

        // The button count follows the table, while dots are limited to the dotObjs array, so ads
        // beyond it get no dot.
        int count = GameManager.Instance.adPanelButtonTable.Count;

        for (int i = 0; i < count; i++)
        {
            GameObject clone = Instantiate(obj) as GameObject;
            clone.transform.parent = grid.transform;
            clone.transform.localPosition = Vector3.zero;
            clone.transform.localScale = Vector3.one;

            AdPanelButton adPanelButton = clone.GetComponent<AdPanelButton>();
            adPanelButton.CreateLayout(this, i);

            adBtnList.Add(clone);
        }

        grid.Reposition();

        for (int i = 0; i < dotObjs.Length; i++)
        {
            if (i < count)
            {
                dotObjs[i].SetActive(true);
            }
            else
            {
                dotObjs[i].SetActive(false);
            }
        }

        // With no ads, the dot shift and the spring to the first button are skipped, as
        // adBtnList[0] would not exist.
        if (count == 0)
        {
            return;
        }

        if (dotParentObj)
        {
            Vector3 curVector = dotParentObj.transform.localPosition;
            // Shifts the dot row right by 24 units per unused dot; for example, 5 dots and 3 ads
            // give x = 48. This sets x outright rather than adding to it.
            curVector.x = 24 * (dotObjs.Length - count);
            dotParentObj.transform.localPosition = curVector;
        }

        // Negating the button's position in the panel's local space and springing there brings
        // that button to the panel origin.
        Vector3 pos = dragPanel.transform.worldToLocalMatrix.MultiplyPoint3x4(adBtnList[0].transform.position);
        SpringPanel.Begin(dragPanel.gameObject, -pos, 8);
    }

    private void Update()
    {
        // Every autoScrollTime seconds after the last auto-scroll or rebuild, springs to the
        // button after the current one, wrapping from the last back to the first; with curIndex -1
        // this targets button 0.
        if (adBtnList.Count > 0 && (Time.realtimeSinceStartup - lastScrollTime) >= autoScrollTime)
        {
            lastScrollTime = Time.realtimeSinceStartup;
            int nextPageIndex = curIndex + 1;

            if(nextPageIndex >= adBtnList.Count)
            {
                nextPageIndex = 0;
            }

            Vector3 pos = dragPanel.transform.worldToLocalMatrix.MultiplyPoint3x4(adBtnList[nextPageIndex].transform.position);
            SpringPanel.Begin(dragPanel.gameObject, -pos, 8);
        }

        if (curIndex > -1)
        {
            // Guards against a curIndex left over from a table that has since shrunk.
            if (curIndex >= GameManager.Instance.adPanelButtonTable.Count)
            {
                return;
            }
            AdPanelButtonData curAdPanelButtonData = GameManager.Instance.adPanelButtonTable[curIndex];

            // Ads without a time event hide the timer and give the description the wider line
            // width.
            if (curAdPanelButtonData.bTimeEvent == false)
            {
                timerObj.SetActive(false);
                descriptionLabel.lineWidth = 490;
            }
            else
            {
                timerObj.SetActive(true);
                descriptionLabel.lineWidth = 300;

                // DateTime.MaxValue, the data's default end time, means no time limit.
                if (curAdPanelButtonData.endTime == DateTime.MaxValue)
                {
                    timerLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1309);//기간제한 없음
                    timerEffectObj.SetActive(false);
                }
                else
                {
                    DateTime curTime = GameManager.Instance.GetDateTimeNow();
                    DateTime endTime = curAdPanelButtonData.endTime;

                    if (endTime <= curTime)
                    {
                        timerLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1308);//광고 시간이 종료됨.
                        timerEffectObj.SetActive(false);
                    }
                    else
                    {
                        TimeSpan sp = endTime - curTime;

                        if (sp < TimeSpan.Zero)
                        {
                            timerEffectObj.SetActive(false);
                            return;
                        }

                        string strDay = sp.Days.ToString();
                        string strHour = sp.Hours.ToString();
                        if (sp.Hours < 10)
                            strHour = "0" + sp.Hours;

                        string strMin = sp.Minutes.ToString();
                        if (sp.Minutes < 10)
                            strMin = "0" + sp.Minutes;

                        string strSec = sp.Seconds.ToString();
                        if (sp.Seconds < 10)
                            strSec = "0" + sp.Seconds;

                        // Under one day the text is hh:mm:ss; otherwise the day count is prefixed,
                        // so 1 day 2 h 3 m 4 s gives 1d 02:03:04.
                        string strTime = "";
                        if (sp.Days < 1)
                            strTime = strHour + ":" + strMin + ":" + strSec;
                        else
                            strTime = sp.Days + "d " + strHour + ":" + strMin + ":" + strSec;

                        timerLabel.text = strTime;

                        // The effect shows only in the last hour, when both days and hours are
                        // zero.
                        if (sp.Days <= 0 && sp.Hours <= 0)
                            timerEffectObj.SetActive(true);
                        else
                            timerEffectObj.SetActive(false);
                    }
                }
            }
        }
    }

    public void SetAdDescription(int adIndex)
    {
        // Returns early on the same index, so the text and dot colours change only when the
        // centred ad changes.
        if (curIndex == adIndex)
        {
            return;
        }
        // curIndex is set before the range check, so an out-of-range index still becomes current,
        // and Update then skips it.
        curIndex = adIndex;

        if (curIndex >= GameManager.Instance.adPanelButtonTable.Count)
        {
            return;
        }

        AdPanelButtonData data = GameManager.Instance.adPanelButtonTable[curIndex];

        if (data == null)
        {
            return;
        }

        descriptionLabel.text = data.description;

        // The current dot is solid black and the others are black at 30% opacity.
        for (int i = 0; i < dotBGs.Length; i++)
        {
            if (i == curIndex)
            {
                dotBGs[i].color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
            }
            else
            {
                dotBGs[i].color = new Color(0.0f, 0.0f, 0.0f, 0.3f);
            }
        }
    }

    public void OpenAdShopPopup(int table_index)
    {
        // Created once under adShopPopupContainer and reused for later ads.
        if (adShopPopup == null)
        {
            GameObject res = Resource.Load<GameObject>("Prefabs/MainLobby/AdShopPopup");
            res = Instantiate(res) as GameObject;
            res.transform.parent = adShopPopupContainer.transform;
            res.transform.localScale = Vector3.one;
            res.transform.localRotation = Quaternion.identity;
            res.transform.localPosition = Vector3.zero;
            adShopPopup = res.GetComponent<AdShopPopup>();
        }

        adShopPopup.Open(table_index);
    }
}
