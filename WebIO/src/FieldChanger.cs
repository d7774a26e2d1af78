/*
 * Reskins the playing-field sprites at play start. Start finds the scene's field, sign and logo
 * sprites by object name, and InitMapSprite acts only in single minimap mode. It picks a
 * collection path and logo name from GameManager flags, loads that collection into fieldCollection
 * and applies it to the four field panels and the logo. It then takes signCollection from the
 * first sign sprite's existing collection for the side panels and ad covers. The Apply methods
 * return early while their collection is null, so loading must come first.
 */
using UnityEngine;
using System;
using System.IO;

[ExecuteInEditMode]
public class FieldChanger : MonoBehaviour {
	
	public static string defaultFieldCollectionName = "DummyField/DummyField";
	
	private tk2dSprite fieldLeftSprite;
	private tk2dSprite fieldRightSprite;
	private tk2dSprite fieldBottomLeftSprite;
	private tk2dSprite fieldBottomRightSprite;
	private tk2dSprite fieldSign1Sprite;
	private tk2dSprite fieldSign2Sprite;
	private tk2dSprite fieldLogoSprite;
	
	/// <summary>
	/// Set at runtime and not saved with the scene; null means no field atlas is loaded yet.
	/// </summary>
	[System.NonSerialized]
	public tk2dSpriteCollectionData fieldCollection = null;
	
	[System.NonSerialized]
	public tk2dSpriteCollectionData signCollection = null;
	
	/// <summary>
	/// Each named object must exist and be active, because GameObject.Find returns null otherwise
	/// and the GetComponent call would then throw.
	/// </summary>
	void Start() {
		fieldLeftSprite = GameObject.Find("field_left").GetComponent<tk2dSprite>();
		fieldRightSprite = GameObject.Find("field_right").GetComponent<tk2dSprite>();
		fieldLogoSprite = GameObject.Find("field_logo").GetComponent<tk2dSprite>();
		fieldBottomLeftSprite = GameObject.Find("field_bottom_left").GetComponent<tk2dSprite>();
		fieldBottomRightSprite = GameObject.Find("field_bottom_right").GetComponent<tk2dSprite>();
		fieldSign1Sprite = GameObject.Find("field_sign1").GetComponent<tk2dSprite>();
		fieldSign2Sprite = GameObject.Find("field_sign2").GetComponent<tk2dSprite>();
		
		// Because of ExecuteInEditMode, Start also runs in the editor, where only the references
		// are cached and no sprites are swapped.
		if ( Application.isPlaying ) {
			InitMapSprite();
		}
	}
	
	private void InitMapSprite() {
		if ( GameManager.Instance.gameMode != GameManager.GameMode.SINGLE_MINIMAP_MODE ) {
			return;
		}
		
		InitializeField();
		
		// Sign and ad art reuse whatever collection the first sign sprite already has, so no
		// separate atlas is loaded for them.
		if (fieldSign1Sprite != null) {
			signCollection = fieldSign1Sprite.Collection;
		} else {
			signCollection = null;
		}
		ApplySidePanelSprites();
		ApplyAdSprites();
	}
	
	private void InitializeField() {
		// The logo starts hidden and is shown again only when a non-empty logo name is applied.
		fieldLogoSprite.gameObject.SetActive(false);
		
		// デフォルト
		string spriteCollectionPath = "Special_BaseMap/Special_BaseMap";
		// ロゴ名。グループ化してるので、タイル化してない。どれかの画像を指定すると良い。
		string logoName = string.Empty;
		
		// Only the first true flag in this chain is used. Special and collabo modes keep the
		// default path when the table entry is missing or its path is empty. League and cup modes
		// copy the path even if it is empty, and LoadFieldCollection then rejects it.
		if ( GameManager.Instance.specialModeGame ) {
			GameManager.SpecialStage specialStage = GameManager.Instance.GetSpecialStageTable(GameManager.Instance.specialModeStageIndex.v);
			if ( specialStage != null && specialStage.spriteCollectionPath != string.Empty ) {
				spriteCollectionPath = specialStage.spriteCollectionPath;
				logoName = specialStage.logoName;
			}
		} else if (GameManager.Instance.worldcupModeGame) {
			spriteCollectionPath = "Worldcup01_BrazilMap/Worldcup01_BrazilMap";
			logoName = "Grass_Field_logo_brazil";
		} else if ( GameManager.Instance.collaboMonsterGame || GameManager.Instance.collaboAnimationGame ) {
			GameManager.CollaboTeamTable collaboTeamTableData = GameManager.Instance.GetCollaboTeamTable(GameManager.Instance.collaboTeamIndex);
			if ( collaboTeamTableData != null && collaboTeamTableData.spriteCollectionPath != string.Empty ) {
				spriteCollectionPath = collaboTeamTableData.spriteCollectionPath;
				logoName = collaboTeamTableData.logoName;
			}
		} else if (GameManager.Instance.IsSingleLeagueGameMode()) {
			GameManager.SingleLeagueTeamTable singleLeagueTeamTableData = GameManager.Instance.GetSingleLeagueTeamTable(GameManager.Instance.singleLeagueEnemyTeamIndex);
			if ( singleLeagueTeamTableData != null ) {
				spriteCollectionPath = singleLeagueTeamTableData.fieldSpriteCollectionPath;
				logoName = string.Empty;
			}
		} else if (GameManager.Instance.cupModeGame) {
			GameManager.CupTeamTable cupTeamTableData = GameManager.Instance.GetCupTeamTable(GameManager.Instance.cupModeEnemyTeamIndex);
			if ( cupTeamTableData != null ) {
				spriteCollectionPath = cupTeamTableData.fieldSpriteCollectionPath;
				logoName = string.Empty;
			}	
		} else if(GameManager.Instance.friendlyModeGame) {
            spriteCollectionPath = "Special_BaseMap/Special_BaseMap";
            logoName = string.Empty;
		}
		
		// On failure the field sprites keep their current art, and the logo stays hidden.
		if ( !LoadFieldCollection(spriteCollectionPath) ) {
			return;
		}
		ApplyFieldSprites(360f);
		ApplyFieldLogoSprite(logoName);
	}
	
	
	public bool LoadFieldCollection( string fieldCollectionName ) {
		if (string.IsNullOrEmpty(fieldCollectionName) == true) {
			return false;
		}
		
		// "Special_BaseMap/Special_BaseMap" becomes
		// "Graphic/2DAtlas/Special_BaseMap/Special_BaseMap", with no extra separator because the
		// prefix already ends in '/'.
		fieldCollectionName = Path.Combine("Graphic/2DAtlas/", fieldCollectionName);
		
		GameObject fieldCollectionGameObject = Resource.Load<GameObject>(fieldCollectionName);
		
		if ( fieldCollectionGameObject == null ) {
			return false;
		}
		
		// Returns true even when the prefab lacks the component; fieldCollection is then null and
		// ApplyFieldSprites does nothing.
		fieldCollection = fieldCollectionGameObject.GetComponent<tk2dSpriteCollectionData>();
		
		return true;
	}
		
	
	public void ApplyFieldSprites( float scaleFactor ) {
		if ( fieldCollection == null ) {
			return;
		}
		
		fieldLeftSprite.SwitchCollectionAndSprite(fieldCollection, "Grass_Field");
		fieldRightSprite.SwitchCollectionAndSprite(fieldCollection, "Grass_Field");
		fieldBottomLeftSprite.SwitchCollectionAndSprite(fieldCollection, "Grass_Field_bottom01");
		fieldBottomRightSprite.SwitchCollectionAndSprite(fieldCollection, "Grass_Field_bottom02");
		
		// Both halves use the same "Grass_Field" sprite, and the right half is mirrored by a
		// negative x scale. With 360 it becomes (-360, 360, 360).
		fieldLeftSprite.scale = scaleFactor * new Vector3( 1.0f, 1.0f,  1.0f);
		fieldRightSprite.scale = scaleFactor * new Vector3(-1.0f, 1.0f,  1.0f);
		fieldBottomLeftSprite.scale  = scaleFactor * new Vector3( 1.0f, 1.0f, 1.0f);
		fieldBottomRightSprite.scale = scaleFactor * new Vector3( 1.0f, 1.0f, 1.0f);
	}
	
	
	private void ApplyFieldLogoSprite( string logoName ) {
		if ( string.IsNullOrEmpty(logoName) ) {
			return;
		}
		fieldLogoSprite.gameObject.SetActive(true);
		// The logo sprite must be in the same atlas as the field, since it is looked up in
		// fieldCollection.
		fieldLogoSprite.SwitchCollectionAndSprite(fieldCollection, logoName);
	}
	
	
	public void ApplySidePanelSprites() {
		// 背景
		if ( signCollection == null ) {
			return;
		}	
		fieldSign1Sprite.SwitchCollectionAndSprite(signCollection, "single_sing01");
		fieldSign2Sprite.SwitchCollectionAndSprite(signCollection, "single_sing02");
	}
	
	public void ApplyAdSprites() {
		// 広告
		Action< string, string > setupSprite = (string objName, string spriteName) => {
			// Once an ad object has been hidden, a later call cannot find it again, because
			// GameObject.Find skips inactive objects.
			GameObject ad = GameObject.Find(objName);
			if ( !ad )
				return;
				
			//　nullの場合は非表示
			if ( signCollection == null ) {
				ad.SetActive(false);
				return;
			}
			
			//　文字が空なら非表示
			if ( string.IsNullOrEmpty(spriteName) ) {
				ad.SetActive(false);
				return;
			}
			
			tk2dSprite sprite = ad.GetComponent<tk2dSprite>();
			if ( !sprite )
				return;
			
			sprite.SwitchCollectionAndSprite(signCollection, spriteName);			
		};
		
		setupSprite("sign_cover1", GameManager.Instance.signSpriteName1);
		setupSprite("sign_cover2", GameManager.Instance.signSpriteName2);
		setupSprite("sign_cover3", GameManager.Instance.signSpriteName3);
		setupSprite("sign_cover4", GameManager.Instance.signSpriteName4);
	}
}
