// Stand-in for the publisher SDK's web views (notice, promotion, coupon, customer support, review).
// It is compiled into the client's assembly, as its delegates take the client's NMUiViewState.
// The views are pages of the publisher's servers, which are not to be had here: each call answers
// at once with FAILED.
public class NMUiView
{
	public delegate void ShowViewDelegate(NMUiViewState viewState);
	public delegate void RequestRewardViewDataDelegate(NMResult result, System.Collections.Generic.List<NMRewardViewData> rewardViewDataList);

	public static void ShowNoticeView(int location, ShowViewDelegate callback)
	{
		Fail("notice view at " + location, callback);
	}

	public static void ShowPromotionView(NMPromotionType type, bool useCache, ShowViewDelegate callback)
	{
		Fail("promotion view " + type, callback);
	}

	public static void ShowCouponView(ShowViewDelegate callback)
	{
		Fail("coupon view", callback);
	}

	public static void ShowCustomerSupportView(NMCustomerSupportPage page, ShowViewDelegate callback)
	{
		Fail("customer support view " + page, callback);
	}

	public static void ShowGameReviewView(ShowViewDelegate callback)
	{
		Fail("game review view", callback);
	}

	private static void Fail(string view, ShowViewDelegate callback)
	{
		NMLog.Log("[NMUiView] " + view + ": no view server");
		if (callback != null)
		{
			callback(NMUiViewState.FAILED);
		}
	}
}
