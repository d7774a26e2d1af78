/*
 * Fills one ranked friend entry: it looks up the emblem to pick the sprite, logs the sprite name,
 * and sets the name, score and photo texture.
 */
using UnityEngine;

public class RankedFriendObject : MonoBehaviour {
	
	public UISprite Emblem_Sprite;
	public UILabel Name_Label;
	public Texture2D Photo_Texture;
	public UISprite Rank_Sprite;
	public UILabel Score_Label;
	


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void SetInfo( int emblemIndex, string name, Texture2D profileTexture, int rank, int score )
	{
		// If the emblem index has no table entry, the sprite keeps its previous name.
		GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable( emblemIndex );
		if( emblem != null )
		{
			Emblem_Sprite.spriteName = "emblem_"+emblem.sprite_number.ToString();
		}
		
		Debug.Log( Emblem_Sprite.spriteName +"," +(emblem != null ? emblem.name : string.Empty) );
		
		Name_Label.text = name;
		
		Score_Label.text = score.ToString();
		
		Photo_Texture = profileTexture;
	}
}
