// Stand-in for the SochoSdk ad SDK: it shows no ad. An interstitial is only logged; the rewarded
// video counts as watched to the end and calls back.
using System;
using UnityEngine;

public class SochoSdk
{
    public static readonly SochoSdk Instance = new SochoSdk();

    public void ShowInterstitial()
    {
        Debug.Log("SochoSdk: interstitial (no ad shown)");
    }

    public static void ShowVideoAd(Action onFinished)
    {
        onFinished();
    }
}
