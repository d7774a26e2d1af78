/*
 * Sound hooks for end-of-game animation events: Star counts its calls and plays the star sound
 * only while the count stays within the summed mission values, and Card always plays its sound.
 */
using UnityEngine;

[AddComponentMenu("EVENT/CupEndAnimationEvent")]
public class CupEndAnimationEvent : MonoBehaviour
{
	int StarSoundPlay = 0;
	
	public void Star()
	{
		int MissionCount = GameManager.Instance.m_nSchedule.m_nMission1 + GameManager.Instance.m_nSchedule.m_nMission2 + GameManager.Instance.m_nSchedule.m_nMission3;
		
		StarSoundPlay++;
		Debug.LogError("Star");
		if(MissionCount>=StarSoundPlay)
			SoundManager.Instance.PlaySound( SoundPackage.Sound.EndOfGame_Star );
	}
	
	public void Card()
	{
		Debug.LogError("Card");
		SoundManager.Instance.PlaySound( SoundPackage.Sound.EndOfGame_Card );
	}
}
