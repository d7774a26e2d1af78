/*
 * Shows one World Cup item with its name, count and icon, filled from direct values or from an
 * item code's mask-material data. It keeps its code and count so later adds and subtractions
 * update the count label.
 */
using UnityEngine;

public class WorldCupItem : MonoBehaviour 
{
	public UILabel		label_Count;
	public UILabel		label_Name;
	public UISprite		spr_Item;

	public int 			m_nCode = 0;
	public int 			m_nCount = 0;

	void Start () 
	{
		
	}

	void Update () 
	{
		
	}

	public void SetItem( string name, int count, string image )
	{
		label_Name.text  = string.Format( "{0}", name );
		label_Count.text = string.Format( "{0}", count );
		spr_Item.spriteName = image;
	}

	/// <summary>
	/// Loads the icon atlas from the DynamicETC folder named by the material's atlas name.
	/// </summary>
	public void SetItem( int code, int count )
	{
		GameManager.ItemMaskMaterial itemMask = GameManager.Instance.GetMaskMaterial( code );
        m_nCode = code;
        m_nCount = count;
        
        label_Name.text = string.Format("{0}", itemMask.name);
        label_Count.text = string.Format("{0}", count);

		string ABPath = string.Format( "Graphic/UI/DynamicLoad/DynamicETC/{0}", itemMask.atlas_name );	

		GameObject obj = Resource.Load<GameObject>( ABPath );

		UIAtlas atlas = obj.GetComponent<UIAtlas>();
		spr_Item.atlas = atlas;
		spr_Item.spriteName = itemMask.item_image_name;
	}

	public void AddItem( int code, int count )
	{
		// Counts are added only when the code matches this item's code.
		if( code == GetItemCode() )
			AddCount( count );
	}

	public int GetItemCode()
	{
		return m_nCode;
	}

	public void AddCount( int count )
	{
		SetCount( m_nCount + count );
	}

	public void SetCount( int count )
	{
        m_nCount = count;
        label_Count.text = string.Format("{0}", m_nCount);
	}

	public void MinusCount( int count )
	{
		// Subtracting more than the current count floors the count at 0.
		SetCount( (m_nCount - count) < 0 ? 0 : (m_nCount - count) );
	}
}
