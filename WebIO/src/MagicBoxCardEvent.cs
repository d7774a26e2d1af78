using UnityEngine;

/// <summary>
/// Receives the card-flip animation event for one card slot and forwards its slot index and item
/// code to the panel.
/// </summary>
public class MagicBoxCardEvent : MonoBehaviour {

	public int cardIndex = 0;
	public int itemCode = 0;

	public MagicBoxOpenPanel		magicBoxOpenPanel;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void BoxOpenPanel_CardChange() {
		
		magicBoxOpenPanel.ChangeCardFace(cardIndex, itemCode);
	
	}
	
}
