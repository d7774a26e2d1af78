/*
 * Shows a popup with a match-count title out of ten and one reward card, and passes the OK click
 * on to whatever handler the owner put in onClickOkButton.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SuperCupDailyRewardPopup : MonoBehaviour {
	public Action onClickOkButton;

	public ItemCardBase card;
	public UILabel titleLabel;
	//--------------------------------------------------------------
	public void Open( int matchCount, KeyValuePair<int,int> reward )
	{
		gameObject.SetActive( true );
		// The denominator is fixed, so a matchCount of 3 shows "3/10".
		titleLabel.text = string.Format( "{0}/10", matchCount );
		
		card.MakeCard( reward.Key, reward.Value );
	}
	
	public void Close()
	{
		gameObject.SetActive( false );
	}
	
	//--------------------------------------------------------------
	void OnClickOkButton(){
		if ( onClickOkButton != null ){
			onClickOkButton();
		}
	}
}
