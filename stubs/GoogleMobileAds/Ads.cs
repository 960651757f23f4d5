/*
 * Stand-in for the Google Mobile Ads SDK, which no registry serves: it serves no ads. A banner
 * logs when it is shown or hidden, only when that changes; an interstitial is loaded at once and
 * logs when it is shown.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class BannerView
    {
        private bool shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) { }

        public void Show() { Set(true); }

        public void Hide() { Set(false); }

        private void Set(bool show)
        {
            if (shown != show) Debug.Log(show ? "Banner shown" : "Banner hidden");
            shown = show;
        }
    }

    public class InterstitialAd
    {
        private bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { loaded = true; }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            Debug.Log("Interstitial shown");
            loaded = false;
        }
    }
}
