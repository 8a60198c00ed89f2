// Stand-ins for the game's plug-ins, which are not on these machines: analytics, vibration and the ad
// service. Each prints what the service or the device would do, and counts or keeps it.
using System;

public class GoogleAnalytics
{
    public static readonly GoogleAnalytics instance = new GoogleAnalytics();
    public string lastScreen;

    public void LogScreen(string title)
    {
        lastScreen = title;
        Console.WriteLine("[analítica] pantalla: " + title);
    }
}

public static class Vibration
{
    public static int times;

    public static void Vibrate(long milliseconds)
    {
        times++;
        Console.WriteLine($"[vibración] {milliseconds} ms");
    }
}

public static class AdService
{
    public static int interstitialsShown;

    public static void ShowInterstitial()
    {
        interstitialsShown++;
        Console.WriteLine("[anuncio] intersticial a pantalla completa");
    }
}
