using UnityEngine;

[AddComponentMenu("EscapeEventObject")]
public class EscapeEventObject : MonoBehaviour
{
	public int order; 			//	Manager에서 늦게 클 수록 위쪽에 있는 UI함수 먼저 실행
	public GameObject target;
	public string functionName; // 바로 실행할 함수(꼭 파라미터 없어야 함)
	
	/// <summary>
	/// Registers in Start, after Awake, so the manager instance is resolved by then.
	/// </summary>
	void Start()
	{
		EscapeEventManager.Instance.AddEscapeList( this );
	}
}
