// Stand-in for the game's ads, in-app billing and analytics service (IntegrationManager). No such service is reached
// here: each ad or analytics call is printed, no store price is known, and billing always answers unpaid.
using UnityEngine;

public class IntegrationManager : MonoBehaviour
{
    public static IntegrationManager Instance;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowBanner()
    {
        print("[ads] banner shown");
    }

    public void HideBanner()
    {
        print("[ads] banner hidden");
    }

    public void ShowAdmobInterstetials()
    {
        print("[ads] interstitial");
    }

    public void ShowUnity_SkipableVideo()
    {
        print("[ads] skippable video");
    }

    public void SpecialAdsCalling()
    {
        print("[ads] special ad");
    }

    public void GameCompletePanel()
    {
        print("[ads] game complete panel");
    }

    public void GameFailPanel()
    {
        print("[ads] game fail panel");
    }

    public void ExitGamePanel()
    {
        print("[ads] exit game panel");
    }

    public void UpdateAnalytics(string screen)
    {
        print("[analytics] " + screen);
    }

    public string getLocalizePrice(string productId)
    {
        return string.Empty;
    }

    public void Purchase_Consumable(string productId)
    {
        print("[billing] " + productId + ": not paid, nothing granted");
    }

    public void Purchase_NonConsumable(string productId)
    {
        print("[billing] " + productId + ": not paid, nothing granted");
    }
}
