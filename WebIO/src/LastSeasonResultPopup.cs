/*
 * Abstract base for last-season result popups: it holds the shared emblem, score, team, profile
 * and button references, and its virtual OpenPopup activates the object and plays the open sound.
 */
using UnityEngine;

public abstract class LastSeasonResultPopup : MonoBehaviour
{
    public UISprite     myEmblemSprite;
    public UILabel      myScoreLabel;
    public UILabel      myTeamNameLabel;
    public UITexture    myProfileTexture;
    public UIButton     boastButton;
    public UIButton     nextButton;
    public UIButton     okButton;

    public virtual void OpenPopup()
    {
        gameObject.SetActive( true );

        // 윈도우 열리는 사운드 재생
        SoundManager.Instance.PlaySound( GAME_SOUND_ID.SOUND_ENUM.DLG_OPEN, 0.0f, 1f, false, 0.0f );
    }
}
