// A plain stand-in for the ad plug-in's AndroidAdMobBannerInterstitial. The ad service is not
// rebuilt and this shows no ads: it holds only the static level index that the driving scene reads.
public class AndroidAdMobBannerInterstitial
{
    public static int levelIndex;
}
