/*
 * Plays background music on two crossfading sources, announcer voice on a main source plus a
 * fade-out source, and effects on a fixed pool of eight sources. It loads clips by path through
 * Resource.Load into a shared cache. PlaySound looks up a sound table entry, may swap it for a
 * random entry of its group, and routes it by soundType to PlayBgClip, PlayMentClip or
 * PlayEffectClip. During in-game multiplayer play, local effects are handed to MultiGameManager
 * instead. Update drives the timed parts: deferred stops, the crossfade, queued voice, voice
 * fade-out, ball-distance volume and a cache sweep every five seconds. Awake creates every source
 * and per-slot array, and all other methods rely on that.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Size of the effect pool; every per-slot array below is indexed in parallel with sources.
	/// </summary>
	private const int			maxSourceCount		= 8;
	public static bool			destroyThis			= false;
	private static SoundManager	_instance			= null;

	/// <summary>
	/// Incremented before each use, so handed-out ids start at 1 and PlayEffectClip can return 0 to
	/// mean no slot was taken.
	/// </summary>
	private int					effectSoundUniqIdMaker = 0;
	public int lastPlayEffectSoundUniqId = 0;

	/// <summary>
	/// Index 0 holds the current track and index 1 the incoming one during a crossfade; the
	/// references are swapped, never copied.
	/// </summary>
	private AudioSource[]			bgSources			= new AudioSource[2];

	private AudioSource[]			sources				= null;

	/// <summary>
	/// When a voice is interrupted, mentSource and mentFadeout swap references so the old line
	/// keeps playing and fades out in Update.
	/// </summary>
	private AudioSource				mentSource			= null;
	private float					mentFadeStartTime	= 0f;
	private AudioSource				mentFadeout			= null;

	/// <summary>
	/// Per-slot state for the effect pool, set together whenever a slot starts a sound.
	/// </summary>
	private float[]					sourcesMaxDistance		= null;
	private int[]					sourcesUniqId			= null;
	private int[]					sourcesGroup			= null;
	private bool[]					sources3DSoundOnlyByBall= null;
	private float[]					sources3DSoundPos		= null;
	private GameObject[]			sources3DSoundObject	= null;

	private int						mentGroup			= 0;
	/// <summary>
	/// A single slot, so a later priority-20 request overwrites an earlier waiting one; 256 lies
	/// outside the 1..255 range PlaySound clamps to.
	/// </summary>
	private AudioClip				mentReserve			= null;
	private int						mentReservePriority	= 256;
	private int						mentReserveGroup	= 0;

	/// <summary>
	/// While true, Update leaves sources3DSoundObject untouched for stopped sources.
	/// </summary>
	private bool					bApplicationPause	= false;

	private List<int>				reserveStopEffectSoundList = new List<int>();

	/// <summary>
	/// A non-negative value is the realtime a background crossfade began; -1 means no crossfade,
	/// and PlayBgClip and SetBgVolume branch on it.
	/// </summary>
	private float					changeBgStartTime	= -1f;
	private float					changeBgFadeTime	= 1f;

	/// <summary>
	/// A source's volume is masterVolume times its category volume, and ball-tracked effects are
	/// further scaled by a distance bias.
	/// </summary>
	private	float					masterVolume	= 0.8f;
	private	float					bgVolume		= 1f;
	private	float					effectVolume	= 1f;
	private	float					mentVolume		= 1f;

	public Dictionary<string, AudioClip> audioClipMap = new Dictionary<string, AudioClip>();
	/// <summary>
	/// Clips loaded by PreLoadSound; the periodic sweep keeps them cached, and a scene-change clear
	/// empties this list.
	/// </summary>
	private List<AudioClip> StickyClip = new List<AudioClip>();
	
	// resource unlaad는 frame 안에 여러개를 할 경우 batch가 되어 성능 이슈가 발생한다.
	// 기본 원인은 호출한 frame에 처리 하지 않고 다른 frame에 배기 시키는 구조라 그렇다.
	// 따라서 x frame 에 한개씩 진행하는 방식으로 처리를 해 본다
	public static int UnloadBufferCount = 32;
	/// <summary>
	/// Clips with deferred unloads; UnloadAudioClip unloads the oldest once the count reaches
	/// UnloadBufferCount.
	/// </summary>
	private List<AudioClip> UnloadWaitQueue = new List<AudioClip>();

	/// <summary>
	/// Realtime after which Update runs the next ClearCacheClips(false).
	/// </summary>
	private float nextAutoClearTime = 0f;

	/// <summary>
	/// Reuses an instance already in the scene, else creates a new GameObject whose Awake builds
	/// all sources.
	/// </summary>
	public static SoundManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;

				if (_instance == null) {
					_instance = new GameObject("SoundManager", typeof(SoundManager)).GetComponent<SoundManager>();
				}
			}
			return _instance;
		}
	}

	private void Awake()
	{
		// Keeps the sources and the clip cache alive across scene loads.
		DontDestroyOnLoad (gameObject);

		for (int i = 0; i < 2; i++) {
			bgSources [i] = gameObject.AddComponent<AudioSource> ();
			bgSources [i].playOnAwake = false;
			bgSources [i].priority = 256;
		}

		mentSource = gameObject.AddComponent<AudioSource> ();
		mentSource.playOnAwake = false;
		mentSource.priority = 256;

		mentFadeout = gameObject.AddComponent<AudioSource> ();
		mentFadeout.playOnAwake = false;
		mentFadeout.priority = 256;

		sources				= new AudioSource[maxSourceCount];
		sourcesGroup		= new int[maxSourceCount];
		sources3DSoundOnlyByBall = new bool[maxSourceCount];
		sources3DSoundPos	= new float[maxSourceCount];
		sources3DSoundObject= new GameObject[maxSourceCount];
		sourcesUniqId		= new int[maxSourceCount];
		sourcesMaxDistance	= new float[maxSourceCount];

		// Every slot starts idle, with ball-tracking off and uniq id 0.
		for (int i=0; i<sources.Length; i++)
		{
			sources[i] = gameObject.AddComponent<AudioSource>();
			sources[i].playOnAwake = false;
			sources[i].priority = 256;
			sourcesGroup[i] = 0;
			sources3DSoundOnlyByBall[i] = false;
			sources3DSoundPos[i] = 0f;
			sources3DSoundObject[i] = null;
			sourcesUniqId[i] = 0;
			sourcesMaxDistance[i] = 0f;
		}
	}

	private void OnDestroy()
	{
		destroyThis = true;
	}

	private void OnApplicationPause(bool paused)
	{
		bApplicationPause = paused;
	}

	private void Update()
	{
		// realtimeSinceStartup is not affected by Time.timeScale, so fades keep running when game
		// time is slowed or stopped.
		float tRealtimeSinceStartup = Time.realtimeSinceStartup;

		// Stops queued by ReserveStopSoundByUniqId are applied here, on the next frame; during
		// multiplayer play StopSoundByUniqId forwards them instead.
		foreach (int uniqId in reserveStopEffectSoundList)
			StopSoundByUniqId (uniqId);
		reserveStopEffectSoundList.Clear ();

		UpdateBgVolume ();

		// A reserved voice starts only after the current voice ends; the reserve fields are reset
		// so it plays once.
		if( !mentSource.isPlaying && mentReserve != null ) {

			PlayMentClip(mentReserve, mentReservePriority, mentReserveGroup);
			mentReserve = null;
			mentReservePriority = 256;
			mentReserveGroup = 0;
		}
			

		if (mentFadeout.isPlaying)
		{
			// Linear fade from the full voice volume. Example: fade time 2, master 0.8, ment 1,
			// one second in gives 0.8 × (1 − 0.5) = 0.4; at zero or below the source stops.
			float mentFadeTime = GameManager.Instance.GV(190006);
			float volume = masterVolume * mentVolume * (1f - (tRealtimeSinceStartup-mentFadeStartTime)/mentFadeTime);
			if (volume > 0f) {
				mentFadeout.volume = volume;

			}
			else
				mentFadeout.Stop ();
		}

		// Distance volume is only updated while a minimap play with a ball exists.
		Ball ball = null;
		if (GameManager.Instance.m_MiniMapPlay != null) 
			ball = GameManager.Instance.m_MiniMapPlay.ball;
			

		if (ball != null) {
			for (int i = 0; i < sources.Length; i++)
			{
				Update3DSoundVolume (i);
			}
		}

		// auto clear
		for (int i = 0; i < sources.Length; i++)
		{
			if (!bApplicationPause)
			{
				if (sources[i].isPlaying == false)
				{
					// Drops the follow object of finished slots so the reference is not kept.
					sources3DSoundObject[i] = null;
				}
			}
		}

		// 5초 시간을 기준으로 정리 한다.

		if (tRealtimeSinceStartup > nextAutoClearTime) {
			// Sweep at most every 5 seconds; false keeps sticky and reserved clips and lets
			// unloads go through the queue.
			nextAutoClearTime = tRealtimeSinceStartup + 5f;
			ClearCacheClips (false);
		}
	}

	/// <summary>
	/// Scales a ball-tracked effect by horizontal distance to the ball, linearly from full at 0 to
	/// silent at maxDistance. Example: maxSoundDistance 10, oneMeter.v 1, distance 4 gives bias
	/// 0.6, and with master 0.8 and effect 1 a volume of 0.48.
	/// </summary>
	private void Update3DSoundVolume(int index)
	{
		if (index < 0 || index >= sources.Length)
			return;

		if (GameManager.Instance.m_MiniMapPlay == null)
			return;

		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;

		if (ball == null)
			return;

		float tBallXpos = ball.gameObject.transform.localPosition.x;

		AudioSource source = sources[index];
		if (source != null && sources3DSoundOnlyByBall[index] == true) {
			if (source.isPlaying == true) {
				float srcXpos = 0f;
				// A follow object takes precedence over the fixed position given at play time.
				if (sources3DSoundObject[index] != null)
					srcXpos = sources3DSoundObject [index].transform.localPosition.x;
				else
					srcXpos = sources3DSoundPos[index];

				// The 0.1 floor keeps the division below from dividing by zero when a slot's
				// distance is 0.
				float maxDistance = Mathf.Max (0.1f, sourcesMaxDistance[index] * Ball.oneMeter.v);
				float Xdistance = Mathf.Clamp(Mathf.Abs (srcXpos - tBallXpos), 0, maxDistance);
				float bias = 1f - (Xdistance / maxDistance);
				source.volume = masterVolume * effectVolume * bias;
			}
		}
	}

	/// <summary>
	/// fTimePass counts down from changeBgFadeTime to 0; slot 0 fades out while slot 1 fades in.
	/// Example: fade 1 second, 0.25 in gives fTimePass 0.75, old track at 75% and new at 25% of
	/// master times bg.
	/// </summary>
	private void UpdateBgVolume()
	{
		if (changeBgStartTime >= 0f)
		{
			float fTimePass = changeBgStartTime + changeBgFadeTime - Time.realtimeSinceStartup;
			if (bgSources[0] != null && bgSources[0].isPlaying == true)
				bgSources[0].volume = masterVolume * bgVolume * (Mathf.Max(0, fTimePass)/changeBgFadeTime);
			
			if (bgSources[1] != null && bgSources[1].isPlaying == true)
				bgSources[1].volume = masterVolume * bgVolume * (1-Mathf.Max(0, fTimePass)/changeBgFadeTime);
				
			// At the end of the fade the new track has reached full volume, and CompleteChangeBg
			// makes it slot 0.
			if (fTimePass <= 0f)
				CompleteChangeBg();
		}
	}

	/// <summary>
	/// Each category setter is called again so playing sources pick up the new master value.
	/// </summary>
	public void SetMasterVolume(float volume)
	{
		masterVolume = Mathf.Clamp(volume, 0f, 1f);

		SetBgVolume(bgVolume);
		SetEffectVolume(effectVolume);
		SetMentVolume(mentVolume);
	}

	public void SetBgVolume(float volume)
	{
		bgVolume = Mathf.Clamp(volume, 0f, 1f);

		// During a crossfade UpdateBgVolume sets background volumes, and it uses the new bgVolume
		// on its next frame.
		if (changeBgStartTime >= 0f) return;

		for (int i = 0; i < bgSources.Length; i++) {
			if (bgSources [i].isPlaying == true)
				bgSources [i].volume = masterVolume * bgVolume;		
		}
	}

	public void SetEffectVolume(float volume)
	{
		effectVolume = Mathf.Clamp(volume, 0f, 1f);

		// This resets ball-tracked effects to full volume until Update3DSoundVolume runs again in
		// Update.
		for (int i = 0; i < sources.Length; i++)
		{
			if (sources[i].isPlaying == true)
				sources[i].volume = masterVolume * effectVolume;
		}
	}

	public void SetMentVolume(float volume)
	{
		mentVolume = Mathf.Clamp(volume, 0f, 1f);

		// Only the active voice source is set; mentFadeout's volume is recomputed each frame in
		// Update.
		mentSource.volume = masterVolume * mentVolume;
	}

	/// <summary>
	/// Starts clip on slot 1 and begins a crossfade from slot 0. If a fade is already running, the
	/// outgoing track is stopped and the incoming one becomes outgoing, so at most two tracks
	/// sound. A request for the clip already playing is ignored. A null clip fades the current
	/// track out with nothing fading in.
	/// </summary>
	private void PlayBgClip(AudioClip clip, bool loop)
	{
		if (changeBgStartTime >= 0f) {
			if (bgSources [1].clip == clip)
				return;

			if (bgSources [0] != null) {
				if (bgSources [0].isPlaying == true)
					bgSources [0].Stop ();
			}

			AudioSource tempSource = bgSources [0];
			bgSources [0] = bgSources [1];
			bgSources [1] = tempSource;
		} else {
			if (bgSources [0].clip == clip)
				return;
		}
			
		bgSources[1].clip = clip;
		bgSources[1].loop = loop;
		bgSources[1].Play();
		// Volumes are applied right away instead of waiting for the next Update.
		changeBgStartTime = Time.realtimeSinceStartup;

		UpdateBgVolume();
	}

	/// <summary>
	/// Stops the old track and swaps the slots so the incoming track becomes slot 0, then leaves
	/// crossfade mode.
	/// </summary>
	private void CompleteChangeBg()
	{
		if (bgSources[0] != null) {
			if( bgSources[0].isPlaying == true )
				bgSources[0].Stop();
		}

		AudioSource tempSource = bgSources[0];
		bgSources[0] = bgSources[1];
		bgSources[1] = tempSource;

		SetBgVolume(bgVolume);
		changeBgStartTime = -1f;

		if (bgSources [0] == null)
			StopBgClip (false);
	}

	/// <summary>
	/// Lower priority numbers win. An idle source plays at once. While a voice plays, a request of
	/// the same nonzero group is dropped, priority 20 is queued for Update, and any other request
	/// must have a strictly lower number to interrupt. Example: current 60, new 40 interrupts; new
	/// 60 or higher is dropped.
	/// </summary>
	private void PlayMentClip(AudioClip clip, int priority, int groupIndex)
	{
		if (mentSource.isPlaying == false)
		{
			mentSource.priority = priority;
			mentSource.clip = clip;
			mentSource.loop = false;
			mentSource.Play();
			mentSource.volume = masterVolume * mentVolume;
			mentGroup = groupIndex;
		}
		else
		{
			if (groupIndex != 0 && mentGroup == groupIndex)
				return;

			if (priority == 20) {
				mentReserve = clip;
				mentReservePriority = priority;
				mentReserveGroup = groupIndex;
			} else {
				if (priority >= mentSource.priority)
					return;

				if (mentSource.isPlaying == true) {
					// The interrupted line moves to the fade-out source; any line already fading
					// there is cut off by the Play below.
					AudioSource tempSource = mentSource;
					mentSource = mentFadeout;
					mentFadeout = tempSource;

					mentFadeStartTime = Time.realtimeSinceStartup;
				}

				mentSource.priority = priority;
				mentSource.clip = clip;
				mentSource.loop = false;
				mentSource.Play();
				mentSource.volume = masterVolume * mentVolume;
				mentGroup = groupIndex;
			}
		}
	}
		
	/// <summary>
	/// Returns the new uniq id of the slot used, or 0. The first idle slot wins. If none is idle,
	/// the slot with the highest priority number is reused, the first one on ties, but only if that
	/// number is at least the new priority. Example: busy slots at 100, 150 and 150 pick the first
	/// 150; a new 150 replaces it and a new 200 returns 0.
	/// </summary>
	private int PlayEffectClip(AudioClip clip, bool loop, int priority, int groupIndex,bool b3DSoundOnlyByBall, float sound3DPos, GameObject sound3DObject,float soundMaxDistance)
	{
		int retVal = 0;

		for (int i=0; i<sources.Length; i++)
		{
			AudioSource source = sources[i];
			if (source.isPlaying == false)
			{
				source.priority = priority;
				source.clip = clip;
				source.loop = loop;
				source.Play();
				// Volume is set after Play; ball-tracked effects are then rescaled at once below.
				source.volume = masterVolume * effectVolume;
				sourcesGroup[i] = groupIndex;
				sources3DSoundOnlyByBall[i] = b3DSoundOnlyByBall;
				sources3DSoundPos[i] = sound3DPos;
				sources3DSoundObject[i] = sound3DObject;
				sourcesMaxDistance[i] = soundMaxDistance;
				sourcesUniqId[i] = ++effectSoundUniqIdMaker;
				retVal = sourcesUniqId[i];
				if (b3DSoundOnlyByBall == true)
					Update3DSoundVolume (i);
				return retVal;
			}
		}

		int soundIndex = 0;
		int priorityValue = 0;
		for (int i=0; i<sources.Length; i++)
		{
			if (sources[i].priority > priorityValue)
			{
				priorityValue = sources[i].priority;
				soundIndex = i;
			}
		}

		if (priorityValue >= priority)
		{
			AudioSource source = sources[soundIndex];

			if (source.isPlaying == true)
				source.Stop();
			
			source.priority = priority;
			source.clip = clip;
			source.loop = loop;
			source.Play();
			source.volume = masterVolume * effectVolume;
			sourcesGroup[soundIndex] = groupIndex;
			sources3DSoundOnlyByBall[soundIndex] = b3DSoundOnlyByBall;
			sources3DSoundPos[soundIndex] = sound3DPos;
			sources3DSoundObject[soundIndex] = sound3DObject;
			sourcesMaxDistance[soundIndex] = soundMaxDistance;
			sourcesUniqId[soundIndex] = ++effectSoundUniqIdMaker;
			retVal = sourcesUniqId[soundIndex];
			if (b3DSoundOnlyByBall == true)
				Update3DSoundVolume (soundIndex);
		}

		return retVal;
	}

	private void StopMentClip()
	{
		mentSource.Stop();
	}

	/// <summary>
	/// Stops every source holding clip; background sources also drop the reference, while effect
	/// sources keep it until ClearCacheClips.
	/// </summary>
	private void StopClip(AudioClip clip)
	{
		for (int o = 0; o < bgSources.Length; o++) {
			AudioSource bgSource = bgSources [o];
			if (bgSource.clip == clip) {
				if (bgSource.isPlaying == true)
					bgSource.Stop ();
				bgSource.clip = null;
			}
		}
		for (int i = 0; i < sources.Length; i++)
		{
			AudioSource source = sources[i];
			if (source.clip == clip)
			{
				if (source.isPlaying == true) {
					source.Stop ();
					sources3DSoundObject[i] = null;
				}
			}
		}
	}

	/// <summary>
	/// With fade, a null clip crossfades the music to silence; without it, both background sources
	/// stop and lose their clips.
	/// </summary>
	private void StopBgClip(bool bFadeOut)
	{
		if (bFadeOut == true) {
			PlayBgClip (null, true);				
		} else {
			for (int i = 0; i < bgSources.Length; i++) {
				AudioSource source = bgSources[i];
				if (source.isPlaying == true)
					source.Stop();
				source.clip = null;
			}
		}
	}

	/// <summary>
	/// The delayed call passes no 3D arguments. When checkMulti is set, multiGameSetState is forced
	/// true around the call and then restored to its saved value.
	/// </summary>
	IEnumerator PlaySoundDelay(int soundIndex, float delayTime, bool checkMulti)
	{
		yield return new WaitForSeconds(delayTime);

		bool saveMultiState = MultiGameManager.multiGameSetState;
		if (checkMulti)
			MultiGameManager.multiGameSetState = true;

		PlaySound(soundIndex, 0f, 1f,false, 0f, null);

		MultiGameManager.multiGameSetState = saveMultiState;
	}

	/// <summary>
	/// Loads by path without the sound table and adds the clip to the cache.
	/// </summary>
	public void PlayBgSoundForOnlyStartUp(string soundPath, float bgFadeTime=1f, bool loop=true)
	{
		AudioClip clip = Resource.Load<AudioClip> (soundPath);
		if (clip != null) {
			changeBgFadeTime = bgFadeTime;
			PlayBgClip (clip, loop);
			audioClipMap.Add (soundPath, clip);
		}
	}

	string GetSoundFilePath(string resource, string name)
	{
		return resource + "/" + name;
	}

	/// <summary>
	/// Clip length in seconds, loading and caching the clip if needed, or 0 when the entry or clip
	/// is missing; random groups are not resolved.
	/// </summary>
	public float GetPlayTime(int soundIndex)
	{
		GameManager.SoundTable soundTable = GameManager.Instance.GetSoundTable(soundIndex);
		if (soundTable != null)
		{
			AudioClip clip = null;
			string soundPath = GetSoundFilePath (soundTable.resource, soundTable.name);
			if (!audioClipMap.TryGetValue (soundPath, out clip)) {
				clip = Resource.Load<AudioClip> (soundPath);
				if (clip != null) {
					audioClipMap.Add (soundPath, clip);
				}
			}
			if (clip != null) {
				return clip.length;
			}
		}

		return 0f;
	}

	/// <summary>
	/// Returns the clip length, or 0 for an index of 0 or below, a delayed or forwarded sound, or a
	/// missing clip. Voice clips return their length even when tutorial or announce settings mute
	/// them.
	/// </summary>
	public float PlaySound(int soundIndex, float delayTime=0f, float bgFadeTime=1f, bool b3DSoundOnlyByBall=false, float sound3DPos=0f, GameObject sound3DObject=null)
	{
		float retVal = 0;
		if (soundIndex <= 0)
			return retVal;
		
		if (delayTime > 0f)	{
			StartCoroutine(PlaySoundDelay(soundIndex, delayTime, MultiGameManager.IsMultiGame() && MultiGameManager.IsMultiGameSetState()));
			return retVal;
		}

		GameManager.SoundTable soundTable = GameManager.Instance.GetSoundTable(soundIndex);
		if (soundTable != null)
		{
			if (MultiGameManager.IsMultiGame () 
				&& !MultiGameManager.IsMultiGameSetState () 
				&& MultiGameManager.Instance.netState == MultiGameManager.NETSTATE.INGAME_PLAY_GAME)
			{
				// 경기중 멀티플레이에서 로컬에서 발생하는 효과음은 서버를 거쳐서 재생한다
				lastPlayEffectSoundUniqId = ++ effectSoundUniqIdMaker;
				// The id is made locally and sent with the request, so a later stop can name the
				// same sound.
				MultiGameManager.Instance.AddPlaySound(soundIndex, (soundTable.loop>0), lastPlayEffectSoundUniqId);
				return 0f;
			}

			// The chosen random entry supplies the path, type, loop and priority used below.
			if (soundTable.random == 1 && soundTable.groupType > 0) {
				GameManager.SoundTable randomSoundTable = GameManager.Instance.GetRandomSoundTable (soundTable.groupType);
				if (randomSoundTable != null)
					soundTable = randomSoundTable;
			}

			AudioClip clip = null;
			string soundPath = GetSoundFilePath (soundTable.resource, soundTable.name);

			if (!audioClipMap.TryGetValue (soundPath, out clip)) {
				clip = Resource.Load<AudioClip> (soundPath);

				if (clip != null) {
					audioClipMap.Add (soundPath, clip);
				}
			}

			if (clip != null)
			{
				if (soundTable.soundType == 1) // background
				{
					changeBgFadeTime = bgFadeTime;

					PlayBgClip(clip, soundTable.loop==1);
				}
				else if (soundTable.soundType == 3)	{// sound to system voice

                    if (GameManager.Instance.IsTutorialForGamePlay())
                        return clip.length;

					if (TutorialManager.Instance.GetProperty(Tutorial.Category.TOUCH_CONTROL) > 0)
						return clip.length;

					if (GameManager.Instance.gameOption.gameAnnounce == GameOption.ANNOUNCE_STATE.OFF)
						return clip.length;
					else 
						PlayMentClip(clip, Mathf.Clamp(soundTable.priority, 1, 255), soundTable.groupType);
				}
				else // effect sound
				{
					// Priority is clamped into 1..255, below the 256 given to new sources, so a
					// fresh sound can always take a slot still at that default.
					lastPlayEffectSoundUniqId = PlayEffectClip(clip, soundTable.loop==1, Mathf.Clamp(soundTable.priority, 1, 255), soundTable.groupType,b3DSoundOnlyByBall, sound3DPos,sound3DObject,soundTable.maxSoundDistance);
				}

				// The length is returned even when no effect slot was free.
				retVal = clip.length;
			}
		}

		return retVal;
	}

	public void StopSound(int soundIndex)
	{
		if (soundIndex <= 0)
			return;
		
		GameManager.SoundTable soundTable = GameManager.Instance.GetSoundTable(soundIndex);
		if (soundTable != null)
		{
			AudioClip clip = null;
			string soundPath = GetSoundFilePath (soundTable.resource, soundTable.name);
			if (audioClipMap.TryGetValue (soundPath, out clip)) {
				StopClip (clip);
			}
		}
	}

	/// <summary>
	/// Stops the slot now holding uniqId; if the slot was reused for another sound, nothing matches
	/// and nothing stops.
	/// </summary>
	public void StopSoundByUniqId(int uniqId)
	{
		if (MultiGameManager.IsMultiGame () 
			&& !MultiGameManager.IsMultiGameSetState()
			&& MultiGameManager.Instance.netState == MultiGameManager.NETSTATE.INGAME_PLAY_GAME)
		{
			// 경기중 멀티플레이에서 로컬에서 발생하는 효과음은 서버를 거쳐서 정지한다
			MultiGameManager.Instance.AddStopSound(uniqId);
			return;
		}

		for (int i=0; i<sourcesUniqId.Length; i++)
		{
			if (sourcesUniqId[i] == uniqId)
			{
				sources[i].Stop();
				sources3DSoundObject[i] = null;
				break;
			}
		}
	}


	public void ReserveStopSoundByUniqId(int uniqId)
	{
		// Applied by Update on the next frame.
		reserveStopEffectSoundList.Add (uniqId);
	}

	public void StopBgSound(bool bFadeOut)
	{
		StopBgClip(bFadeOut);
	}

	public void StopAllEffectSound()
	{
		for (int i = 0; i < maxSourceCount; i++) {
			if (sources[i].isPlaying == true)
			{
				sources[i].Stop();
				sources3DSoundObject[i] = null;
			}
		}
	}

	/// <summary>
	/// Newly loaded clips also go to StickyClip so periodic sweeps keep them; a clip already cached
	/// is not made sticky.
	/// </summary>
	public void PreLoadSound(int soundIndex)
	{
		if (soundIndex <= 0)
			return;
		
		GameManager.SoundTable soundTable = GameManager.Instance.GetSoundTable(soundIndex);
		if (soundTable != null)
		{
			AudioClip clip = null;
			string soundPath = GetSoundFilePath(soundTable.resource, soundTable.name);
			if (!audioClipMap.TryGetValue(soundPath, out clip))
			{
				clip = Resource.Load<AudioClip>(soundPath);

				if (clip != null) {
					audioClipMap.Add(soundPath, clip);
					StickyClip.Add (clip);
				}
			}
		}
	}

	public float GetMasterVolume()	{	return this.masterVolume;	}
	public float GetBgVolume()		{	return this.bgVolume;		}
	public float GetEffectVolume()	{	return this.effectVolume;	}

	/// <summary>
	/// Shouts use priority 40 and group 102, normal calls 60 and group 101, so a shout interrupts a
	/// normal call and a repeat in the playing group is dropped.
	/// </summary>
	public void PlayCallname(string playerstr, bool isNormal = false)
	{
		string resourcePath = "Sound/MENT";
		string soundPath;

		if (isNormal)
			soundPath = "Callname/normal/" + playerstr + "_n";
		else
			soundPath = "Callname/shout/" + playerstr + "_s";

		string path = GetSoundFilePath(resourcePath, soundPath);
		AudioClip clip = null;
		if (!audioClipMap.TryGetValue(path, out clip))
		{
			clip = Resource.Load<AudioClip>(path);

			if (clip != null) {
				audioClipMap.Add(path, clip);
			}
		}
		if (clip == null)
			return;
		
		if (isNormal == true)
			PlayMentClip(clip, 60, 101);
		else
			PlayMentClip(clip, 40, 102);
	}

	/// <summary>
	/// Rebuilds the cache from clips still in use. Idle effect and voice sources lose their clips
	/// first. A scene-change clear also drops the reserve and sticky clips and unloads at once; a
	/// periodic clear keeps them and queues unloads.
	/// </summary>
	public void ClearCacheClips(bool SceneChangeClear = true)
	{
		// 지금 사용중인 것들은 빼준다.

		List<AudioClip> UsingClipList = new List<AudioClip> ();

		// Background clips are kept even when their source is stopped.
		for (int i = 0; i < bgSources.Length; i++) {
			if(bgSources[i].clip != null) UsingClipList.Add (bgSources[i].clip);
		}

		for (int i = 0; i < sources.Length; i++) {
			if (sources [i].isPlaying == false) {
				sources [i].clip = null;
				sources3DSoundObject [i] = null;
			} else {
				UsingClipList.Add (sources [i].clip);
			}
		}

		if (mentSource.isPlaying == false) {
				mentSource.clip = null;
		} else {
			UsingClipList.Add (mentSource.clip);
		}


		if (mentFadeout != null) {
			if (mentFadeout.isPlaying == false) {
					mentFadeout.clip = null;
			} else {
				UsingClipList.Add (mentFadeout.clip);
			}
		}

		// 예약음까지 체크
		if (SceneChangeClear) {
			// scene이 바뀌는 clear는 sticky를 초기화
			mentReserve = null;
			StickyClip.Clear ();
		} else {
			// sticky clip을 포함한다
			UsingClipList.Add (mentReserve);
			// A null reserve matches no cache entry, since only non-null clips are cached.
			UsingClipList.AddRange (StickyClip);
		}

		// 캐쉬된 clip 중 사용중인 것은 제외하고 삭제

		Dictionary<string, AudioClip> NewclipMap = new Dictionary<string, AudioClip> ();

		foreach (KeyValuePair<string, AudioClip> item in audioClipMap) {

			if ( UsingClipList.Contains( item.Value ) ) {
				NewclipMap.Add (item.Key, item.Value);
			} else 
				UnloadAudioClip (item.Value, SceneChangeClear ? true : false);
		}
		audioClipMap = NewclipMap;
	}

	/// <summary>
	/// Unloads at once when buffering is off or forced; otherwise the clip is queued once. Example:
	/// with 32, the 32nd queued clip unloads the oldest and leaves 31 waiting.
	/// </summary>
	void UnloadAudioClip(AudioClip k, bool forceUnload) {
		if (UnloadBufferCount == 0 || forceUnload) {
			Resources.UnloadAsset (k);
			return;
		}

		// 이미 큐에 있으면 중복 실행 방지
		if (UnloadWaitQueue.Contains (k)) {
			return;
		}

		UnloadWaitQueue.Add (k);

		// 무한으로 커지지 않도록 처리
		if (UnloadWaitQueue.Count >= UnloadBufferCount) {
			Resources.UnloadAsset (UnloadWaitQueue [0]);
			UnloadWaitQueue.RemoveAt (0);
		}
	}
}
