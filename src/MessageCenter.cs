/*
 * Moves game events and network messages onto the thread that runs Update. PostEvent and
 * PostNetMessage wrap each one in a struct and enqueue it under a lock on the queue, and Update
 * drains it in arrival order into the delegates registered per event type or protocol command.
 * Handlers are combined delegates, so one key can have many. The two handler dictionaries are not
 * locked, so adding and removing belong on the same thread as Update.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 消息中心: 游戏逻辑事件和网络消息先进队列, 在主线程的 Update 中按到达顺序分发
/// </summary>
public class MessageCenter : SingletonMonoBehaviour<MessageCenter>
{
    private readonly Dictionary<eGameLogicEventType, Callback_GameLogic_Handle> eventListeners = new Dictionary<eGameLogicEventType, Callback_GameLogic_Handle>();
    private readonly Dictionary<eProtocalCommand, Callback_NetMessage_Handle> netObservers = new Dictionary<eProtocalCommand, Callback_NetMessage_Handle>();
    private readonly Queue<object> messages = new Queue<object>();

    public void AddEventListener(eGameLogicEventType _eventType, Callback_GameLogic_Handle _handle)
    {
        Callback_GameLogic_Handle old;
        eventListeners.TryGetValue(_eventType, out old);
        // A missing key leaves old null, and null plus a handler is that handler; adding the same
        // handler twice makes it run twice.
        eventListeners[_eventType] = old + _handle;
    }

    public void RemoveEventListener(eGameLogicEventType _eventType, Callback_GameLogic_Handle _handle)
    {
        Callback_GameLogic_Handle old;
        if (eventListeners.TryGetValue(_eventType, out old))
        {
            // Removing the last handler leaves a null value under the key, which Update skips.
            eventListeners[_eventType] = old - _handle;
        }
    }

    public void addObsever(eProtocalCommand _protocalType, Callback_NetMessage_Handle _handle)
    {
        Callback_NetMessage_Handle old;
        netObservers.TryGetValue(_protocalType, out old);
        netObservers[_protocalType] = old + _handle;
    }

    public void removeObserver(eProtocalCommand _protocalType, Callback_NetMessage_Handle _handle)
    {
        Callback_NetMessage_Handle old;
        if (netObservers.TryGetValue(_protocalType, out old))
        {
            netObservers[_protocalType] = old - _handle;
        }
    }

    /// <summary>
    /// 投递游戏逻辑事件 (任意线程)
    /// </summary>
    public void PostEvent(eGameLogicEventType _eventType, object data = null)
    {
        sEvent_GameLogicData evt;
        evt._eventType = _eventType;
        evt._eventData = data;
        lock (messages)
        {
            messages.Enqueue(evt);
        }
    }

    /// <summary>
    /// 投递收到的网络消息 (Socket 接收线程)
    /// </summary>
    public void PostNetMessage(eProtocalCommand _protocalType, byte[] data)
    {
        sEvent_NetMessageData msg;
        msg._eventType = _protocalType;
        msg._eventData = data;
        lock (messages)
        {
            messages.Enqueue(msg);
        }
    }

    void Update()
    {
        int count;
        lock (messages)
        {
            // Counting first means messages posted by handlers during this pass wait for the next
            // frame, so a handler that posts again cannot keep this loop running.
            count = messages.Count;
        }
        while (count-- > 0)
        {
            object message;
            lock (messages)
            {
                // The lock covers only the dequeue, so posting threads are not held up while
                // handlers run.
                message = messages.Dequeue();
            }
            if (message is sEvent_GameLogicData)
            {
                sEvent_GameLogicData evt = (sEvent_GameLogicData)message;
                Callback_GameLogic_Handle handle;
                if (eventListeners.TryGetValue(evt._eventType, out handle) && handle != null)
                {
                    handle(evt._eventData);
                }
            }
            else
            {
                sEvent_NetMessageData msg = (sEvent_NetMessageData)message;
                Callback_NetMessage_Handle handle;
                if (netObservers.TryGetValue(msg._eventType, out handle) && handle != null)
                {
                    handle(msg._eventData);
                }
                else
                {
                    // Only network messages are logged when unhandled; an event with no listener
                    // is dropped silently.
                    Debug.Log("MessageCenter 未处理的消息" + msg._eventType);
                }
            }
        }
    }
}
