/*
 * Attaches an animated label effect under a UI transform and plays the animation state named for a
 * LabelAnimation value. The prefabs sit in static fields filled by LoadEffects, which must run
 * before AttachLabel instantiates them. A clone already under the parent is reused rather than
 * duplicated, and DetachLabel only hides it.
 */
using UnityEngine;

public class LabelEffect : MonoBehaviour
{
	private const string EFFECT_PREFAB_DIR = "Graphic/Effect/Prefab/";

	private static LabelEffect _instance = null;
	
	private const string HOT_NEW_EFFECT_PREFAB = "UI_Lable_EVENT_SALE_HOT_NEW_EF";

	public const string HOT_NEW_EFFECT_PREFAB_PATH = EFFECT_PREFAB_DIR + HOT_NEW_EFFECT_PREFAB;
	
	private static GameObject eventSaleEffectPrefab;
	private static GameObject hotNewEffectPrefab;

    public enum LabelAnimation
    {
		Event = 0,
		EventMini,
		Sale,
		SaleMini,
		EventSale,
		EventSaleMini,
		Deadline,
		Hot,
		New,
		NewMini,
    };
	
	/// <summary>
	/// Ordered to match LabelAnimation, since AttachLabel indexes it by the enum's integer value; a
	/// new enum member needs its name at the same position.
	/// </summary>
	static string[] LabelAnimationArray = 
	{
		"UI_Lable_EVENT_EF",
		"UI_Lable_EVENT_MINI_EF",
		"UI_Lable_SALE_EF",
		"UI_Lable_SALE_MINI_EF",
		"UI_Lable_EVENT_SALE_EF",
		"UI_Lable_EVENT_SALE_MINI_EF",
		"UI_DEADLINE_EF",
		"UI_HOT_EF",
		"UI_Lable_NEW_EF",
		"UI_Lable_NEW_MINI_EF"
	};
	
    public static LabelEffect Instance {
		get {
			// The first access finds a scene instance or creates a GameObject holding one.
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(LabelEffect)) as LabelEffect;
				if (_instance == null) {
					GameObject container = new GameObject("LabelEffect");
					_instance = container.AddComponent<LabelEffect>();
				}
			}
			return _instance;
		}
	}

	public static GameObject AttachLabel(Transform parent, LabelAnimation ani, Vector3 scale, Vector3 translation = new Vector3())
	{
		GameObject go = null;
		Transform t = null;
		
		// Values before Hot instantiate eventSaleEffectPrefab; Hot and later instantiate
		// hotNewEffectPrefab.
		if (ani < LabelAnimation.Hot) {
			// Instantiate names a copy with "(Clone)", so a second call on the same parent finds
			// and reuses the first.
			t = parent.Find("UI_Lable_EVENT_SALE_HOT_NEW_EF(Clone)");
			if (t == null) {
				go = Object.Instantiate(eventSaleEffectPrefab) as GameObject;
			} else {
				go = t.gameObject;
			}
		} else {
			t = parent.Find("UI_Lable_EVENT_SALE_HOT_NEW_EF(Clone)");
			if (t == null) {
				go = Object.Instantiate(hotNewEffectPrefab) as GameObject;
			} else {
				go = t.gameObject;
			}
		}
		
		t = go.transform;
		t.parent = parent;
		t.localScale = scale;
		t.localRotation = Quaternion.identity;
		t.localPosition = translation;

		go.SetActive(true);
		
		string animationName = LabelAnimationArray[(int)ani];
		
		Animator animator = go.GetComponent<Animator>();
		
		// The Animator state named in LabelAnimationArray is played, restarting the effect each
		// call.
		animator.Play(animationName);

		return go;
	}
	
	public static void DetachLabel(Transform parent)
	{
		Transform t = null;
		
		t = parent.Find("UI_Lable_EVENT_SALE_HOT_NEW_EF(Clone)");
		if (t != null) {
			t.gameObject.SetActive (false);
		}
	}
	
	public void LoadEffects()
	{
		eventSaleEffectPrefab = Resource.Load<GameObject>(HOT_NEW_EFFECT_PREFAB_PATH);
		hotNewEffectPrefab = Resource.Load<GameObject>(HOT_NEW_EFFECT_PREFAB_PATH);
	}
}
