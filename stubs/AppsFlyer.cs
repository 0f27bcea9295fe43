// Stand-in for the AppsFlyer attribution SDK: the key, the app id and the start, each printed.
using System;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
        Console.WriteLine("AppsFlyer: key " + key);
    }

    public static void setAppID(string appID)
    {
        Console.WriteLine("AppsFlyer: app id " + appID);
    }

    public static void init(string devKey, string gameObject)
    {
        Console.WriteLine("AppsFlyer: init " + devKey + " " + gameObject);
    }
}
