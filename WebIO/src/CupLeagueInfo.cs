using UnityEngine;

/// <summary>
/// Opens and closes the cup league info popup.
/// </summary>
public class CupLeagueInfo : MonoBehaviour
{
    public GameObject CupLeagueInfoPopup;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void ClickCupLeagueInfo()
    {
        CupLeagueInfoPopup.SetActive(true);
    }

    private void ClickExit()
    {
        CupLeagueInfoPopup.SetActive(false);
    }
}
