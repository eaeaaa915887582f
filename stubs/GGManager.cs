// Stand-in for GGManager, the ad SDK's static helper: logging, and interstitial requests that show no ad.
using UnityEngine;

public static class GGManager
{
    public static void Log(string msg) => Debug.Log(msg);
    public static void showAD(int id) => Debug.Log("[GGManager] interstitial " + id + " requested (no ad shown)");
}
