/*
 * Stand-in for the mobile ad service's plug-in (not the real service): no ad is fetched or shown.
 * Every answer comes on a later frame of the engine stand-in, as the plug-in hands its events to
 * the main thread. A load succeeds, or fails with no connection while the host has set
 * MobileAds.Offline; Show plays the loaded ad as watched to the end and closed.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// The host's switch, not the plug-in's: while it is on, every load fails as with no connection.
        /// </summary>
        public static bool Offline;

        public static void Initialize(string appId)
        {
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

    public class Reward : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The loading that both kinds of ad share.
    /// </summary>
    public abstract class AdBase
    {
        bool loaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        protected void Load()
        {
            Host.Later(() =>
            {
                loaded = !MobileAds.Offline;
                if (!loaded)
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No connection: the ad could not be loaded." });
                }
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// Plays the loaded ad to the end; its events come in the next frame.
        /// </summary>
        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Console.WriteLine("Ad: showing " + GetType().Name);
                Host.Later(() =>
                {
                    Watched();
                    OnAdClosed?.Invoke(this, EventArgs.Empty);
                });
            }
        }

        protected virtual void Watched()
        {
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

        public void Destroy()
        {
        }
    }

    public class RewardBasedVideoAd : AdBase
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load();
        }

        protected override void Watched()
        {
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}
