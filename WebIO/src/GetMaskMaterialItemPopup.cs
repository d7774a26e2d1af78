/*
 * Shows one to three mask materials in a centred row. Each sprite comes from an atlas prefab named
 * by that material's data.
 */
using UnityEngine;

public class GetMaskMaterialItemPopup : MonoBehaviour 
{
	public MaskItemObject itemobject;
	int PopupCount;
	public UIPanel[] Material_Panel;
	public UISprite[] Material_Sprite;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	/// <summary>
	/// count must be between 1 and 3 and within maskIndex and both panel arrays. Panels from count
	/// up to the third are hidden.
	/// </summary>
	public void Open(int[] maskIndex, int count)
	{
		for ( int i = 0; i < count; i++) 
		{
			GameManager.ItemMaskMaterial matreial_info = GameManager.Instance.GetMaskMaterial(maskIndex[i]);

			// The atlas is loaded from a Resources path built from the material's atlas name, and
			// the sprite is chosen by the material's image name.
			GameObject PopupAtlas = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicETC/" + matreial_info.atlas_name);
			UIAtlas Item_Material_Atlas = PopupAtlas.GetComponent<UIAtlas>();

			Material_Panel[i].gameObject.SetActive(true);
			Material_Sprite[i].atlas = Item_Material_Atlas;
			Material_Sprite[i].spriteName = matreial_info.item_image_name;
			
		}
		for( int i = count; i < 3; i++)
		{
			Material_Panel[i].gameObject.SetActive(false);
		}
		// Positions sit at height 125 and are symmetric about x 0: one panel at 0, two at 95 and
		// -95, three at -170, 0 and 170.
		if( count == 1)
		{
			Material_Panel[0].transform.localPosition = new Vector3( 0, 125, 0);

		}
		else if( count == 2)
		{
			Material_Panel[0].transform.localPosition = new Vector3( 95, 125, 0);
			Material_Panel[1].transform.localPosition = new Vector3( -95, 125, 0);
		}
		else if( count == 3)
		{
			Material_Panel[0].transform.localPosition = new Vector3( -170, 125, 0);
			Material_Panel[1].transform.localPosition = new Vector3( 0, 125, 0);
			Material_Panel[2].transform.localPosition = new Vector3( 170, 125, 0);
		}
	}

	void SubmitButtonDown()
	{
		gameObject.SetActive(false);
	}
}
