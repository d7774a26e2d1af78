/*
 * Shows one card-pack title string on every label in titles, shrinking the label scale as the text
 * grows longer.
 */
using UnityEngine;

/// <summary>
/// 카드팩 타입 제목 표시용 오브젝트
/// </summary>
public class CardPackTitle : MonoBehaviour {

    /// <summary>
    ///  오브젝트 프리팹 경로
    /// </summary>
    public const string PREFAB_PATH = "Prefabs/Shop/CardPackTitles/";

    public UILabel[] titles;
	
    public void SetTitle(string strTitle)
    {
        for (var i = 0; i < titles.Length; i++)
        {
            titles[i].text = strTitle;
            // Scale steps by length: under 13 characters gives 30, 13 to 23 gives 27, 24 or more
            // gives 24; a 15-character title gets 27.
            titles[i].transform.localScale = strTitle.Length < 13 ? new Vector3(30, 30, 1) :
                                             strTitle.Length < 24 ? new Vector3(27, 27, 1) :
                                                                    new Vector3(24, 24, 1);
        }
    }
}
