// Stand-in for the ad network's plug-in (not rebuilt): prints what it would show.
using System;

public class AdManager
{
    public static readonly AdManager I = new AdManager();

    public void ShowBanner() { Console.WriteLine("[ads] banner shown"); }
    public void HideBanner() { Console.WriteLine("[ads] banner hidden"); }
    public void DisplayInterstitial() { Console.WriteLine("[ads] interstitial shown"); }
}
