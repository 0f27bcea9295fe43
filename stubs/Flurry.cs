// Stand-in for the Flurry analytics SDK (Analytics.Flurry through its MonoSingleton): events and
// their parameters, printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Analytics
{
    public class MonoSingleton<T> where T : MonoSingleton<T>, new()
    {
        private static T instance;

        public static T Instance
        {
            get { return instance ?? (instance = new T()); }
        }
    }

    public class Flurry : MonoSingleton<Flurry>
    {
        public void LogEvent(string eventName)
        {
            Console.WriteLine("Flurry event: " + eventName);
        }

        public void LogEvent(string eventName, Dictionary<string, string> parameters)
        {
            Console.WriteLine("Flurry event: " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
