/*
 * Animation-event hooks; the end event broadcasts StartLoopingEffect to this object and its
 * children, with no receiver required.
 */
using UnityEngine;

[AddComponentMenu("EVENT/AnimationEnd")]
public class AnimationEvent : MonoBehaviour
{
	// Animation Event
	public void AnimationEventStart()
	{
	}
	
    public void AnimationEventEnd()
	{   
        BroadcastMessage("StartLoopingEffect", this, SendMessageOptions.DontRequireReceiver);
	}
}
