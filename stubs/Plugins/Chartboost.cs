// Stand-in for the Chartboost SDK (namespace ChartboostSDK): interstitials are printed instead of
// shown, and every callback comes on a later frame, as the SDK's do.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    // A MonoBehaviour as in the SDK, so the engine's domain-reload reset clears its events and setting.
    public class Chartboost : MonoBehaviour
    {
        // Stand-in setting: true turns every load into didFailToLoadInterstitial. An uncached show
        // fails on the next frame; a cache request, which waits on the network, fails only at the
        // request's time-out, as on a network that never answers.
        public static bool NoAdToShow;

        // The cache request's time-out: 10 s of frames (not game time), as WWW's requests.
        private const int RequestTimeoutFrames = 600;

        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation> didDisplayInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

        public static void cacheInterstitial(CBLocation location)
        {
            if (NoAdToShow)
            {
                Host.Later(() => didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound), RequestTimeoutFrames);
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
