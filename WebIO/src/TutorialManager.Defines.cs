using UnityEngine;

public partial class TutorialManager : MonoBehaviour
{
	/// <summary>
	/// Property values of a tutorial category: 0 means it may start; the intro holds -2 from the
	/// reward pick after its match until the lobby starts the attendance scene.
	/// </summary>
	public enum Phase
	{
		AFTER_FACEBOOK_BEING_CONNECTED_UNTIL_100M = -2,
		AVAILABLE = 0,
	}
}
