/*
 * Turns an announcement type into a sound from the announcement table and records how long it
 * plays. In battle mode the table row only sets that time, and then TimeLineDock is asked to
 * announce. In single mode the sound is played directly, or both manual and auto variants are
 * queued on MultiGameManager in an unsettled multi-game. GetMentTime reads the stored time back.
 */
using UnityEngine;

public class AnnounceMentSoundPlayer : MonoBehaviour {

	/// <summary>
	/// Each value is also an offset: adding 100 for manual or 200 for auto announce gives the table
	/// row, so changing a value changes the row used.
	/// </summary>
	public enum AnnounceMentType : int
	{
		READY_GAME			= 1		,
		SELECT_LUCKYBOY		= 2		,
		START_GAME			= 3		,

		FINISH_FIRST_HALF	= 4		,
		NOTGOOD_SECOND_HALF = 5		,
		LEAD_SECOND_HALF	= 6		,

		FINISH_GAME_WIN		= 7		,
		FINISH_GAME_DRAW	= 8		,
		FINISH_GAME_LOSE	= 9		,
		
		MAX					= 10	,
	}
	/// <summary>
	/// Last play time per type, indexed by enum value; slot 0 is never written and each slot reads
	/// 0 until its type is announced.
	/// </summary>
	public static float [] announceMentTime = new float[(int)AnnounceMentType.MAX];
	public static void Announce( AnnounceMentType mentType , int multiGameTeamType = 0 )
	{
		if( GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE ){
			int findSoundID = 0;
			// BgnEnd : Battle , Situation : Menual
			int minRangeSituationMenual		= 100;
			int minRangeSituationAuto		= 200; 
			
			// Example: START_GAME (3) with manual announce looks up row 103, with auto announce
			// row 203.
			int findIndex = (int)mentType;
			if( GameManager.Instance.gameOption.gameAnnounce == GameManager.AnnounceType.Manual )
				findIndex += minRangeSituationMenual;
			else 
				findIndex += minRangeSituationAuto;
			GameManager.AnnounceMentTable mentData = GameManager.Instance.GetAnnounceMentTable( findIndex );
			if( mentData != null )
			{
				// The integer overload excludes the upper bound, so only entries 0 to 8 of
				// mentSounds can be picked.
				int randSoundIndex = Random.Range( 0 , 9 );
				findSoundID = mentData.mentSounds[randSoundIndex];
				announceMentTime[(int)mentType] = SoundManager.Instance.GetPlayTime( findSoundID );
			}
			// 이 함수안에서 타임라인 재생할 수 있는 세팅이면 재생한다
			TimeLineDock.Instance.Announce( mentType );
		}
		else if( GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE )
		{
			int findSoundID = 0;
			// BgnEnd : Battle , Situation : Menual
			int minRangeSituationMenual		= 100;
			int minRangeSituationAuto		= 200; 

			int findIndex = (int)mentType;
			// 멀티게임일 경우. , Ment를 같이 플레이 해줘야 한다.
			if(MultiGameManager.IsMultiGame() == true && MultiGameManager.IsMultiGameSetState() == false)
            {
				// Both variants are resolved so MultiGameManager receives the pair; when both rows
				// exist the stored play time ends as the auto sound's.
				int findSoundMenual = findIndex + minRangeSituationMenual;
				int findSoundAuto = findIndex + minRangeSituationAuto;
				GameManager.AnnounceMentTable mentData = GameManager.Instance.GetAnnounceMentTable( findSoundMenual );
				if( mentData != null )
				{
					int randSoundIndex = Random.Range( 0 , 9 );
					findSoundMenual = mentData.mentSounds[randSoundIndex];

					announceMentTime[(int)mentType] = SoundManager.Instance.GetPlayTime( findSoundMenual );
				}
				mentData = GameManager.Instance.GetAnnounceMentTable( findSoundAuto );
				if( mentData != null )
				{
					int randSoundIndex = Random.Range( 0 , 9 );
					findSoundAuto = mentData.mentSounds[randSoundIndex];

					announceMentTime[(int)mentType] = SoundManager.Instance.GetPlayTime( findSoundAuto );
				}

				// Team type 0 queues a plain ment, 1 and 2 a team ment with the flag true or
				// false; any other value queues nothing.
				if( multiGameTeamType == 0 )
					MultiGameManager.Instance.AddPlayMentSound( findSoundMenual , findSoundAuto , 0f );
				else if( multiGameTeamType == 1 )
					MultiGameManager.Instance.AddPlayTeamMentSound( findSoundMenual , findSoundAuto , 0f , true );
				else if( multiGameTeamType == 2 )
					MultiGameManager.Instance.AddPlayTeamMentSound( findSoundMenual , findSoundAuto , 0f , false );
			}
			else
			{
				if( GameManager.Instance.gameOption.gameAnnounce == GameManager.AnnounceType.Manual )
					findIndex += minRangeSituationMenual;
				else
					findIndex += minRangeSituationAuto;
				GameManager.AnnounceMentTable mentData = GameManager.Instance.GetAnnounceMentTable( findIndex );
				if( mentData != null )
				{
					int randSoundIndex = Random.Range( 0 , 9 );
					findSoundID = mentData.mentSounds[randSoundIndex];
					announceMentTime[(int)mentType] = SoundManager.Instance.GetPlayTime( findSoundID );
				}

				SoundManager.Instance.PlaySound( findSoundID , 0f , 1f , false );
			}
		}
	}
	/// <summary>
	/// Text-only announcement; outside battle mode it does nothing.
	/// </summary>
	public static void Announce( string setMent )
	{
		if( GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE ) {
			TimeLineDock.Instance.AnnounceOnlyTextMent( setMent );
		}
	}
	
	/// <summary>
	/// Returns 0 for a type not yet announced; MAX as an argument is out of the array's range.
	/// </summary>
	public static float GetMentTime( AnnounceMentType mentType )
	{
		return announceMentTime[(int)mentType];
	}

}
