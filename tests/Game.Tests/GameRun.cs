using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using GameServerStandIn;
using UnityEngine;

/// <summary>
/// One start of the game as examples/Host starts it, in a fresh engine and fresh game statics,
/// against a server stand-in on a free port of this machine.
/// </summary>
public sealed class GameRun : IDisposable
{
    public readonly GameServer Server;
    public readonly string DataPath;
    public readonly List<string> Logs = new List<string>();
    readonly bool ownServer;

    public GameRun(GameServer server = null, string dataPath = null, bool start = true)
    {
        ResetGame();
        ownServer = server == null;
        Server = server ?? StartServer();
        DataPath = dataPath ?? Directory.CreateTempSubdirectory("game").FullName;
        Application.persistentDataPath = DataPath;
        Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", Server.Port.ToString());
        Application.logMessageReceived += (condition, stackTrace, type) => { lock (Logs) Logs.Add(condition); };
        if (start)
            GameScenes.Install();
    }

    public static GameServer StartServer()
    {
        GameServer server = new GameServer(0, 1);
        server.Start();
        return server;
    }

    /// <summary>Runs frames until the condition holds; false when it never does.</summary>
    public bool RunUntil(Func<bool> condition, int maxFrames = 400)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            EngineHost.Frame();
            if (condition())
                return true;
            Thread.Sleep(5);
        }
        return false;
    }

    /// <summary>The child at path under root, made where missing.</summary>
    public static GameObject Path(GameObject root, string path)
    {
        Transform at = root.transform;
        foreach (string name in path.Split('/'))
        {
            Transform next = at.Find(name);
            if (next == null)
            {
                next = new GameObject(name).transform;
                next.SetParent(at);
            }
            at = next;
        }
        return at.gameObject;
    }

    public bool Logged(string text)
    {
        lock (Logs) return Logs.Exists(line => line.Contains(text));
    }

    public bool InScene(string scene)
    {
        return RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == scene);
    }

    public void Dispose()
    {
        SocketManager.Instance.Close();
        EngineHost.Reset();
        if (ownServer)
            Server.Stop();
    }

    /// <summary>A new process: the game's statics (GetInstance and Singleton holders) start empty.</summary>
    static void ResetGame()
    {
        SocketManager.Instance.Close();
        EngineHost.Reset();
        foreach (Type type in typeof(Global).Assembly.GetTypes())
        {
            Type holder = type.BaseType != null && type.BaseType.IsGenericType && type.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>) ? type.BaseType : type;
            if (holder.ContainsGenericParameters)
                continue;
            FieldInfo field = holder.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic);
            if (field != null && !field.IsInitOnly)
                field.SetValue(null, null);
        }
    }
}
