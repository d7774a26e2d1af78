using UnityEngine;

/// <summary>
/// Holds only empty Start and Update methods, so adding this component gives no behaviour.
/// </summary>
public class SpectatorSorter : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
