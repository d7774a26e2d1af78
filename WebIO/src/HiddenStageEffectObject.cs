/*
 * Plays the hidden-stage opening animation on this object's Animator and, through a coroutine,
 * calls GameManager.NextStep_AfterPlaying after a given wait time.
 */
using UnityEngine;
using System.Collections;

public class HiddenStageEffectObject : MonoBehaviour {

	public Animator animator;
	

	GameObject getHiddenStageEffect;


	//히든
	public int relatedHiddenStageIndex = -1;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//히든스테이지 열리는 이펙트 실행 함수
	public void StartEffect(bool bActive, bool bStart = true)
	{
		// The Animator is fetched again on every call, replacing whatever was assigned in the
		// inspector.
		animator = gameObject.GetComponent<Animator>();
		if(bActive) {
			if(bStart) {
				animator.enabled = true;
				animator.Play("Button_H", 0, 0.0f);	//재생				
				Start_HiddenStageEffect(1.16f);
			}
			else {
				// When bStart is false, the speed is raised so the animation already running
				// finishes almost at once.
				animator.speed = 9999f;
			}
		}
		else {
			animator.enabled = false;
		}
	}

	public void Start_HiddenStageEffect(float aniTime)
	{
		StartCoroutine(WaitHiddenStageEffect(aniTime));
		GameManager.Instance.NextStep_AfterPlaying();
	}
	
	IEnumerator WaitHiddenStageEffect(float waitTime)
	{
		// Waits one frame before the timed wait begins.
		yield return 0;
		yield return new WaitForSeconds(waitTime);
		GameManager.Instance.NextStep_AfterPlaying();
	}
}
