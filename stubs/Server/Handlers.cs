// Stands in for the game's server: what each request changes and answers.
using System;
using System.Collections.Generic;
using System.Linq;
using gprotocol;
using gprotocol.logic;

namespace GameServerStandIn
{
    /// <summary>Command ids (the client's DataPool classes are internal to it, so they are repeated here).</summary>
    internal static class Cmd
    {
        public const int REQ_HEARTBEAT = 1, RES_HEARTBEAT = 2;
        public const int REQ_LOGIN = 1, RES_LOGIN = 501, LOGIN_SUCC = 1, LOGIN_FAIL = 0;
        public const int RES_PLAYER = 501, REQ_RENAME = 10, RES_RENAME = 510, REQ_RENAME_CHECK = 11, RES_RENAME_CHECK = 511;
        public const int CAN_RENAME = 0, CANNOT_RENAME = 1;
        public const int REQ_ENTER = 1, REQ_PRE_ENTER = 2, RES_ENTER = 501, RES_PRE_ENTER = 502, ENTER_SUCC = 1, ENTER_FAIL = 0;
        public const int REQ_CARD_LIST = 1, REQ_CARD_NEW = 2, REQ_CARD_FUSE = 3, REQ_CARD_SELL = 4;
        public const int RES_CARD_UPSERT = 501, RES_CARD_REMOVE = 502, RES_CARD_LIST = 503;
        public const int REQ_TEAM_LIST = 1, REQ_TEAM_UPDATE = 2, RES_TEAM_LIST = 501, RES_TEAM_UPDATE = 502;
        public const int RES_RANK_TEAM = 501, REQ_RANK_END = 10, RES_RANK_END = 510;
        public const int RES_TREASURY_TEAM = 501, REQ_TREASURY_END = 10, REQ_DESTROY_BOX = 11, REQ_ADD_KEY = 13;
        public const int RES_TREASURY_END = 510, RES_DESTROY_BOX = 511, RES_ADD_KEY = 513;
        public const int REQ_MALL_CONFIG = 1, REQ_MALL_BUY = 2, RES_MALL_CONFIG = 501, RES_MALL_BUY = 502;
        public const int REQ_UUID = 9, REQ_CROSS_RANK = 10, RES_UUID = 509, RES_CROSS_RANK = 510;
        public const int RES_FUBEN_LIST = 510, RES_FUBEN_TEAM = 511, REQ_FUBEN_END = 12, RES_FUBEN_END = 512;
        public const int REQ_ACHIEVE_LIST = 1, RES_ACHIEVE_LIST = 501;
        public const int WIN = 1;
    }

    public partial class GameServer
    {
        /// <summary>Seconds between two treasury keys (the client counts the same 3 hours from Player.now).</summary>
        public const int KeySeconds = 10800;
        internal const int AchievementCount = 10;
        private static readonly string[] BossNames = { "独角猪", "黑龙", "元素使者" };

        /// <summary>Handles one request; returns a note for the log (why something was refused).</summary>
        private string Handle(Session s, CS_PACKET p, List<CS_PACKET> answer)
        {
            int m = p.module, c = p.cmd;
            if (m == Modules.Base && c == Cmd.REQ_HEARTBEAT) return null;
            if (m == Modules.CROSS_RANK && c == Cmd.REQ_UUID) return HandOutAccount(Read<ReqCrossUUIDMessage>(p), answer);
            if (m == Modules.LOGIN && c == Cmd.REQ_LOGIN) return Login(s, Read<CS_LOGINSERVER>(p), answer);
            Account a;
            if (s.AccountId == 0 || !accounts.TryGetValue(s.AccountId, out a)) return "refused: not logged in";
            string note = HandleFor(a, m, c, p, answer);
            CheckAchievements(a, answer);
            return note;
        }

        private string HandleFor(Account a, int m, int c, CS_PACKET p, List<CS_PACKET> answer)
        {
            if (m == Modules.PLAYER && c == Cmd.REQ_RENAME_CHECK) return RenameCheck(a, Read<ReqPlayerRenameCheckMessage>(p), answer);
            if (m == Modules.PLAYER && c == Cmd.REQ_RENAME) return Rename(a, Read<ReqPlayerRenameMessage>(p), answer);
            if (m == Modules.SCENE && c == Cmd.REQ_PRE_ENTER) return PreEnter(a, Read<CS_SCENE>(p), answer);
            if (m == Modules.SCENE && c == Cmd.REQ_ENTER) return Enter(a, Read<CS_SCENE>(p), answer);
            if (m == Modules.KAPAI && c == Cmd.REQ_CARD_LIST) { Cards(answer, Cmd.RES_CARD_LIST, a.Cards.Values); return null; }
            if (m == Modules.KAPAI && c == Cmd.REQ_CARD_NEW) return NewCardRequest(a, Read<CS_Kapai_New>(p), answer);
            if (m == Modules.KAPAI && c == Cmd.REQ_CARD_FUSE) return Fuse(a, Read<CS_KapaiList>(p), answer);
            if (m == Modules.KAPAI && c == Cmd.REQ_CARD_SELL) return Sell(a, Read<CS_Kapai_New>(p), answer);
            if (m == Modules.SOILDER_TEAM && c == Cmd.REQ_TEAM_LIST)
            {
                ResPlayerTeamMessage teams = new ResPlayerTeamMessage();
                teams.teamList.AddRange(a.Teams);
                Add(answer, m, Cmd.RES_TEAM_LIST, teams);
                return null;
            }
            if (m == Modules.SOILDER_TEAM && c == Cmd.REQ_TEAM_UPDATE) return UpdateTeam(a, Read<SoilderTeam>(p), answer);
            if (m == Modules.RANK && c == Cmd.REQ_RANK_END) return RankEnd(a, Read<ReqRankBattleEndMessage>(p), answer);
            if (m == Modules.BAOKU && c == Cmd.REQ_TREASURY_END) return TreasuryEnd(a, Read<ReqRankBattleEndMessage>(p), answer);
            if (m == Modules.BAOKU && c == Cmd.REQ_DESTROY_BOX) return DestroyBox(a, Read<ReqDestroyBoxMessage>(p), answer);
            if (m == Modules.BAOKU && c == Cmd.REQ_ADD_KEY) return AddKey(a, answer);
            if (m == Modules.MALL && c == Cmd.REQ_MALL_CONFIG)
            {
                ResMallConfigMessage config = new ResMallConfigMessage();
                config.goods.AddRange(Goods.Select(g => new ConfigMall { id = g[0], money = g[1], num = g[2] }));
                Add(answer, m, Cmd.RES_MALL_CONFIG, config);
                return null;
            }
            if (m == Modules.MALL && c == Cmd.REQ_MALL_BUY) return Buy(a, Read<ReqBuyMessage>(p), answer);
            if (m == Modules.CROSS_RANK && c == Cmd.REQ_CROSS_RANK) { CrossRank(a, answer); return null; }
            if (m == Modules.FUBEN && c == Cmd.REQ_FUBEN_END) return FubenEnd(a, Read<ReqRankBattleEndMessage>(p), answer);
            if (m == Modules.ACHIEVE && c == Cmd.REQ_ACHIEVE_LIST) { AchievementList(a, answer); return null; }
            return "unknown request";
        }

        // ---- accounts and login ----

        /// <summary>Every request gets a new account (the device code is only kept on it).</summary>
        private string HandOutAccount(ReqCrossUUIDMessage req, List<CS_PACKET> answer)
        {
            Account a = CreateAccount(req.code ?? "");
            Add(answer, Modules.CROSS_RANK, Cmd.RES_UUID, new ResCrossUUIDMessage { code = (int)a.Id });
            return "new account";
        }

        private string Login(Session s, CS_LOGINSERVER req, List<CS_PACKET> answer)
        {
            Account a;
            if (!accounts.TryGetValue(req.accountId, out a))
            {
                Add(answer, Modules.LOGIN, Cmd.RES_LOGIN, new CS_LOGINRESP { code = Cmd.LOGIN_FAIL, tips = "账号不存在: " + req.accountId });
                return "refused: unknown account";
            }
            s.AccountId = a.Id;
            Add(answer, Modules.LOGIN, Cmd.RES_LOGIN, new CS_LOGINRESP { code = Cmd.LOGIN_SUCC, tips = "" });
            PushPlayer(a, answer);
            return null;
        }

        private void PushPlayer(Account a, List<CS_PACKET> answer)
        {
            Add(answer, Modules.PLAYER, Cmd.RES_PLAYER, new ResPlayerMessage { player = a.Player, teamId = a.CurrentTeamId });
        }

        private static void Cards(List<CS_PACKET> answer, int cmd, IEnumerable<CS_Kapai> cards)
        {
            CS_KapaiList list = new CS_KapaiList();
            list.list.AddRange(cards);
            Add(answer, Modules.KAPAI, cmd, list);
        }

        // ---- renaming ----

        private bool NameFree(Account a, string name)
        {
            name = (name ?? "").Trim();
            return name.Length > 0 && name.Length <= 16
                && !accounts.Values.Any(x => x != a && string.Equals(x.Player.name, name, StringComparison.OrdinalIgnoreCase));
        }

        private string RenameCheck(Account a, ReqPlayerRenameCheckMessage req, List<CS_PACKET> answer)
        {
            bool free = NameFree(a, req.name);
            Add(answer, Modules.PLAYER, Cmd.RES_RENAME_CHECK, new ResPlayerNameCheckMessage { code = free ? Cmd.CAN_RENAME : Cmd.CANNOT_RENAME });
            return free ? null : "name taken or empty";
        }

        private string Rename(Account a, ReqPlayerRenameMessage req, List<CS_PACKET> answer)
        {
            string refused = a.Player.is_rename != Cmd.CAN_RENAME ? "already renamed" : !NameFree(a, req.name) ? "name taken or empty" : null;
            if (refused == null)
            {
                a.Player.name = req.name.Trim();
                a.Player.is_rename = Cmd.CANNOT_RENAME;
            }
            Add(answer, Modules.PLAYER, Cmd.RES_RENAME, new ResPlayerRenameMessage { code = refused == null ? Cmd.CAN_RENAME : Cmd.CANNOT_RENAME, name = a.Player.name });
            return refused;
        }

        // ---- scenes ----

        /// <summary>Why map mapId can't be entered now, or null.</summary>
        private string EntryRefusal(Account a, int mapId)
        {
            switch (mapId)
            {
                case (int)MapEnum.Dating: case (int)MapEnum.CrossRank: case (int)MapEnum.Mall: case (int)MapEnum.Fuben_Level:
                    return null;
                case (int)MapEnum.Zhandou:
                    return a.TeamEmpty(a.CurrentTeamId) ? "NO_TEAM" : null;
                case (int)MapEnum.Baoku:
                    return a.TeamEmpty(a.CurrentTeamId) ? "NO_TEAM" : a.Player.keyNum < 1 ? "宝库钥匙不足" : null;
                case (int)MapEnum.Fuben_Zhandou_1: case (int)MapEnum.Fuben_Zhandou_2: case (int)MapEnum.Fuben_Zhandou_3:
                    if (a.TeamEmpty(a.CurrentTeamId)) return "NO_TEAM";
                    long wait = a.Fubens[mapId - 1101].ReadyAt - Now();
                    return wait > 0 ? "副本冷却中, 剩余" + wait + "秒" : null;
                case (int)MapEnum.Fuben_Zhandou:
                    return EntryRefusal(a, a.PendingFuben);
                default:
                    return "UNKNOWN_MAP";
            }
        }

        private string PreEnter(Account a, CS_SCENE req, List<CS_PACKET> answer)
        {
            string refused = EntryRefusal(a, req.mapId);
            if (refused == null && req.mapId > (int)MapEnum.Fuben_Zhandou) a.PendingFuben = req.mapId;
            Add(answer, Modules.SCENE, Cmd.RES_PRE_ENTER, new CS_SCENE { mapId = req.mapId, code = refused == null ? Cmd.ENTER_SUCC : Cmd.ENTER_FAIL, msg = refused ?? "" });
            return refused;
        }

        /// <summary>Enters a map: (103,501), then the map's push. A refused entry answers mapId 0, which sends the client to the lobby.</summary>
        private string Enter(Account a, CS_SCENE req, List<CS_PACKET> answer)
        {
            string refused = EntryRefusal(a, req.mapId);
            if (refused != null)
            {
                Add(answer, Modules.SCENE, Cmd.RES_ENTER, new CS_SCENE { mapId = (int)MapEnum.Login, code = Cmd.ENTER_FAIL, msg = refused });
                return refused;
            }
            Add(answer, Modules.SCENE, Cmd.RES_ENTER, new CS_SCENE { mapId = req.mapId, code = Cmd.ENTER_SUCC, msg = "" });
            a.Battle = 0;
            a.Treasury = null;
            int[] slots = a.TeamSlots(a.CurrentTeamId);
            switch (req.mapId)
            {
                case (int)MapEnum.Zhandou:
                    a.Battle = req.mapId;
                    a.BattleTeam = slots;
                    ResRankTeamMessage rank = new ResRankTeamMessage();
                    rank.teamList.Add(PlayerTeam(a));
                    rank.kapais.AddRange(SlotCards(a, slots));
                    AddEnemy(a, rank);
                    Add(answer, Modules.RANK, Cmd.RES_RANK_TEAM, rank);
                    break;
                case (int)MapEnum.Baoku:
                    a.Battle = req.mapId;
                    a.BattleTeam = slots;
                    a.Player.keyNum--;
                    a.Treasury = new TreasuryRun { Boxes = MakeBoxes(a) };
                    ResTreasuryTeamMessage treasury = new ResTreasuryTeamMessage { rst = PlayerTeam(a), treasury = a.Treasury.Boxes };
                    treasury.kapais.AddRange(SlotCards(a, slots));
                    Add(answer, Modules.BAOKU, Cmd.RES_TREASURY_TEAM, treasury);
                    PushPlayer(a, answer);
                    break;
                case (int)MapEnum.Fuben_Level:
                    ResFubenListMessage list = new ResFubenListMessage();
                    for (int i = 0; i < 3; i++) list.fubens.Add(FubenEntry(a, i));
                    Add(answer, Modules.FUBEN, Cmd.RES_FUBEN_LIST, list);
                    break;
                case (int)MapEnum.Fuben_Zhandou: case (int)MapEnum.Fuben_Zhandou_1: case (int)MapEnum.Fuben_Zhandou_2: case (int)MapEnum.Fuben_Zhandou_3:
                    int map = req.mapId == (int)MapEnum.Fuben_Zhandou ? a.PendingFuben : req.mapId;
                    a.Battle = map;
                    a.BattleTeam = slots;
                    ResFubenSoilderTeamMessage fuben = new ResFubenSoilderTeamMessage();
                    fuben.rsts.Add(PlayerTeam(a));
                    fuben.rsts.Add(new SoilderTeam { team_id = 0, soilderIds = "0,0,0,0,0", player_id = 0, serverId = 0, player_name = "changjing" + (map - 1100) + "-" + BossNames[map - 1101] });
                    fuben.kapais.AddRange(SlotCards(a, slots));
                    fuben.kapais_enemy.AddRange(BossTeam(map - 1100, a.Fubens[map - 1101].Level));
                    Add(answer, Modules.FUBEN, Cmd.RES_FUBEN_TEAM, fuben);
                    break;
            }
            return null;
        }

        private SoilderTeam PlayerTeam(Account a)
        {
            SoilderTeam t = a.Teams[a.CurrentTeamId];
            return new SoilderTeam { team_id = t.team_id, soilderIds = t.soilderIds, player_id = a.Id, serverId = ServerId, player_name = a.Player.name };
        }

        /// <summary>Five entries in slot order; an empty slot is an empty card (kapai_id 0).</summary>
        private static IEnumerable<CS_Kapai> SlotCards(Account a, int[] slots)
        {
            return slots.Select(id => id == 0 ? new CS_Kapai() : a.Cards[id]);
        }

        /// <summary>The rank opponent: the other account with a team whose points are nearest, else an "ai_" copy of the player's team.</summary>
        private void AddEnemy(Account a, ResRankTeamMessage msg)
        {
            Account other = accounts.Values.Where(x => x != a && !x.TeamEmpty(x.CurrentTeamId))
                .OrderBy(x => Math.Abs(x.Player.bonus_points - a.Player.bonus_points)).ThenBy(x => x.Id).FirstOrDefault();
            if (other != null)
            {
                msg.teamList.Add(PlayerTeam(other));
                msg.kapais_enemy.AddRange(SlotCards(other, other.TeamSlots(other.CurrentTeamId)));
                return;
            }
            msg.teamList.Add(new SoilderTeam { team_id = 0, soilderIds = "0,0,0,0,0", player_id = 0, serverId = 0, player_name = "ai_" });
            int n = 0;
            foreach (CS_Kapai mine in msg.kapais)
            {
                if (mine.kapai_id == 0) { msg.kapais_enemy.Add(new CS_Kapai()); continue; }
                msg.kapais_enemy.Add(Copy(mine, 900001 + n++));
            }
        }

        private CS_Kapai Copy(CS_Kapai k, int id)
        {
            CS_Kapai c = new CS_Kapai
            {
                kapai_id = id, id = id, bingzhong = k.bingzhong, dalei = k.dalei, pinzhi = k.pinzhi, xingji = k.xingji,
                s_dengji = k.s_dengji, jingyan = k.jingyan, jingyan_shangxian = k.jingyan_shangxian,
                jiachengzhonglei = k.jiachengzhonglei, jiachengbi = k.jiachengbi, speed = k.speed, fanwei = k.fanwei, jingzun = k.jingzun,
            };
            SetStats(c);
            return c;
        }

        /// <summary>A dungeon's defenders: three to five units, stronger with the dungeon's level.</summary>
        private List<CS_Kapai> BossTeam(int dungeon, int level)
        {
            List<CS_Kapai> team = new List<CS_Kapai>();
            int units = Math.Min(5, 2 + dungeon);
            for (int i = 0; i < 5; i++)
            {
                if (i >= units) { team.Add(new CS_Kapai()); continue; }
                CS_Kapai k = new CS_Kapai
                {
                    kapai_id = 910000 + dungeon * 100 + i, bingzhong = 1011 + (dungeon + i) % 5, pinzhi = Math.Min(4, dungeon + 1), xingji = dungeon,
                    s_dengji = Math.Min(dungeon * 10, 2 * level + dungeon), jiachengzhonglei = 1 + i % 2, jiachengbi = 0.05f * level,
                    speed = 1f, jingzun = 1f,
                };
                k.id = k.kapai_id;
                k.dalei = k.bingzhong - 1010;
                k.jingyan_shangxian = ExpCap(k.xingji);
                SetStats(k);
                team.Add(k);
            }
            return team;
        }

        private Fuben FubenEntry(Account a, int i)
        {
            FubenState f = a.Fubens[i];
            int wait = (int)Math.Max(0, f.ReadyAt - Now());
            return new Fuben
            {
                fuben_id = a.Id * 1000 + i + 1, player_id = a.Id, fuben_isopen = 1, fuben_level = f.Level,
                fuben_win_num = f.Wins, fuben_lose_num = f.Losses, fuben_reward = FubenReward(f), fuben_canfight = wait == 0 ? 1 : 0,
                fuben_reward_type = i + 1, fuben_daojishi = wait,
            };
        }

        /// <summary>Bonus percentage a win gives (dungeon level 1: 5%).</summary>
        private static int FubenReward(FubenState f) { return 4 + f.Level; }
    }
}
