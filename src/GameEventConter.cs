/*
 * Sends game events to registered callbacks through one shared instance. Callbacks are stored per
 * event type and then per sub-type. Every public method uses sub-type -1, so each event type in
 * practice keeps one list of callbacks. ExecuteEvent calls them in the order they were added,
 * passing the given arguments. Registration and removal change those lists directly, and Clear
 * drops everything.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameEventConter : MonoBehaviour
{
    private Dictionary<GMEventType, Dictionary<int, List<EventDelegate>>> eventListeners = new Dictionary<GMEventType, Dictionary<int, List<EventDelegate>>>();

	static GameEventConter eventDispatcher = new GameEventConter ();

	public  static GameEventConter Instance
	{
		get {
			return eventDispatcher;
		}
	}

	//添加只发不收的监听器
	public  delegate void EventDelegate(object[] args);//事件函数
	
	/// <summary>
	/// 只发不接收的监听 
	/// </summary>
    public void AddEvent(GMEventType eventType, EventDelegate eventDelegate)
    {
        AddSubEvent(eventType, -1, eventDelegate);
    }

    private void AddSubEvent(GMEventType eventType, int subType, EventDelegate eventDelegate)
    {
        Dictionary<int, List<EventDelegate>> tempSubEventDic = null;
        if (eventListeners.TryGetValue(eventType, out tempSubEventDic))
        {
            List<EventDelegate> eventList = null;
            if (!tempSubEventDic.TryGetValue(subType, out eventList))
            {
                eventList = new List<EventDelegate>();
                eventList.Add(eventDelegate);
                tempSubEventDic.Add(subType, eventList);
            }
            else
            {
                // A delegate equal to one already in the list, meaning the same method on the same
                // target, is not added twice.
                if (!eventList.Contains(eventDelegate))
                {
                    eventList.Add(eventDelegate);
                }
            }
        }
        else
        {
            tempSubEventDic = new Dictionary<int, List<EventDelegate>>();
            List<EventDelegate> eventList = new List<EventDelegate>();
            eventList.Add(eventDelegate);
            tempSubEventDic.Add(subType, eventList);
            eventListeners.Add(eventType, tempSubEventDic);
        }
    }

    public void RemoveEvent(GMEventType eventType, EventDelegate eventDelegate)
    {
        RemoveSubEvent(eventType, -1, eventDelegate);
    }
    private void RemoveSubEvent(GMEventType eventType, int subType, EventDelegate eventDelegate)
    {
        Dictionary<int, List<EventDelegate>> tempSubEventDic = null;
        List<EventDelegate> eventList;
        if (eventListeners.TryGetValue(eventType, out tempSubEventDic))
        {
            if (tempSubEventDic.TryGetValue(subType, out eventList))
            {
                // Removing from an unknown event type, or removing an absent delegate, does
                // nothing. A list that becomes empty stays in the dictionary.
                eventList.Remove(eventDelegate);
            }
        }
    }

    public void ExecuteEvent(GMEventType eventType, params object[] args)
    {
        ExecuteSubEvent(eventType, -1, args);
    }
    private void ExecuteSubEvent(GMEventType eventType, int subType, params object[] args)
    {
        Dictionary<int, List<EventDelegate>> tempSubEventDic = null;
        if (eventListeners.TryGetValue(eventType, out tempSubEventDic))
        {
            List<EventDelegate> eventList = null;
            // A negative sub-type runs the lists of every sub-type under the event type;
            // ExecuteEvent passes -1, so it always takes this branch.
            if (subType < 0)
            {
                foreach (KeyValuePair<int, List<EventDelegate>> pair in tempSubEventDic)
                {
                    if (pair.Value != null)
                    {
                        // Callbacks run while the list is being enumerated. A callback that adds
                        // or removes a listener for the same event type during dispatch makes the
                        // loop throw InvalidOperationException.
                        foreach (EventDelegate tempEvent in pair.Value)
                        {
                            if (tempEvent != null)
                                tempEvent(args);
                        }
                    }
                }
            }
            else
            {
                if (tempSubEventDic.TryGetValue(subType, out eventList))
                {
                    foreach (EventDelegate tempEvent in eventList)
                    {
                        if (tempEvent != null)
                            tempEvent(args);
                    }
                }
            }
        }
    }

    public void Clear()
    {
        // Removes every event type and every listener registered on the shared instance.
        eventListeners.Clear();
    }
}
