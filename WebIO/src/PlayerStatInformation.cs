/*
 * Shows a panel with one of two child objects: Open activates the panel and shows obj_Cat for a
 * keeper or obj_Dri otherwise, and Click_Close deactivates the whole panel.
 */
using UnityEngine;

public class PlayerStatInformation : MonoBehaviour {

	////////////////////////////////////////////////////////////////////////
	// valuables
	public GameObject obj_Dri;
	public GameObject obj_Cat;
	////////////////////////////////////////////////////////////////////////
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	////////////////////////////////////////////////////////////////////////
	// functions

	public void Open(bool keeper)
	{
		gameObject.SetActive(true);
		// The two children are always switched as a pair, so after Open exactly one of them is
		// active.
		if (keeper)
		{
			obj_Cat.SetActive(true);
			obj_Dri.SetActive(false);
		}
		else
		{
			obj_Cat.SetActive(false);
			obj_Dri.SetActive(true);
		}
	}
	public void Click_Close()
	{
		gameObject.SetActive(false);
	}
}
