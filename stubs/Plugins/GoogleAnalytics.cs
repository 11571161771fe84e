// Stand-in for the Google Analytics plugin's GoogleAnalytics.Client: each hit is printed instead of sent.
using UnityEngine;

namespace GoogleAnalytics
{
    public static class Client
    {
        public static void SendScreenHit(string screenName)
        {
            Host.Out.WriteLine("Analytics: screen " + screenName);
        }

        public static void SendEventHit(string category, string action, string label, long value = -1, bool nonInteraction = false)
        {
            Host.Out.WriteLine("Analytics: event " + category + " / " + action + " / " + label + " / " + value + (nonInteraction ? " (non-interaction)" : string.Empty));
        }
    }
}
