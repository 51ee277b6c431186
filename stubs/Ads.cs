// Stand-in for the ad service: no ads are fetched or shown; it only keeps whether a banner is up.
using UnityEngine;

public class Ads : MonoBehaviour {

	public bool bannerShowing { get; private set; }

	public void BeginBannerPlacement () {
		bannerShowing = true;
	}

	public void EndBannerPlacement (bool destroyBanner) {
		bannerShowing = false;
	}
}
