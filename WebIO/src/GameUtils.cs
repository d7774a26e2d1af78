/*
 * Spawns effect and lock prefabs under a given parent, and converts bingo line numbers to indices
 * and days to weeks. Each spawn method loads a prefab through Resource.Load, instantiates it,
 * attaches it to the parent, sets its local transform and returns one component from the new
 * instance. The conversion methods only look up values and touch no scene state.
 */
using UnityEngine;

public static class GameUtils {

    // particle effect : 집계당첨 버튼 확대 효과 생성
	public static Animator AddWhistleEffect( Transform parent ) {
		// Forwards to the overloads below, so the effect sits at the parent's origin with identity
		// rotation and unit scale.
		return AddWhistleEffect ( parent, Vector3.zero );
	}

	public static Animator AddWhistleEffect(Transform parent, Vector3 translation) {
		return AddWhistleEffect( parent, translation, Quaternion.identity, Vector3.one );
	}

	public static Animator AddWhistleEffect(Transform parent, Vector3 translation, Quaternion rotation, Vector3 scale) {
		GameObject original = Resource.Load<GameObject>("Graphic/Effect/Prefab/Start_Button_EF");
		GameObject instance = Object.Instantiate( original ) as GameObject;

		Transform inst_transform = instance.transform;
		// The parent is set before the local values because reparenting keeps the world transform
		// and rewrites the local values. Setting them afterwards makes them relative to the
		// parent.
		inst_transform.parent = parent;
		inst_transform.localScale = scale;
		inst_transform.localRotation = rotation;
		inst_transform.localPosition = translation;

		// Unity's GetComponent returns null if the prefab has no Animator, so callers get null
		// rather than an exception.
		return instance.GetComponent<Animator> ();
	}

    // particle effect : 모드로비 해제 효과 생성
    public static Animator AddUnlockEffect(Transform parent)
    {
        GameObject original = Resource.Load<GameObject>("Graphic/Effect/Prefab/Lobby_LockOpen_EF");
        GameObject instance = Object.Instantiate(original) as GameObject;

        Transform inst_transform = instance.transform;
        inst_transform.parent = parent;
        inst_transform.localScale = Vector3.one;
        inst_transform.localRotation = Quaternion.identity;
        inst_transform.localPosition = Vector3.zero;

        return instance.GetComponent<Animator>();
    }


    public static ModeLock CreateModeLock(Transform parent, string objName)
    {
        GameObject original = Resource.Load<GameObject>("Prefabs/MainLobby/ModeLock");
        GameObject instance = Object.Instantiate(original) as GameObject;

        // A null or empty name leaves the clone with the name Unity gave it.
        if (string.IsNullOrEmpty(objName) == false) {
            instance.name = objName;
        }

        Transform inst_transform = instance.transform;
        inst_transform.parent = parent;
        inst_transform.localScale = Vector3.one;
        inst_transform.localRotation = Quaternion.identity;
        inst_transform.localPosition = Vector3.zero;        

        return instance.GetComponent<ModeLock>();
    }
    // 빙고 라인 번호를 인덱스로 전환한다.
    public static int BingoLineNumberToIndex(int slot)
    {
        // Any input that matches none of the eight numbers below returns -1.
        int index = -1;

        // This table and BingoLineIndexToNumber are exact inverses: 9123 gives 4, and index 4
        // gives 9123. Keep both in step when editing either one.
        if (slot == 9123) {
            index = 4;
        }
        if (slot == 9456) {
            index = 5;
        }

        if (slot == 9789) {
            index = 6;
        }

        if (slot == 9147) {
            index = 2;
        }

        if (slot == 9258) {
            index = 1;
        }

        if (slot == 9369) {
            index = 0;
        }

        if (slot == 9159) {
            index = 3;
        }

        if (slot == 9357) {
            index = 7;
        }

        return index;
    }


    // 빙고 인덱스를 번호로 환산
    public static int BingoLineIndexToNumber(int index)
    {
        // Any index outside 0 to 7 returns -1.
        int lineNumber = -1;
        if (index == 0) {
            lineNumber = 9369;
        }
        if (index == 1) {
            lineNumber = 9258;
        }
        if (index == 2) {
            lineNumber = 9147;
        }
        if (index == 3) {
            lineNumber = 9159;
        }
        if (index == 4) {
            lineNumber = 9123;
        }
        if (index == 5) {
            lineNumber = 9456;
        }
        if (index == 6) {
            lineNumber = 9789;
        }
        if (index == 7) {
            lineNumber = 9357;
        }
        return lineNumber;
    }

    // day 를 week 로 바꿔준다.
    // week 1 ~ 5
    public static int CalculateWeekByDay(int day)
    {
        int week;
        // Days fall into blocks of seven: day 14 gives week 2 and day 15 gives week 3. Zero or a
        // negative day gives week 1, and any day from 29 up, including 31, gives week 5.
        if( day < 8 ) {
            week = 1;
        } else if( day < 15 ) {
            week = 2;
        } else if( day < 22 ) {
            week = 3;
        } else if( day < 29 ) {
            week = 4;
        } else {
            week = 5;
        }
        return week;
    }
}
