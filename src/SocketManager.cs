/*
 * Runs one TCP connection at a time and feeds it into MessageCenter. Connect starts a background
 * thread that connects with a five-second limit, then reads length-prefixed CS_CombineMessage
 * frames and posts each packet inside as a network message. Connection outcomes are posted as game
 * events. client marks the current connection; the thread compares it with its own TcpClient, so a
 * replaced or closed connection posts no failure. SendMsg writes from the caller's thread.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using gprotocol;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// TCP 连接: 每帧 4 字节大端长度 + protobuf 消息; 发送 CS_PACKET, 接收 CS_CombineMessage
/// 服务器地址可由环境变量 GAME_SERVER_HOST / GAME_SERVER_PORT 指定
/// </summary>
public class SocketManager : Singleton<SocketManager>
{
    private const int CONNECT_TIMEOUT = 5000;

    private TcpClient client;
    private NetworkStream stream;
    private MessageCenter messageCenter;
    private bool closing;

    public bool IsConnceted
    {
        get { return client != null && client.Connected; }
    }

    public void Connect(string ip, int port)
    {
        ip = Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? ip;
        // An unparsable GAME_SERVER_PORT, such as "abc", leaves port at 0.
        int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? port.ToString(), out port);
        // On the first call client is null, so Close returns before using messageCenter, which is
        // set only on the next line.
        Close();
        messageCenter = SingletonMonoBehaviour<MessageCenter>.Instance;
        messageCenter.PostEvent(eGameLogicEventType.OnConnectInfo);
        closing = false;
        TcpClient tcp = new TcpClient();
        client = tcp;
        new Thread(() => ConnectAndReceive(tcp, ip, port)) { IsBackground = true }.Start();
    }

    private void ConnectAndReceive(TcpClient tcp, string ip, int port)
    {
        NetworkStream netStream;
        try
        {
            // ConnectAsync failures arrive wrapped in an AggregateException, which is why the
            // warning below uses GetBaseException.
            if (!tcp.ConnectAsync(ip, port).Wait(CONNECT_TIMEOUT))
            {
                tcp.Close();
                messageCenter.PostEvent(eGameLogicEventType.ConnectTimeOut);
                return;
            }
            netStream = tcp.GetStream();
        }
        catch (Exception e)
        {
            // 连接过程中被 Close 时不再提示
            if (client == tcp)
            {
                Debug.LogWarning("连接失败: " + e.GetBaseException().Message);
                messageCenter.PostEvent(eGameLogicEventType.ConnectFail);
            }
            return;
        }
        stream = netStream;
        messageCenter.PostEvent(eGameLogicEventType.ConnectSuc);
        try
        {
            CS_CombineMessage combine;
            // A null result means the stream ended cleanly; read errors, including those caused by
            // Close, land in the empty catch.
            while ((combine = Serializer.DeserializeWithLengthPrefix<CS_CombineMessage>(netStream, PrefixStyle.Fixed32BigEndian)) != null)
            {
                foreach (CS_PACKET packet in combine.list)
                {
                    // A missing body becomes an empty array, so handlers never receive null.
                    messageCenter.PostNetMessage(new eProtocalCommand((short)packet.module, (short)packet.cmd), packet.body ?? new byte[0]);
                }
            }
        }
        catch (Exception)
        {
        }
        if (!closing && client == tcp)
        {
            tcp.Close();
            messageCenter.PostEvent(eGameLogicEventType.ConnectServerClose);
        }
    }

    public void SendMsg<T>(eProtocalCommand _protocalType, T msg)
    {
        // A local copy, so Close clearing stream mid-send does not matter; the lock below keeps
        // frames from two threads from interleaving.
        NetworkStream netStream = stream;
        if (!IsConnceted || netStream == null)
        {
            Debug.LogWarning("未连接, 消息未发送" + _protocalType);
            return;
        }
        MemoryStream body = new MemoryStream();
        Serializer.Serialize(body, msg);
        CS_PACKET packet = new CS_PACKET();
        packet.module = _protocalType.module;
        packet.cmd = _protocalType.cmd;
        packet.body = body.ToArray();
        lock (netStream)
        {
            Serializer.SerializeWithLengthPrefix(netStream, packet, PrefixStyle.Fixed32BigEndian);
        }
    }

    public static T ProtoBuf_Deserialize<T>(byte[] _data)
    {
        return Serializer.Deserialize<T>(new MemoryStream(_data));
    }

    public void Close()
    {
        if (client == null)
        {
            return;
        }
        // Set before the socket closes so the reader thread, failing as a result, does not post
        // ConnectServerClose.
        closing = true;
        client.Close();
        client = null;
        stream = null;
        messageCenter.PostEvent(eGameLogicEventType.ConnectClientClose);
    }
}
