/*
 * Shared movement for thrown or rolled field objects. ThrowObject or RollObject binds the visuals,
 * sets the start and end points and timing, places the object once, and then calls the SetData
 * hook. Update then advances the chosen motion every frame while moveStartTime is not negative.
 * Each motion keeps objectPos in field units and maps it to display positions through
 * ConvertFieldPos, using the field half sizes and field-height lookup on the shared ball.
 * Subclasses detect the end of the flight through moveEndTime and reset the times to -1 to stop
 * the motion.
 */
using UnityEngine;
using System.Linq;

public class BaseObject
{
	public enum ObjectType
	{
		NONE = 0,

		BOMB = 1000,
		PUMPKIN = 2000,
		THUNDER = 3000,
		CURSE = 4000,
		BANDAGE = 5000,
	};

	public enum MoveType : int
	{
		NONE = 0,
		THROW = 1,
		ROLL = 2,
	}

	public ObjectType		objectType = ObjectType.NONE;
	public MoveType			moveType = MoveType.NONE;
	public ObjectManager	objectManager = null;
	public Ball				ball = null;
	public bool				waitDelete = false;

	public GameObject		gameObject = null;
	public GameObject		gameObjectShadow = null;
	public GameObject		gameObjectEffect = null;
	public GameObject		gameObjectDummy1 = null;
	public GameObject		gameObjectDummy2 = null;
	
	/// <summary>
	/// Logical field position, updated by the move functions. Subclasses use it for hit distance
	/// tests.
	/// </summary>
	public Vector3			objectPos = Vector3.zero;
	public Vector3			moveStartPos = Vector3.zero;
	public Vector3			moveDestPos = Vector3.zero;
	public float			moveTime = 0;
	public float			moveWaitStartTime = 0;
	public float			moveWaitTime = 0;
	
	/// <summary>
	/// A value of -1 means there is no active motion. Update only moves the object while
	/// moveStartTime is 0 or more.
	/// </summary>
	public float			moveStartTime = -1f;
	public float			moveEndTime = -1f;
	public float			throwStartTime = -1f;
	public float			moveDistance = 1f;


	public Player 			objectOwner = null;
	
	public BaseObject()
	{
	}
	
	public virtual void Update()
	{
		if (moveStartTime >= 0f) 
		{
			if (moveType == MoveType.THROW) 
			{
				UpdateMoveThrow();
			} 
			else if (moveType == MoveType.ROLL) 
			{
				UpdateMoveRoll();
			}			
		}
	}

	public virtual void SetData()
	{
		
	}

	/// <summary>
	/// Throws the object.
	/// </summary>
	/// <param name="_gameObject">Game object.</param>
	/// <param name="_gameObjectShadow">Game object shadow.</param>
	/// <param name="_gameObjectEffect">Game object effect.</param>
	/// <param name="_gameObjectDummy1">Game object dummy1.</param>
	/// <param name="_gameObjectDummy2">Game object dummy2.</param>
	/// <param name="startPos">Start position.</param>
	/// <param name="destPos">Destination position.</param>
	/// <param name="_moveTime">Move time.</param>
	/// <param name="_waitTime">Wait time.</param>
	public void ThrowObject(GameObject _gameObject, GameObject _gameObjectShadow, GameObject _gameObjectEffect, GameObject _gameObjectDummy1, GameObject _gameObjectDummy2, Vector3 startPos, Vector3 destPos, float _moveTime, float _waitTime)
	{
		this.gameObject = _gameObject;
		this.gameObjectShadow = _gameObjectShadow;
		this.gameObjectEffect = _gameObjectEffect;
		this.gameObjectDummy1 = _gameObjectDummy1;
		this.gameObjectDummy2 = _gameObjectDummy2;
		this.moveStartPos = startPos;
		this.moveDestPos = destPos;		
		this.moveTime = _moveTime;
		this.moveDistance = Vector3.Distance(moveStartPos, moveDestPos);
		
		// The arc timer is set 7.5% of the move time early, so the object starts partway up its
		// arc. With time T, moveTime 2 and wait 0.5, the results are: throwStartTime = T+0.35,
		// moveWaitStartTime = 0.15, moveWaitTime = T+0.5, moveStartTime = T+0.5 and moveEndTime =
		// T+2.35. At moveEndTime the arc rate is 1 and the horizontal rate is 0.925.
		throwStartTime = MTime.time - _moveTime*0.075f;
		moveWaitStartTime = MTime.time - throwStartTime;
		moveWaitTime = MTime.time + _waitTime;
		throwStartTime += _waitTime;

		moveStartTime = MTime.time + _waitTime;
		moveEndTime = throwStartTime + moveTime;		
		this.moveType = MoveType.THROW;
		
		// Places the object and shadow before they are shown, so the first visible frame is at the
		// start point.
		UpdateMoveThrow();
		
		this.gameObject.SetActive(true);
		// Unlike RollObject, this path needs a non-null shadow and effect.
		this.gameObjectShadow.SetActive(true);
		this.gameObjectEffect.SetActive(false);
		
		Vector3 scale = this.gameObject.transform.localScale;
		
		// The sprite faces left by negating the x scale when the destination lies left of the
		// start.
		if (destPos.x< startPos.x)
			scale.x = -Mathf.Abs(scale.x);
		else
			scale.x = Mathf.Abs(scale.x);
		
		this.gameObject.transform.localScale = scale;
		
		// Runs after all motion fields are set, so subclass setup can read them.
		SetData();
	}
	
	/// <summary>
	/// Rolls the object.
	/// </summary>
	/// <param name="_gameobject">Gameobject.</param>
	/// <param name="_gameObjectShadow">Game object shadow.</param>
	/// <param name="_gameObjectEffect">Game object effect.</param>
	/// <param name="_gameObjectDummy1">Game object dummy1.</param>
	/// <param name="_gameObjectDummy2">Game object dummy2.</param>
	/// <param name="startPos">Start position.</param>
	/// <param name="destPos">Destination position.</param>
	/// <param name="_moveTime">Move time.</param>
	public void RollObject(GameObject _gameobject, GameObject _gameObjectShadow, GameObject _gameObjectEffect, GameObject _gameObjectDummy1, GameObject _gameObjectDummy2, Vector3 startPos, Vector3 destPos, float _moveTime)
	{
		this.gameObject = _gameobject;
		this.gameObjectShadow = _gameObjectShadow;
		this.gameObjectEffect = _gameObjectEffect;
		this.gameObjectDummy1 = _gameObjectDummy1;
		this.gameObjectDummy2 = _gameObjectDummy2;
		this.moveStartPos = startPos;
		this.moveDestPos = destPos;		
		this.moveTime = _moveTime;
		this.moveDistance = Vector3.Distance(moveStartPos, moveDestPos);
		this.throwStartTime = 0;
		this.moveWaitStartTime = 0;
		this.moveWaitTime = 0;		
		// Rolling has no wait phase and starts moving at once. Its end is exactly moveTime later.
		this.moveStartTime = MTime.time;
		this.moveEndTime = this.moveStartTime + this.moveTime;		
		this.moveType = MoveType.ROLL;
		
		UpdateMoveRoll();
		
		this.gameObject.SetActive(true);
		
		if (this.gameObjectShadow != null) 
		{
			this.gameObjectShadow.SetActive(true);
		}
		
		if (this.gameObjectEffect != null) 
		{
			this.gameObjectEffect.SetActive(false);
		}	
		
		Vector3 scale = this.gameObject.transform.localScale;
		
		if (destPos.x< startPos.x)
			scale.x = -Mathf.Abs(scale.x);
		else
			scale.x = Mathf.Abs(scale.x);
		
		this.gameObject.transform.localScale = scale;
		
		SetData();
	}

	/// <summary>
	/// Converts to field pos.
	/// </summary>
	/// <returns>The field pos.</returns>
	/// <param name="pos">Position.</param>
	/// <param name="objectHeight">Object height.</param>
	/// 	<param name="fieldHeight">Field height.</param>
	public Vector3 ConvertFieldPos(Vector3 pos, float objectHeight, ref float fieldHeight)
	{
		// The position is scaled to a fraction of the half field sizes (for example, x equal to
		// the half size gives 1). The ball then turns it into a display position. Display z is 40
		// plus ten times the looked-up field height. The ref output is the object's height in
		// meters doubled, which callers use as the vertical offset.
		float fieldRateX = pos.x / ball.fieldHalfSizeX.v;
		float fieldRateZ = pos.z / ball.fieldHalfSizeZ.v;		
		float tempObjectHeight = objectHeight / Ball.oneMeter.v;			
		float tempFieldHeight = 0f;
			
		Vector3 fieldPos = ball.CalcFieldPositionByRate(fieldRateX, fieldRateZ, out tempFieldHeight);
		
		fieldHeight = tempObjectHeight * 2f;
		
		return new Vector3(fieldPos.x, fieldPos.y, 40f + tempFieldHeight * 10f);
	}

	/// <summary>
	/// Updates the move throw.
	/// </summary>
	private void UpdateMoveThrow() 
	{
		float rate = 0f;
		
		// During the wait, the object holds at the start point. Its arc holds at the backdated
		// offset of moveWaitStartTime / moveTime.
		if (moveWaitTime >= MTime.time) 
		{
			objectPos = moveStartPos;
			rate = Mathf.Max(0f, moveWaitStartTime / moveTime);
		} 
		else 
		{
			rate = Mathf.Max(0f, (MTime.time - moveStartTime) / moveTime);
			// The horizontal position uses moveStartTime, while the arc uses the earlier
			// throwStartTime, so the two rates differ by the 7.5% offset.
			objectPos = moveStartPos + (moveDestPos-moveStartPos).normalized * moveDistance * rate;
			rate = Mathf.Max(0f, (MTime.time - throwStartTime) / moveTime);
		}
		
		float dist = Vector3.Distance(moveStartPos, objectPos);
		float zPower = 800f;
		float nom = 0.36363637f; // 4 / 11;
		float dom = 0.72727275f; // 8 / 11;

		// The rate is mapped from [0, 1] to [-2/11, 2/11] around 6/11. The formula is 800 * (0.25
		// - 7.5625 r²), so the height is 0 at both ends and peaks at 200 when the rate is 0.5.
		rate = nom + rate*(dom-nom);
		rate -= .545454560f;
		
		float newZ = -zPower * (7.5625f * rate * rate + 0.75f) + zPower;		
		float fieldHeight = 0f;
		
		gameObjectShadow.transform.localPosition = ConvertFieldPos(objectPos, newZ, ref fieldHeight);
		// The object is drawn above its shadow by the height offset. The shadow stays on the
		// ground.
		gameObject.transform.localPosition = gameObjectShadow.transform.localPosition + new Vector3(0, fieldHeight, 0);
	}

	/// <summary>
	/// Updates the move roll.
	/// </summary>
	private void UpdateMoveRoll() 
	{
		float rate = Mathf.Max(0f, (MTime.time - moveStartTime) / moveTime);
		// A sine ease-out: at rate 0.5 the object has covered sin(pi/4), about 0.707, of the
		// distance. It slows as it nears the destination.
		float rolling = Mathf.Sin(rate * Mathf.PI / 2);
		
		objectPos = (moveDestPos-moveStartPos) * rolling + moveStartPos;
		
		float fieldHeight = 0f;
		Vector3 pos = ConvertFieldPos(objectPos, 0, ref fieldHeight);
		
		if (gameObjectShadow != null) 
		{
			gameObjectShadow.transform.localPosition = pos;
		}
		
		if (gameObject != null) 
		{
			gameObject.transform.localPosition = pos;
		}
	}
}
