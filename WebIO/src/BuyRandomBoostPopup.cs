/*
 * Runs the purchase of a random booster: a price prompt, a server request, and a roulette
 * animation on up to two effect objects. The animation ends by revealing which slots got an item.
 * effectState tracks the stages: OpenPopup sets 1, and ClickBuy sends the request and calls
 * StartEffect, which sets 2. Update waits for the server reply and at least 1.2 seconds, then
 * settles the effects and calls endDel (state 3). Once the settling animations finish, it closes
 * the popup (state 4). ResultBuyRandomBoostItem is the server callback that clears the wait and
 * sets the two slot flags.
 */
using UnityEngine;

public class BuyRandomBoostPopup : MonoBehaviour
{
	public UILabel priceLabel;
	public UIButton buyButton;
	public UIButton cancelButton;

	public GameObject basePanelObj;
	public GameObject boxColliderObj;

	public delegate void BuyRandomItem();
	/// <summary>
	/// startDel fires when the roulette starts and endDel when it settles; both are then cleared,
	/// so each fires at most once per open.
	/// </summary>
	public BuyRandomItem startDel = null;
	public BuyRandomItem endDel = null;

	GameObject roulletteEffect1 = null;
	GameObject roulletteEffect2 = null;

	bool waitServerResponse = false;
	
	float effectStartTime = -1f;

	int itemPrice;

	int effectState = 0;	// 0 : init, 1 : before, 2 effecting, 3 : wait, 4 : end

	public bool createRandomItem1 = false;	// true 면 슬롯1 추가
	public bool createRandomItem2 = false;	// true 면 슬롯2 추가


	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(effectState == 2)
		{
			// The reply decides which effects play the select clip, and the 1.2 s floor keeps the
			// loop running even after a fast reply.
			if(waitServerResponse == false && effectStartTime >= 0f && effectStartTime + 1.2f < Time.time)
			{
				if(roulletteEffect1 != null && roulletteEffect1.animation != null)
				{
					roulletteEffect1.animation.Stop("Booster_Rouletteitem_Looping");
					// A slot that got an item plays the select clip; otherwise its effect is
					// hidden.
					if(createRandomItem1)
						roulletteEffect1.animation.Play("Booster_Rouletteitem_SelectItem");
					else
						roulletteEffect1.SetActive(false);
				}
				else if(roulletteEffect1 != null)
				{
					roulletteEffect1.SetActive(false);
				}

				if(roulletteEffect2 != null && roulletteEffect2.animation != null)
				{
					roulletteEffect2.animation.Stop("Booster_Rouletteitem_Looping");
					if(createRandomItem2)
						roulletteEffect2.animation.Play("Booster_Rouletteitem_SelectItem");
					else
						roulletteEffect2.SetActive(false);
				}
				else if(roulletteEffect2 != null)
				{
					roulletteEffect2.SetActive(false);
				}


				if(endDel != null)
					endDel();
				startDel = null;
				endDel = null;
				
				boxColliderObj.SetActive(false);

				effectState = 3;
				effectStartTime = -1f;
			}
		}
		else if(effectState == 3)
		{
			// Waits while any active effect is still animating; effects that are inactive, missing
			// or without an animation count as done.
			bool bEndRouletteEffect = true;
			if(roulletteEffect1 != null && roulletteEffect1.activeSelf)
			{
				if(roulletteEffect1.animation != null)
				{
					if(roulletteEffect1.animation.isPlaying)
						bEndRouletteEffect = false;
				}
			}
			if(roulletteEffect2 != null && roulletteEffect2.activeSelf)
			{
				if(roulletteEffect2.animation != null)
				{
					if(roulletteEffect2.animation.isPlaying)
						bEndRouletteEffect = false;
				}
			}

			if(bEndRouletteEffect)
			{
				effectState = 4;
				if(roulletteEffect1 != null)
					roulletteEffect1.SetActive(false);
				if(roulletteEffect2 != null)
					roulletteEffect2.SetActive(false);
				this.gameObject.SetActive(false);
			}
		}
	}
	
	public void OpenPopup(int price, BuyRandomItem _startDel, BuyRandomItem _endDel, GameObject effect1 = null, GameObject effect2 = null)
	{
		itemPrice = price;
		startDel = _startDel;
		endDel = _endDel;
		roulletteEffect1 = effect1;
		roulletteEffect2 = effect2;

		effectState = 1;
		effectStartTime = -1f;

		priceLabel.text = itemPrice.ToString();

		buyButton.isEnabled = true;
		cancelButton.isEnabled = true;

		basePanelObj.SetActive(true);
		boxColliderObj.SetActive(true);
		
		this.gameObject.SetActive(true);
	}

	public void StartEffect()
	{
		if(startDel != null)
			startDel();
		
		basePanelObj.SetActive(false);

		effectState = 2;
		effectStartTime = Time.time;

		if(roulletteEffect1 != null && roulletteEffect1.animation != null)
		{
			roulletteEffect1.SetActive(true);
			roulletteEffect1.animation.Stop("Booster_Rouletteitem_SelectItem");
			roulletteEffect1.animation.Play("Booster_Rouletteitem_Looping");
		}
		
		if(roulletteEffect2 != null && roulletteEffect2.animation != null)
		{
			roulletteEffect2.SetActive(true);
			roulletteEffect2.animation.Stop("Booster_Rouletteitem_SelectItem");
			roulletteEffect2.animation.Play("Booster_Rouletteitem_Looping");
		}

		SoundManager.Instance.PlaySound(1320);
	}

	void ClickBuy()
	{
		// Without enough gold the popup just closes, with no request and no effect.
		if(GameManager.Instance.myGold.v >= itemPrice)
		{
			buyButton.isEnabled = false;
			cancelButton.isEnabled = false;

			// The scene picks the mode code sent with the request; the main lobby sends the same
			// code as single league.
			GameManager.GameScene currentScene = GameManager.Instance.GetCurrentGameScene();
			if(currentScene == GameManager.GameScene.MINI_GAME_LOBBY)
			{
				NetManager.Instance.BuyRandomBoosterItemRequest(ResultBuyRandomBoostItem, 0);
			}
			else if(currentScene == GameManager.GameScene.SINGLE_LEAGUE)
			{
				NetManager.Instance.BuyRandomBoosterItemRequest(ResultBuyRandomBoostItem, 1);
			}
			else if(currentScene == GameManager.GameScene.BATTLE_LEAGUE || currentScene == GameManager.GameScene.SUPERCUP_LEAGUE)
			{
				NetManager.Instance.BuyRandomBoosterItemRequest(ResultBuyRandomBoostItem, 2);
			}
			else if(currentScene == GameManager.GameScene.SPECIAL_MODE_1)
			{
				NetManager.Instance.BuyRandomBoosterItemRequest(ResultBuyRandomBoostItem, 3);
			}
			else if(currentScene == GameManager.GameScene.WORLDCUP_MODE)
			{
				NetManager.Instance.BuyRandomBoosterItemRequest(ResultBuyRandomBoostItem, 4);
			}
			else if(currentScene == GameManager.GameScene.MAIN_LOBBY)
			{
				NetManager.Instance.BuyRandomBoosterItemRequest(ResultBuyRandomBoostItem, 1);
			}

			// The roulette starts at once, and Update holds it in the loop until the reply
			// arrives.
			waitServerResponse = true;
			StartEffect();
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	public void ResultBuyRandomBoostItem(bool success, int resultValue)
	{
		if(success)
		{
			waitServerResponse = false;
			// The result value picks the slots: 10 or more fills the first, and a nonzero ones
			// digit fills the second, so 11 fills both, 10 only the first and 1 only the second.
			// On failure both stay empty, so both effects are hidden.
			createRandomItem1 = ((resultValue/10)>0) ? true : false;
			createRandomItem2 = ((resultValue%10)>0) ? true : false;
			buyButton.isEnabled = true;
			cancelButton.isEnabled = true;
			SoundManager.Instance.PlaySound(1321);
		}
		else
		{
			waitServerResponse = false;
			createRandomItem1 = false;
			createRandomItem2 = false;
			buyButton.isEnabled = true;
			cancelButton.isEnabled = true;
		}
	}
	
	public void ClickCancel()
	{
		this.gameObject.SetActive(false);
	}
}
