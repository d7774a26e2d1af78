/*
 * Collabo selection popup. Assigning monsterPoint draws the number as digit sprites, and the
 * buttons report a choice through onClickCollaboButton: 2 for the animation button and 1 for the
 * monster button.
 */
using UnityEngine;

public class CollaboSelection : MonoBehaviour 
{
	public const string PREFAB_PATH = "Prefabs/Collabo/CollaboSelection";

	#region fields
	public System.Action onClickClose;
	public System.Action<int> onClickCollaboButton;
	
	private int mMonsterPoint;
	
	public UISprite[] monsterPointSprites = new UISprite[6];
	#endregion
	
	#region properties
	public int monsterPoint
	{
		get { return mMonsterPoint; }
		// Hides every digit sprite, then lays the digits out right to left, stepping left by each
		// sprite's x scale. For 305, slot 0 shows "03_Collabo_Choice_5" at x 0, then come the 0,
		// then the 3. The do-while draws a single "0" for the value 0.
		set
		{
			// 모든 스프라이트를 꺼둠.
			foreach (UISprite sprite in monsterPointSprites)
			{
				sprite.enabled = false;
			}
			
			int temp = value;
			int i = 0;
			Vector3 localPosition = Vector3.zero;
			do
			{
				UISprite sprite = monsterPointSprites[i];
				sprite.enabled = true;
				
				sprite.cachedTransform.localPosition = localPosition;
				sprite.spriteName = string.Format("03_Collabo_Choice_{0}", temp % 10);
				sprite.MakePixelPerfect();
				
				localPosition.x -= sprite.cachedTransform.localScale.x;
				
				temp /= 10;
				++i;
			}while (temp > 0);
			
			mMonsterPoint = value;
		}
	}
	#endregion
	
	#region methods
	public void OpenPopup()
	{
		gameObject.SetActive(true);
		// The displayed point is refreshed from GameManager each time the popup opens.
		monsterPoint = GameManager.Instance.collaboMonsterPoint;
	}
	
	public void ClosePopup()
	{
		gameObject.SetActive(false);
	}
	#endregion
	
	void Awake()
	{
		mMonsterPoint = 0;
	}
	
	// Use this for initialization
	void Start () {
	
	}

	void OnClickCloseButton()
	{
		if ( onClickClose != null )
		{
			onClickClose();
		}
	}
	
	void OnClickAnimationButton()
	{
		if ( onClickCollaboButton != null )
		{
			onClickCollaboButton(2);
		}
	}
	
	void OnClickMonsterButton()
	{
		if ( onClickCollaboButton != null )
		{
			onClickCollaboButton(1);
		}
	}
	
}
