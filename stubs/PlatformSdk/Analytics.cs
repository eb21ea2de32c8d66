// Stand-in for the analytics SDK: each event the game reports is written to the log, nothing is sent.
using UnityEngine;

namespace GameAnalytics
{
    public static class AnalyticsTools
    {
        public static void TriggerSimpleEvent(SimpleEvent e)
        {
            Debug.Log("Analytics: " + e);
        }

        public static void TriggerGuideStep(GuideStep step, GuideSubStep subStep)
        {
            Debug.Log("Analytics: guide " + step + " " + subStep);
        }

        public static void TriggerOutlandStatus(string outlandId, OutlandType type, OutlandStatus status)
        {
            Debug.Log("Analytics: outland " + outlandId + " " + type + " " + status);
        }
    }
}
