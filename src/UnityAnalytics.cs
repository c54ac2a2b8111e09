/*
 * Sends custom Unity Analytics events for game start, end and exit, rewarded videos and gem
 * spending. Each static method builds a new parameter dictionary of its arguments' string forms
 * and passes it, with a fixed event name, to Analytics.CustomEvent. No state is shared, so the
 * methods can be called in any order without an instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class UnityAnalytics : MonoBehaviour
{
    public static void GameStartEvent(PlayMode playmode)
    {
        string eventName = "GameStart";
        Dictionary<string, object> eventParameters = new Dictionary<string, object>();
        // GameEndEvent and GameExitEvent use the same "playmode" key.
        eventParameters.Add("playmode", playmode.ToString());
        Analytics.CustomEvent(eventName, eventParameters);
    }

    public static void GameEndEvent(PlayMode playmode)
    {
        string eventName = "GameEnd";
        Dictionary<string, object> eventParameters = new Dictionary<string, object>();
        eventParameters.Add("playmode", playmode.ToString());
        Analytics.CustomEvent(eventName, eventParameters);
    }

    public static void GameExitEvent(PlayMode playmode)
    {
        string eventName = "GameExit";
        Dictionary<string, object> eventParameters = new Dictionary<string, object>();
        eventParameters.Add("playmode", playmode.ToString());
        Analytics.CustomEvent(eventName, eventParameters);
    }

    public static void RewardVideoEvent(PowerUps powerUps, MasterAdsController.AdSources adSources)
    {
        string eventName = "RewardedVideo";
        Dictionary<string, object> eventParameters = new Dictionary<string, object>();
        // Both values go into one event, so each reward report records which source paired with
        // which power-up.
        eventParameters.Add("powerUps", powerUps.ToString());
        eventParameters.Add("adSources", adSources.ToString());
        Analytics.CustomEvent(eventName, eventParameters);
    }

    public static void GemSpendEvent(PowerUps powerUps)
    {
        string eventName = "GemSpend";
        Dictionary<string, object> eventParameters = new Dictionary<string, object>();
        // GemSpend uses the same "powerUps" key as RewardedVideo but sends no ad source.
        eventParameters.Add("powerUps", powerUps.ToString());
        Analytics.CustomEvent(eventName, eventParameters);
    }
}
