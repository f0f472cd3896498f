/*
 * Sends Unity Analytics custom events named from AnalyticsEvent values or UI strings through a
 * static instance set in Awake, logging app start and flushing queued events on destroy.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class AnalyticsManager : MonoBehaviour
{
    public static AnalyticsManager In;
    private void Awake()
    {
        In = this;
    }

    private void Start()
    {
        this.SendEvent(AnalyticsEvent.Appstart);
    }

    public void SendEvent(AnalyticsEvent e)
    {
        Analytics.CustomEvent(e.ToString());
    }
    
    public void SendEvent(AnalyticsEvent e, int number)
    {
        // The number is appended to the enum name with no separator, so each value becomes its own
        // event name.
        Analytics.CustomEvent(e.ToString() + number.ToString());
    }

    public void OnClick_SendEvent(string eventName)
    {
        Analytics.CustomEvent(eventName);
    }
    
    private void OnDestroy()
    {
        Analytics.FlushEvents();
    }
}
