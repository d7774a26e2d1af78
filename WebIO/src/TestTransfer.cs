using UnityEngine;

public class TestTransfer : MonoBehaviour
{
	#region Unity functions

	// Use this for initialization
	void Start()
	{
		// Kept across scene loads so F8 works from any scene.
		DontDestroyOnLoad(gameObject);
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.F8))
		{
			GameManager.Instance.EnterToTransferMarketLobby();
		}
	}

	#endregion // Unity functions
}
