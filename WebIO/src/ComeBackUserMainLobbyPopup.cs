/*
 * Shows a fixed highlighted message; OK hides the popup and asks the main lobby, if present, to
 * show its popups.
 */
using UnityEngine;

public class ComeBackUserMainLobbyPopup : MonoBehaviour
{
    public UILabel label2;

    void Start()
    {
        label2.text = "[00ffff]우편함[-]을 확인해주세요.";
    }

    void OkButtonClick()
    {
        gameObject.SetActive(false);

        if (GameManager.Instance.mainLobby != null)
        {
            GameManager.Instance.mainLobby.ShowPopups();
        }
    }
}
