// Stand-ins for the ad services (the cross promotion and the MoPub banner): each prints what it was asked and does nothing else.
using System;

namespace Percent
{
    public static class CrossPromotion
    {
        public static void addShowAdsToQueue() => Console.WriteLine("ads: show ads queued");
        public static void showPrivacyWindow(bool show) => Console.WriteLine("ads: privacy window " + show);
    }
}

public class MopubCommunicator
{
    public void startLoadAd(bool noAds) => Console.WriteLine(noAds ? "ads: no banner (noAds)" : "ads: banner loading");
}
