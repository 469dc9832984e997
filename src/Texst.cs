/*
 * Turns taps on five work icons and a monitor into stored progress and periodic interstitial ads.
 * A tap on a work icon rolls two random numbers against stored chances to pick a money multiplier
 * and an XP multiplier. It adds the resulting amounts to the Money and XPMin values in
 * ObscuredPrefs and spawns a popup showing the money gained. A monitor tap instead subtracts a
 * bonus-based amount from SecGame. Per-instance counters create and load a new InterstitialAd
 * every 200 taps, and OnAdLoaded shows it once loading finishes.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The same component serves every tappable object, and the branch that runs is chosen by the
/// GameObject's name.
/// </summary>
public class Texst : MonoBehaviour
{
    /// <summary>
    /// Passed to InterstitialAd as an ad unit id; it only shares its spelling with the "ClickMoney"
    /// preference key read in the tap handler, which is a separate literal.
    /// </summary>
    private const string ClickMoney = "YOUR_CLICK_MONEY_INTERSTITIAL_AD_UNIT_ID";
    private const string ClickRazrab = "YOUR_CLICK_DEV_INTERSTITIAL_AD_UNIT_ID";

    /// <summary>
    /// Scratch total for the current tap: it is added to, written to storage and the popup, and
    /// then set back to 0 at the end of each branch.
    /// </summary>
    public int mon;
    /// <summary>
    /// Multipliers of 1 or 2, rerolled on every icon tap; MnojMon scales money and MnojXP scales
    /// XP.
    /// </summary>
    public int MnojMon;
    public int MnojXP;
    /// <summary>
    /// Tap counters for the icons and the monitor. They are fields of this instance, so each object
    /// keeps its own count, and reaching 200 starts a new interstitial and resets the counter to 0.
    /// </summary>
    public int CMon;
    public int CRaz;
    /// <summary>
    /// Rolls in the range 0 to 100 that are compared against stored chance values.
    /// </summary>
    public float ShansMon;
    public float ShansXP;
    public float ShansEndGame;
    private Animation tapAnimation;
    public GameObject MoneyGame;
    /// <summary>
    /// Latest interstitial created here; OnAdLoaded shows whichever ad this field holds when the
    /// event fires.
    /// </summary>
    private InterstitialAd ad;
    /// <summary>
    /// Popup spawn point; only x and y are ever assigned, so z keeps the default of 0.
    /// </summary>
    private Vector3 worldPos;

    /// <summary>
    /// Subscribed to each new interstitial's OnAdLoaded so that the ad is shown as soon as it
    /// finishes loading.
    /// </summary>
    public void OnAdLoaded(object sender, EventArgs args)
    {
        this.ad.Show();
    }
    /// <summary>
    /// Unity calls this when a press and its release both land on this object's collider. Six
    /// separate switches each test the object name, so at most one case runs, and an object with
    /// any other name does nothing.
    /// </summary>
    private void OnMouseUpAsButton()
    {
        switch (this.gameObject.name)
        {
            case "W1ICON":
                this.tapAnimation.Play("W1");
                // Both rolls are drawn before either comparison, so a doubled money gain and a
                // doubled XP gain are decided independently.
                this.ShansMon = UnityEngine.Random.Range(0f, 100f);
                this.ShansXP = UnityEngine.Random.Range(0f, 100f);
                // SHMoney works as a percent chance of doubling: with SHMoney 30, a roll of 45
                // gives multiplier 1 and a roll of 20 gives 2.
                if (ObscuredPrefs.GetFloat("SHMoney") < this.ShansMon)
                {
                    this.MnojMon = 1;
                }
                else
                {
                    this.MnojMon = 2;
                }
                if (ObscuredPrefs.GetFloat("SHXP") < this.ShansXP)
                {
                    this.MnojXP = 1;
                }
                else
                {
                    this.MnojXP = 2;
                }
                // The icon's base plus the stored ClickMoney bonus, times the multiplier; for W1
                // with ClickMoney 4 and a double, that is (1 + 4) * 2 = 10.
                this.mon += (1 + ObscuredPrefs.GetInt("ClickMoney")) * this.MnojMon;
                // Money and XPMin are read, added to and written back on every tap, so the totals
                // are stored immediately rather than batched.
                ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money", 0) + this.mon);
                // XP uses its own base and the ClickXP bonus with MnojXP; for W1 with ClickXP 2
                // and no double, XPMin grows by 3.
                ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin", 0) + (1 + ObscuredPrefs.GetInt("ClickXP")) * this.MnojXP);
                this.CMon++;
                // The 200th tap on this icon triggers the ad, and CMon is cleared inside the
                // branch so the next cycle counts from zero.
                if (this.CMon >= 200)
                {
                    // All work icons share the ClickMoney unit; the monitor uses ClickRazrab.
                    // The earlier interstitial is destroyed before ad is replaced.
                    this.ad?.Destroy();
                    this.ad = new InterstitialAd(ClickMoney);
                    AdRequest request = new AdRequest.Builder().Build();
                    this.ad.LoadAd(request);
                    this.ad.OnAdLoaded += this.OnAdLoaded;
                    this.CMon = 0;
                }
                // The popup appears at a random point, with x from -2 to 2 and y from -1.25 to
                // 2.5.
                this.worldPos.x = UnityEngine.Random.Range(-2f, 2f);
                this.worldPos.y = UnityEngine.Random.Range(-1.25f, 2.5f);
                GameObject popup = Instantiate(this.MoneyGame, this.worldPos, Quaternion.identity);
                // Only the money gained is shown; the XP gain gets no popup.
                popup.GetComponentInChildren<Text>().text = "+" + this.mon.ToString();
                this.mon = 0;
                break;
        }
        switch (this.gameObject.name)
        {
            // Same flow as W1. Only the animation name and the base amounts differ.
            case "W2ICON":
                this.tapAnimation.Play("W2");
                this.ShansMon = UnityEngine.Random.Range(0f, 100f);
                this.ShansXP = UnityEngine.Random.Range(0f, 100f);
                if (ObscuredPrefs.GetFloat("SHMoney") < this.ShansMon)
                {
                    this.MnojMon = 1;
                }
                else
                {
                    this.MnojMon = 2;
                }
                if (ObscuredPrefs.GetFloat("SHXP") < this.ShansXP)
                {
                    this.MnojXP = 1;
                }
                else
                {
                    this.MnojXP = 2;
                }
                // Bases rise per icon: W2 uses 8 for money and 6 for XP, W3 uses 16 and 12, W4
                // uses 24 and 18, and W5 uses 32 and 24.
                this.mon += (8 + ObscuredPrefs.GetInt("ClickMoney")) * this.MnojMon;
                ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money", 0) + this.mon);
                ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin", 0) + (6 + ObscuredPrefs.GetInt("ClickXP")) * this.MnojXP);
                this.CMon++;
                if (this.CMon >= 200)
                {
                    this.ad?.Destroy();
                    this.ad = new InterstitialAd(ClickMoney);
                    AdRequest request = new AdRequest.Builder().Build();
                    this.ad.LoadAd(request);
                    this.ad.OnAdLoaded += this.OnAdLoaded;
                    this.CMon = 0;
                }
                this.worldPos.x = UnityEngine.Random.Range(-2f, 2f);
                this.worldPos.y = UnityEngine.Random.Range(-1.25f, 2.5f);
                GameObject popup = Instantiate(this.MoneyGame, this.worldPos, Quaternion.identity);
                popup.GetComponentInChildren<Text>().text = "+" + this.mon.ToString();
                    this.mon = 0;
                break;
        }
        switch (this.gameObject.name)
        {
            case "W3ICON":
                this.tapAnimation.Play("W3");
                this.ShansMon = UnityEngine.Random.Range(0f, 100f);
                this.ShansXP = UnityEngine.Random.Range(0f, 100f);
                if (ObscuredPrefs.GetFloat("SHMoney") < this.ShansMon)
                {
                    this.MnojMon = 1;
                }
                else
                {
                    this.MnojMon = 2;
                }
                if (ObscuredPrefs.GetFloat("SHXP") < this.ShansXP)
                {
                    this.MnojXP = 1;
                }
                else
                {
                    this.MnojXP = 2;
                }
                // For W3 with ClickMoney 4 and a double, the tap earns (16 + 4) * 2 = 40.
                this.mon += (16 + ObscuredPrefs.GetInt("ClickMoney")) * this.MnojMon;
                ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money", 0) + this.mon);
                ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin", 0) + (12 + ObscuredPrefs.GetInt("ClickXP")) * this.MnojXP);
                this.CMon++;
                if (this.CMon >= 200)
                {
                    this.ad?.Destroy();
                    this.ad = new InterstitialAd(ClickMoney);
                    AdRequest request = new AdRequest.Builder().Build();
                    this.ad.LoadAd(request);
                    this.ad.OnAdLoaded += this.OnAdLoaded;
                    this.CMon = 0;
                }
                this.worldPos.x = UnityEngine.Random.Range(-2f, 2f);
                this.worldPos.y = UnityEngine.Random.Range(-1.25f, 2.5f);
                GameObject popup = Instantiate(this.MoneyGame, this.worldPos, Quaternion.identity);
                popup.GetComponentInChildren<Text>().text = "+" + this.mon.ToString();
                this.mon = 0;
                break;
        }
        switch (this.gameObject.name)
        {
            case "W4ICON":
                this.tapAnimation.Play("W4");
                this.ShansMon = UnityEngine.Random.Range(0f, 100f);
                this.ShansXP = UnityEngine.Random.Range(0f, 100f);
                if (ObscuredPrefs.GetFloat("SHMoney") < this.ShansMon)
                {
                    this.MnojMon = 1;
                }
                else
                {
                    this.MnojMon = 2;
                }
                if (ObscuredPrefs.GetFloat("SHXP") < this.ShansXP)
                {
                    this.MnojXP = 1;
                }
                else
                {
                    this.MnojXP = 2;
                }
                this.mon += (24 + ObscuredPrefs.GetInt("ClickMoney")) * this.MnojMon;
                ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money", 0) + this.mon);
                ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin", 0) + (18 + ObscuredPrefs.GetInt("ClickXP")) * this.MnojXP);
                this.CMon++;
                if (this.CMon >= 200)
                {
                    this.ad?.Destroy();
                    this.ad = new InterstitialAd(ClickMoney);
                    AdRequest request = new AdRequest.Builder().Build();
                    this.ad.LoadAd(request);
                    this.ad.OnAdLoaded += this.OnAdLoaded;
                    this.CMon = 0;
                }
                this.worldPos.x = UnityEngine.Random.Range(-2f, 2f);
                this.worldPos.y = UnityEngine.Random.Range(-1.25f, 2.5f);
                GameObject popup = Instantiate(this.MoneyGame, this.worldPos, Quaternion.identity);
                popup.GetComponentInChildren<Text>().text = "+" + this.mon.ToString();
                this.mon = 0;
                break;
        }
        switch (this.gameObject.name)
        {
            case "W5ICON":
                this.tapAnimation.Play("W5");
                this.ShansMon = UnityEngine.Random.Range(0f, 100f);
                this.ShansXP = UnityEngine.Random.Range(0f, 100f);
                if (ObscuredPrefs.GetFloat("SHMoney") < this.ShansMon)
                {
                    this.MnojMon = 1;
                }
                else
                {
                    this.MnojMon = 2;
                }
                if (ObscuredPrefs.GetFloat("SHXP") < this.ShansXP)
                {
                    this.MnojXP = 1;
                }
                else
                {
                    this.MnojXP = 2;
                }
                this.mon += (32 + ObscuredPrefs.GetInt("ClickMoney")) * this.MnojMon;
                ObscuredPrefs.SetInt("Money", ObscuredPrefs.GetInt("Money", 0) + this.mon);
                ObscuredPrefs.SetInt("XPMin", ObscuredPrefs.GetInt("XPMin", 0) + (24 + ObscuredPrefs.GetInt("ClickXP")) * this.MnojXP);
                this.CMon++;
                if (this.CMon >= 200)
                {
                    this.ad?.Destroy();
                    this.ad = new InterstitialAd(ClickMoney);
                    AdRequest request = new AdRequest.Builder().Build();
                    this.ad.LoadAd(request);
                    this.ad.OnAdLoaded += this.OnAdLoaded;
                    this.CMon = 0;
                }
                this.worldPos.x = UnityEngine.Random.Range(-2f, 2f);
                this.worldPos.y = UnityEngine.Random.Range(-1.25f, 2.5f);
                GameObject popup = Instantiate(this.MoneyGame, this.worldPos, Quaternion.identity);
                popup.GetComponentInChildren<Text>().text = "+" + this.mon.ToString();
                this.mon = 0;
                break;
        }
        switch (this.gameObject.name)
        {
            // The monitor branch has no random multiplier and removes from a stored value instead
            // of adding to one.
            case "Monitor":
                this.tapAnimation.Play("M1");
                this.ShansEndGame = UnityEngine.Random.Range(0f, 100f);
                this.CRaz++;
                // Monitor taps are counted apart from icon taps, so monitor ads follow their own
                // 200-tap cycle.
                if (this.CRaz >= 200)
                {
                    this.ad?.Destroy();
                    this.ad = new InterstitialAd(ClickRazrab);
                    AdRequest request = new AdRequest.Builder().Build();
                    this.ad.LoadAd(request);
                    this.ad.OnAdLoaded += this.OnAdLoaded;
                    this.CRaz = 0;
                }
                // The amount is 1 plus the stored ClickGame bonus; with ClickGame 2 it is 3.
                this.mon += 1 + ObscuredPrefs.GetInt("ClickGame");
                // Subtracted from SecGame; with SecGame 50 and ClickGame 2, one tap leaves 47.
                ObscuredPrefs.SetInt("SecGame", ObscuredPrefs.GetInt("SecGame", 0) - this.mon);
                this.worldPos.x = UnityEngine.Random.Range(-2f, 2f);
                // Monitor popups use a narrower y range, -1 to 2.1, and show a minus sign.
                this.worldPos.y = UnityEngine.Random.Range(-1f, 2.1f);
                GameObject popup = Instantiate(this.MoneyGame, this.worldPos, Quaternion.identity);
                popup.GetComponentInChildren<Text>().text = "-" + this.mon.ToString();
                this.mon = 0;
                break;
        }
    }
    /// <summary>
    /// Caches the Animation once. Without that component tapAnimation stays null and every tap
    /// throws on Play.
    /// </summary>
    private void Start()
    {
        this.tapAnimation = GetComponent<Animation>();
    }
}
