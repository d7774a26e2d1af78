/*
 * Holds the sprite that MiniMapPlay scales to show a player's stamina.
 */
using UnityEngine;

public class staminaBar : MonoBehaviour {

	public tk2dSprite staminaSprite = null;

}
