using UnityEngine;

/// <summary>
/// Loading panel that shows one randomly chosen gameplay tip object.
/// </summary>
public class GuideGameLoadingPanel : MonoBehaviour
{
	public const string PREFAB_PATH = "Prefabs/CommonPopup/GuideGameLoadingPanel";

	public enum GuideGameLoadingType {
		Unknown = -1,		//¸ðÇ¥ ¾ø´Âµ¥?? ¸ð¸£°ÚÀ½...;;;
		StrongestPlayer,	//°¡Àå °­ÇÑ Selector(¼±¼ö)¸¦ ¼±ÅÃÇÏ¼¼¿ä!
		StrongestTeam,		// °¡Àå °­ÇÑ ÆÀ ÀÓ¹« ÇüÅÂ¸¦ ¼±ÅÃÇÏ¼¼¿ä!
		PlayerFitness,		// ¼±¼öÀÇ ÀÚ±ÙÀ» °­È­½ÃÅ°¼¼¿ä!
		EquipmentUsed,		// Àåºñ¸¦ °­È­ÇÏ¼¼¿ä!
		CardClass,			// Ä«µåÀÇ Å¬·¡½º¸¦ ¼³Á¤ÇÏ¼¼¿ä!
		PlayerCondition,	// ¼±¼öÀÇ ÄÁµð¼Ç¿¡ ±× ÀÚ½ÅÀÇ ±¤±â°¡ ¿µÇâÀ» ¹ÌÄ§´Ï´Ù!
		PlayerStrengthening,// Ä³¸¯ÅÍ °­È­ÇÏ´Â¹ý! ¾Æ½ÃÁÒ?
		PlayerEvolution,	// ¼±¼öÆÇ¸Åº¸´Ù»ó¼ö·Õ! °³ÈÇÊÇÒ°¢´Ï´Ù!
		Max
	}

	public GameObject[] TipObj = new GameObject[8];
	
	void Start()
	{
	}

	void Update()
	{
	}
	
	public void TipActive()
	{
		// The panel is shown again after SceneManager.CloseGameLoadingPanel hid it.
		gameObject.SetActive(true);
		// TipObj must hold 8 assigned objects; all are hidden before one is shown so only a single
		// tip is visible.
		for (int i = 0; i < 8; i++)
		{
			TipObj[i].SetActive(false);	
		}
		
		// The int overload excludes the upper bound, giving 0 to 7.
		int number = UnityEngine.Random.Range(0,8);
		
		TipObj[number].SetActive(true);
	}
	
	void OnDestroy()
	{
		// Clears the scene manager's reference only if it still points at this panel, and not when
		// the scene manager itself is being torn down.
		if (!SceneManager.destroyThis && SceneManager.Instance.guideGameLoadingPanel == this)
		{
			SceneManager.Instance.guideGameLoadingPanel = null;
		}
	}
}
