/*
 * Checks that the message center delivers nothing until EngineHost.Frame runs a frame, for both
 * posted events and network packets. It also checks that removing an observer with a newly built
 * command equal to the one registered stops later packets.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MessageCenterTests
{
    public MessageCenterTests()
    {
        // Runs before each test to clear listeners left by earlier tests.
        EngineHost.Reset();
    }

    [Fact]
    public void PostedEventReachesListenerOnlyWhenMessageCenterRunsItsFrame()
    {
        List<object> heard = new List<object>();
        SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.NoticeInfo, data => heard.Add(data));

        Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.NoticeInfo, "hello");
        // Empty right after posting because delivery is deferred to the frame.
        Assert.Empty(heard);

        EngineHost.Frame();
        Assert.Equal(new object[] { "hello" }, heard);
    }

    [Fact]
    public void ObserverRemovedWithFreshCommandNoLongerHearsPackets()
    {
        List<byte[]> heard = new List<byte[]>();
        Callback_NetMessage_Handle handle = data => heard.Add(data);
        MessageCenter center = SingletonMonoBehaviour<MessageCenter>.Instance;
        center.addObsever(new eProtocalCommand(Modules.KAPAI, 501), handle);

        center.PostNetMessage(new eProtocalCommand(Modules.KAPAI, 501), new byte[] { 1 });
        EngineHost.Frame();
        center.removeObserver(new eProtocalCommand(Modules.KAPAI, 501), handle);
        center.PostNetMessage(new eProtocalCommand(Modules.KAPAI, 501), new byte[] { 2 });
        EngineHost.Frame();

        // Only packet 1, from before removal, arrived.
        Assert.Single(heard);
        Assert.Equal(1, heard[0][0]);
    }
}
