using UnityEngine;

/// <summary>
/// Root of the tactics tuning screen (Prefabs/TeamManaging/TacticsParent). It holds the ten field
/// players' tuning cells, the attack/defence switch, the 5x5 position grid popup and the manager's
/// speech bubble. TacticsManager keeps it in tacticsRootParent.
/// </summary>
public class TacticsParent : MonoBehaviour
{
	public TacticsTuning[] tuneClass = new TacticsTuning[10];
	public AvatarComponent[] tuneAvatar = new AvatarComponent[10];
	public string tuneAvatarClipName = "Idle_90";

	// 격자 한 칸 크기: -12.3 x panelH 에서 시작하는 5칸이 가운데에 오도록
	public float gridMeterX = 6.15f;
	public float gridMeterY = 6.65f;

	public GameObject managerSpeach;
	public UILabel managerSpeachLabel;
	public int[] managerSpeachTextKey = new int[6];		// TuneType 순서의 시스템 텍스트

	public GameObject detailGridPopup;
	public UISprite[] detailGridSprite = new UISprite[25];

	[HideInInspector]
	public bool isTacticsKindAttak = true;
	[HideInInspector]
	public bool isChangeTuneValue = false;
	[HideInInspector]
	public int curTuneObjSelectIndex = -1;

	private int detailPlayerIndex = -1;

	void Awake()
	{
		TacticsManager.Instance.tacticsRootParent = this;
		float panelH = GameManager.Instance.fm.panelH.v;
		float panelV = GameManager.Instance.fm.panelV.v;
		gridMeterX *= panelH;
		gridMeterY *= panelV;
	}

	/// <summary>
	/// Opens the grid for one player with its current cell lit; a cell click moves the player.
	/// </summary>
	public void ShowDetailGridPopup(int playerIndex, int gridIndex)
	{
		if (detailGridPopup == null)
			return;

		detailPlayerIndex = playerIndex;
		detailGridPopup.SetActive(true);
		for (int i = 0; i < detailGridSprite.Length; ++i)
		{
			if (detailGridSprite[i] != null)
				detailGridSprite[i].alpha = (i == gridIndex) ? 1.0f : 0.4f;
		}
	}

	/// <summary>
	/// Grid cells are named by their index 0..24, as TacticsTuning names its own cells.
	/// </summary>
	void ClickDetailGrid(GameObject obj)
	{
		int gridIndex;
		if (0 <= detailPlayerIndex && detailPlayerIndex < tuneClass.Length && int.TryParse(obj.name, out gridIndex))
		{
			isChangeTuneValue = true;
			tuneClass[detailPlayerIndex].ShowCurTunePos(gridIndex);
		}
		CloseDetailGridPopup();
	}

	void CloseDetailGridPopup()
	{
		detailPlayerIndex = -1;
		if (detailGridPopup != null)
			detailGridPopup.SetActive(false);
	}

	/// <summary>
	/// The avatar standing on the tuned player's cell plays its clip from the first frame.
	/// </summary>
	public void TuneObjCallAvatarAnimation(int index)
	{
		if (index < 0 || index >= tuneAvatar.Length || tuneAvatar[index] == null)
			return;

		tuneAvatar[index].ChangeAnimation(tuneAvatarClipName, true);
		tuneAvatar[index].PlayAnimation();
	}

	public void ChangeManagerSpeach()
	{
		int type = (int)TacticsManager.Instance.curTuneType;
		if (managerSpeachLabel != null && 0 <= type && type < managerSpeachTextKey.Length)
			managerSpeachLabel.text = GameManager.Instance.GetLocalizationSystemTxt(managerSpeachTextKey[type]);
	}

	// 공격 / 수비 포지션 전환
	void ClickAttackKind()	{ ChangeTacticsKind(true); }
	void ClickDefenseKind()	{ ChangeTacticsKind(false); }

	void ChangeTacticsKind(bool bAttack)
	{
		if (isTacticsKindAttak == bAttack)
			return;

		isTacticsKindAttak = bAttack;
		CloseDetailGridPopup();
		foreach (TacticsTuning tune in tuneClass)
		{
			if (tune != null)
				tune.RefreshTacticsPanel();
		}
	}
}
