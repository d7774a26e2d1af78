using UnityEngine;

/// <summary>
/// 정찰기 선택
/// </summary>
public class SelectScouterPopup : MonoBehaviour
{
	#region public variables

	// 선택한 정찰기 정보
	public UILabel selectedScouterName;
	public UILabel selectedScouterDesc;
	// 예상 비용 정보
	public UILabel estimatedGoldLabel;
	public UILabel estimatedTimeLabel;

	// 확인
	public UIButton OkButton;

	// 선택 삼각형 이미지
	public GameObject obj_Triangle;

	#endregion // public variables

	#region protected variables

	// 선택한 정찰기 번호, 0이면 선택 없음
	protected int m_selectedScouterNumber;
	// 선택된 정찰기
	protected ScouterInfo checkedScouter;
	// 선택 리스트
	protected ScoutList scoutListForSelectPopup;

	// 정찰 비용
	private int scoutingCost;


	#endregion // protected variables

	#region properties

	/// <summary>
	/// 선택한 정찰기 번호
	/// </summary>
	public int SelectedScouterNumber
	{
		get { return m_selectedScouterNumber; }

		// Validate runs only when the number actually changes, so setting the same value again
		// does not refresh the labels.
		set
		{
			if (m_selectedScouterNumber != value)
			{
				m_selectedScouterNumber = value;
				Validate();
			}
		}
	}

	#endregion

	#region public functions

	// 초기화
	public void Initialize()
	{
		// 정찰기 리스트 정보 얻어오기
		scoutListForSelectPopup = base.gameObject.GetComponent<ScoutList>();
		
		// 정찰기 리스트 요구사항 주입하기
		scoutListForSelectPopup.Init();

		// 다음 단계로 넘어가기 전에 선택 비활성화
		SelectedScouterNumber = -1;

		// 기본 값으로 파견 점수가 없는 정찰기 아무거나 자동으로 설정
		SelectedScouterNumber = scoutListForSelectPopup.GetFindHiredScout();
	}

	#endregion // public functions

	#region protected functions

	// 이벤트 버튼
	protected void OnSelectScouter1()
	{
		SelectedScouterNumber = 1;
	}

	// 이벤트 버튼
	protected void OnSelectScouter2()
	{
		SelectedScouterNumber = 2;
	}

	// 이벤트 버튼
	protected void OnSelectScouter3()
	{
		SelectedScouterNumber = 3;
	}

	// 이벤트 버튼
	protected void OnSelectScouter4()
	{
		SelectedScouterNumber = 4;
	}

	// 이벤트 버튼
	protected void OnSelectScouter5()
	{
		SelectedScouterNumber = 5;
	}


	// 이벤트 버튼
	protected virtual void OnOK()
	{
		// Passes the cost cached by the last Validate, which is 0 when nothing is selected.
		TransferMarketMain.Instance.popupMgr.Click_SelectScouterOK(scoutingCost);
	}

	protected virtual void OnCancel()
	{
		// 팝업 닫기
		TransferMarketMain.Instance.popupMgr.Click_Cancel();
	}


	protected virtual void Validate()
	{
		if (scoutListForSelectPopup != null)
		{
			scoutListForSelectPopup.SetCheckMark(m_selectedScouterNumber);
		}

		// Numbers start at 1, and index n-1 in scouterInfo and ItemList; 0 or below means no
		// selection.
		if (m_selectedScouterNumber > 0)
		{
			// 체크 표시
			checkedScouter = TransferMarketMain.Instance.scouterInfo[m_selectedScouterNumber - 1];

			// 파견크 끝나는 애들도 표시
			selectedScouterName.text = checkedScouter.tableData.name;
			if (checkedScouter.Level == 1)
			{
				selectedScouterDesc.text = GameManager.Instance.GetLocalizationSystemTxt(417);
			}
			else
			{
				selectedScouterDesc.text = checkedScouter.tableData.explanation;
			}

			// 캐릭터 정찰비용 얻어옴
			scoutingCost = TransferMarketMain.Instance.GetScoutingCost(checkedScouter, TransferMarketMain.Instance.SelectedPlayerItem.ScoutingCost);
			estimatedGoldLabel.text = scoutingCost.ToString();

			// 확인 버튼 활성화
			OkButton.isEnabled = true;
		}
		else
		{
			checkedScouter = null;
			selectedScouterName.text = string.Empty;
			selectedScouterDesc.text = string.Empty;
			// Reset so a stale cost is never sent when OK is disabled.
			scoutingCost = 0;
			estimatedGoldLabel.text = string.Empty;

			OkButton.isEnabled = false;
		}

		// 삼각형 위치 잡기
		UpdateTriangleImage();
	}

	/// <summary>
	/// 삼각형 이미지 업데이트
	/// </summary>
	protected void UpdateTriangleImage()
	{
		// Called at the end of Validate, after the number is set, so the triangle follows the
		// current selection.
		if (SelectedScouterNumber < 1)
		{
			// 비활성화 시킴
			obj_Triangle.SetActive(false);
			return;
		}

		// 선택된 정찰기 아이템(ScoutItem)에 따라 가로 위치만 결정
		obj_Triangle.SetActive(true);
		// Only x follows the scout item; y and z keep the triangle's own position.
		obj_Triangle.transform.localPosition = new Vector3(scoutListForSelectPopup.ItemList[SelectedScouterNumber - 1].gameObject.transform.localPosition.x, obj_Triangle.transform.localPosition.y, obj_Triangle.transform.localPosition.z);
	}

	#endregion // protected functions
}
