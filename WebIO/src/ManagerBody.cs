using UnityEngine;

/// <summary>
/// A manager drawn standing: face and uniform sprites from the manager card table, loaded the way
/// SetDeckBase loads the leader manager (face atlas path without its last two characters, the
/// uniform sprite from the team manager item atlas with its last letter turned into "B").
/// </summary>
public class ManagerBody : MonoBehaviour
{
	public UISprite faceSprite;
	public UISprite uniformSprite;
	public UILabel nameLabel;

	/// <summary>
	/// An unknown index leaves the body as it was.
	/// </summary>
	public void MakeBody(int managerIndex)
	{
		GameManager.ManagerCardTable manager = GameManager.Instance.GetManagerTableData(managerIndex);
		if (manager == null)
			return;

		if (nameLabel != null)
			nameLabel.text = manager.name;

		string facePath = GameManager.Instance.GetFaceSpritePath(manager.card_image_name);
		if (faceSprite != null && facePath.Length > 2)
		{
			GameObject faceAtlasObj = Resource.Load<GameObject>(facePath.Substring(0, facePath.Length - 2));
			if (faceAtlasObj != null && faceAtlasObj.GetComponent<UIAtlas>() != null)
			{
				faceSprite.atlas = faceAtlasObj.GetComponent<UIAtlas>();
				faceSprite.spriteName = manager.card_image_name;
				faceSprite.MakePixelPerfect();
			}
		}

		if (uniformSprite != null && string.IsNullOrEmpty(manager.uniform_image_name) == false)
		{
			GameObject uniformAtlasObj = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicTeamManager/Card_Item");
			if (uniformAtlasObj != null && uniformAtlasObj.GetComponent<UIAtlas>() != null)
			{
				uniformSprite.atlas = uniformAtlasObj.GetComponent<UIAtlas>();
				uniformSprite.spriteName = manager.uniform_image_name.Substring(0, manager.uniform_image_name.Length - 1) + "B";
				uniformSprite.color = Color.white;
			}
		}
	}

	/// <summary>
	/// Mirrors the whole body; only the sign of x changes, so repeated calls keep the size.
	/// </summary>
	public void FlipX(bool bFlip)
	{
		Vector3 scale = transform.localScale;
		scale.x = bFlip ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
		transform.localScale = scale;
	}
}
