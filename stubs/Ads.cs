// Stand-ins for the ad and analytics services (no ad network or analytics here): requests and events
// are logged, and the ad network answers that it has not loaded. The Adman, Analytics and Util types
// below only let the game's SDK files compile.
using System;
using UnityEngine;

/// <summary>Ad carrier; it keeps itself across scene loads.</summary>
public class GBNHZshow : MonoBehaviour
{
    public static GBNHZshow Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Show(string placement) => Debug.Log("Ad asked for: " + placement + " (no ads here)");
}

public static class GBNHZinit
{
    // There is no ad network to wait for, so each listener is answered at once.
    public static void AddOnLoadListener(Action<bool> listener) => listener(false);
    public static void RemoveOnLoadListener(Action<bool> listener) { }
}

public class LANRIDORFlurry
{
    public static readonly LANRIDORFlurry Instance = new LANRIDORFlurry();
    public void pSetEventKeyVal(string key, string value) => Debug.Log("Analytics event: " + key + " = " + value);
    public void pSetEventStr(string name) => Debug.Log("Analytics event: " + name);
}

namespace Adman
{
    public class AdmanId { }
    public class AdmanData { }
}

namespace Analytics
{
    public class UserId { }
}

namespace Util
{
    // A namespace with no type is not seen from other assemblies; Adman.cs imports this one.
    class Placeholder { }
}
