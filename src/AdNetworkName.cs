/*
 * Enumerations of ad formats, banner sizes, ad-show mechanisms, analytics providers, banner
 * positions and banner or native ad networks, each with explicit integer values, where banner
 * networks use -1 for NONE.
 */
using UnityEngine;

public enum AdFormat
{
   INTERSTITIAL =1,VIDEO=2,REWARDED=3,BANNER=4,POPUP=5,OFFERWALL=6,NATIVE=7
}
public enum BannerSize
{
    Banner=1,MediumRectangle=2,IABBanner=3,Leaderboard=4,SmartBanner =5
}
public enum ConsoliAdsShowAdMechanism
{
    RoundRobin =1,Priority =2
}
public enum CAAnalytics
{
    FireBaseAnalytics=1,GoogleAnalytics=2,FlurryAnalytics=3
}
public enum IronSourceBannerPosition
{
    TOP=1,BOTTOM= 2
}
public enum AdNetworkNameBanner
{
    NONE =-1,ADMOBBANNER=28, APPLOVINBANNER=42,FACEBOOKBANNER=43,INMOBIBANNERAD=49,MYTARGETBANNERAD=53
}
public enum AdNetworkNameNative
{
    ADMOBNATIVEAD=27, FACEBOOKNATIVE=44
}
