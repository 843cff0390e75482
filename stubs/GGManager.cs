// Stand-in for the publisher's SDK (GGManager): its settings (wudian 1, so ad buttons show), ads and
// banners that are recorded and show nothing, and Log to the console.
using System;
using System.Collections.Generic;

public static class GGManager
{
    public static int wudian = 1;
    public static bool isNative;
    public static bool isReviveNative;
    public static List<int> shownAds = new List<int>();
    public static bool bannerShown;

    public static void showAD(int id)
    {
        shownAds.Add(id);
    }

    public static void showBanner()
    {
        bannerShown = true;
    }

    public static void hideBanner()
    {
        bannerShown = false;
    }

    public static void Log(string msg)
    {
        Console.WriteLine("[GGManager] " + msg);
    }
}
