// Stand-in for the native plugins' MobileNativeMessage: the message box is printed instead of shown.
using UnityEngine;

public class MobileNativeMessage
{
    public MobileNativeMessage(string title, string message)
    {
        Host.Out.WriteLine("Message: " + (string.IsNullOrEmpty(title) ? string.Empty : title + ": ") + message);
    }
}
