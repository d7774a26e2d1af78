/*
 * Holds the finish-kick effect on a timed pause: FrameOneStop pauses the effect and records the
 * time, then Update resumes it with a sound once 1.5 seconds have passed. The other methods
 * trigger keeper, goalpost and sound reactions, or end the game.
 */
using UnityEngine;

public class Kicker_FinKick_EF : MonoBehaviour
{
	private float FrameOneStopTime;
	private float FrameOneElapsedTime;
	
	private bool bFrameOnStop;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(bFrameOnStop)
		{
			FrameOneElapsedTime = Time.time;
			// Example: stopped at 10.0, the effect resumes on the first frame after 11.5; clearing
			// the flag first keeps it from resuming again.
			if(FrameOneElapsedTime - FrameOneStopTime > 1.5f)
			{
				bFrameOnStop = false;
				MiniGame.Instance.PlayFinishKickEffect();
				SoundManager.Instance.PlaySound(1506);
			}
		}

	}
	
	void FrameOneStop()
	{
		FrameOneStopTime = Time.time;
		
		FrameOneElapsedTime = Time.time;
		
		bFrameOnStop = true;
		
		MiniGame.Instance.PauseFinishKickEffect();
		
		MiniGame.Instance.bFinishEffectEnd = false;
	}
	
	void Event1()
	{
		MiniGame.Instance.PlayKeeperFinishAnim();
		SoundManager.Instance.PlaySound(1512);
		
		MiniGame.Instance.PlayGoalPostDestroyAnimation();
		MiniGame_UI.Instance.UpdateKeeperEnergy();
		MiniGame.Instance.SetKeeperSprite(MiniGame.Instance.GetKeeperSpriteNameHit2());
	}
	
	void Event2()
	{
		SoundManager.Instance.PlaySound(1514);
	}
	
	void End()
	{
		// FrameOneStop clears this flag, so the game-over call is skipped only if other code has
		// set it to true since then.
		if(!MiniGame.Instance.bFinishEffectEnd)
		{
			MiniGame.Instance.GameOverProcess();
		}
	}
}
