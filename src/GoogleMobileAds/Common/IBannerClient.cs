using System;
using UnityEngine;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // IBannerClient is the client interface for a banner product.
    internal interface IBannerClient
    {
        // This emits when an ad loads successfully.
        event EventHandler<EventArgs> OnAdLoaded;
        // This emits when an ad load fails.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        // This emits when an ad is opened.
        event EventHandler<EventArgs> OnAdOpening;
        // This emits when the ad is closed.
        event EventHandler<EventArgs> OnAdClosed;
        // This emits when the user leaves the application through an ad.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        //Create the Banner view with its position in the screen
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        //Create the Banner view with custom position
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        //Loads the ad.
        void LoadAd(AdRequest request);

        //Shows the BannerView.
        void ShowBannerView();

        //Hides the BannerView.
        void HideBannerView();

        //Destroys the BannerView.
        void DestroyBannerView();
    }
}
