/*
 * Shows the defense-buff badge for a win count and builds its tooltip text. SetWinCount looks up
 * the buff table for the count and hides the badge when there is none. Otherwise it writes the
 * count and a slash-joined list of every positive stat bonus, split onto two lines when more than
 * four are present. Update counts down mFloatingTime and hides the tooltip at zero, and
 * FloatTooltip starts that countdown.
 */
using System.Text;
using UnityEngine;

public class StartPopupWinBonus : MonoBehaviour {
	public UILabel winCountLabel;

	public GameObject tooltipParentObj;
	public UILabel tooltipTitleLabel;
	public UILabel tooltipBuffLabel;

	public float tooltipFloatingTime = 2f;
	/// <summary>
	/// Seconds left before the tooltip hides; zero means no countdown is running.
	/// </summary>
	private float mFloatingTime = 0;

	public void SetWinCount(int winCount) {
		var bufTable = GameManager.Instance.GetSuperCupDefenseBuffTable(winCount);
		
		if (bufTable == null) {
			gameObject.SetActive(false);
		} else {
			
			gameObject.SetActive(true);
			
			winCountLabel.text = winCount.ToString();
			
			// Each positive stat adds its label and value, and every entry after the first gets a
			// slash before it, so zero bonuses give an empty string.
			var buffStrBuilder = new StringBuilder();
			var buffCount = 0;
			
			if (bufTable.shootAbility > 0f) {
				++buffCount;
				buffStrBuilder.AppendFormat("슛+{0}", bufTable.shootAbility);
			}
			if (bufTable.passingAbility > 0f) {
				++buffCount;
				if (buffStrBuilder.Length > 0)
					buffStrBuilder.Append("/");
				buffStrBuilder.AppendFormat("패스+{0}", bufTable.passingAbility);
			}
			if (bufTable.defensiveAbility > 0f) {
				++buffCount;
				if (buffStrBuilder.Length > 0)
					buffStrBuilder.Append("/");
				buffStrBuilder.AppendFormat("수비+{0}", bufTable.defensiveAbility);
			}
			if (bufTable.dribbleAbility > 0f) {
				++buffCount;
				if (buffStrBuilder.Length > 0)
					buffStrBuilder.Append("/");
				buffStrBuilder.AppendFormat("드리블+{0}", bufTable.dribbleAbility);
			}
			if (bufTable.speedAbility > 0f) {
				++buffCount;
				if (buffStrBuilder.Length > 0)
					buffStrBuilder.Append("/");
				buffStrBuilder.AppendFormat("스피드+{0}", bufTable.speedAbility);
			}
			if (bufTable.staminaAbility > 0f) {
				++buffCount;
				if (buffStrBuilder.Length > 0)
					buffStrBuilder.Append("/");
				buffStrBuilder.AppendFormat("체력+{0}", bufTable.staminaAbility);
			}
			if (bufTable.catchAbility > 0f) {
				++buffCount;
				if (buffStrBuilder.Length > 0)
					buffStrBuilder.Append("/");
				buffStrBuilder.AppendFormat("캐치+{0}", bufTable.catchAbility);
			}
			
			var buffStr = buffStrBuilder.ToString();
			
			// With five entries the second slash becomes a newline (3 then 2 per line); with six
			// or seven the third does (3 then 3, or 3 then 4). Replacing one character keeps the
			// string length unchanged.
			if (buffCount > 4) {
				//줄바꿈 필요
				
				var buffStrChars = buffStr.ToCharArray();
				var slashIndices = new System.Collections.Generic.List<int>();
				
				for (int i = 0; i < buffStrChars.Length; ++i) {
					if (buffStrChars[i] == '/')
						slashIndices.Add(i);
				}
				
				//버프 수로 몇번째 '/' 앞에 한 줄을 삽입해야하는지 찾아냄
				if (buffCount == 5) {
					buffStrChars[slashIndices[1]] = '\n';
				} else {
					buffStrChars[slashIndices[2]] = '\n';
				}

				buffStr = new string(buffStrChars);
			}
			
			tooltipTitleLabel.text = string.Format("{0}승 방어효과 적용중", winCount);
			tooltipBuffLabel.text = buffStr;
		}
	}
	
	void Update () {
		if (mFloatingTime > 0f) {
			// Once the countdown crosses zero it is reset to exactly 0, so the tooltip is hidden
			// only once per countdown.
			mFloatingTime -= Time.deltaTime;

			if (mFloatingTime <= 0f) {
				mFloatingTime = 0;
				tooltipParentObj.SetActive(false);
			}
		}
	}

	void FloatTooltip() {
		mFloatingTime = tooltipFloatingTime;
		tooltipParentObj.SetActive(true);
	}
}
