// Plain stand-in for the Google Mobile Ads Unity plug-in, an ad service that can't be had here.
// Nothing is fetched or shown: a load succeeds at once, and a loaded ad that is shown opens and
// closes at once. The banner writes what it does.
using System;

namespace GoogleMobileAds.Api
{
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

    public enum AdSize
    {
        SmartBanner,
    }

    public enum AdPosition
    {
        Top,
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    // What the banner, the interstitial and the rewarded video share here.
    public class AdBase
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        bool loaded;

        // Loaded until it is shown.
        public bool IsLoaded()
        {
            return loaded;
        }

        protected void Load()
        {
            loaded = true;
            if (OnAdLoaded != null)
            {
                OnAdLoaded(this, EventArgs.Empty);
            }
        }

        // With nothing loaded, nothing happens.
        protected void Present(Action playing)
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            if (OnAdOpening != null)
            {
                OnAdOpening(this, EventArgs.Empty);
            }
            if (playing != null)
            {
                playing();
            }
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }
    }

    public class BannerView : AdBase
    {
        string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Show()
        {
            Console.WriteLine("Banner " + adUnitId + " shown");
        }

        public void Hide()
        {
            Console.WriteLine("Banner " + adUnitId + " hidden");
        }

        public void Destroy()
        {
            Console.WriteLine("Banner " + adUnitId + " destroyed");
        }
    }

    public class InterstitialAd : AdBase
    {
        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Show()
        {
            Present(null);
        }
    }

    public class RewardBasedVideoAd : AdBase
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load();
        }

        // The video plays to its end: it starts, then rewards.
        public void Show()
        {
            Present(delegate
            {
                if (OnAdStarted != null)
                {
                    OnAdStarted(this, EventArgs.Empty);
                }
                if (OnAdRewarded != null)
                {
                    OnAdRewarded(this, new Reward { Type = "reward", Amount = 1 });
                }
            });
        }
    }
}
