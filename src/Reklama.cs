/*
 * Loads a Google Mobile Ads interstitial for either the shop or the skills ad unit and shows it as
 * soon as it finishes loading. ShopR and SkillsR share the single ad field.
 */
using UnityEngine;

using GoogleMobileAds.Api;
using System;

public class Reklama : MonoBehaviour
{
    private const string Shop = "ca-app-pub-0000000000000000/0000000001";
    private const string Skills = "ca-app-pub-0000000000000000/0000000002";
    private InterstitialAd ad;

    /// <summary>
    /// Shows the ad currently stored in the field, which is not necessarily the sender of the
    /// event.
    /// </summary>
    public void OnAdLoaded(object sender, EventArgs args)
    {
        ad.Show();
    }
    
    public void ShopR()
    {
        // Each call destroys the earlier ad, so only the most recent one can load and be shown.
        ad?.Destroy();
        ad = new InterstitialAd(Shop);
        AdRequest request = new AdRequest.Builder().Build();
        ad.LoadAd(request);
        ad.OnAdLoaded += OnAdLoaded;
    }

    public void SkillsR()
    {
        ad?.Destroy();
        ad = new InterstitialAd(Skills);
        AdRequest request = new AdRequest.Builder().Build();
        ad.LoadAd(request);
        ad.OnAdLoaded += OnAdLoaded;
    }

    void Update()
    {
        
    }
}
