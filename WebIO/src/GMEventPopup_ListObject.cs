/*
 * Shows one GM event row. SetData stores the event, fills the title and starts an asynchronous
 * image load, and the load's callback reveals the texture. Update redraws the countdown to the
 * event's end on every frame. ClickObject hands the stored event to whatever delegate is
 * subscribed.
 */
using UnityEngine;
using ChaGuPacketLib;
using ChaGuPacketLib.PktStruct;
using System;

public class GMEventPopup_ListObject : MonoBehaviour {
	public const string PREFAB_PATH = "Prefabs/MainLobby/GMEventPopup_ListObject";
	public delegate void ClickDelegete(GMEventData gmEventData);
	public ClickDelegete clickDelegete;

	GMEventData gmEventData;
	public int index { get { return gmEventData.index; } }

	public UISprite bg1;
	public UISprite bg2;
	public UILabel titleLabel;
	public UILabel timerLabel;
	public UITexture tex;
	
	/// <summary>
	/// Hides the texture first, so a row reused for an event with no image, or whose image is still
	/// loading, shows none. A load starts only when the URL is non-empty.
	/// </summary>
	public void SetData(GMEventData gmEventData) {
		this.gmEventData = gmEventData;
		titleLabel.text = gmEventData.title;
		tex.gameObject.SetActive(false);
		
		if(string.IsNullOrEmpty(this.gmEventData.textureUrl) == false) {
			//이미지 로딩
			KakaoImageManager.Instance.LoadImage(this.gmEventData.textureUrl, LoadAdTexture, string.Empty, true);
		}
	}

	/// <summary>
	/// Callback from the image loader. The this==null test uses Unity's destroyed-object equality,
	/// so a row destroyed before the load finishes returns instead of touching its widgets.
	/// </summary>
	void LoadAdTexture(string param, Texture2D texture) {
		if(this==null)
			return;
		tex.mainTexture = texture;
		tex.mainTexture.name = "eventTex_" + gmEventData.index;
		tex.gameObject.SetActive(true);
	}
	
	void ClickObject() {
		if(gmEventData == null) return;
		if (clickDelegete != null) {
			clickDelegete(gmEventData);
		}
	}
	
	/// <summary>
	/// Under one day the label shows zero-padded h:m:s, so 3h 5m 9s gives 03:05:09. From one day up
	/// it shows days plus h:m, so 2 days 4h 7m gives 2d 04:07. Once the end time is reached, it
	/// shows the localized system text 1308 instead.
	/// </summary>
	void Update() {
		if(gmEventData != null) {
			DateTime now = GameManager.Instance.GetDateTimeNow();
			DateTime endDate = gmEventData.endTime;
			if(endDate <= now) {
				timerLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1308);
			}
			else {
				TimeSpan ts = endDate - now;
				if(ts < TimeSpan.Zero) return;
				
				string daysString  = ts.Days.ToString();
				string hoursString = ts.Hours.ToString();
				if(ts.Hours < 10) hoursString = "0" + ts.Hours;
				string minuteString = ts.Minutes.ToString();
				if(ts.Minutes < 10) minuteString = "0" + ts.Minutes;
				string secondString = ts.Seconds.ToString();
				if(ts.Seconds < 10) secondString = "0" + ts.Seconds;
				
				string text;
				if(ts.Days < 1) {
					text = hoursString + ":" + minuteString + ":" + secondString;
				}
				else {
					text = ts.Days + "d " + hoursString + ":" + minuteString;
				}
				
				timerLabel.text = text;
			}
		}
	}
	
}
