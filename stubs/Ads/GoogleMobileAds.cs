// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api) as the game calls it. No ads are
// fetched: loading succeeds and showing plays through, each raising the events the game
// subscribes to in a later frame (through UnityEngine.EngineLoop.Post). A rewarded video is
// always watched to the end and rewarded. Showing writes a line through Debug.Log, as the device
// would show the ad.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		AdRequest()
		{
		}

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
		public static readonly AdSize SmartBanner = new AdSize();

		AdSize()
		{
		}
	}

	public enum AdPosition
	{
		Top
	}

	public class Reward : EventArgs
	{
	}

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
		}

		public void Show()
		{
			Debug.Log("Ad: banner shown");
		}

		public void Destroy()
		{
		}
	}

	public class InterstitialAd
	{
		bool loaded;
		bool destroyed;

		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			EngineLoop.Post(() => {
				if (!destroyed)
				{
					loaded = true;
				}
			});
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		// An interstitial shows once; it closes in a later frame.
		public void Show()
		{
			if (!loaded)
			{
				return;
			}
			loaded = false;
			Debug.Log("Ad: interstitial shown");
			EngineLoop.Post(() => {
				if (OnAdClosed != null)
				{
					OnAdClosed(this, EventArgs.Empty);
				}
			});
		}

		public void Destroy()
		{
			destroyed = true;
			loaded = false;
		}
	}

	public class RewardBasedVideoAd
	{
		static readonly RewardBasedVideoAd instance = new RewardBasedVideoAd();

		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<EventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		RewardBasedVideoAd()
		{
		}

		public static RewardBasedVideoAd Instance
		{
			get { return instance; }
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			EngineLoop.Post(() => {
				loaded = true;
				raise(OnAdLoaded);
			});
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		// Opens and starts in a later frame, then is watched to the end: rewarded and closed in
		// the frame after.
		public void Show()
		{
			if (!loaded)
			{
				return;
			}
			loaded = false;
			Debug.Log("Ad: rewarded video shown");
			EngineLoop.Post(() => {
				raise(OnAdOpening);
				raise(OnAdStarted);
				EngineLoop.Post(() => {
					if (OnAdRewarded != null)
					{
						OnAdRewarded(this, new Reward());
					}
					raise(OnAdClosed);
				});
			});
		}

		void raise(EventHandler<EventArgs> handler)
		{
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
	}
}
