/*
 * Shows a friend list popup near a given point. OpenPopup activates it, resets the list's scroll
 * position, clamps x, raises y by popupPositionY_Upward, plays the open sound and passes the list
 * to the grid; a touch or exit hides it.
 */
using UnityEngine;
using System.Collections.Generic;

public class KatalkFriendsPopup : MonoBehaviour
{
	public GameObject  katalkFriendGrid;
	public GameObject  katalkListPanel;

    public static float popupPositionY_Upward = 5.0f;
    public static float LEFT_LIMIT  = -250.0f;
    public static float RIGHT_LIMIT = 250.0f;

    // Use this for initialization
    void Start () 
	{       
	}


    // Update is called once per frame
	void Update () 
	{
	}

    public void OpenPopup( Vector3 basicPos, Vector3 pos, ref List<GameManager.MyFriendInfo> friendList )
    {
        // 활성화 시킨다
        gameObject.SetActive( true );
        katalkListPanel.GetComponent<UIDraggablePanel>().ResetPosition();
        
        // Clamps x into [LEFT_LIMIT, RIGHT_LIMIT]: -300 becomes -250, 400 becomes 250 and 100
        // stays 100.
        if( pos.x < LEFT_LIMIT )
        {
            pos.x = LEFT_LIMIT;
        }

        if( pos.x > RIGHT_LIMIT )
        {
            pos.x = RIGHT_LIMIT;
        }

        // z keeps the current local value, so only x and y move; y ends up 5 above pos.y by
        // default.
        gameObject.transform.localPosition = new Vector3( pos.x, pos.y + popupPositionY_Upward, gameObject.transform.localPosition.z );

        // 윈도우 열리는 사운드 재생
        SoundManager.Instance.PlaySound( GAME_SOUND_ID.SOUND_ENUM.DLG_OPEN, 0.0f, 1f, false, 0.0f );

        katalkFriendGrid.GetComponent<FriendGrid>().SetFriendList( ref friendList );
	}
	
    private void onClick_Exit()
    {
        gameObject.SetActive(false);
    }

	private void OnJustTouch()
	{
		onClick_Exit();
	}
}
