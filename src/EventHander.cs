/*
 * Static events for game start, game over and win; each Call method invokes the subscribers if
 * there are any, so raising an event with no listeners does nothing.
 */
using System;
using UnityEngine;

public static class EventHander
{
    public static event Action OnGameStartEvent;
    public static void CallOnGameStartEvent()
    { 
        OnGameStartEvent?.Invoke();
    }

    public static event Action OnGameOverEvent;
    public static void CallOnGameOverEvent()
    {
        OnGameOverEvent?.Invoke();
    }
    public static event Action OnWinEvent;
    public static void CallOnWinEvent()
    {
        OnWinEvent?.Invoke();
    }
}
