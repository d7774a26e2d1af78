/*
 * Dresses a player figure made of UI sprites. MakePlayer applies the uniform, face, shoes and skin
 * in turn. ChangeUniform picks colours and a pattern index from a uniform card according to
 * UniformType, falling back to the default uniform deck card, and passes them to the colour and
 * pattern setters. ChangePattern shows at most one pattern sprite and decides the logo separately.
 * FlipX does nothing.
 */
using UnityEngine;

public class RepresentPlayerObject : MonoBehaviour
{
	public const string PREFAB_PATH = "Prefabs/RepresentPlayerObject";
	
    public enum UniformType
    {
        HOME_PLAYER,
        HOME_GOALKEEPER,
        AWAY_PLAYER,
        AWAY_GOALKEEPER,
    }
    
	public UISprite uniformPantsSprite;
	public UISprite uniformShirtsSocksSprite;
	public UISprite shoesSprite;
	public UISprite faceSprite;
	public UISprite uniformLogo;

	public UISprite Arms;
	public UISprite Knees;
	public UISprite Shadow;
	
	public UISprite[] uniformPatternSprite = new UISprite[4];
	
	/// <summary>
	/// The shoe sprite used when MakePlayer gets no shoes card.
	/// </summary>
	string baseShoesSpriteName = "uniform_character_shoes_s0000";

	public void MakePlayer(string faceName, bool bEquipMask, GameManager.ItemUniformCard uniformCardTable, UniformType uniformType, GameManager.ItemShoesCard shoesCardTable, string skinName)
	{
		ChangeUniform(uniformCardTable, uniformType);
		ChangeFace(faceName, bEquipMask);
		
		ChangeShoes(shoesCardTable != null ? shoesCardTable.spriteName : baseShoesSpriteName);
		ChangeBodySkinColor(skinName);
	}
	
	public void ChangeUniform(GameManager.ItemUniformCard uniformCardTable, UniformType uniformType)
	{
		if(uniformCardTable == null)
		{
			// A null card falls back to the default deck card. If that lookup also returns null,
			// the figure is left unchanged.
			uniformCardTable = GameManager.Instance.GetItemUniformCard(GameManager.Instance.myDefaultUniformDeckCode.v);
			if(uniformCardTable == null)
			{
				return;
			}
		}
		
		Color shirtsColor = Color.white;
		Color pantsColor = Color.white;
		Color patternColor = Color.white;
		// -1 means no pattern, and the value stays -1 when the card's pattern value is not
		// recognised.
		int pattern = -1;
		
		if(uniformType == UniformType.HOME_PLAYER)
		{
			// Each colour takes its red, green and blue from the vector's x, y and z, with alpha
			// fixed at 1.
			shirtsColor = new Color(uniformCardTable.homeTop.x, uniformCardTable.homeTop.y, uniformCardTable.homeTop.z, 1.0f);
			pantsColor = new Color(uniformCardTable.homeBottom.x, uniformCardTable.homeBottom.y, uniformCardTable.homeBottom.z, 1.0f);
			patternColor = new Color(uniformCardTable.patternHomeTop.x, uniformCardTable.patternHomeTop.y, uniformCardTable.patternHomeTop.z, 1.0f);
			
			// Pattern values 0 and 1 mean no pattern, and values 2 to 5 map to sprite indices 0 to
			// 3. For example, homePattern 4 shows uniformPatternSprite[2]. The three branches
			// below use the same mapping.
			switch(uniformCardTable.homePattern)
			{
			case 0:
			case 1: pattern = -1; break;
			case 2: pattern = 0; break;
			case 3: pattern = 1; break;
			case 4: pattern = 2; break;
			case 5: pattern = 3; break;
			}
		}
		else if(uniformType == UniformType.HOME_GOALKEEPER)
		{
			shirtsColor = new Color(uniformCardTable.homeKeeperTop.x, uniformCardTable.homeKeeperTop.y, uniformCardTable.homeKeeperTop.z, 1.0f);
			pantsColor = new Color(uniformCardTable.homeKeeperBottom.x, uniformCardTable.homeKeeperBottom.y, uniformCardTable.homeKeeperBottom.z, 1.0f);
			patternColor = new Color(uniformCardTable.patternHomeKeeperTop.x, uniformCardTable.patternHomeKeeperTop.y, uniformCardTable.patternHomeKeeperTop.z, 1.0f);
			
			switch(uniformCardTable.homeKeeperPattern)
			{
			case 0:
			case 1: pattern = -1; break;
			case 2: pattern = 0; break;
			case 3: pattern = 1; break;
			case 4: pattern = 2; break;
			case 5: pattern = 3; break;
			}
		}
		else if(uniformType == UniformType.AWAY_PLAYER)
		{
			shirtsColor = new Color(uniformCardTable.awayTop.x, uniformCardTable.awayTop.y, uniformCardTable.awayTop.z, 1.0f);
			pantsColor = new Color(uniformCardTable.awayBottom.x, uniformCardTable.awayBottom.y, uniformCardTable.awayBottom.z, 1.0f);
			patternColor = new Color(uniformCardTable.patternAwayTop.x, uniformCardTable.patternAwayTop.y, uniformCardTable.patternAwayTop.z, 1.0f);
			
			switch(uniformCardTable.awayPattern)
			{
			case 0:
			case 1: pattern = -1; break;
			case 2: pattern = 0; break;
			case 3: pattern = 1; break;
			case 4: pattern = 2; break;
			case 5: pattern = 3; break;
			}
		}
		else if(uniformType == UniformType.AWAY_GOALKEEPER)
		{
			shirtsColor = new Color(uniformCardTable.awayKeeperTop.x, uniformCardTable.awayKeeperTop.y, uniformCardTable.awayKeeperTop.z, 1.0f);
			pantsColor = new Color(uniformCardTable.awayKeeperBottom.x, uniformCardTable.awayKeeperBottom.y, uniformCardTable.awayKeeperBottom.z, 1.0f);
			patternColor = new Color(uniformCardTable.patternAwayKeeperTop.x, uniformCardTable.patternAwayKeeperTop.y, uniformCardTable.patternAwayKeeperTop.z, 1.0f);
			
			switch(uniformCardTable.awayKeeperPattern)
			{
			case 0:
			case 1: pattern = -1; break;
			case 2: pattern = 0; break;
			case 3: pattern = 1; break;
			case 4: pattern = 2; break;
			case 5: pattern = 3; break;
			}
		}
		
		ChangePantsColor(pantsColor);
		ChangeShirtsColor(shirtsColor);
		
		ChangePattern(pattern, patternColor, uniformCardTable.logoSpriteName);
	}
	
	public void ChangeFace(string faceNumber, bool bEquipMask)
	{
		// Loads a prefab from the face path and uses its UIAtlas. If either the prefab or the
		// atlas is missing, the face stays as it was.
		GameObject prefab_card = Resource.Load<GameObject>(GameManager.Instance.GetFaceSpritePath(faceNumber));
		
		if(prefab_card != null)
		{
			UIAtlas faceAtlas = prefab_card.GetComponent<UIAtlas>();
			if(faceAtlas != null)
			{
				faceSprite.atlas = faceAtlas;
				// The sprite name is the face name with "_C" appended.
				faceSprite.spriteName = faceNumber + "_C";
				faceSprite.MakePixelPerfect();
				
				// A masked face is placed at a different offset, and the shadow is hidden.
				if(bEquipMask)
				{
					faceSprite.transform.localPosition = new Vector3(-6f, 150f, faceSprite.transform.localPosition.z);
					Shadow.gameObject.SetActive(false);
				}
				else
				{
					faceSprite.transform.localPosition = new Vector3(1f, 146f, faceSprite.transform.localPosition.z);
					Shadow.gameObject.SetActive(true);
				}
			}
		}
	}
	
	public void ChangePantsColor(Color color)
	{
		uniformPantsSprite.color = color;
	}
	
	public void ChangeShirtsColor(Color color)
	{
		uniformShirtsSocksSprite.color = color;
	}

	public void ChangeBodySkinColor(string skinName)
	{
		// Only "white" and "black" are recognised. Any other name leaves the arm and knee sprites
		// unchanged.
		if( skinName == "white" )
		{
			if( Arms != null )
				Arms.spriteName = "uniform_character_skin_arm";
			
			if( Knees != null )
				Knees.spriteName = "uniform_character_skin_leg";
		}
		else if( skinName == "black" )
		{
			if( Arms != null )
				Arms.spriteName = "uniform_character_skin_arm2";
			
			if( Knees != null )
				Knees.spriteName = "uniform_character_skin_leg2";
		}
	}
	
	public void ChangePattern(int patternIndex, Color color, string logoSpriteName)
	{
		// For a valid index, only that sprite is shown and tinted and the rest are hidden. The
		// logo is hidden here but may be turned back on below.
		if(patternIndex >= 0 && patternIndex < uniformPatternSprite.Length)
		{
			for(int i=0; i<uniformPatternSprite.Length; i++)
			{
				if(uniformPatternSprite[i] != null)
				{
					if(i == patternIndex)
					{
						uniformPatternSprite[i].gameObject.SetActive(true);
						uniformPatternSprite[i].color = color;
					}
					else
					{
						uniformPatternSprite[i].gameObject.SetActive(false);
					}
				}
			}
			
			uniformLogo.gameObject.SetActive(false);
		}
		else
		{
			// An index of -1 or out of range hides every pattern sprite.
			for(int i=0; i<uniformPatternSprite.Length; i++)
			{
				if(uniformPatternSprite[i] != null)
				{
					uniformPatternSprite[i].gameObject.SetActive(false);
				}
			}
		}
		
		// The logo shows whenever its name is neither empty nor "0", whatever the pattern outcome
		// above.
		if(logoSpriteName != string.Empty && logoSpriteName != "0")
		{
			uniformLogo.spriteName = logoSpriteName;
			uniformLogo.MakePixelPerfect();
			uniformLogo.gameObject.SetActive(true);
		}
		else
		{
			uniformLogo.gameObject.SetActive(false);
		}
	}
	
	public void ChangeShoes(string shoesSpriteName)
	{
		shoesSprite.spriteName = shoesSpriteName;
	}
	
	/// <summary>
	/// Currently empty, so calling it has no effect.
	/// </summary>
	public void FlipX(bool bSet)
	{
	}
}
