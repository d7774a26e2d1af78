using UnityEngine;

public class Minigame_Finalkick : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Clears the finish-effect wait flag on the minigame; no shown caller, so presumably driven by
	/// an animation event.
	/// </summary>
	void End() {
		MiniGame.Instance.WaitFinishEffectEnd = false;
	}
}
