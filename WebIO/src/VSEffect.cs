/*
 * Plays a cup-bracket VS animation on the parent Animator. SetAnimation activates this object and
 * maps types 0 to 4 to state names, with 3 and 4 sharing one name. On retry it jumps to normalized
 * time 2, starts the looping effect and freezes the Animator at speed 0; otherwise it plays the
 * state from its start.
 */
using UnityEngine;

public class VSEffect : MonoBehaviour {

    public GameObject LoopingEffect;
    private string stAni = string.Empty;
    // Use this for initialization
    void Start()
    {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void SetAnimation(int type, bool retry)
    {
        gameObject.SetActive(true);

        // A type outside 0 to 4 leaves stAni as it was, which is empty before the first valid
        // call.
        switch (type)
        {
            case 0:
                stAni = "CupModeList_5_Center_VS16_EF";
                break;
            case 1:
                stAni = "CupModeList_5_Center_VS8_EF";
                break;
            case 2:
                stAni = "CupModeList_5_Center_VS4_EF";
                break;
            case 3:
                stAni = "CupModeList_5_Center_VS2_EF";
                break;
            case 4:
                stAni = "CupModeList_5_Center_VS2_EF";
                break;

        }
        if (retry)
        {
            
            var state = gameObject.GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0);
            // Normalized time 2.0 is two clip lengths in, so a non-looping state shows its end
            // pose.
            gameObject.GetComponentInParent<Animator>().Play(stAni, 0, 2.000f);
            LoopingEffect.GetComponent<LoopingEffect>().StartLoopingEffect();
            // Speed 0 holds that pose while the looping effect runs.
            gameObject.GetComponentInParent<Animator>().speed = 0;
        }
        else
        {
            gameObject.GetComponentInParent<Animator>().Play(stAni);
        }
    }
}
