/*
 * Shows a short hit effect at a player's mini-map marker as a coroutine, reusing effect objects
 * kept in hitEffectList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MaskSparta : MaskBase
{
	public List<GameObject> hitEffectList = new List<GameObject>();

	public MaskSparta()
    {
        maskType = SpecialMaskType.SPARTA;
	}

	/// <summary>
	/// Must run as a coroutine. It places a pooled or newly instantiated effect just in front of
	/// the marker (z minus 0.0002) and keeps it visible until 0.34 seconds of Time.time pass. Then
	/// it hides the effect and adds it back to the list for later calls.
	/// </summary>
	public IEnumerator ShowHitEffect(Player specialPlayer)
	{
		GameObject hitEffect = null;
		if(hitEffectList.Count > 0)
		{
			hitEffect = hitEffectList[0];
			hitEffectList.RemoveAt(0);
		}
		else
		{
			hitEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Hit_EF");
			hitEffect = Object.Instantiate(hitEffect) as GameObject;
			hitEffect.transform.parent = specialPlayer.miniPlayerObj.transform.parent;
			hitEffect.transform.localPosition = new Vector3(0, 0, -0.0002f);
			hitEffect.transform.localScale = Vector3.one;
			hitEffect.transform.localRotation = Quaternion.identity;
		}
		Vector3 effectPos = specialPlayer.GetMiniPlayerObjPos();
		effectPos.z -= 0.0002f;
		hitEffect.transform.localPosition = effectPos;

		float playTime = 0.34f;
		float hitEffectPlayTime = Time.time + playTime;
		hitEffect.SetActive(true);
		while(hitEffectPlayTime > Time.time)
		{
			yield return null;
		}
		hitEffect.SetActive(false);

		hitEffectList.Add(hitEffect);
	}
}
