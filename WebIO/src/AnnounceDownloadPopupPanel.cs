/*
 * Popup for the announcement voice download: cancel hides it, and OK sets downloadAnnounceSnd,
 * saves the options and returns to the first scene.
 */
using UnityEngine;

// 공지 Voice 재접속 시 사용하는 팝업창
public class AnnounceDownloadPopupPanel : MonoBehaviour
{
    void ClickReconnectionByAnnounceDownloadCancel()
    {
        gameObject.SetActive(false);
    }

    void ClickReconnectionByAnnounceDownloadOK()
    {
        GameManager.Instance.gameOption.downloadAnnounceSnd = true;
        GameManager.Instance.gameOption.SaveOption();

        GameManager.Instance.GotoFirstSceneByNetworkError();
    }

}
