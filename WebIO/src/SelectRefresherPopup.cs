using UnityEngine;

/// <summary>
/// Refresh variant of the scout popup: the price comes from the refresh cost table instead of the
/// selected player's scouting cost, and OK checks cash first.
/// </summary>
public class SelectRefresherPopup : SelectScouterPopup
{
	#region Unity functions

	#endregion // Unity functions

	#region private functions

	/// <summary>
	/// 이번 갱신 비용
	/// </summary>
	private int basicDispatchCost
	{
		get
		{
			int index = GameManager.Instance.m_nScouterDispatchCount;	// 파견 횟수

			// A negative dispatch count skips the lookup and falls through to the error path.
			if (index >= 0)
			{
				// 비용 테이블은 인덱스가 항상 끝이어야 하는 것
				index = Mathf.Min(index, GameManager.Instance.GetTransferMarketMaxRefreshIndex());
				GameManager.TransferMarketTable scouterTable;
				// Capped at the table's last index, so any count past it reuses the final price.
				if (GameManager.Instance.GetTransferMarketTable(index, out scouterTable) == true)
				{
					return scouterTable.price;
				}
			}

			Debug.LogError(string.Format("파견 비용을 알아내지 못함: {0}", index));
			// A failed lookup returns int.MaxValue, so the cash check in OnOK always blocks
			// confirmation.
			return int.MaxValue;
		}
	}


	/// <summary>
	/// 특정 방치기의 최종 비용
	/// </summary>
	private int GetFinalDispatchCost(ScouterInfo scouter)
	{
		// 현재 선택한 정찰기가 없다
		if (scouter == null)
		{
			// With no scout, the base price is used unchanged.
			return basicDispatchCost;
		}

		// 레벨 특화는 전점 매니저가 비용 계산하는 것이 유리
		return TransferMarketMain.Instance.GetRefreshingCost(scouter, basicDispatchCost);
	}

	#endregion // private functions

	#region protected functions

	/// <summary>
	/// Cash is checked against the base price, not the scout-adjusted cost shown in the label.
	/// </summary>
	protected override void OnOK()
	{
		// 돈이 없으면 다이얼로그를 띄워준다
		if (GameManager.Instance.myCash.v < basicDispatchCost)
		{
			TransferMarketMain.Instance.popupMgr.OpenBasicPopup(TransferMarketPopupBasic.BasicPopup.DISPATCH_CASH_NOT_ENOUGH, string.Empty, Mathf.Abs(basicDispatchCost));
			return;
		}

		// 정찰기 선택
		TransferMarketMain.Instance.popupMgr.Click_SelectRefresherOK();
	}

	protected override void OnCancel()
	{
		// 팝업 닫기
		TransferMarketMain.Instance.popupMgr.Click_Cancel();
	}


	protected override void Validate()
	{
		if (scoutListForSelectPopup != null)
		{
			scoutListForSelectPopup.SetCheckMark(m_selectedScouterNumber);
		}

		// Fills the same fields as the base Validate, but also stores the cost on
		// TransferMarketMain, which is set to 0 when nothing is selected.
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

			// 비용 변경
			int finalDispatchCost = GetFinalDispatchCost(checkedScouter);
			estimatedGoldLabel.text = finalDispatchCost.ToString();

			// 팝업에서 적용함
			TransferMarketMain.Instance.SaveFinalDispatchCost = finalDispatchCost;

				
			// 확인 버튼 활성화
			OkButton.isEnabled = true;
		}
		else
		{
			checkedScouter = null;
			selectedScouterName.text = string.Empty;
			selectedScouterDesc.text = string.Empty;
			int nValue = 0;
			estimatedGoldLabel.text = string.Empty;

			// 팝업에서 적용함
			TransferMarketMain.Instance.SaveFinalDispatchCost = nValue;

			OkButton.isEnabled = false;
		}

		// 삼각형 위치 잡기
		UpdateTriangleImage();
	}

	#endregion // protected functions
}
