/*
 * Runs the game through GameRun against GameServerStandIn's GameServer and checks start-up. A
 * first start creates and saves an account, a second start reuses it, and a refused saved id is
 * replaced. It also checks that heartbeats are answered, that a stopped server gives the
 * connect-fail text, and that config tables and localized lookups load. Checks read the Global,
 * PlayerManager and SocketManager singletons while the run is still inside its using block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using game.player;
using game.team;
using game.UI.Localization;
using GameServerStandIn;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoginTests
{
    [Fact]
    public void FirstStartTakesAnAccountLogsInAndReachesTheLobbyThroughLoadingScene()
    {
        using (GameRun run = new GameRun())
        {
            List<string> scenes = new List<string>();
            // The handler is added after the run is built, so the expected list shows that
            // LoadingScene and then dating load after construction.
            SceneManager.sceneLoaded += (scene, mode) => scenes.Add(scene.name);

            Assert.True(run.InScene("dating"));

            long id = Global.GetInstance().player_id;
            Account account = run.Server.GetAccount(id);
            Assert.NotNull(account);
            // The saved file holds the id as the eight BitConverter bytes of a long, in this run's
            // DataPath.
            Assert.Equal(id, BitConverter.ToInt64(File.ReadAllBytes(Path.Combine(run.DataPath, "player.bytes"))));
            Assert.Equal(id, PlayerManager.GetInstance().player.player_id);
            // Every card the server's account owns must arrive in the client's d_kapai_infos.
            Assert.Equal(account.Cards.Count, Global.GetInstance().d_kapai_infos.Count);
            Assert.Equal(3, SoilderTeamManager.GetInstance().soilderTeams.Count);
            Assert.Equal(new[] { "LoadingScene", "dating" }, scenes);
        }
    }

    [Fact]
    public void SecondStartLogsInWithTheSavedAccount()
    {
        // One server outlives both runs, so the second run must find the first run's account;
        // Assert.Single on Accounts shows no second account was made.
        GameServer server = GameRun.StartServer();
        string dataPath;
        long id;
        using (GameRun first = new GameRun(server))
        {
            Assert.True(first.InScene("dating"));
            dataPath = first.DataPath;
            id = Global.GetInstance().player_id;
        }
        // Passing the first run's DataPath hands over its player.bytes and with it the saved id.
        using (GameRun second = new GameRun(server, dataPath))
        {
            Assert.True(second.InScene("dating"));
            Assert.Equal(id, Global.GetInstance().player_id);
            Assert.Single(server.Accounts);
        }
        server.Stop();
    }

    [Fact]
    public void RefusedLoginShowsItsTipsAndTakesANewAccount()
    {
        // A fresh directory holding an id that no account on the run's server has, so the login
        // with 424242 is refused.
        string dataPath = Directory.CreateTempSubdirectory("game").FullName;
        File.WriteAllBytes(Path.Combine(dataPath, "player.bytes"), BitConverter.GetBytes(424242L));
        using (GameRun run = new GameRun(null, dataPath))
        {
            Assert.True(run.InScene("dating"));
            long id = Global.GetInstance().player_id;
            Assert.NotEqual(424242L, id);
            Assert.Equal(id, BitConverter.ToInt64(File.ReadAllBytes(Path.Combine(dataPath, "player.bytes"))));
            // The refusal leaves a log line naming the refused id.
            Assert.Contains(run.Logs, line => line.Contains("424242"));
        }
    }

    [Fact]
    public void HeartbeatIsAnswered()
    {
        GameServer server = GameRun.StartServer();
        List<string> handled = new List<string>();
        // The server's callback and the predicate below both touch the list, so every access takes
        // the lock.
        server.Log = line => { lock (handled) handled.Add(line); };
        // A 0.2 second interval makes heartbeats come within the wait.
        server.HeartbeatSeconds = 0.2;
        using (GameRun run = new GameRun(server))
        {
            Assert.True(run.RunUntil(() => { lock (handled) return handled.Exists(line => line.Contains("(2,1)")); }));
            Assert.True(run.Logged("CallBack_HeartBeatEvent"));
        }
        server.Stop();
    }

    [Fact]
    public void ConnectingWhereNothingListensShowsConnectFail()
    {
        // The server is stopped before GameScenes.Install, so the connection that follows finds
        // nothing listening.
        using (GameRun run = new GameRun(null, null, false))
        {
            run.Server.Stop();
            GameScenes.Install();
            Assert.True(run.RunUntil(() => SingletonMonoBehaviour<ServerStatusUI>.Instance.changeText == "连接失败"));
            Assert.False(SocketManager.Instance.IsConnceted);
        }
    }

    [Fact]
    public void ConfigTablesLoadAndLocalInfoAnswersInBothLanguages()
    {
        using (GameRun run = new GameRun())
        {
            EngineHost.Frame();
            Assert.Equal(5, CountUnitTypes());
            // The PlayMaker global yuyan_kongzhi picks the language of getLocalInfo: 1 gives the
            // entry's EN text, 0 a different one.
            FsmInt language = (FsmInt)PlayMakerGlobals.Instance.Variables.GetVariable("yuyan_kongzhi");
            language.Value = 0;
            string chinese = Global.GetInstance().getLocalInfo("NO_TEAM");
            language.Value = 1;
            string english = Global.GetInstance().getLocalInfo("NO_TEAM");
            Assert.NotEqual("NO_TEAM", chinese);
            Assert.NotEqual(chinese, english);
            Assert.Equal(Global.GetInstance().d_local_infos["NO_TEAM"].EN, english);
            // An unknown key comes back unchanged.
            Assert.Equal("NO_SUCH_KEY", Global.GetInstance().getLocalInfo("NO_SUCH_KEY"));
        }
    }

    /// <summary>
    /// Counts which of the ids 1011 to 1015 inclusive, five in all, are keys of d_crazy_infos,
    /// keyed by the decimal string; 5 means each one loaded.
    /// </summary>
    static int CountUnitTypes()
    {
        int count = 0;
        for (int id = 1011; id <= 1015; id++)
            if (Global.GetInstance().d_crazy_infos.ContainsKey(id.ToString()))
                count++;
        return count;
    }
}
