// Stand-in for the mobile ads SDK, whose ad service can't be reached here: no network and no ads.
// Each call prints one line, so a run shows what the ads would do.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Console.WriteLine("[ads] initialized " + appId);
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request) => Console.WriteLine($"[ads] banner {adUnitId} requested at {position}");

        public void Destroy() => Console.WriteLine($"[ads] banner {adUnitId} destroyed");
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded, destroyed;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request)
        {
            // A destroyed ad is released and can't load again.
            loaded = !destroyed;
            Console.WriteLine($"[ads] interstitial {adUnitId} " + (loaded ? "loaded" : "not loaded: destroyed"));
        }

        public bool IsLoaded() => loaded;

        // The stand-in's ad is closed as soon as it is shown.
        public void Show()
        {
            Console.WriteLine($"[ads] interstitial {adUnitId} shown and closed");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
            destroyed = true;
            Console.WriteLine($"[ads] interstitial {adUnitId} destroyed");
        }
    }
}
