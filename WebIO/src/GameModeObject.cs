/*
 * Drives one lobby game-mode button: it enables it, or greys it out behind a lock overlay with
 * text. It can also show a small label effect on the button and play an unlock animation whose
 * effect object is made on first use and kept under the button.
 */
using UnityEngine;


public class GameModeObject : MonoBehaviour
{
	public enum STATE
	{
		LOCK,
		UNLOCK_ANI,
		CLICKED, 
	}
	public enum TYPE
	{
		TOURNAMENT,
		FREINDLY_MODE,
		BATTLE_LEAGUE,
		SPECIAL_LEAGUE,
	}

	[SerializeField]
	GameModeObject.TYPE mType;

	public STATE state;
	public UIButton btn;
	public UILabel btnTxt;
	public GameObject lockObj;
	public UILabel lockTxt;
	Transform newEffectTransform = null;
	GameObject unlockEffectPrefab = null;
	
	public GameModeObject.TYPE type { get{ return mType; } }
	/// <summary>
	/// Gives the type's position in the enum, so TOURNAMENT yields 0 and BATTLE_LEAGUE yields 2.
	/// </summary>
	public int unlockCount { get{ return (int)mType; } }
	
	public void OpenButton()
	{
		btn.isEnabled = true;
		btnTxt.color = new Color( 1.0f, 1.0f, 1.0f );
		lockObj.SetActive( false );
	}
	
	public void LockButton( string lockText )
	{
		btn.isEnabled = false;
		btnTxt.color = new Color( 0.5f, 0.5f, 0.5f );
		lockObj.SetActive( true );
		lockTxt.text = lockText;
	}

	public void AttachNewEffect()
	{
		// Kept so DetachNewEffect removes the label from the same transform; call this first.
		newEffectTransform = btn.transform;
		Vector3 offsetScale = Vector3.one * 0.6f;
		Vector3 offsetPosition = new Vector3( 70, 140 );
		LabelEffect.AttachLabel( newEffectTransform, LabelEffect.LabelAnimation.NewMini, offsetScale, offsetPosition );
	}

	public void DetachNewEffect()
	{
		LabelEffect.DetachLabel( newEffectTransform );
	}

	public void AnimateUnlockEffect()
	{
		// The effect is created once and parented to the button; later calls only reactivate and
		// replay it.
		if( unlockEffectPrefab == null )
		{
			GameObject prefab = Resource.Load<GameObject>( "Graphic/Effect/Prefab/Lobby_LockOpen_EF" );
			if( prefab != null )
			{
				unlockEffectPrefab = Instantiate( prefab ) as GameObject;
				unlockEffectPrefab.transform.parent = btn.transform;
				unlockEffectPrefab.transform.localPosition = new Vector3( -9, 15, -200 );
				unlockEffectPrefab.transform.localScale = new Vector3( 1.5f, 1.5f, 1 );
			}
		}

		unlockEffectPrefab.SetActive( true );
		Animator anim = unlockEffectPrefab.GetComponent<Animator>();
		anim.Play("Lobby_LockOpen_EF");
		SoundManager.Instance.PlaySound( 1395, 0, 1, false, 0, null );
	}

	public void HideUnlockEffect()
	{
		// Does nothing if AnimateUnlockEffect never created the effect.
		if( unlockEffectPrefab != null )
		{
			unlockEffectPrefab.SetActive( false );
		}
	}
}
