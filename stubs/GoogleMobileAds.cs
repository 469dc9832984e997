// Stand-in for the Google Mobile Ads plugin's ad service: no network. An interstitial finishes
// loading on the next frame after LoadAd, and Show prints one line naming its ad unit.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool destroyed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded;

        public void LoadAd(AdRequest request)
        {
            new GameObject("Ad " + adUnitId).AddComponent<AdLoad>().ad = this;
        }

        public void Show()
        {
            Console.WriteLine("interstitial shown: " + adUnitId);
        }

        /// <summary>Releases the ad: a load still on its way no longer raises OnAdLoaded.</summary>
        public void Destroy()
        {
            destroyed = true;
        }

        /// <summary>Raises OnAdLoaded once, on the first frame after the load was asked for.</summary>
        private class AdLoad : MonoBehaviour
        {
            public InterstitialAd ad;

            private void Update()
            {
                gameObject.SetActive(false);
                if (!ad.destroyed)
                {
                    ad.OnAdLoaded?.Invoke(ad, EventArgs.Empty);
                }
            }
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
