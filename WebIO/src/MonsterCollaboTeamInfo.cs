/*
 * Popup that shows a collabo team's cards through a SelectionPlayer panel, which Awake
 * instantiates as a child. OpenPopup looks up the team table by index and hides itself when none
 * exists; otherwise it shows and fills the panel with the given power. The close button only
 * forwards to onClickCloseButton, so the caller's callback decides whether it hides.
 */
using UnityEngine;

public class MonsterCollaboTeamInfo : MonoBehaviour
{
    public const string PREFAB_PATH = "Prefabs/Collabo/Monster/MonsterCollaboTeamInfoPopup";

    public System.Action onClickCloseButton;

    SelectionPlayer mSelectionPlayerPanel;

    //몬스터죠! 2020 콜라보 변경 시작(20.06.10)
    // 상난하 팀 정보
    public void OpenPopup(int teamIndex, int teamPower)
    {
        var collabo_Table = GameManager.Instance.GetCollaboTeamTable(teamIndex);

        // A missing table leaves the popup hidden and the selection panel unchanged.
        if (collabo_Table == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        SoundManager.Instance.PlaySound(1000, 0, 1, false, 0, null);

        // Cards and hidden objects are switched on before the collabo table and power are applied.
        mSelectionPlayerPanel.ShowAllCard(true);
        mSelectionPlayerPanel.ShowHideObjects(true);
        mSelectionPlayerPanel.ShowForCollaboPopup(collabo_Table, teamPower);
    }

    public void ClosePopup()
    {
        gameObject.SetActive(false);
    }
    //몬스터죠! 2020 콜라보 변경 끝

    void Awake()
    {
        var selectPanelResource = Resource.Load<GameObject>("Prefabs/SelectionPlayerRoot");

        if (selectPanelResource != null)
        {
            var selectPanelObj = Instantiate(selectPanelResource) as GameObject;

            var tran = selectPanelObj.transform;
            tran.parent = transform;
            tran.localScale = Vector3.one;
            tran.localRotation = Quaternion.identity;
            tran.localPosition = new Vector3(-150, 11, -150);

            // OpenPopup uses this reference, so the panel has to be built before the first open.
            mSelectionPlayerPanel = selectPanelObj.GetComponent<SelectionPlayer>();
        }
    }

    void Start()
    {

    }

    void OnClickCloseButton()
    {
        if (onClickCloseButton != null)
        {
            onClickCloseButton();
        }
    }
}
