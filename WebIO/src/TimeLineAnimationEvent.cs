/*
 * Loads a setup effect under parentObj and keeps it hidden until ShowEffect plays its animation
 * and adds a card to timeLineDock. Update hides the effect again once that animation stops. The
 * other public methods play numbered sounds or forward card-effect and resume calls to the cut-in
 * player held by EventManager.
 */
using UnityEngine;

public class TimeLineAnimationEvent : MonoBehaviour {

	public TimeLineDock timeLineDock;
	public GameObject parentObj;
	private GameObject effectObj;
	
	// Use this for initialization
	void Start () {
		// If this load gives null, effectObj stays null, and both Update and ShowEffect then do
		// nothing.
		GameObject effectPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/CardPack_Setup_EF");
		if(effectPrefab != null)
		{
			effectObj = Instantiate(effectPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			effectObj.transform.parent = parentObj.transform;
			// The local values are set after parenting, so the 2.5 scale and zero position are
			// relative to parentObj.
			effectObj.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
			effectObj.transform.localPosition = Vector3.zero;
			effectObj.transform.localRotation = Quaternion.identity;
			effectObj.SetActive(false);
		}
	}
	
	void Update () 
	{
		// This check runs every frame, so the effect stays active only while its animation is
		// playing.
		if (effectObj != null && !effectObj.animation.isPlaying) 
		{
			effectObj.SetActive(false);
		}
	}

	public void ShowEffect()
	{
		if(effectObj == null || effectObj.animation == null)
			return;

		effectObj.SetActive(true);
		// Stopping first makes a call during playback restart the animation from the beginning.
		if(effectObj.animation.isPlaying)
		{
			effectObj.animation.Stop();
		}
		effectObj.animation.Play();
		// The last argument is true whenever cutinPotentialSpriteName is not empty.
		timeLineDock.InsertNewCard(CutinPlayer.cutinMyPlayer, CutinPlayer.cutinText, CutinPlayer.cutinPotentialSpriteName != string.Empty);
		// Only these three successful action types play a sound here.
		if(EventManager.Instance.cutinPlayer.lastActionType == CutinPlayer.ActionType.BREAKTHROUGH_SUCCESS)
			SoundManager.Instance.PlaySound(1058);
		else if(EventManager.Instance.cutinPlayer.lastActionType == CutinPlayer.ActionType.PRESS_SUCCESS)
			SoundManager.Instance.PlaySound(1059);
		else if(EventManager.Instance.cutinPlayer.lastActionType == CutinPlayer.ActionType.TACKLE_SUCCESS)
			SoundManager.Instance.PlaySound(1060);

	}

	public void ResumeTime()
	{
		EventManager.Instance.cutinPlayer.ResumeTimePotentailAnim();

		PotentialManager.Instance.ShowAllSaveEffect(true);
	}

	public void CrashCardTime()
	{
		SoundManager.Instance.PlaySound(1057);
	}

	public void RareCutinTime()
	{
		SoundManager.Instance.PlaySound(1064);
	}

	public void EliteCutinTime()
	{
		SoundManager.Instance.PlaySound(1065);
	}

	public void MasterCutinTime()
	{
		SoundManager.Instance.PlaySound(1066);
	}

	public void LegendCutinTime()
	{
		SoundManager.Instance.PlaySound(1067);
	}
	
	public void ShowLeftPlayerCardEffect()
	{
		EventManager.Instance.cutinPlayer.ShowLeftPlayerCardEffect();
	}

	public void HideLeftPlayerCardEffect()
	{
		EventManager.Instance.cutinPlayer.HideLeftPlayerCardEffect();
	}

	public void ShowRightPlayerCardEffect()
	{
		EventManager.Instance.cutinPlayer.ShowRightPlayerCardEffect();
	}

	public void HideRightPlayerCardEffect()
	{
		EventManager.Instance.cutinPlayer.HideRightPlayerCardEffect();
	}
}
