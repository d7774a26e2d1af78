using UnityEngine;

public class NoticePopup : MonoBehaviour 
{
	public UILabel  noticeLabel;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

    public void OpenPopup(string notice)
    {
        gameObject.SetActive(true);

        // 윈도우 열리는 사운드 재생
        SoundManager.Instance.PlaySound( GAME_SOUND_ID.SOUND_ENUM.DLG_OPEN, 0.0f, 1f, false, 0.0f );

        // A null notice gives an empty label through Format instead of assigning null.
        noticeLabel.text = string.Format("{0}", notice);
    }

    // UI Object에 Function(이벤트) 형태로 붙이기 때문에 'on' 을 붙입니다.
    // 이 Prefab을 사용하는 어느 코드에서든 onClick_Ok를 사용할 수 있습니다.
    void onClick_Ok()
    {
        gameObject.SetActive(false);
    }
}
