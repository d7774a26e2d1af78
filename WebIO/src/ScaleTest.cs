/*
 * Stretches and turns the Length object so it spans from this object to the one named with the
 * next integer, each end inset 50 units on x; with no such object Length is hidden.
 */
using UnityEngine;

public class ScaleTest : MonoBehaviour {
	public GameObject A;
	public GameObject B;
	public GameObject Length;
	Vector3 mStartDir = Vector3.right;

	// Use this for initialization
	void Start () {
		// A failed parse leaves aa at 0, so the partner looked up is named 1; B falls back to A,
		// which takes the hide branch.
		A = GameObject.Find(name);
		int aa;
		int.TryParse( A.name , out aa );
		aa += 1;
		B = GameObject.Find( aa.ToString() );
		if( B == null )
			B = A;
		LengthScale();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void LengthScale()
	{
		if( A.name != B.name )
		{
			Vector3 lStart = A.transform.localPosition + new Vector3 (50f , 0f , 0f);
			Vector3 lEnd = B.transform.localPosition - new Vector3 (50f , 0 , 0f);
			float lDist = (lStart - lEnd).magnitude;
			Vector3 lVel = lStart - lEnd;
			// Vector3.Angle is unsigned, 0 to 180 degrees, so the sign is set afterwards from
			// which end is higher.
			float lAngle = 180f - Vector3.Angle( mStartDir , lVel.normalized );
			float lSin = Mathf.Cos(lAngle);
			if( A.transform.localPosition.y > B.transform.localPosition.y )
				lAngle *= -1f;
			Length.transform.localScale = new Vector3( lDist , Length.transform.localScale.y , Length.transform.localScale.z );
			Length.transform.localEulerAngles = new Vector3( 0f , 0f , lAngle );
		}
		else
		{
			A.GetComponent<ScaleTest>().Length.SetActive(false);
		}
	}
}
