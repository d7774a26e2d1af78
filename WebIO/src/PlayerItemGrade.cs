/*
 * Shows a row of grade icons. Icons whose 1-based position lies in [from, to] are activated and
 * packed side by side 66 units apart, and the rest are hidden. SetGrade(index) takes the range
 * from the shop table and sets the alignment; with reverse alignment the row ends at x = 594.
 */
using UnityEngine;

public class PlayerItemGrade : MonoBehaviour {

	public GameObject[] gradeObj;
	
	private const float imgSize = 66;
	private const float maxSize = 594;
	private bool reverseAlign = false;

	public void SetGrade(int index, bool bReverseAlign = false)
	{
		GameManager.Shop data = GameManager.Instance.GetShopTable(index);
		reverseAlign = bReverseAlign;
		SetGradeImpl(data.minStar, data.maxStar);
	}

	public void SetGrade(int from, int to)
	{
		SetGradeImpl(from, to);
	}

	/// <summary>
	/// Index starts at 1, so the range 0..0 matches nothing and every icon is hidden.
	/// </summary>
	public void ClearGrade()
	{
		SetGradeImpl(0, 0);
	}

	/// <summary>
	/// A first pass counts the icons in range, so the reverse layout knows where to start. Null
	/// entries are skipped in both passes. Example: three icons, reversed, sit at 462, 528 and 594.
	/// </summary>
	void SetGradeImpl(int from, int to)
	{
		int count = 0;
		for(int i=0;i<gradeObj.Length;++i)
		{
			if(!gradeObj[i]) continue;
			int index = i+1; 

			if(from <= index && index <= to)
			{
				++count;
			}
		}

		int visibleCount = 0;
		for(int i=0;i<gradeObj.Length;++i)
		{
			if(!gradeObj[i]) continue;
			int index = i+1; 

			if(from <= index && index <= to)
			{
				if( !reverseAlign)
					gradeObj[i].gameObject.transform.localPosition = new Vector3(visibleCount * imgSize, 0, 0);
				else 
					gradeObj[i].gameObject.transform.localPosition = new Vector3(maxSize - (count-visibleCount-1) * imgSize, 0, 0);
				gradeObj[i].gameObject.SetActive(true);
				visibleCount++;
			}
			else
			{
				gradeObj[i].gameObject.SetActive(false);
			}
		}
	}

}
