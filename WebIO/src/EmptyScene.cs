/*
 * Transit scene: frees memory, waits a brief coroutine delay, then frees memory again and loads
 * "Startup3".
 */
using UnityEngine;
using System.Collections;

public class EmptyScene : MonoBehaviour
{
    bool gotoNext = false;

    void Start()
    {
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
        StartCoroutine(WaitSeconds());		
    }

    
    IEnumerator WaitSeconds()
    {
		yield return new WaitForSeconds(0.001f);
		// Update polls this flag, so the load happens on the first frame after the delay.
		gotoNext = true;
    }

    // Update is called once per frame
    void Update()
    {
		if (gotoNext==false) return;
		
		Debug.Log("EmptyScene... goto next");
		
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
        Application.LoadLevel("Startup3");
    }
}
