/*
 * Displays one to three stars for a stage result, either placed statically or through an Animator
 * state. Start_StarEffect(int) lights the stars, installs animatorController and plays the
 * matching state. The float overload then starts a wait coroutine and calls
 * GameManager.NextStep_AfterPlaying. EndStarEffect removes any effect object and the controller.
 */
using UnityEngine;
using System.Collections;
using System;

public class StarStateObject : MonoBehaviour {
    public UnityEngine.RuntimeAnimatorController animatorController;
    public UnityEngine.Animator animator;

    public UISprite[] star = new UISprite[3];

    /// <summary>
    /// Effect object owned by this component; DestroyStarEffect detaches and destroys it, and does
    /// nothing when none exists.
    /// </summary>
    private GameObject getStarEffect;

    private bool setTimer;
    private float showEffectPlayTime = -1;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// With bShowEffect, the animated path is taken. Otherwise the stars are hidden and laid out
    /// centred, 38 units apart: 1 star at 0, 2 at -19 and 19, 3 at -38, 0 and 38. Any other count
    /// leaves all of them hidden.
    /// </summary>
    public void SetStarCount(int count, bool bShowEffect) {
        if (bShowEffect) {
            Start_StarEffect(count);
        }
        else {
            //별 개수를 보여준다.
            for (int i = 0; i < 3; i++) {
                star[i].gameObject.SetActive(false);
            }
            switch (count) {
                case 1: 
                    star[0].gameObject.SetActive(true);
                    //별의 위치 조정.
                    star[0].gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
                    break;
                case 2: 
                    star[0].gameObject.SetActive(true);
                    star[0].gameObject.transform.localPosition = new Vector3(-19f, 0f, 0f);
                    star[1].gameObject.SetActive(true);
                    star[1].gameObject.transform.localPosition = new Vector3(19f, 0f, 0f);
                    break;
                case 3: 
                    star[0].gameObject.SetActive(true);
                    star[0].gameObject.transform.localPosition = new Vector3(-38f, 0f, 0f);
                    star[1].gameObject.SetActive(true);
                    star[1].gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
                    star[2].gameObject.SetActive(true);
                    star[2].gameObject.transform.localPosition = new Vector3(38f, 0f, 0f);
                    break;
            }
        }        
    }

    private void DestroyStarEffect() {
        if (getStarEffect == null) {
            return;
        }

        // Detaching first takes the object out of the hierarchy at once, since Destroy only takes
        // effect at the end of the frame.
        getStarEffect.transform.parent = null;
        UnityEngine.Object.Destroy(getStarEffect);
        getStarEffect = null;
    }

    /// <summary>
    /// Picks the clip for 1 to 3 stars. A clip missing from the animation component is loaded from
    /// Animation/&lt;name&gt; and added; false is returned when it cannot be found.
    /// </summary>
    public bool SetStarEffect(int count) {
        string clipName = String.Empty;
        switch (count) {
            case 1: clipName = "StarStateObj_1star"; break;
            case 2: clipName = "StarStateObj_2star"; break;
            case 3: clipName = "StarStateObj_3star"; break;
        }

        //이펙트에 맞는 클립이 animator 컴포넌트에 있는지 확인한다.(리소스도 확인)
        if (animator.animation.animation.animation.GetClip(clipName) == null) {
            //animation 컴포넌트에 클립이 없다면 리소스 확인.
            AnimationClip clip = Resource.Load<AnimationClip>("Animation/" + clipName);

            if (clip != null) {
                //클립을 추가하고 애니메이션을 플레이한다.
                animator.animation.AddClip(clip, clipName);
            }
            else {
                //리소스도 없다면 별 이펙트는 작동시키지 않는다.
                return false;
            }
        }

        animator.Play(clipName);
        return true;
    }

    public void Start_StarEffect(int count) {
        for (int i = 0; i < 3; i++) {
            star[i].gameObject.SetActive(false);
        }
        if (count == 0)
            return;

        // Stars 0 to count-1 are lit before the animation plays; a count of 0 has already returned
        // with all stars hidden.
        for (int i = 0; i < count; i++) {
            star[i].gameObject.SetActive(true);
        }

        // The Animator is fetched and given the controller on every call, since EndStarEffect
        // removes the controller.
        animator = gameObject.GetComponent<UnityEngine.Animator>();
        animator.runtimeAnimatorController = animatorController;

        switch (count) {
            case 1:
                // Each state restarts from normalized time 0 on layer 0.
                animator.Play("StarStateObj_1star", 0, 0);
                break;
            case 2:
                animator.Play("StarStateObj_2star", 0, 0);
                break;
            case 3:
                animator.Play("StarStateObj_3star", 0, 0);
                break;
        }
        animator.enabled = true;

        // 1.03 is passed as the number of seconds the coroutine waits.
        Start_StarEffect(1.03f);
    }

    public void Start_StarEffect(float aniTime) {
        StartCoroutine(WaitStarEffect(aniTime));
        // NextStep_AfterPlaying is called here right away, and once more by the coroutine after
        // the wait.
        GameManager.Instance.NextStep_AfterPlaying();
    }

    IEnumerator WaitStarEffect(float waitTime) {
        // Waits one frame before the timed wait begins.
        yield return 0;
        yield return new WaitForSeconds(waitTime);
        GameManager.Instance.NextStep_AfterPlaying();
    }

    public void EndStarEffect() {
        // Clearing the controller here is why Start_StarEffect assigns it again before each
        // effect.
        DestroyStarEffect();
        animator.runtimeAnimatorController = null;
    }
}
