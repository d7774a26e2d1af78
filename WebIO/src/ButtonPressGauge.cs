/*
 * Shows a pass and shoot charge gauge beside the ball owner's name label, only while the zoom
 * camera controller is in analog mode. Each frame Update reads the long-pass and shoot time rates
 * from the camera controller. When either rate is zero or more, it sets the fill amounts, makes
 * the three sprites opaque and pins the gauge to the owner's label, scaled by the current zoom
 * against the zoom at Start. When both rates are negative or the ball has no owner, it fades the
 * gauge out while following the last owner. The background sprite's alpha is the shared visibility
 * state that gaugeType and the hide checks read.
 */
using UnityEngine;

public class ButtonPressGauge : MonoBehaviour 
{
	public enum GaugeType {
		Invisible = -1,
		Pass,
		Shoot,
	}
	public UISprite bgSprite;
	public UISprite passGaugeSprite;
	public UISprite shootGaugeSprite;
	public Vector3 offset;
	private Transform mCachedTransform;
	private Player mLastGaugeOwner;
	public Transform cachedTransform {
		get {
			return mCachedTransform;
		}
	}
	public GaugeType gaugeType {
		get {
			// Visibility follows the background alpha, so a faded-out gauge reports Invisible
			// whatever mGaugeType holds.
			return ( bgSprite.alpha <= 0f) ? GaugeType.Invisible : mGaugeType;
		}
	}
	private GaugeType mGaugeType;
	
	void Awake() {
		mCachedTransform = transform;

		mGaugeType = GaugeType.Invisible;
		HideSprites();
	}
	
	private float mBaseZoomValue;		// 카메라 줌값을 처음 위치에 맞춰 보정하기 위해.
	void Start() {
		cachedTransform.localRotation = Quaternion.Euler( 0f, 0f, 19f);		// Z축 회전.

		// Baseline for scaling: zoom 1.5 against a base of 1.0 draws the gauge at 1.5 times its
		// size.
		mBaseZoomValue = ZoomCameraController.zoomValue;
	}
	
	void Update() {
		if( GameManager.Instance.gamePlay == false) {
			return;
		}
		
		// Outside analog mode the gauge is hidden at once, with no fade. The alpha check avoids
		// rewriting alpha every frame.
		if( ZoomCameraController.controllMode != ZoomCameraController.ControllMode.ANALOG_MODE) {
			if( bgSprite.alpha != 0f) {
				HideSprites();
			}
			
			return;
		}
		
        Ball ball = GameManager.Instance.m_MiniMapPlay.ball;

		float passGaugeRate  = GameManager.Instance.zoomCameraController.GetLongPassTimeRate();
		float shootGaugeRate = GameManager.Instance.zoomCameraController.GetShootTimeRate();			

		if( ball != null && ball.owner != null) {
			// Both rates negative takes the else branch, which starts the fade-out.
			if( passGaugeRate >= 0 || shootGaugeRate >= 0) {
				// A rate of 0 fills 0.32 and a rate of 1 fills 0.81. For example, 0.5 gives 0.32 +
				// 0.245 = 0.565.
				passGaugeSprite.fillAmount  = 0.32f + 0.49f*passGaugeRate;
				shootGaugeSprite.fillAmount = 0.32f + 0.49f*shootGaugeRate;

				passGaugeSprite.StopFadeAlpha( 1.0f);
				shootGaugeSprite.StopFadeAlpha( 1.0f);
				bgSprite.StopFadeAlpha( 1.0f);

				cachedTransform.localPosition = ball.owner.playerNameLabel.transform.localPosition + offset;
				cachedTransform.localScale    = Vector3.one * (ZoomCameraController.zoomValue/mBaseZoomValue);
				// Remembered so the fade-out branches can keep positioning the gauge after the
				// rates drop or the ball loses its owner.
				mLastGaugeOwner = ball.owner;
			}
			else {
				if( mLastGaugeOwner != null) {
					if( bgSprite.alpha > 0) {
						if( bgSprite.IsFadeAlpha() == false) {
							// IsFadeAlpha guards the start, so the fade begins once rather than
							// restarting every frame.
							bgSprite.SetFadeAlpha( 0f, 0f, 0.5f);
							passGaugeSprite.SetFadeAlpha( 0f, 0f, 0.5f);
							shootGaugeSprite.SetFadeAlpha( 0f, 0f, 0.5f);
						}
						
						cachedTransform.localPosition = mLastGaugeOwner.playerNameLabel.transform.localPosition + offset;
						cachedTransform.localScale    = Vector3.one * (ZoomCameraController.zoomValue/mBaseZoomValue);
					}
					else {
						// A fully transparent background means the fade is done, and clearing the
						// owner stops further repositioning.
						mLastGaugeOwner = null;
					}
				}
				else if( bgSprite.alpha != 0f) {
					HideSprites();
				}
			}
		}
		else {
			// No ball or no owner gets the same fade-out as the both-rates-negative case above.
			if( mLastGaugeOwner != null) {
				if( bgSprite.alpha > 0f) {
					if( bgSprite.IsFadeAlpha() == false) {
						bgSprite.SetFadeAlpha( 0f, 0f, 0.5f);
						passGaugeSprite.SetFadeAlpha( 0f, 0f, 0.5f);
						shootGaugeSprite.SetFadeAlpha( 0f, 0f, 0.5f);
					}
					
					cachedTransform.localPosition = mLastGaugeOwner.playerNameLabel.transform.localPosition + offset;
					cachedTransform.localScale    = Vector3.one * (ZoomCameraController.zoomValue/mBaseZoomValue);
				}
				else {
					mLastGaugeOwner = null;
				}
			}
			else if( bgSprite.alpha != 0f) {
				HideSprites();
			}
		}
	}
	
	/// <summary>
	/// Sets alpha directly with no fade, so gaugeType reports Invisible right away.
	/// </summary>
	public void HideSprites() {
		bgSprite.alpha = 0f;
		passGaugeSprite.alpha = 0f;
		shootGaugeSprite.alpha = 0f;
	}
}
