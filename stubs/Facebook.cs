// Stand-in for the Facebook SDK (Facebook.Unity.FB): initialisation, app activation and app events,
// each printed; no network.
using System;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isGameShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            Console.WriteLine("Facebook: init");
            IsInitialized = true;
            onInitComplete();
        }

        public static void ActivateApp()
        {
            Console.WriteLine("Facebook: activate app");
        }

        public static void LogAppEvent(string logEvent)
        {
            Console.WriteLine("Facebook event: " + logEvent);
        }
    }
}
