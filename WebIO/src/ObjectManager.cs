/*
 * Spawns the thrown and rolled special-player objects, ticks them each frame and recycles their
 * scene GameObjects. Each Add method asks GetObject for a pooled set of five GameObjects and
 * instantiates prefabs under this manager's transform only when no set is pooled. It then wraps
 * them in a new BaseObject subclass, registers it in objectsMap and starts its roll or throw.
 * Update ticks every registered object; once one is flagged waitDelete, ReturnObject deactivates
 * its GameObjects and queues them back, and the object leaves the map. Pool lists are keyed by the
 * integer sum of object type and move type, so ReturnObject and GetObject must build that key the
 * same way.
 */
using UnityEngine;
using System.Collections.Generic;
public class ObjectManager : MonoBehaviour
{
    // Object들을 가지고 있으며 생성을 관리한다.
    public static ObjectManager Instance = null;
    /// <summary>
    /// Used as a set of live objects: the int value is always 0 and only the keys matter. Update
    /// enumerates it, so adding to it while that loop runs throws InvalidOperationException, and no
    /// Add method may be called from inside a BaseObject.Update.
    /// </summary>
    private Dictionary<BaseObject, int> objectsMap = new Dictionary<BaseObject, int>();
	/// <summary>
	/// Scratch list filled during Update's enumeration and emptied at its end; removal is deferred
	/// because removing from objectsMap inside the foreach would throw.
	/// </summary>
	private List<BaseObject> deleteList = new List<BaseObject>();

	/// <summary>
	/// One recycled set of up to five GameObjects, stored in the order Update reads them from the
	/// dying object: gameObject, shadow, effect, dummy1, dummy2.
	/// </summary>
	private class GameObjectPool
    {
        public GameObject obj1;
        public GameObject obj2;
        public GameObject obj3;
        public GameObject obj4;
        public GameObject obj5;
    }

    /// <summary>
    /// Free sets per pool key; ReturnObject appends sets and GetObject takes them from index 0, so
    /// the oldest returned set is reused first.
    /// </summary>
    private Dictionary<int, List<GameObjectPool>> objectPool = new Dictionary<int, List<GameObjectPool>>();

    /// <summary>
    /// Thrown pumpkin head objects mapped to their slot on creation: 0 right, 1 up, 2 down.
    /// </summary>
    private Dictionary<GameObject, int> pumpkinHeadOrder = new Dictionary<GameObject, int>();

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        
    }

    void OnDestroy()
    {
        Instance = null;
    }

    // Update is called once per frame
    public void Update()
    {
        // The flag is checked before ticking, so an object that sets waitDelete during its own
        // Update is collected on the next frame, not this one.
        foreach( var item in objectsMap)
        {
            if (item.Key.waitDelete)
            {
                deleteList.Add(item.Key);
                continue;
            }
            item.Key.Update();
        }

        for (int i = 0; i < deleteList.Count; ++i)
        {
            // Hands the object's five GameObjects back under its own type and move type; they
            // become obj1 to obj5 of the stored set in this argument order.
            ReturnObject(deleteList[i].objectType, deleteList[i].moveType, deleteList[i].gameObject, deleteList[i].gameObjectShadow, deleteList[i].gameObjectEffect, deleteList[i].gameObjectDummy1, deleteList[i].gameObjectDummy2);
            objectsMap.Remove(deleteList[i]);            
        }

        // Without clearing, the same objects would be pooled again next frame and Remove would be
        // called on keys already gone.
        deleteList.Clear();
    }

    /// <summary>
    /// Deactivates the first three GameObjects, skipping null ones, and stores all five, nulls
    /// included, as one new set at the end of the list for key (int)objType + (int)moveType,
    /// creating that list on first use.
    /// </summary>
    private void ReturnObject(BaseObject.ObjectType objType, BaseObject.MoveType moveType, 
        GameObject gameObject1, GameObject gameObject2, GameObject gameObject3, GameObject gameObject4, GameObject gameObject5)
    {
        if (gameObject1 != null)
            gameObject1.SetActive(false);
        if (gameObject2 != null)
            gameObject2.SetActive(false);
        if (gameObject3 != null)
            gameObject3.SetActive(false);

        List<GameObjectPool> pool;
        // Both branches append exactly one set; they differ only in whether the list already
        // exists.
        if( objectPool.TryGetValue((int)objType + (int)moveType, out pool) )
        {
            GameObjectPool pool2 = new GameObjectPool();
            pool2.obj1 = gameObject1;
            pool2.obj2 = gameObject2;
            pool2.obj3 = gameObject3;
            pool2.obj4 = gameObject4;
            pool2.obj5 = gameObject5;
            pool.Add(pool2);
        }
        else
        {
            pool = new List<GameObjectPool>();
            GameObjectPool pool2 = new GameObjectPool();
            pool2.obj1 = gameObject1;
            pool2.obj2 = gameObject2;
            pool2.obj3 = gameObject3;
            pool2.obj4 = gameObject4;
            pool2.obj5 = gameObject5;
            pool.Add(pool2);
            objectPool.Add((int)objType + (int)moveType, pool);
        }
    }

    /// <summary>
    /// Fills all five refs from the oldest stored set for the key, removes that set and returns
    /// true. Returns false when the key was never used or its list is empty, leaving the refs
    /// untouched, which is why callers initialize them to null and test the result before
    /// instantiating.
    /// </summary>
    private bool GetObject(BaseObject.ObjectType objType, BaseObject.MoveType moveType,
        ref GameObject gameObject1, ref GameObject gameObject2, ref GameObject gameObject3, ref GameObject gameObject4, ref GameObject gameObject5)
    {
        List<GameObjectPool> pool;
        if (objectPool.TryGetValue((int)objType + (int)moveType, out pool) )
        {
            if (pool.Count > 0)
            {
                gameObject1 = pool[0].obj1;
                gameObject2 = pool[0].obj2;
                gameObject3 = pool[0].obj3;
                gameObject4 = pool[0].obj4;
                gameObject5 = pool[0].obj5;
                // RemoveAt(0) shifts the remaining entries down, so the list stays in return
                // order.
                pool.RemoveAt(0);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Puts three thrown pumpkin heads back into right, up, down order.
    /// </summary>
    private void SortPumpkinHeads(ref GameObject head1, ref GameObject head2, ref GameObject head3)
    {
        // Precondition: all three heads are keys of pumpkinHeadOrder with distinct slots;
        // otherwise the indexer throws (KeyNotFoundException, or ArgumentNullException for a null
        // head), or two heads land on one index and leave a null. Example: head1 recorded as 1,
        // head2 as 2, head3 as 0 gives heads = [head3, head1, head2], so afterwards head1 is
        // right, head2 up and head3 down.
        GameObject[] heads = new GameObject[3];
        heads[pumpkinHeadOrder[head1]] = head1;
        heads[pumpkinHeadOrder[head2]] = head2;
        heads[pumpkinHeadOrder[head3]] = head3;
        head1 = heads[0];
        head2 = heads[1];
        head3 = heads[2];
    }

    /// <summary>
    /// range is stored as thunderRange and throwerIsMyTeam as thisIsMyTeam; scale only affects a
    /// freshly instantiated effect.
    /// </summary>
    public void AddThunder(Player objectOwner, GameManager.SpecialPlayerFunctionTable specialPlayerFunctionTable, Vector3 startPos, Vector3 destPos, float moveTime, float range, bool throwerIsMyTeam, float scale)
    {
		GameObject gameObject1 = null, gameObject2 = null, gameObject3 = null, gameObject4 = null, gameObject5 = null;
		// Thunder uses only slot 1; on a fresh set slots 2 and 3 stay null, while a pooled set
		// passes on whatever its slots 2 and 3 held when it was returned.
		if (!GetObject(BaseObject.ObjectType.THUNDER, BaseObject.MoveType.ROLL, ref gameObject1, ref gameObject2, ref gameObject3, ref gameObject4, ref gameObject5))
		{
			GameObject objectEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Rare_Worldcup_sunderboss_EF");
			gameObject1 = GameObject.Instantiate(objectEffect) as GameObject;
			gameObject1.name = "thunder";
			// Parenting to this manager and zeroing local position and rotation happen only on
			// creation; a pooled set keeps the transform it had when it was returned.
			gameObject1.transform.parent = this.gameObject.transform;
			gameObject1.transform.localPosition = Vector3.zero;
			// Scale is likewise applied only here, so a reused set keeps the scale it was created
			// with.
			gameObject1.transform.localScale = Vector3.one * scale;
			gameObject1.transform.localRotation = Quaternion.identity;
		}

		ThunderObject bomb = new ThunderObject();
        bomb.objectManager = this;
        bomb.objectOwner = objectOwner;
        // The ball is read from GameManager.Instance at spawn time, so GameManager.Instance and
        // its m_MiniMapPlay must be set before any Add call, or this line throws
        // NullReferenceException.
        bomb.ball = GameManager.Instance.m_MiniMapPlay.ball;
        bomb.thisIsMyTeam = throwerIsMyTeam;
        bomb.thunderRange = range;
        bomb.specialPlayerFunctionTable = specialPlayerFunctionTable;
        // Registered before the roll starts; Update ticks it on every later frame until it sets
        // waitDelete.
        objectsMap.Add(bomb, 0);
        
        // Slots 4 and 5 are passed as null.
        bomb.RollObject(gameObject1, gameObject2, gameObject3, null, null, startPos, destPos, moveTime);
    }

    public void AddThrowBomb(Player objectOwner, GameManager.SpecialPlayerFunctionTable specialPlayerFunctionTable, Vector3 startPos, Vector3 destPos, float moveTime, float range, bool throwerIsMyTeam, float scale)
    {
		GameObject gameObject1 = null, gameObject2 = null, gameObject3 = null, gameObject4 = null, gameObject5 = null;
		// On a miss, the body, its shadow and the explosion effect are created as slots 1 to 3.
		if (!GetObject(BaseObject.ObjectType.BOMB, BaseObject.MoveType.THROW, ref gameObject1, ref gameObject2, ref gameObject3, ref gameObject4, ref gameObject5))
		{
			GameObject objectEffect = Resource.Load<GameObject>("Prefabs/SpecialPlayer/BombObject");
            gameObject1 = GameObject.Instantiate(objectEffect) as GameObject;
            gameObject1.name = "bomb";
            gameObject1.transform.parent = this.gameObject.transform;
            gameObject1.transform.localPosition = Vector3.zero;
            // The body gets 0.3 of scale; for example, scale 2 gives a local scale of 0.6 on each
            // axis, while the shadow and the effect get 2.
            gameObject1.transform.localScale = Vector3.one * 0.3f * scale;
            gameObject1.transform.localRotation = Quaternion.identity;

            objectEffect = Resource.Load<GameObject>("Prefabs/SpecialPlayer/BombShadowObject");
            gameObject2 = GameObject.Instantiate(objectEffect) as GameObject;
            gameObject2.name = "bomb_shadow";
            gameObject2.transform.parent = this.gameObject.transform;
            gameObject2.transform.localPosition = Vector3.zero;
            gameObject2.transform.localScale = Vector3.one * scale;
            gameObject2.transform.localRotation = Quaternion.identity;

			objectEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Explosion_EF");
            gameObject3 = GameObject.Instantiate(objectEffect) as GameObject;
            gameObject3.name = "bomb_effect";
            gameObject3.transform.parent = this.gameObject.transform;
            gameObject3.transform.localPosition = Vector3.zero;
			gameObject3.transform.localScale = Vector3.one * scale;
            gameObject3.transform.localRotation = Quaternion.identity;
        }

        BombObject bomb = new BombObject();
        bomb.objectManager = this;
        bomb.objectOwner = objectOwner;
        bomb.ball = GameManager.Instance.m_MiniMapPlay.ball;
        bomb.throwerIsMyTeam = throwerIsMyTeam;
        bomb.bombRange = range;
        bomb.specialPlayerFunctionTable = specialPlayerFunctionTable;
        objectsMap.Add(bomb, 0);

        // Slots 4 and 5 go in as null; the last argument is 0 here, against 0.27 for pumpkin and
        // curse throws.
        bomb.ThrowObject(gameObject1, gameObject2, gameObject3, null, null, startPos, destPos, moveTime, 0.0f);
    }

    public void AddRollPumpkin(Player objectOwner, GameManager.SpecialPlayerFunctionTable specialPlayerFunctionTable, Vector3 startPos, Vector3 destPos, float moveTime, float range, bool rollerIsMyTeam, float scale)
    {
		GameObject gameObject1 = null, gameObject2 = null, gameObject3 = null, gameObject4 = null, gameObject5 = null;
		// Rolled pumpkins request PUMPKIN plus ROLL and use three slots: the rolling head prefab,
		// its shadow and its effect.
		if (!GetObject(BaseObject.ObjectType.PUMPKIN, BaseObject.MoveType.ROLL, ref gameObject1, ref gameObject2, ref gameObject3, ref gameObject4, ref gameObject5))
        {
            GameObject objectEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_PumpkinHead_rool_EF");
            gameObject1 = GameObject.Instantiate(objectEffect) as GameObject;
            gameObject1.name = "pumpkin";
            gameObject1.transform.parent = this.gameObject.transform;
            gameObject1.transform.localPosition = Vector3.zero;
            gameObject1.transform.localScale = Vector3.one * scale;
            gameObject1.transform.localRotation = Quaternion.identity;

            objectEffect = Resource.Load<GameObject>("Prefabs/SpecialPlayer/PumpkinShadowObject");
            gameObject2 = GameObject.Instantiate(objectEffect) as GameObject;
            gameObject2.name = "pumpkin_shadow";
            gameObject2.transform.parent = this.gameObject.transform;
            gameObject2.transform.localPosition = Vector3.zero;
            gameObject2.transform.localScale = Vector3.one * scale;
            gameObject2.transform.localRotation = Quaternion.identity;

            objectEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_PumpkinBomb_EF");
            gameObject3 = GameObject.Instantiate(objectEffect) as GameObject;
            gameObject3.name = "pumpkin_effect";
            gameObject3.transform.parent = this.gameObject.transform;
            gameObject3.transform.localPosition = Vector3.zero;
            gameObject3.transform.localScale = Vector3.one * scale;
            gameObject3.transform.localRotation = Quaternion.identity;
        }

        PumpkinObject pumpkin = new PumpkinObject();
        pumpkin.objectManager = this;
        pumpkin.objectOwner = objectOwner;
        pumpkin.ball = GameManager.Instance.m_MiniMapPlay.ball;
        pumpkin.thisIsMyTeam = rollerIsMyTeam;
        pumpkin.pumpkinRange = range;
        // Unlike thunder and bandage, the pumpkin also receives the scale value itself.
        pumpkin.scale = scale;
        pumpkin.specialPlayerFunctionTable = specialPlayerFunctionTable;
        objectsMap.Add(pumpkin, 0);

        pumpkin.RollObject(gameObject1, gameObject2, gameObject3, null, null, startPos, destPos, moveTime);
    }

    public void AddThrowPumpkin(Player objectOwner, GameManager.SpecialPlayerFunctionTable specialPlayerFunctionTable, Vector3 startPos, Vector3 destPos, float moveTime, float range, bool throwIsMyTeam, float scale)
    {
		GameObject gameObject1 = null, gameObject2 = null, gameObject3 = null, gameObject4 = null, gameObject5 = null;
		// The ref arguments are crossed: pooled slots 1, 4 and 5 land in gameObject1, gameObject2
		// and gameObject3 (the heads), and pooled slots 2 and 3 in gameObject4 and gameObject5
		// (shadow and effect). ThrowObject below takes the same layout: a head first, the shadow
		// and effect second and third, and the other two heads fourth and fifth.
		if (!GetObject(BaseObject.ObjectType.PUMPKIN, BaseObject.MoveType.THROW, ref gameObject1, ref gameObject4, ref gameObject5, ref gameObject2, ref gameObject3))
		{
			// On fresh creation, slot 1 is the right-facing head, slot 2 the up head and slot 3
			// the down head. A reused set is put back into that order after this block.
			GameObject objectEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_PumpkinHead_Right_EF");
			gameObject1 = GameObject.Instantiate(objectEffect) as GameObject;
			gameObject1.name = "pumpkin";
			gameObject1.transform.parent = this.gameObject.transform;
			gameObject1.transform.localPosition = Vector3.zero;
			gameObject1.transform.localScale = Vector3.one * scale;
			gameObject1.transform.localRotation = Quaternion.identity;

			objectEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_PumpkinHead_UP_EF");
			gameObject2 = GameObject.Instantiate(objectEffect) as GameObject;
			gameObject2.name = "pumpkin";
			gameObject2.transform.parent = this.gameObject.transform;
			gameObject2.transform.localPosition = Vector3.zero;
			gameObject2.transform.localScale = Vector3.one * scale;
			gameObject2.transform.localRotation = Quaternion.identity;

			objectEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_PumpkinHead_Down_EF");
			gameObject3 = GameObject.Instantiate(objectEffect) as GameObject;
			gameObject3.name = "pumpkin";
			gameObject3.transform.parent = this.gameObject.transform;
			gameObject3.transform.localPosition = Vector3.zero;
			gameObject3.transform.localScale = Vector3.one * scale;
			gameObject3.transform.localRotation = Quaternion.identity;

			objectEffect = Resource.Load<GameObject>("Prefabs/SpecialPlayer/PumpkinShadowObject");
			gameObject4 = GameObject.Instantiate(objectEffect) as GameObject;
			gameObject4.name = "pumpkin_shadow";
			gameObject4.transform.parent = this.gameObject.transform;
			gameObject4.transform.localPosition = Vector3.zero;
			gameObject4.transform.localScale = Vector3.one * scale;
			gameObject4.transform.localRotation = Quaternion.identity;

			objectEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_PumpkinBomb_EF");
			gameObject5 = GameObject.Instantiate(objectEffect) as GameObject;
			gameObject5.name = "pumpkin_effect";
			gameObject5.transform.parent = this.gameObject.transform;
			gameObject5.transform.localPosition = Vector3.zero;
			gameObject5.transform.localScale = Vector3.one * scale;
			gameObject5.transform.localRotation = Quaternion.identity;

			// SortPumpkinHeads looks these entries up. They are made only here and never removed,
			// so every head created stays a key and is found again when its set is reused.
			pumpkinHeadOrder[gameObject1] = 0;
			pumpkinHeadOrder[gameObject2] = 1;
			pumpkinHeadOrder[gameObject3] = 2;
		}
		// Runs for fresh and pooled sets alike; a fresh set is already in slots 0, 1 and 2, so
		// sorting leaves it unchanged.
		SortPumpkinHeads(ref gameObject1, ref gameObject2, ref gameObject3);

        PumpkinObject pumpkin = new PumpkinObject();
        pumpkin.objectManager = this;
        pumpkin.objectOwner = objectOwner;
        pumpkin.ball = GameManager.Instance.m_MiniMapPlay.ball;
        pumpkin.thisIsMyTeam = throwIsMyTeam;
        pumpkin.pumpkinRange = range;
        pumpkin.scale = scale;
        pumpkin.specialPlayerFunctionTable = specialPlayerFunctionTable;
        objectsMap.Add(pumpkin, 0);


        // The direction index of the travel vector decides which head is passed first and which
        // two fill the jump slots. Only values 0 to 4 are handled; any other value leaves all
        // three as null for ThrowObject.
        int nDirection = Player.GetDirrectionByDirVec(destPos - startPos);
		GameObject gameObjectOwner3D = null;
		GameObject gameObjectOwner3DJump = null;
		GameObject gameObjectOwner3DJumpEnd = null;
		switch (nDirection)
		{
			// Case 0 leads with the up head, then right, then down; cases 1 to 3 share right, up,
			// down; case 4 leads with down, then up, then right.
			case 0:
				{
					gameObjectOwner3D = gameObject2;
					gameObjectOwner3DJump = gameObject1;
					gameObjectOwner3DJumpEnd = gameObject3;
				}
				break;
			case 1:
				{
					gameObjectOwner3D = gameObject1;
					gameObjectOwner3DJump = gameObject2;
					gameObjectOwner3DJumpEnd = gameObject3;
				}
				break;
			case 2:
				{
					gameObjectOwner3D = gameObject1;
					gameObjectOwner3DJump = gameObject2;
					gameObjectOwner3DJumpEnd = gameObject3;
				}
				break;
			case 3:
				{
					gameObjectOwner3D = gameObject1;
					gameObjectOwner3DJump = gameObject2;
					gameObjectOwner3DJumpEnd = gameObject3;
				}
				break;
			case 4:
				{
					gameObjectOwner3D = gameObject3;
					gameObjectOwner3DJump = gameObject2;
					gameObjectOwner3DJumpEnd = gameObject1;
				}
				break;
		}
		
		// For directions 0 to 4 each head is passed exactly once, so their slot positions vary
		// with direction, and SortPumpkinHeads restores the order on reuse.
		pumpkin.ThrowObject(gameObjectOwner3D, gameObject4, gameObject5, gameObjectOwner3DJump, gameObjectOwner3DJumpEnd, startPos, destPos, moveTime, 0.27f);
    }

    public void AddThrowCurse(Player objectOwner, GameManager.SpecialPlayerFunctionTable specialPlayerFunctionTable, Vector3 startPos, Vector3 destPos, float moveTime, float range, bool throwIsMyTeam, float scale)
    {
		GameObject gameObject1 = null, gameObject2 = null, gameObject3 = null, gameObject4 = null, gameObject5 = null;
		// Curse sets fill slots 1 to 3 on creation; slots 4 and 5 are null on a fresh set, but a
		// pooled set forwards whatever they hold to ThrowObject.
		if (!GetObject(BaseObject.ObjectType.CURSE, BaseObject.MoveType.THROW, ref gameObject1, ref gameObject2, ref gameObject3, ref gameObject4, ref gameObject5))
		{
			GameObject objectEffect = Resource.Load<GameObject>("Prefabs/SpecialPlayer/CurseObject");
            gameObject1 = GameObject.Instantiate(objectEffect) as GameObject;
            gameObject1.name = "curse";
            gameObject1.transform.parent = this.gameObject.transform;
            gameObject1.transform.localPosition = Vector3.zero;
            // The body gets 0.22 of scale; for example, scale 1 gives 0.22, while the shadow and
            // the effect use scale unchanged.
            gameObject1.transform.localScale = Vector3.one * 0.22f * scale;
            gameObject1.transform.localRotation = Quaternion.identity;

            objectEffect = Resource.Load<GameObject>("Prefabs/SpecialPlayer/CurseShadowObject");
            gameObject2 = GameObject.Instantiate(objectEffect) as GameObject;
            gameObject2.name = "curse_shadow";
            gameObject2.transform.parent = this.gameObject.transform;
            gameObject2.transform.localPosition = Vector3.zero;
            gameObject2.transform.localScale = Vector3.one * scale;
            gameObject2.transform.localRotation = Quaternion.identity;

            objectEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialmode_Pharaoh_CurseBall_EF");
            gameObject3 = GameObject.Instantiate(objectEffect) as GameObject;
            gameObject3.name = "curse_effect";
            gameObject3.transform.parent = this.gameObject.transform;
            gameObject3.transform.localPosition = Vector3.zero;
            gameObject3.transform.localScale = Vector3.one * scale;
            gameObject3.transform.localRotation = Quaternion.identity;
        }

        CurseObject bomb = new CurseObject();
        bomb.objectManager = this;
        bomb.objectOwner = objectOwner;
        bomb.ball = GameManager.Instance.m_MiniMapPlay.ball;
        bomb.throwerIsMyTeam = throwIsMyTeam;
        bomb.bombRange = range;
        bomb.specialPlayerFunctionTable = specialPlayerFunctionTable;
        objectsMap.Add(bomb, 0);

        // Unlike the bomb throw, all five slots are forwarded here, with 0.27 as the last
        // argument, the same value as the pumpkin throw.
        bomb.ThrowObject(gameObject1, gameObject2, gameObject3, gameObject4, gameObject5, startPos, destPos, moveTime, 0.27f);
    }

    public void AddThrowBandage(Player objectOwner, GameManager.SpecialPlayerFunctionTable specialPlayerFunctionTable, Vector3 startPos, Vector3 destPos, float moveTime, float range, bool rollerIsMyTeam, float scale)
    {
		GameObject gameObject1 = null, gameObject2 = null, gameObject3 = null, gameObject4 = null, gameObject5 = null;
		// Bandage is pooled under BANDAGE plus ROLL and creates a single GameObject; only slot 1
		// reaches RollObject and the other four go in as null.
		if (!GetObject(BaseObject.ObjectType.BANDAGE, BaseObject.MoveType.ROLL, ref gameObject1, ref gameObject2, ref gameObject3, ref gameObject4, ref gameObject5))
		{
			GameObject objectEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Bandage_EF");
            gameObject1 = GameObject.Instantiate(objectEffect) as GameObject;
            gameObject1.name = "bandage";
            gameObject1.transform.parent = this.gameObject.transform;
            gameObject1.transform.localPosition = Vector3.zero;
            gameObject1.transform.localScale = Vector3.one * scale;
            gameObject1.transform.localRotation = Quaternion.identity;
        }

        BandageObject bandage = new BandageObject();
        bandage.objectManager = this;
        bandage.objectOwner = objectOwner;
        bandage.ball = GameManager.Instance.m_MiniMapPlay.ball;
        bandage.throwerIsMyTeam = rollerIsMyTeam;
        bandage.bombRange = range;
        bandage.specialPlayerFunctionTable = specialPlayerFunctionTable;
        // Registered before the roll starts, like the other kinds, so it is ticked from the next
        // Update until it flags waitDelete.
        objectsMap.Add(bandage, 0);

        bandage.RollObject(gameObject1, null, null, null, null, startPos, destPos, moveTime);
    }
}
