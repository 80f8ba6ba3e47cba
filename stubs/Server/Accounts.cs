// Stands in for the game's server: the in-memory state (accounts, cards, teams) and the card rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using cylemex;
using gprotocol;
using gprotocol.logic;
using ProtoBuf;

namespace GameServerStandIn
{
    /// <summary>One account: its player record, cards, three teams and progress counters.</summary>
    public class Account
    {
        public long Id;
        /// <summary>The device code sent when the account was asked for ("" when none).</summary>
        public string Device = "";
        public long CreateTime;
        public Player Player;
        /// <summary>Cards by kapai_id.</summary>
        public readonly SortedDictionary<int, CS_Kapai> Cards = new SortedDictionary<int, CS_Kapai>();
        /// <summary>Teams 0..2 (team_id = index).</summary>
        public readonly SoilderTeam[] Teams = new SoilderTeam[3];
        /// <summary>The team last saved with (105,2); the one battles use.</summary>
        public int CurrentTeamId;

        public int RankWins, RankLosses, Fusions, BoxesDestroyed, FubenWins, Purchases, CardsSold;
        /// <summary>Achievement states by index (0 open, 1 reached and not yet reported, 2 reported).</summary>
        public readonly int[] Achievements = new int[GameServer.AchievementCount];
        /// <summary>Dungeons 1..3 (index 0..2).</summary>
        public readonly FubenState[] Fubens = { new FubenState(), new FubenState(), new FubenState() };

        /// <summary>The battle under way: 0 none, else the map id entered (1002, 1003, 1101..1103).</summary>
        public int Battle;
        /// <summary>Dungeon chosen at pre-entry (1101..1103), used when the client enters 1100.</summary>
        public int PendingFuben = 1101;
        /// <summary>Team card ids taken into the current battle (slot order, 0 for empty).</summary>
        public int[] BattleTeam = new int[5];
        public TreasuryRun Treasury;

        /// <summary>Card ids of team teamId in slot order (always five, 0 for empty).</summary>
        public int[] TeamSlots(int teamId)
        {
            int[] slots = new int[5];
            string[] parts = (Teams[teamId].soilderIds ?? "").Split(',');
            for (int i = 0; i < 5 && i < parts.Length; i++)
            {
                int id;
                if (int.TryParse(parts[i].Trim(), out id) && Cards.ContainsKey(id)) slots[i] = id;
            }
            return slots;
        }

        public bool TeamEmpty(int teamId)
        {
            return TeamSlots(teamId).All(id => id == 0);
        }

        /// <summary>Takes a card out of every team (sold or fed away).</summary>
        public void RemoveFromTeams(int kapaiId)
        {
            foreach (SoilderTeam t in Teams)
            {
                string[] parts = (t.soilderIds ?? "").Split(',');
                t.soilderIds = string.Join(",", parts.Select(p => p.Trim() == kapaiId.ToString() ? "0" : p));
            }
        }
    }

    public class FubenState
    {
        public int Level = 1, Wins, Losses;
        /// <summary>Unix seconds from which the dungeon can be fought again.</summary>
        public long ReadyAt;
    }

    /// <summary>A treasury visit: its five boxes and what was won so far.</summary>
    public class TreasuryRun
    {
        public Treasury Boxes;
        public readonly bool[] Destroyed = new bool[5];
        public int Coins, Diamonds;
        public readonly List<CS_Kapai> Cards = new List<CS_Kapai>();
    }

    public partial class GameServer
    {
        internal const int FirstAccountId = 100001;
        internal const int ServerId = 1;
        private readonly Random rng;
        private readonly Dictionary<long, Account> accounts = new Dictionary<long, Account>();
        private long nextAccountId = FirstAccountId;
        private int nextCardId = 1;
        /// <summary>crazy_info rows: id &lt; 1100 by id, others by name + level (as the client keys them).</summary>
        private Dictionary<string, CRAZY_INFO> crazy;

        /// <summary>The accounts (read access for tests; take a snapshot while the server runs).</summary>
        public IReadOnlyDictionary<long, Account> Accounts { get { return accounts; } }

        public Account GetAccount(long id)
        {
            lock (sync) { Account a; return accounts.TryGetValue(id, out a) ? a : null; }
        }

        internal static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>Hands out a new account: player record, five starting cards (1011..1015), three teams.</summary>
        public Account CreateAccount(string device = "")
        {
            lock (sync)
            {
                Account a = new Account { Id = nextAccountId++, Device = device ?? "", CreateTime = Now() };
                a.Player = new Player
                {
                    player_id = a.Id, serverId = ServerId, name = "player" + a.Id,
                    money1 = 1000, money2 = 100, bonus_points = 0,
                    treasuryLevel = 1, treasuryLevelProgress = 0, maxTreasuryLevel = 10,
                    rank = -1, keyNum = 1, now = a.CreateTime, is_rename = 0,
                };
                List<string> ids = new List<string>();
                for (int b = 1011; b <= 1015; b++) ids.Add(NewCard(a, b, 1, 1).kapai_id.ToString());
                a.Teams[0] = new SoilderTeam { team_id = 0, soilderIds = string.Join(",", ids) };
                a.Teams[1] = new SoilderTeam { team_id = 1, soilderIds = "0,0,0,0,0" };
                a.Teams[2] = new SoilderTeam { team_id = 2, soilderIds = "0,0,0,0,0" };
                foreach (SoilderTeam t in a.Teams) { t.player_id = a.Id; t.serverId = ServerId; }
                accounts[a.Id] = a;
                return a;
            }
        }

        /// <summary>Creates a level-1 card of unit type bingzhong (1011..1015) and gives it to a.</summary>
        internal CS_Kapai NewCard(Account a, int bingzhong, int pinzhi, int xingji)
        {
            CS_Kapai k = new CS_Kapai
            {
                kapai_id = nextCardId++, bingzhong = bingzhong, dalei = bingzhong - 1010,
                pinzhi = pinzhi, xingji = xingji, s_dengji = 1, jingyan = 0,
                jiachengzhonglei = 1 + rng.Next(2), jiachengbi = 0f,
            };
            k.id = k.kapai_id;
            k.jingyan_shangxian = ExpCap(xingji);
            CRAZY_INFO row = Row(bingzhong.ToString());
            k.speed = row != null && row.u_donghuasulv > 0 ? row.u_donghuasulv : 1f;
            k.fanwei = row != null ? row.a_fanweishanghai : 0f;
            k.jingzun = row != null && row.a_jingzhundu > 0 ? row.a_jingzhundu : 1f;
            SetStats(k);
            a.Cards[k.kapai_id] = k;
            return k;
        }

        internal int RandomUnit()
        {
            return 1011 + rng.Next(5);
        }

        // ---- card rules (the same formulas the client applies) ----

        /// <summary>Experience needed within level lv.</summary>
        internal static double LevelExp(int lv) { return 50 * Math.Pow(1.1, lv); }

        internal static int SumExp(int lv)
        {
            double sum = 0;
            for (int i = 1; i <= lv; i++) sum += LevelExp(i);
            return (int)Math.Round(sum);
        }

        /// <summary>Experience cap of a star grade: crazy_info row 1010 + xingji, else the sum up to level xingji * 10.</summary>
        internal int ExpCap(int xingji)
        {
            CRAZY_INFO row = Row((1010 + xingji).ToString());
            return row != null && row.jingyan_shangxian > 0 ? row.jingyan_shangxian : SumExp(Math.Max(1, xingji) * 10);
        }

        /// <summary>Level reached with exp experience (capped) → {level, capped exp}.</summary>
        internal int[] LevelForExp(int exp, int xingji)
        {
            exp = Math.Min(exp, ExpCap(xingji));
            double sum = 0;
            int lv = 1;
            while (true)
            {
                sum += LevelExp(lv);
                if (sum >= exp) break;
                lv++;
            }
            return new[] { lv, exp };
        }

        /// <summary>Base experience a card gives when fed.</summary>
        internal static float FeedBase(CS_Kapai k)
        {
            float jin = k.jingyan * 0.2f + (float)Math.Pow(k.xingji, 2) * k.s_dengji * 2 + 60f;
            return jin * (1 + (float)Math.Pow(k.jiachengbi, 1.25));
        }

        internal static int FeedCost(CS_Kapai fed) { return (int)Math.Round(10 * Math.Sqrt(FeedBase(fed))); }

        internal static int FeedExp(CS_Kapai main, CS_Kapai fed)
        {
            float jy = (float)LevelExp(main.s_dengji) * 0.02f + FeedBase(fed);
            if (main.dalei != fed.dalei) jy *= 0.7f;
            return (int)Math.Round(jy);
        }

        internal static int SellPrice(CS_Kapai k) { return 50 * k.pinzhi * k.xingji + 10 * k.s_dengji; }

        /// <summary>Sets hp, attack and healing from unit type, level and bonus (crazy_info rows).</summary>
        internal void SetStats(CS_Kapai k)
        {
            CRAZY_INFO unit = Row(k.bingzhong.ToString());
            CRAZY_INFO level = unit == null || unit.bingzhong == null ? null : Row(Encoding.UTF8.GetString(unit.bingzhong) + k.s_dengji);
            if (unit == null || level == null) return;   // no such unit type or level: stats stay
            // As the client's SoilderManager.getShengming_Gongji_Zhiliao computes it.
            int healBonus = 0, attackBonus = 0, hpBonus = 0;
            if (k.jiachengzhonglei == 1) { if (unit.zhiliao_base > 0) healBonus = 1; else if (unit.gongji_base > 0) attackBonus = 1; }
            else if (k.jiachengzhonglei == 2) hpBonus = 1;
            k.zhiliao = (int)Math.Round((unit.zhiliao_base + level.zhiliao_dengji) * (1 + level.zhiliao_pinzhi * healBonus * k.jiachengbi / 100));
            k.gongji = (int)Math.Round((unit.gongji_base + level.gongjili_dengji) * (1 + level.gongjili_pinzhi * attackBonus * k.jiachengbi / 100));
            k.shengming = (int)Math.Round((unit.shengming_base + level.shengming_dengji) * (1 + level.shengming_pinzhi * hpBonus * k.jiachengbi / 100));
        }

        private CRAZY_INFO Row(string key)
        {
            CRAZY_INFO row;
            return crazy.TryGetValue(key, out row) ? row : null;
        }

        private void LoadConfig()
        {
            string path = Path.Combine(ConfigDirectory, "crazy_info.data");
            CRAZY_INFO_ARRAY all;
            using (FileStream f = File.OpenRead(path)) all = Serializer.Deserialize<CRAZY_INFO_ARRAY>(f);
            crazy = new Dictionary<string, CRAZY_INFO>();
            foreach (CRAZY_INFO row in all.items)
            {
                string key = row.id < 1100 ? row.id.ToString() : Encoding.UTF8.GetString(row.bingzhong ?? new byte[0]) + row.dengji;
                if (!crazy.ContainsKey(key)) crazy.Add(key, row);
            }
        }
    }
}
