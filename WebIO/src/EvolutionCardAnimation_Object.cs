using UnityEngine;

public class EvolutionCardAnimation_Object : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Empty hook kept so an animation event with this name finds a receiver; removing it makes
	/// Unity log a missing-receiver error.
	/// </summary>
	private void StartParticleEffect()
	{
	}
	
	private void End()
	{
	}
}
