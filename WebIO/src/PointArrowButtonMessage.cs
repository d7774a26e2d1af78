using UnityEngine;

/// <summary>
/// Sits on each arrow button and sends its tap to MyTeamPointArrow with the button's slot index.
/// </summary>
public class PointArrowButtonMessage : MonoBehaviour {

    public MyTeamPointArrow myTeamPointArrow;
	
	/// <summary>
	/// Stays -1 until SetButtonIndex runs. -1 fails the range check in PassToOtherPlayer, so such a
	/// tap does nothing.
	/// </summary>
	int MyIndex = -1;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void SetButtonIndex(int index)
	{
		
		MyIndex = index;
	}
	
	public void ButtonDown()
	{
	
		if (myTeamPointArrow != null)
		{
			myTeamPointArrow.PassToOtherPlayer(MyIndex);
		}
		else 
		{
			Debug.Log("NULL");	
		}
	
	}
	

}
