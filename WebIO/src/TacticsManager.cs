/*
 * Keeps team tactics as a single scene-surviving component: each formation has five presets, and
 * each preset holds eleven player entries of positions and behaviour settings. On Awake it builds
 * default presets for every formation in formationList from GameManager detail tables into
 * myTacticsFormationMap. The "current" fields for our side point at arrays inside that map, so
 * edits through them change the stored preset. The enemy side is a standalone object, built from
 * the same tables and then overwritten by a received TacticPresets packet. Preset indices are
 * clamped to 0..4 throughout.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;

public class TacticsManager : MonoBehaviour {

	/// <summary>
	/// One player's tactical settings; the enum fields are cast directly from table or packet
	/// integers, so an out-of-range integer becomes an unnamed enum value rather than an error.
	/// </summary>
	public class TacticsPlayerInfo
	{
		public enum PassType
		{
			DEFAULT = 1,
			SHORT,
			LONG,
		};

		public enum AttackType
		{
			DEFAULT = 1,
			CENTER,
			SIDE,
		}

		public enum ShootType
		{
			VERY_SHORT = 1,
			SHORT,
			DEFAULT,
			LONG,
			VERY_LONG,
		}

		public enum BreakThroughType
		{
			ONLY_PASS = 1,
			PASS,
			DEFAULT,
			BREAKTHROUGH,
			ONLY_BREAKTHROUGH,
		}

		public enum DefenseType
		{
			ONLY_PRESS = 1,
			PRESS,
			DEFAULT,
			TACKLE,
			ONLY_TACKLE,
		}

		public int attackPosX;
		public int attackPosY;
		public int defensePosX;
		public int defensePosY;

		/// <summary>
		/// Entries never filled from a table keep these values; for the five-step enums DEFAULT (3)
		/// is the middle step, while for attack and pass it is the first value.
		/// </summary>
		public AttackType attackType = AttackType.DEFAULT;
		public PassType passType = PassType.DEFAULT;
		public ShootType shootType = ShootType.DEFAULT;
		public BreakThroughType breakThroughType = BreakThroughType.DEFAULT;
		public DefenseType defenseType = DefenseType.DEFAULT;
	}

	/// <summary>
	/// The constructor guarantees five preset arrays of eleven non-null entries and five "-" names,
	/// so preset indices 0..4 and player indices 0..10 are always valid.
	/// </summary>
	public class TacticsFormationInfo
	{
		/// <summary>
		/// Key into myTacticsFormationMap; table header ids are built as formation*1000 +
		/// preset*100, e.g. 433 with preset 2 gives 433200.
		/// </summary>
		public int formation;
		/// <summary>
		/// Preset remembered by SaveActivePreset and restored by SetMyTacticsCurrentValue.
		/// </summary>
		public int activePreset;
		public List<TacticsPlayerInfo[]> tacticsInfoList = new List<TacticsPlayerInfo[]>();
		public List<string> presetNameList = new List<string>();
		
		public TacticsFormationInfo()
		{
			presetNameList.Clear();
			for (int index = 0; index < 5; ++index)
			{
				TacticsPlayerInfo[] teamTactics = new TacticsPlayerInfo[11];
				tacticsInfoList.Add(teamTactics) ;
				for (int index2 = 0; index2 < 11; ++index2)
				{
					teamTactics[index2] = new TacticsPlayerInfo();
				}

				presetNameList.Add("-");
			}
		}
	}

	/// <summary>
	/// Null until CheckTacticsDefaultInfo or SetMyTacticsCurrentValue runs, and again after
	/// ClearCurrentInfo.
	/// </summary>
	public TacticsFormationInfo myTacticsFormationInfo;
	public TacticsFormationInfo enemyTacticsFormationInfo;
	
	/// <summary>
	/// Same array object as tacticsInfoList[active preset] of the matching formation info, not a
	/// copy.
	/// </summary>
	public TacticsPlayerInfo[] myTacticsPlayerInfo;
	public TacticsPlayerInfo[] enemyTacticsPlayerInfo;
	
	/// <summary>
	/// Rebuilt from scratch by MakeDefaultMyTactisc, which discards any edited presets.
	/// </summary>
	public Dictionary<int, TacticsFormationInfo> myTacticsFormationMap = new Dictionary<int, TacticsFormationInfo>();
	
	public int myActivePresetIndex;
	public int enemyActivePresetIndex;
	
	public GameObject tacticsRootObject;
	public TacticsParent tacticsRootParent;
	
	public enum TuneType
	{
		TACTICS,
		ATTACK,
		PASS,
		SHOOTING,
		BREAKTHROUGH,
		DEFENSE,
	}

	// TacticsAdvice 가 쓰는 "선택 없음": 어떤 TuneType 과도 같지 않다
	public static class eTUNE_TYPE
	{
		public const TuneType NONE = (TuneType)(-1);
	}
	
	public TuneType curTuneType;
	
	/// <summary>
	/// Each value produces one map entry; the values must be distinct because Dictionary.Add
	/// rejects duplicate keys.
	/// </summary>
	public int[] formationList = {	343, 352, 361, 433,442, 532, 3421, 4231, 4321, 5221};

	private static TacticsManager _instance = null;

	/// <summary>
	/// When no instance exists in the scene, a new GameObject is created with the component; Unity
	/// runs Awake during that creation, so the map is already built when the getter returns.
	/// </summary>
	public static TacticsManager Instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = FindObjectOfType( typeof( TacticsManager ) ) as TacticsManager;

				if( _instance == null )
				{
					GameObject go = new GameObject( "TacticsManager", typeof( TacticsManager ) );
					_instance = go.GetComponent<TacticsManager>(); 
				}
			}

			return _instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad( this.gameObject );

		// Needs GameManager.Instance tables to be loaded at Awake time; otherwise presets keep
		// their constructor values and "-" names.
		MakeDefaultMyTactisc();

	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// For each formation, a preset is filled from per-player rows only when its header row exists.
	/// The map entry is added before the name pass, because SetDefaultPresetName finds its target
	/// through the map.
	/// </summary>
	public void MakeDefaultMyTactisc()
	{
		GameManager.TacticsDetailTable tacticsDetailTable = null;
		myTacticsFormationMap.Clear();
		for (int index = 0; index < formationList.Length; ++index)
		{
			tacticsDetailTable = null;
			TacticsFormationInfo tacticsFormationInfo = new TacticsFormationInfo();
			tacticsFormationInfo.formation = formationList[index];
			// Removes the constructor's five "-" names so the loop below adds exactly one name per
			// preset, keeping the list at five and aligned with preset indices.
			tacticsFormationInfo.presetNameList.Clear();
			
			for (int index2 = 0; index2 < 5; ++index2)
			{
				tacticsDetailTable = GameManager.Instance.GetTacticsDetailTable(tacticsFormationInfo.formation*1000 + index2*100);

				// When the preset has no header row, the preset keeps its constructor values and
				// its name stays "-".
				if (tacticsDetailTable == null)
				{
					tacticsFormationInfo.presetNameList.Add("-");
					continue;
				}

				SetDefaultForamtionInfo(formationList[index], index2, tacticsFormationInfo.tacticsInfoList[index2]);
				tacticsFormationInfo.presetNameList.Add(tacticsDetailTable.presetName);
			}

			
			myTacticsFormationMap.Add(formationList[index], tacticsFormationInfo);
			for (int index3 = 0; index3 < 5; ++index3)
			{
				SetDefaultPresetName(tacticsFormationInfo.formation, index3);
			}
		}
	}

	/// <summary>
	/// Overwrites the eleven entries in place from per-player rows; a missing row leaves that entry
	/// unchanged. The array must hold at least eleven non-null entries. Arrays already referenced
	/// by the current fields see the new values.
	/// </summary>
	public void SetDefaultForamtionInfo(int formation, int presetIndex, TacticsPlayerInfo[] tacticsInfo)
	{
		if (tacticsInfo == null)
			return;

		for (int index = 0; index < 11; ++index)
		{
			GameManager.TacticsDetailTable tacticsDetailTable = GameManager.Instance.GetTacticsDetailTable(formation, presetIndex, index);
			if (tacticsDetailTable == null)
				continue;

			tacticsInfo[index].attackPosX = tacticsDetailTable.attackPosX;
			tacticsInfo[index].attackPosY = tacticsDetailTable.attackPosY;
			tacticsInfo[index].defensePosX = tacticsDetailTable.defensePosX;
			tacticsInfo[index].defensePosY = tacticsDetailTable.defensePosY;
			tacticsInfo[index].attackType = (TacticsPlayerInfo.AttackType) tacticsDetailTable.attackType;
			tacticsInfo[index].passType = (TacticsPlayerInfo.PassType)tacticsDetailTable.passType;
			tacticsInfo[index].shootType = (TacticsPlayerInfo.ShootType)tacticsDetailTable.shootType; 
			tacticsInfo[index].breakThroughType = (TacticsPlayerInfo.BreakThroughType)tacticsDetailTable.breakthroughType;
			tacticsInfo[index].defenseType = (TacticsPlayerInfo.DefenseType)tacticsDetailTable.defenseType;
		}
	}


	/// <summary>
	/// Restores one preset's name from its header row; it does nothing if the header or the map
	/// entry is missing. presetIndex is not clamped here, so it must be 0..4.
	/// </summary>
	public void SetDefaultPresetName(int formation, int presetIndex)
	{
		GameManager.TacticsDetailTable tacticsDetailTable = GameManager.Instance.GetTacticsDetailTable(formation*1000 + presetIndex*100);
		if (tacticsDetailTable != null)
		{
			TacticsFormationInfo tacticsFormationInfo = null;
			myTacticsFormationMap.TryGetValue(formation, out tacticsFormationInfo);
			if (tacticsFormationInfo != null)
			{
				tacticsFormationInfo.presetNameList[presetIndex] = tacticsDetailTable.presetName;
			}
		}
	}

	/// <summary>
	/// Resets one of our presets and its name to table values; an out-of-range index is clamped,
	/// e.g. 7 resets preset 4.
	/// </summary>
	public void SetDefaultMyPreset(int formation, int presetIndex)
	{
		presetIndex = Mathf.Clamp(presetIndex, 0, 4);
		TacticsPlayerInfo[] tacticsInfo = GetMyTacticsPresetInfo(formation, presetIndex);
		if (tacticsInfo != null )
		{
			SetDefaultForamtionInfo(formation, presetIndex, tacticsInfo);
		}

		SetDefaultPresetName(formation, presetIndex);
	}

	/// <summary>
	/// Returns the live preset array for editing, or null for a formation not in the map.
	/// </summary>
	public TacticsPlayerInfo[] GetMyTacticsPresetInfo(int formation, int presetIndex)
	{
		TacticsFormationInfo tacticsFormationInfo = null;
		if (myTacticsFormationMap.TryGetValue(formation, out tacticsFormationInfo))
		{
			presetIndex = Mathf.Clamp(presetIndex, 0, 4);
			return tacticsFormationInfo.tacticsInfoList[presetIndex];
		}

		return null;
	}

	public void CheckTacticsDefaultInfo()
	{
		if (myTacticsFormationInfo == null)
		{
			// For a formation not in the map, TryGetValue leaves the field null, and
			// ChangeMyPreset then only logs an error.
			myTacticsFormationMap.TryGetValue(GameManager.Instance.myTeamFormation.v, out myTacticsFormationInfo);
			myActivePresetIndex = 0;
			ChangeMyPreset(myActivePresetIndex);
		}
		if(enemyTacticsFormationInfo == null)
		{
			SetEnemyTacticsDefaultValue(GameManager.Instance.enemyTeamFormation.v);
		}
	}
	/// <summary>
	/// Chooses formation_1 when the deck formation index is 0 and formation_2 for any other value.
	/// With no manager card the value stays 0 and nothing changes. Otherwise the current fields are
	/// pointed at that formation's stored active preset.
	/// </summary>
	public void SetMyTacticsCurrentValue()
	{
		int formationValue = 0;

		GameManager.ManagerInfo deckManagerInfo = GameManager.Instance.GetDeckManagerCardInfo();
		if (deckManagerInfo != null && deckManagerInfo.tableOriginCardInfo != null)
		{
			if (GameManager.Instance.myManagerDeckFormationIndex.v == 0)
			{
				formationValue = deckManagerInfo.tableOriginCardInfo.formation_1;
			}
			else
			{
				formationValue = deckManagerInfo.tableOriginCardInfo.formation_2;
			}
		}
		if (formationValue > 0 )
		{
			TacticsFormationInfo tacticsFormationInfo = TacticsManager.Instance.GetTacticsFormationInfo(formationValue);

			if(tacticsFormationInfo != null)
			{
				TacticsManager.Instance.myActivePresetIndex = Mathf.Clamp(tacticsFormationInfo.activePreset, 0, 4);
				TacticsManager.Instance.myTacticsFormationInfo = tacticsFormationInfo;
				TacticsManager.Instance.myTacticsPlayerInfo = tacticsFormationInfo.tacticsInfoList[TacticsManager.Instance.myActivePresetIndex];
			}
		}
	}

	/// <summary>
	/// Creates a fresh object on each call, so earlier enemy arrays are detached. Names stay "-"
	/// because only player rows are read here, and the active preset resets to 0.
	/// </summary>
	public void SetEnemyTacticsDefaultValue(int formationValue)
	{
		enemyTacticsFormationInfo = new TacticsFormationInfo();
		enemyTacticsFormationInfo.formation = formationValue;

		for (int index = 0; index < 5; ++index)
		{
			SetDefaultForamtionInfo(enemyTacticsFormationInfo.formation, index, enemyTacticsFormationInfo.tacticsInfoList[index]);
		}

		enemyActivePresetIndex = 0;
		ChangeEnemyPreset(enemyActivePresetIndex);
	}

	/// <summary>
	/// Drops only the current pointers; map entries and their saved active presets remain for the
	/// next CheckTacticsDefaultInfo.
	/// </summary>
	public void ClearCurrentInfo()
	{
		myTacticsFormationInfo = null;
		enemyTacticsFormationInfo = null;
		
		myTacticsPlayerInfo = null;
		enemyTacticsPlayerInfo = null;
	}

	public void ChangeMyPreset(int index)
	{
		// The index is stored even when there is no current formation info.
		myActivePresetIndex = Mathf.Clamp(index, 0, 4);
		if (myTacticsFormationInfo != null)
		{
			myTacticsPlayerInfo = myTacticsFormationInfo.tacticsInfoList[myActivePresetIndex];
		}else{
			Debug.LogError("myTacticsFormationInfo == null");
		}
	}

	public void ChangeEnemyPreset(int index)
	{
		// Unlike ChangeMyPreset, a missing formation info is ignored silently.
		enemyActivePresetIndex = Mathf.Clamp(index, 0, 4);
		if (enemyTacticsFormationInfo != null)
		{
			enemyTacticsPlayerInfo = enemyTacticsFormationInfo.tacticsInfoList[enemyActivePresetIndex];
		}
	}

	public void SaveActivePreset(int formation, int index)
	{
		TacticsFormationInfo tacticsFormationInfo = GetTacticsFormationInfo(formation);
		if (tacticsFormationInfo != null)
		{
			// Takes effect the next time SetMyTacticsCurrentValue selects this formation.
			tacticsFormationInfo.activePreset = Mathf.Clamp(index, 0, 4);
		}
	}

	public string GetPresetName(int index, bool linefeed = true)
	{

		// Without a current formation it returns an empty string rather than "-".
		if (myTacticsFormationInfo != null)
		{
			index = Mathf.Clamp(index, 0, 4);
			return myTacticsFormationInfo.presetNameList[index];
		}
		return string.Empty;
	}

	public TacticsFormationInfo GetTacticsFormationInfo(int formation)
	{
		TacticsFormationInfo tacticsFormationInfo = null;
		if(myTacticsFormationMap.TryGetValue(formation,out tacticsFormationInfo))
		{
			return tacticsFormationInfo;
		}

		return null;
	}

	
	public void ShowTacticsOptionPopup(GameObject eventObj)
	{
		// The prefab is loaded and instantiated only once; later calls reactivate the same object
		// at the scene root.
		if (tacticsRootObject == null)
		{
			GameObject parentObj = Resource.Load<GameObject>("Prefabs/TeamManaging/TacticsParent");
			tacticsRootObject = Instantiate(parentObj)as GameObject;
			tacticsRootObject.transform.parent = null;
			tacticsRootObject.transform.localPosition = Vector3.zero;
			tacticsRootObject.transform.localScale = Vector3.one;
		} 
		tacticsRootObject.SetActive(true);
	}

	/// <summary>
	/// Rebuilds the enemy side from table defaults for the packet's formation, then overlays the
	/// packet's active preset, names and player rows.
	/// </summary>
	public void SetEnemyPresets(ref ChaGuPacketLib.PktStruct.TacticPresets presets)
	{
		TacticPresets myPresets = presets;

		SetEnemyTacticsDefaultValue(myPresets.formation);

		enemyActivePresetIndex = Mathf.Clamp((int)presets.activePresetNo, 0, 4);
		enemyTacticsFormationInfo.activePreset = enemyActivePresetIndex;
		enemyTacticsFormationInfo.formation = presets.formation;
		enemyTacticsFormationInfo.presetNameList.Clear();
		// The name list takes whatever count the packet sends, which may differ from five.
		enemyTacticsFormationInfo.presetNameList.AddRange(presets.presetNameList);

		// Pointing at the array before it is filled is fine, because the loop below mutates that
		// same array in place.
		ChangeEnemyPreset(enemyActivePresetIndex);

		for (int index = 0; index < 5; ++index)
		{
			TacticsPlayerInfo[] tacticsPlayerInfo = enemyTacticsFormationInfo.tacticsInfoList[index];
			List<PresetPlayerDetail> detailList = null;
			// Preset indices 0..4 map to packet lists 1..5; any index past 3 uses list 5.
			if (index == 0)
			{
				detailList = myPresets.presetPlayerDetailList1;
			}
			else if (index == 1)
			{
				detailList = myPresets.presetPlayerDetailList2;
			}
			else if (index == 2)
			{
				detailList = myPresets.presetPlayerDetailList3;
			}
			else if (index == 3)
			{
				detailList = myPresets.presetPlayerDetailList4;
			}
			else
			{
				detailList = myPresets.presetPlayerDetailList5;
			}
			
			// The packet carries up to ten players: entry i goes to slot i+1, so detailList[0]
			// fills player 1 and slot 0 keeps its table default. Shorter lists stop early, and
			// entries past ten are ignored.
			for (int index2 = 0; index2 < 10; ++index2)
			{
				if ( index2 >= detailList.Count)
					break;

				int playerIndex = index2 + 1;
				tacticsPlayerInfo[playerIndex].attackPosX = detailList[index2].attackPosX;
				tacticsPlayerInfo[playerIndex].attackPosY = detailList[index2].attackPosY;
				tacticsPlayerInfo[playerIndex].defensePosX = detailList[index2].defensePosX;
				tacticsPlayerInfo[playerIndex].defensePosY = detailList[index2].defensePosY;
				tacticsPlayerInfo[playerIndex].attackType = (TacticsPlayerInfo.AttackType)detailList[index2].attackType;
				tacticsPlayerInfo[playerIndex].passType = (TacticsPlayerInfo.PassType)detailList[index2].passType;
				tacticsPlayerInfo[playerIndex].shootType = (TacticsPlayerInfo.ShootType)detailList[index2].shootType; 
				tacticsPlayerInfo[playerIndex].breakThroughType = (TacticsPlayerInfo.BreakThroughType)detailList[index2].breakThroughType;
				tacticsPlayerInfo[playerIndex].defenseType = (TacticsPlayerInfo.DefenseType)detailList[index2].defenseType;
			}
		}
	}
}
