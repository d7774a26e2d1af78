/*
 * Shows one friend's profile picture: the shared base texture is set first, and a download
 * replaces it when a URL is given. Set(MyFriendInfo) passes an empty URL for non-public profiles,
 * so those keep the base texture.
 */
using UnityEngine;

public class KatalkFriend : MonoBehaviour {
	public UITexture katalk_Image;
	public UISprite image_Frame;
    // Use this for initialization
    void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    void OnDestroy()
    {
    }

    
    public void Set(Texture2D tex)
	{
		katalk_Image.mainTexture = tex;
	}
    public void Set(GameManager.MyFriendInfo info)
    {
        Set(info.bPublicProfileImage ? info.kakaoProfileImageURL : string.Empty);
    }
    public void Set(string katalkImageURL)
    {
		katalk_Image.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
		if(katalkImageURL != string.Empty)
			KakaoImageManager.Instance.LoadImage(katalkImageURL, LoadKatalkProfileTexture, string.Empty, true);
	}

	// 프로필 이미지 로드
	public void LoadKatalkProfileTexture(string param, Texture2D texture)
	{
		// Ignores callbacks that arrive after the component is destroyed.
		if(this == null)
			return;
		
		katalk_Image.mainTexture = texture;		
	}
	// 전우(?) 이미지 삭제
	public void DeleteKatalkProfileImage()
	{
		if(this == null)
			return;

		katalk_Image.mainTexture = null;
	}
}
