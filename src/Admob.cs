/*
 * Keeps the ads across scene loads: a banner, requested at start and hidden until shown, and an
 * interstitial, shown when loaded and then requested again.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class Admob : MonoBehaviour {

    // Unidades de teste do Google
    private string bannerId = "ca-app-pub-3940256099942544/6300978111";
    private string interstitialId = "ca-app-pub-3940256099942544/1033173712";

    private BannerView bannerView;
    private InterstitialAd interstitial;

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(gameObject);
        bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
        bannerView.Hide();
        RequestInterstitial();
	}

    private void RequestInterstitial() {
        interstitial = new InterstitialAd(interstitialId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void HideBanner() {
        bannerView.Hide();
    }

    public void ShowBanner() {
        bannerView.Show();
    }

    public void ShowInterstitial() {
        if (interstitial.IsLoaded()) {
            interstitial.Show();
            RequestInterstitial();
        }
    }
}
