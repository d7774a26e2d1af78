using UnityEngine;

/// <summary>
/// Small profile picture of the friend who lent a player in the special mode, shown over that
/// player's card or above the player on the pitch.
/// </summary>
public class MiniFriendIcon : MonoBehaviour
{
	public const string PREFAB_PATH = "Prefabs/SpecialMode/MiniFriendIcon";

	public UITexture profileTexture;

	private Transform mTrans;
	private string loadUrl = string.Empty;

	public Transform cachedTransform
	{
		get
		{
			if (mTrans == null)
				mTrans = transform;
			return mTrans;
		}
	}

	/// <summary>
	/// Makes the icon under parent from its prefab, or as a bare texture when the prefab is not
	/// there, and starts loading the picture when a url is given.
	/// </summary>
	public static MiniFriendIcon Attach(Transform parent, string url, Vector3 localPosition)
	{
		GameObject prefab = Resource.Load<GameObject>(PREFAB_PATH);
		GameObject obj;
		if (prefab != null)
		{
			obj = NGUITools.AddChild(parent.gameObject, prefab);
		}
		else
		{
			obj = new GameObject("MiniFriendIcon");
			obj.transform.parent = parent;
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation = Quaternion.identity;
		}
		obj.layer = parent.gameObject.layer;

		MiniFriendIcon icon = obj.GetComponent<MiniFriendIcon>();
		if (icon == null)
			icon = obj.AddComponent<MiniFriendIcon>();
		if (icon.profileTexture == null)
			icon.profileTexture = obj.GetComponent<UITexture>() != null ? obj.GetComponent<UITexture>() : obj.AddComponent<UITexture>();

		icon.cachedTransform.localPosition = localPosition;
		icon.UpdateTexture(url);
		return icon;
	}

	/// <summary>
	/// The default picture shows until the load answers; an empty url keeps it.
	/// </summary>
	public void UpdateTexture(string url)
	{
		if (profileTexture == null)
			return;

		profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
		loadUrl = url;
		if (string.IsNullOrEmpty(url) == false)
			KakaoImageManager.Instance.LoadImage(url, LoadProfileImage, url);
	}

	void LoadProfileImage(string param, Texture2D texture)
	{
		// A late answer for an icon that was destroyed or given another url is dropped.
		if (this == null || param != loadUrl)
			return;
		profileTexture.mainTexture = texture;
	}
}
