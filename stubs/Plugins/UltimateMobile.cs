// Stand-in for Stan's Assets' Ultimate Mobile plugin: UM_AdManager and GoogleMobileAd (AdMob
// interstitials, printed instead of shown), SA_Singleton, the store UM_InAppPurchaseManager (always
// unpaid) with its results, and UM_ShareUtility (printed instead of shared). Callbacks come on a
// later frame, as the plugin's do.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

// Only the tests may install a store (for example a paid one): see SA_Singleton<T>.Instance.
[assembly: InternalsVisibleTo("Tests")]

// A MonoBehaviour only so that the engine's domain-reload reset clears its events and settings.
public class UM_AdManager : MonoBehaviour
{
    // Stand-in setting: true turns LoadInterstitialAd into OnInterstitialLoadFail.
    public static bool NoAdToShow;

    public static event Action OnInterstitialLoaded;
    public static event Action OnInterstitialLoadFail;
    public static event Action OnInterstitialOpen;
    public static event Action OnInterstitialClosed;

    internal static string interstitialUnitId;
    private static bool _inited;
    private static bool _loaded;

    public static void Init()
    {
        _inited = true;
    }

    public static void LoadInterstitialAd()
    {
        if (!_inited || NoAdToShow)
        {
            Host.Later(() => OnInterstitialLoadFail?.Invoke());
        }
        else
        {
            Host.Later(() =>
            {
                _loaded = true;
                OnInterstitialLoaded?.Invoke();
            });
        }
    }

    // Shows the loaded ad, if any: it opens on the next frame and the user closes it a frame later.
    public static void ShowInterstitialAd()
    {
        if (!_loaded)
        {
            return;
        }
        _loaded = false;
        Host.Out.WriteLine("Ad: AdMob interstitial " + interstitialUnitId);
        Host.Later(() => OnInterstitialOpen?.Invoke(), 1);
        Host.Later(() => OnInterstitialClosed?.Invoke(), 2);
    }
}

public static class GoogleMobileAd
{
    // The game runs as its Android build, so the Android unit is the one shown.
    public static void SetInterstisialsUnitID(string androidUnitId, string iosUnitId, string wp8UnitId)
    {
        UM_AdManager.interstitialUnitId = androidUnitId;
    }
}

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    // Made on first use on an object that survives scene loads; made again once that object is
    // destroyed (as by Host.Reset). The setter is for tests only (InternalsVisibleTo above).
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject holder = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(holder);
                _instance = holder.AddComponent<T>();
            }
            return _instance;
        }
        internal set
        {
            DontDestroyOnLoad(value.gameObject);
            _instance = value;
        }
    }
}

public class UM_BaseResult
{
    public bool isSuccess;
}

public class UM_PurchaseResult : UM_BaseResult
{
    public string productId;
}

// The store: never paid. Purchases finish unsuccessful and restores find nothing. Members are
// virtual so that a test can install a paid subclass.
public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
{
    public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;
    public static event Action<UM_BaseResult> OnPurchasesRestoreFinishedAction;

    private bool _inited;

    public virtual bool IsInited
    {
        get { return _inited; }
    }

    public virtual void Init()
    {
        _inited = true;
    }

    public virtual void Purchase(string productId)
    {
        Host.Out.WriteLine("Store: purchase " + productId + " not completed");
        FinishPurchase(new UM_PurchaseResult { productId = productId, isSuccess = false });
    }

    public virtual void RestorePurchases()
    {
        Host.Out.WriteLine("Store: restore purchases found nothing");
        FinishRestore(new UM_BaseResult { isSuccess = false });
    }

    public virtual bool IsProductPurchased(string productId)
    {
        return false;
    }

    // Raise the store's events on a later frame (for subclasses, which cannot raise them directly).
    protected static void FinishPurchase(UM_PurchaseResult result)
    {
        Host.Later(() => OnPurchaseFlowFinishedAction?.Invoke(result));
    }

    protected static void FinishRestore(UM_BaseResult result)
    {
        Host.Later(() => OnPurchasesRestoreFinishedAction?.Invoke(result));
    }
}

public static class UM_ShareUtility
{
    // One line, line breaks written as \n (as the screen print writes texts).
    public static void ShareMedia(string caption, string message, Texture2D image)
    {
        string picture = image == null ? "no image" : "image " + image.width + "x" + image.height;
        Host.Out.WriteLine("Share: " + caption + ": " + message.Replace("\n", "\\n") + " (" + picture + ")");
    }
}
