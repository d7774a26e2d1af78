using UnityEngine;

/// <summary>
/// Grade help popup that only shows and hides itself.
/// </summary>
public class GradePagePopup : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Open()
	{
		this.gameObject.SetActive(true);
	}

	public void Click_Close()
	{
		this.gameObject.SetActive(false);
	}
}
