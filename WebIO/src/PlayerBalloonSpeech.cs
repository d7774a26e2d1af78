/*
 * Shows a speech balloon above a player for three seconds. ShowText sets the label, widens the
 * background to fit the text and starts the timer. Update hides the balloon once the time passes
 * and otherwise keeps it following the player. UpdateBalloonPos places it by game mode: the single
 * minimap mode goes through the zoom camera, and the battle minimap mode uses the minimap position
 * with a fixed offset and also hides the balloon during cut-ins.
 */
using UnityEngine;

public class PlayerBalloonSpeech : MonoBehaviour
{
    public Player myPlayer;
    public GameObject objectParent;
    public UISprite bgSprite;
    public UILabel balloonLabel;

    /// <summary>
    /// Time at which the balloon hides; -1 means no balloon is pending, and Update then does
    /// nothing.
    /// </summary>
    float showBalloonTime = -1f;

	// Use this for initialization
	void Start ()
    {
	
	}

    // Update is called once per frame
    void Update()
    {
        // Once the deadline passes, the balloon hides and the timer resets; until then its
        // position is updated every frame.
        if (showBalloonTime >= 0f && showBalloonTime < Time.time)
        {
            showBalloonTime = -1f;
            objectParent.SetActive(false);
        }
        else if (showBalloonTime >= 0f)
        {
            UpdateBalloonPos();
        }
    }

    public void ShowText(string text)
    {
        objectParent.SetActive(true);

        balloonLabel.text = text;

        float LABEL_MARGIN_WIDTH = 58f;
        // The printed size is in units of the font size, so multiplying by size gives pixels.
        // Example: a width of 4 at size 20 gives 80, and the background x scale becomes 138.
        Vector2 textBound = balloonLabel.font.CalculatePrintedSize(balloonLabel.text, false, UIFont.SymbolStyle.None) * (float)balloonLabel.font.size;
        Vector3 scl = bgSprite.transform.localScale;
        scl.x = textBound.x + LABEL_MARGIN_WIDTH;
        bgSprite.transform.localScale = scl;

        UpdateBalloonPos();
        // The position is set before the timer starts so the balloon appears in place on the first
        // frame.
        showBalloonTime = Time.time + 3f;
    }

    public void HideText()
    {
        objectParent.SetActive(false);
        showBalloonTime = -1f;
    }

    private void UpdateBalloonPos()
    {
        if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
        {
            Vector3 playerPos = myPlayer.GetMiniPlayerObjPos(false);

            // Maps the player's z from -fieldHalfSizeZ..+fieldHalfSizeZ onto 0..1; z 0 gives 0.5
            // and a depth of 10.
            float normalized = (myPlayer.transform.localPosition.z + myPlayer.ball.fieldHalfSizeZ.v) / (myPlayer.ball.fieldHalfSizeZ.v * 2f);          // 선수의 normalized 값.

            float BALLOON_OFFSET_X = 30f;
            float BALLOON_OFFSET_Y = 30f;

            Vector3 playerPosScreen = myPlayer.GetMiniPlayerObjPos(false);
            playerPosScreen.z = 40f;
            playerPosScreen = GameManager.Instance.zoomCameraController.GetWorldToScreenPointByMiniObjPos(playerPosScreen);

            // Scale and offsets grow with ZoomCameraController.zoomValue so the balloon keeps its
            // size relative to the zoomed view.
            float scl = 0.3f * ZoomCameraController.zoomValue;
            objectParent.transform.localScale = new Vector3(scl, scl, 1f);
            transform.localPosition =  playerPosScreen + new Vector3(BALLOON_OFFSET_X * ZoomCameraController.zoomValue, BALLOON_OFFSET_Y * ZoomCameraController.zoomValue, normalized * 20f);
        }
        else if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
        {
            Vector3 playerPos = myPlayer.GetMiniPlayerObjPos(false);

            float normalized = (myPlayer.transform.localPosition.z + myPlayer.ball.fieldHalfSizeZ.v) / (myPlayer.ball.fieldHalfSizeZ.v * 2f);          // 선수의 normalized 값.
            playerPos.z = normalized * 20f;

            float BALLOON_OFFSET_X = 80f;
            float BALLOON_OFFSET_Y = 80f;

            transform.localPosition = playerPos + new Vector3(BALLOON_OFFSET_X, BALLOON_OFFSET_Y, 0f);
            objectParent.transform.localScale = Vector3.one;

            // The balloon is hidden while a cut-in plays and shown again afterwards, but only
            // while the timer runs, because this method is called only then.
            if (CutinPlayer.IsCutinPlaying())
            {
                if (objectParent.activeSelf)
                {
                    objectParent.SetActive(false);
                }
            }
            else
            {
                if (objectParent.activeSelf == false)
                {
                    objectParent.SetActive(true);
                }
            }
        }
    }
}
