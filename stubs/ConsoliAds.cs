// Stand-in for the ConsoliAds ad SDK: no ad is shown and no reward is given; each request is
// printed and kept in Asked.
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public readonly List<string> Asked = new List<string>();

    void Ask(string request)
    {
        Asked.Add(request);
        Debug.Log("ConsoliAds: " + request);
    }

    public void HideBanner()
    {
        Ask("HideBanner");
    }

    public void ShowInterstitial(int placement)
    {
        Ask("ShowInterstitial " + placement);
    }

    public void ShowRewardedVideo(int placement)
    {
        Ask("ShowRewardedVideo " + placement);
    }
}
