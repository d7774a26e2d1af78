/*
 * Writes one league season's name, division, record and rank into labels and sprites found with
 * GameObject.Find, which searches the whole scene rather than only this row. Each found object is
 * renamed with a suffix, so a later Find for the base name no longer returns it and reaches
 * another object with that name instead. The background and two marker sprites show whether the
 * season is ongoing and whether bBelowOnGoing is set.
 */
using UnityEngine;

public class SingleLeagueHistoryInfo : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetLeagueHistory(string league_name, byte grade, string division, bool bOnGoing, int win, int draw, int lose, int rank, bool bBelowOnGoing)
    {
        // Unity's overloaded equality makes this true when the component has already been
        // destroyed.
        if (this == null) return;

		UILabel tmpLabel = GameObject.Find ("Label_League_Name").GetComponent<UILabel> ();
        if (tmpLabel)
        {
            tmpLabel.name = string.Format("Label_League_Name{0}", league_name);
            tmpLabel.text = league_name;

			// The shadow colour starts as black and is replaced by the grade's colour from
			// GameManager.
			Color EffectColor = Color.black;
			GameManager.Instance.GetLeagueGradeShadowColor(ref EffectColor, grade);
			tmpLabel.effectColor = EffectColor;
        }
        tmpLabel = GameObject.Find ("Label_League_div").GetComponent<UILabel> ();
        if (tmpLabel)
        {
            // This label is renamed with the division, while the record labels below are renamed
            // with league_name.
            tmpLabel.name = string.Format("Label_League_div{0}", division);
            tmpLabel.text = division;
        }
        tmpLabel = GameObject.Find ("Label_Record_Win").GetComponent<UILabel> ();
        if (tmpLabel)
        {
            tmpLabel.name = string.Format("Label_Record_Win{0}", league_name);
            tmpLabel.text = win.ToString();
        }
        tmpLabel = GameObject.Find ("Label_Record_Draw").GetComponent<UILabel> ();
        if (tmpLabel)
        {
            tmpLabel.name = string.Format("Label_Record_Draw{0}", league_name);
            tmpLabel.text = draw.ToString();
        }
        tmpLabel = GameObject.Find ("Label_Record_Lose").GetComponent<UILabel> ();
        if (tmpLabel)
        {
            tmpLabel.name = string.Format("Label_Record_Lose{0}", league_name);
            tmpLabel.text = lose.ToString();
        }
        tmpLabel = GameObject.Find ("Label_Record_Rank").GetComponent<UILabel> ();
        if (tmpLabel)
        {
            tmpLabel.name = string.Format("Label_Record_Rank{0}", league_name);
            tmpLabel.text = rank.ToString();
        }

        UISprite tmpSprite = GameObject.Find("Background_History").GetComponent<UISprite>();
        if (tmpSprite)
        {
            tmpSprite.name = string.Format("Background_History{0}", league_name);
            // Ongoing seasons use the second border back sprite; all others use the first.
            if (bOnGoing)
            {
                tmpSprite.spriteName = "Popup_img_border_back_s_002";
            }
            else
            {
                tmpSprite.spriteName = "Popup_img_border_back_s_001";
            }
        }

        tmpSprite = GameObject.Find ("Spr_onGoing").GetComponent<UISprite> ();
        if (tmpSprite)
        {
            tmpSprite.name = string.Format("Spr_onGoing{0}", league_name);
            if (bOnGoing)
            {
                tmpSprite.gameObject.SetActive(true);
            }
            else
            {
                tmpSprite.gameObject.SetActive(false);
            }
        }

        tmpSprite = GameObject.Find ("Spr_Bling").GetComponent<UISprite> ();
        if (tmpSprite)
        {
            tmpSprite.name = string.Format("Spr_Bling{0}", league_name);
            // Spr_Bling is shown only when bBelowOnGoing is true.
            if (bBelowOnGoing)
            {
                tmpSprite.gameObject.SetActive(true);
            }
            else
            {
                tmpSprite.gameObject.SetActive(false);
            }
        }
    }
}
