// Stands in for the game's server: what each request changes and answers.
using System;
using System.Collections.Generic;
using System.Linq;
using game.achievement;
using game.baoku;
using game.crossrank;
using game.fuben;
using game.heartBeat;
using game.kapai;
using game.login;
using game.mall;
using game.scene;
using game.team;
using game.zhandou;
using gprotocol;
using gprotocol.logic;

namespace GameServerStandIn
{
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
            if (m == Modules.Base && c == HeartBeatDataPool.REQ_HEARTBEAT) return null;
            if (m == Modules.CROSS_RANK && c == CrossRankDataPool.REQ_CrossRank_UUID) return HandOutAccount(Read<ReqCrossUUIDMessage>(p), answer);
            if (m == Modules.LOGIN && c == LoginDataPool.REQ_LOGIN) return Login(s, Read<CS_LOGINSERVER>(p), answer);
            Account a;
            if (s.AccountId == 0 || !accounts.TryGetValue(s.AccountId, out a)) return "refused: not logged in";
            string note = HandleFor(a, m, c, p, answer);
            CheckAchievements(a, answer);
            return note;
        }

        private string HandleFor(Account a, int m, int c, CS_PACKET p, List<CS_PACKET> answer)
        {
            if (m == Modules.PLAYER && c == PlayerDataPool.REQ_PLAYER_RENAME_CHECK) return RenameCheck(a, Read<ReqPlayerRenameCheckMessage>(p), answer);
            if (m == Modules.PLAYER && c == PlayerDataPool.REQ_PLAYER_RENAME) return Rename(a, Read<ReqPlayerRenameMessage>(p), answer);
            if (m == Modules.SCENE && c == SceneDataPool.REQ_PRE_ENTER_SCENE) return PreEnter(a, Read<CS_SCENE>(p), answer);
            if (m == Modules.SCENE && c == SceneDataPool.REQ_ENTER_SCENE) return Enter(a, Read<CS_SCENE>(p), answer);
            if (m == Modules.KAPAI && c == KapaiDataPool.REQ_GET_CARD_LIST) { Cards(answer, KapaiDataPool.RES_KAPAI_CARD_LIST, a.Cards.Values); return null; }
            if (m == Modules.KAPAI && c == KapaiDataPool.REQ_KAPAI_NEW) return NewCardRequest(a, Read<CS_Kapai_New>(p), answer);
            if (m == Modules.KAPAI && c == KapaiDataPool.REQ_KAPAI_UPDATE) return Fuse(a, Read<CS_KapaiList>(p), answer);
            if (m == Modules.KAPAI && c == KapaiDataPool.REQ_KAPAI_SELL) return Sell(a, Read<CS_Kapai_New>(p), answer);
            if (m == Modules.SOILDER_TEAM && c == SoilderTeamDataPool.REQ_PLAYER_TEAM_LIST)
            {
                ResPlayerTeamMessage teams = new ResPlayerTeamMessage();
                teams.teamList.AddRange(a.Teams);
                Add(answer, m, SoilderTeamDataPool.RES_PLAYER_TEAM_LIST, teams);
                return null;
            }
            if (m == Modules.SOILDER_TEAM && c == SoilderTeamDataPool.REQ_UPDATE_TEAM) return UpdateTeam(a, Read<SoilderTeam>(p), answer);
            if (m == Modules.RANK && c == zhandouDataPool.REQ_RANK_BATTLE_END) return RankEnd(a, Read<ReqRankBattleEndMessage>(p), answer);
            if (m == Modules.BAOKU && c == BaokuDataPool.REQ_TREASURY_BATTLE_END) return TreasuryEnd(a, Read<ReqRankBattleEndMessage>(p), answer);
            if (m == Modules.BAOKU && c == BaokuDataPool.REQ_TREASURY_DESTROY_BOX) return DestroyBox(a, Read<ReqDestroyBoxMessage>(p), answer);
            if (m == Modules.BAOKU && c == BaokuDataPool.REQ_TREASURY_ADD_KEY) return AddKey(a, answer);
            if (m == Modules.MALL && c == MallDataPool.REQ_Mall_Config)
            {
                ResMallConfigMessage config = new ResMallConfigMessage();
                config.goods.AddRange(Goods.Select(g => new ConfigMall { id = g[0], money = g[1], num = g[2] }));
                Add(answer, m, MallDataPool.RES_Mall_Config, config);
                return null;
            }
            if (m == Modules.MALL && c == MallDataPool.REQ_Mall_BUY) return Buy(a, Read<ReqBuyMessage>(p), answer);
            if (m == Modules.CROSS_RANK && c == CrossRankDataPool.REQ_CrossRank_BP) { CrossRank(a, answer); return null; }
            if (m == Modules.FUBEN && c == FubenDataPool.REQ_BATTLE_END) return FubenEnd(a, Read<ReqRankBattleEndMessage>(p), answer);
            if (m == Modules.ACHIEVE && c == AchievementDataPool.REQ_GET_ACHIEVE_LIST) { AchievementList(a, answer); return null; }
            return "unknown request";
        }

        // ---- accounts and login ----

        /// <summary>Every request gets a new account (the device code is only kept on it).</summary>
        private string HandOutAccount(ReqCrossUUIDMessage req, List<CS_PACKET> answer)
        {
            Account a = CreateAccount(req.code ?? "");
            Add(answer, Modules.CROSS_RANK, CrossRankDataPool.RES_CrossRank_UUID, new ResCrossUUIDMessage { code = (int)a.Id });
            return "new account";
        }

        private string Login(Session s, CS_LOGINSERVER req, List<CS_PACKET> answer)
        {
            Account a;
            if (!accounts.TryGetValue(req.accountId, out a))
            {
                Add(answer, Modules.LOGIN, LoginDataPool.RES_LOGIN, new CS_LOGINRESP { code = 0, tips = "账号不存在: " + req.accountId });
                return "refused: unknown account";
            }
            s.AccountId = a.Id;
            Add(answer, Modules.LOGIN, LoginDataPool.RES_LOGIN, new CS_LOGINRESP { code = LoginDataPool.LOGIN_SUCC, tips = "" });
            PushPlayer(a, answer);
            return null;
        }

        private void PushPlayer(Account a, List<CS_PACKET> answer)
        {
            Add(answer, Modules.PLAYER, PlayerDataPool.RES_PLAYER, new ResPlayerMessage { player = a.Player, teamId = a.CurrentTeamId });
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
            Add(answer, Modules.PLAYER, PlayerDataPool.RES_PLAYER_RENAME_CHECK, new ResPlayerNameCheckMessage { code = free ? PlayerDataPool.CAN_RENAME : PlayerDataPool.CANNOT_RENAME });
            return free ? null : "name taken or empty";
        }

        private string Rename(Account a, ReqPlayerRenameMessage req, List<CS_PACKET> answer)
        {
            string refused = a.Player.is_rename != PlayerDataPool.CAN_RENAME ? "already renamed" : !NameFree(a, req.name) ? "name taken or empty" : null;
            if (refused == null)
            {
                a.Player.name = req.name.Trim();
                a.Player.is_rename = PlayerDataPool.CANNOT_RENAME;
            }
            Add(answer, Modules.PLAYER, PlayerDataPool.RES_PLAYER_RENAME, new ResPlayerRenameMessage { code = refused == null ? PlayerDataPool.CAN_RENAME : PlayerDataPool.CANNOT_RENAME, name = a.Player.name });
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
            Add(answer, Modules.SCENE, SceneDataPool.RES_PRE_ENTER_SCENE, new CS_SCENE { mapId = req.mapId, code = refused == null ? SceneDataPool.ENTER_SUCC : SceneDataPool.ENTER_FAIL, msg = refused ?? "" });
            return refused;
        }

        /// <summary>Enters a map: (103,501), then the map's push. A refused entry answers mapId 0, which sends the client to the lobby.</summary>
        private string Enter(Account a, CS_SCENE req, List<CS_PACKET> answer)
        {
            string refused = EntryRefusal(a, req.mapId);
            if (refused != null)
            {
                Add(answer, Modules.SCENE, SceneDataPool.RES_ENTER_SCENE, new CS_SCENE { mapId = (int)MapEnum.Login, code = SceneDataPool.ENTER_FAIL, msg = refused });
                return refused;
            }
            Add(answer, Modules.SCENE, SceneDataPool.RES_ENTER_SCENE, new CS_SCENE { mapId = req.mapId, code = SceneDataPool.ENTER_SUCC, msg = "" });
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
                    Add(answer, Modules.RANK, zhandouDataPool.RES_RANK_SOILDET_TEAM, rank);
                    break;
                case (int)MapEnum.Baoku:
                    a.Battle = req.mapId;
                    a.BattleTeam = slots;
                    a.Player.keyNum--;
                    a.Treasury = new TreasuryRun { Boxes = MakeBoxes(a) };
                    ResTreasuryTeamMessage treasury = new ResTreasuryTeamMessage { rst = PlayerTeam(a), treasury = a.Treasury.Boxes };
                    treasury.kapais.AddRange(SlotCards(a, slots));
                    Add(answer, Modules.BAOKU, BaokuDataPool.RES_TREASURY_TEAM, treasury);
                    PushPlayer(a, answer);
                    break;
                case (int)MapEnum.Fuben_Level:
                    ResFubenListMessage list = new ResFubenListMessage();
                    for (int i = 0; i < 3; i++) list.fubens.Add(FubenEntry(a, i));
                    Add(answer, Modules.FUBEN, FubenDataPool.RES_SELECT_FUBEN_LIST, list);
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
                    Add(answer, Modules.FUBEN, FubenDataPool.RES_FUBEN_TEAM, fuben);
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
