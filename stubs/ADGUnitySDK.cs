// Stand-in for the ad SDK's Unity plug-in: there is no ad network here. It keeps the settings that
// AdGeneSDK sets and whether the banner is shown and where, and prints each call.
using System;
using UnityEngine;

public static class ADGUnitySDK {
    public static string IOSLocationID, AndroidLocationID, AdType, Horizontal, Vertical;
    public static string IOSInterLocationID, AndroidInterLocationID;
    public static bool IsIOSEasyPosition;
    public static float X, Y;
    public static int Width, Height, BackgroundType, CloseButtonType;

    public static bool Shown { get; private set; }

    public static string Where { get { return Horizontal + " " + Vertical; } }

    // No ad can be received: the SDK's notice says so to the object named AdGeneSDK.
    public static void initADG() {
        Console.WriteLine("ad: initADG " + AndroidLocationID + " " + AdType + " at " + Where);
        var receiver = GameObject.Find("AdGeneSDK");
        if (receiver != null) receiver.SendMessage("ADGFailedToReceiveAd", "ADGFailedToReceiveAd: no ad network");
    }

    public static void initInterADG() {
        Console.WriteLine("ad: initInterADG " + AndroidInterLocationID + " background " + BackgroundType + " close button " + CloseButtonType);
    }

    public static void showADG() {
        Shown = true;
        Console.WriteLine("ad: showADG at " + Where);
    }

    public static void hideADG() {
        Shown = false;
        Console.WriteLine("ad: hideADG");
    }

    public static void changeLocationADG(string horizontal, string vertical) {
        Horizontal = horizontal;
        Vertical = vertical;
        Console.WriteLine("ad: changeLocationADG " + Where);
    }
}
