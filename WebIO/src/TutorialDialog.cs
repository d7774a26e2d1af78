/*
 * Lays out and places a tutorial speech bubble made of a background, a portrait and a text label.
 * Assigning position switches between a compact top strip (MINI) and the full bubble with
 * portrait, then passes a fixed vertical offset through Tutorial's screen and space conversions to
 * set only the dialog's local y.
 */
using UnityEngine;

public class TutorialDialog : MonoBehaviour
{
	public enum Position { NONE = 0, TOP = 1, CENTER, BOTTOM, MINI = 100 }

	public Transform portraitTransform;
	public UISprite background;
	public UISprite portrait;
	public UILabel label;
	public UIAnchor anchor;

	private Position mPosition = Position.CENTER;

	/// <summary>
	/// Reads only the background, while the setter switches all three widgets together, including
	/// the portrait that the MINI layout turns off.
	/// </summary>
	public bool visible
	{
		get { return this.background.enabled; }
		set
		{
			this.label.enabled      =
			this.portrait.enabled   =
			this.background.enabled = value;
		}
	}

	public string text
	{
		get { return this.label.text; }
		set { this.label.text = value; }
	}

	public Position position 
	{
		get { return this.mPosition; }
		set
		{
			// Assigning the current value does nothing, so with the start value of CENTER the
			// prefab's own layout stays until a different position is set.
			if( value != this.position )
			{
				// NONE keeps the current layout, keeps the default offset of 1000 and skips the y
				// adjustment below.
				if( value != Position.NONE )
				{
					if( value == Position.MINI )
					{
						this.anchor.side = UIAnchor.Side.Top;
						this.portrait.enabled = false;
						this.label.pivot = UIWidget.Pivot.Center;
						this.label.transform.localPosition = new Vector3( 0, 0 );
						this.background.spriteName = "Top_Hud_Turorial_Mission";
						this.background.transform.localScale = new Vector3( 700, 100, 1 );
					}
					else
					{
						this.anchor.side = UIAnchor.Side.Center;
						this.portrait.enabled = true;
						this.label.pivot = UIWidget.Pivot.Left;
						this.label.transform.localPosition = new Vector3( -300, 10 );
						this.background.spriteName = "Turorial_BubbleHud";
						this.background.transform.localScale = new Vector3( 1280, 280, 1 );
					}
				}
				float posY = 1000;
				switch( value )
				{
					case Position.MINI:
						posY = -180;
						break;

					case Position.TOP:
						posY = 150;
						break;

					case Position.CENTER:
						posY = -20;
						break;

					case Position.BOTTOM:
						posY = -200;
						break;
				}
				
				Vector2 localPos = new Vector2( 0, posY );
				// For TOP, (0, 150) goes to screen space with the true flag, its y is adjusted
				// with index 0 and converted back; x is always set to 0.
				Vector2 screenPos = Tutorial.ConvertToScreenPos( localPos, true );
				switch( value )
				{
					case Position.MINI:
						screenPos = Tutorial.ConvertToScreenPos( localPos, false );
						Tutorial.ConvertTutorialYCoordinate( 0, ref screenPos.y );
						break;
					
					case Position.TOP:
						Tutorial.ConvertTutorialYCoordinate( 0, ref screenPos.y );
						break;

					case Position.CENTER:
						Tutorial.ConvertTutorialYCoordinate( 1, ref screenPos.y );
						break;

					case Position.BOTTOM:
						Tutorial.ConvertTutorialYCoordinate( 2, ref screenPos.y );
						break;
				}
				Vector2 spacePos = Tutorial.ConvertToSpacePos( screenPos );
				this.transform.localPosition = new Vector3( 0, spacePos.y, 0 );

				this.mPosition = value;
			}
		}
	}

	public void SetPortrait( int portraitNo )
	{
		// 0 is treated as 1; 1 to 6 use formatted names, e.g. 3 gives
		// "Turorial_Character03_370_330", 7 has its own name, and any other number leaves the
		// sprite unchanged.
		switch( portraitNo )
		{
			case 0 : portraitNo = 1; break;
		}

		if( 0 < portraitNo && portraitNo <= 6 )
		{
			this.portrait.spriteName = string.Format( "Turorial_Character{0:D2}_370_330", portraitNo );

		}
		else
		{
			switch( portraitNo )
			{
				case 7 : this.portrait.spriteName = "Turorial_Character07"; break;
			}
		}
	}

	void Awake()
	{
		this.mPosition = Position.CENTER;
	}
}
