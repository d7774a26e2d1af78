/*
 * Shows one tactics advice graphic for the current tune type: the panel activates itself and
 * enables only the child root whose index equals that type's enum value.
 */
using UnityEngine;

public class TacticsAdvice : MonoBehaviour 
{
	#region 인스펙터
	public GameObject[] adviceTypeRoot = new GameObject[6];
	public float showTime = 1.5f;
	#endregion

	public float curTime;

	void Start () 
	{
	}

	void Update () 
	{

	}

	public void OpenAdvicePanel()
	{
		if(TacticsManager.Instance.curTuneType == TacticsManager.eTUNE_TYPE.NONE)
			return;

		this.gameObject.SetActive(true);

		for (int i = 0; i < adviceTypeRoot.Length; i++) 
		{
			// The slot at the NONE index is left as it is.
			if(i == (int)TacticsManager.eTUNE_TYPE.NONE)
				continue;

			if(i == (int)TacticsManager.Instance.curTuneType)
				adviceTypeRoot[i].SetActive(true);
			else
				adviceTypeRoot[i].SetActive(false);
		}
	}

	private void ClosePanel()
	{
		this.gameObject.SetActive(false);
	}
}
