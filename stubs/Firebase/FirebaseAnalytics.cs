// Stand-in for Firebase Analytics (no Unity here, no analytics service): each event is printed.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Host.Out.WriteLine("[analytics] Firebase: " + name);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Host.Out.WriteLine("[analytics] Firebase: " + name + " (" + parameterName + " = " + parameterValue + ")");
        }
    }
}
