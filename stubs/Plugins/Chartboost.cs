// Stand-in for the Chartboost SDK (namespace ChartboostSDK): interstitials are printed instead of
// shown, and every callback comes on a later frame, as the SDK's do.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    // A MonoBehaviour as in the SDK, so the engine's domain-reload reset clears its events and setting.
    public class Chartboost : MonoBehaviour
    {
        // Stand-in setting: true turns every load (cache or uncached show) into didFailToLoadInterstitial.
        public static bool NoAdToShow;

        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation> didDisplayInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

        public static void cacheInterstitial(CBLocation location)
        {
            if (NoAdToShow)
            {
                Host.Later(() => didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound));
            }
            else
            {
                Host.Later(() => didCacheInterstitial?.Invoke(location));
            }
        }

        // Shows at once: the user sees it for a frame, then closes it.
        public static void showInterstitial(CBLocation location)
        {
            if (NoAdToShow)
            {
                Host.Later(() => didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound));
                return;
            }
            Host.Out.WriteLine("Ad: Chartboost interstitial at " + location);
            Host.Later(() => didDisplayInterstitial?.Invoke(location), 1);
            Host.Later(() =>
            {
                didDismissInterstitial?.Invoke(location);
                didCloseInterstitial?.Invoke(location);
            }, 2);
        }
    }

    // The SDK's named ad locations; only those the game uses.
    public sealed class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
        public static readonly CBLocation LevelComplete = new CBLocation("Level Complete");
        public static readonly CBLocation GameOver = new CBLocation("Game Over");

        private readonly string _name;

        private CBLocation(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }

    public enum CBImpressionError
    {
        NoAdFound
    }
}
