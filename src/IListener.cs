/*
 * Gives listeners one callback: event type, sending Component, optional parameter.
 */
using UnityEngine;

public interface IListener
{
    void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Param = null);
}
