/*
 * Shows or hides the mission popup by activating its object and forwards confirm and cancel clicks
 * to optional callbacks, which do nothing while unset.
 */
using UnityEngine;

public class GoldengoalLobbyMissionPopup : MonoBehaviour
{
	public const string PREFAB_PATH = "Prefabs/GoldengoalBattleLobby/GoldengoalLobbyMissionPopup";

    public System.Action onClickConfirmButton;
    public System.Action onClickCancelButton;

	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
	
	void OnClickConfirmButton()
	{
        if (onClickConfirmButton != null)
            onClickConfirmButton();
	}

    void OnClickCancelButton()
	{
        if (onClickCancelButton != null)
            onClickCancelButton();
	}
}
