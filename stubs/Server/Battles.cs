// Stands in for the game's server: cards, teams, battles, treasury, mall, ranking and achievements.
using System;
using System.Collections.Generic;
using System.Linq;
using game.achievement;
using game.baoku;
using game.crossrank;
using game.fuben;
using game.kapai;
using game.mall;
using game.team;
using game.zhandou;
using gprotocol;
using gprotocol.logic;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        // ---- cards and teams ----

        private string NewCardRequest(Account a, CS_Kapai_New req, List<CS_PACKET> answer)
        {
            if (req.bingzhong < 1011 || req.bingzhong > 1015 || req.dalei != req.bingzhong - 1010) return "refused: no such unit type";
            Cards(answer, KapaiDataPool.RES_SELECT_PLAYER_KAPAI_LIST, new[] { NewCard(a, req.bingzhong, 1, 1) });
            return null;
        }

        /// <summary>Feeds list[1] into list[0]: experience and level from the server's own records, gold charged.</summary>
        private string Fuse(Account a, CS_KapaiList req, List<CS_PACKET> answer)
        {
            CS_Kapai main, fed;
            if (req.list.Count != 2 || !a.Cards.TryGetValue(req.list[0].kapai_id, out main)
                || !a.Cards.TryGetValue(req.list[1].kapai_id, out fed) || main == fed) return "refused: not two own cards";
            int cost = FeedCost(fed);
            if (a.Player.money1 < cost)
            {
                Cards(answer, KapaiDataPool.RES_SELECT_PLAYER_KAPAI_LIST, new[] { main });   // puts the client's copy back
                return "refused: fusion costs " + cost;
            }
            int[] lvExp = LevelForExp(main.jingyan + FeedExp(main, fed), main.xingji);
            main.s_dengji = lvExp[0];
            main.jingyan = lvExp[1];
            SetStats(main);
            a.Cards.Remove(fed.kapai_id);
            a.RemoveFromTeams(fed.kapai_id);
            a.Player.money1 -= cost;
            a.Fusions++;
            Cards(answer, KapaiDataPool.RES_SELECT_PLAYER_KAPAI_LIST, new[] { main });
            Cards(answer, KapaiDataPool.RES_KAPAI_REMOVE, new[] { fed });
            PushPlayer(a, answer);
            return null;
        }

        private string Sell(Account a, CS_Kapai_New req, List<CS_PACKET> answer)
        {
            CS_Kapai card;
            if (!a.Cards.TryGetValue(req.id, out card)) return "refused: no such card";
            if (a.Cards.Count <= 1)
            {
                Cards(answer, KapaiDataPool.RES_KAPAI_REMOVE, new CS_Kapai[0]);   // the client says a card must be kept
                return "refused: last card";
            }
            a.Cards.Remove(card.kapai_id);
            a.RemoveFromTeams(card.kapai_id);
            a.Player.money1 += SellPrice(card);
            a.CardsSold++;
            Cards(answer, KapaiDataPool.RES_KAPAI_REMOVE, new[] { card });
            PushPlayer(a, answer);
            return null;
        }

        /// <summary>Saves a team: unknown or repeated card ids become "0"; it becomes the current team.</summary>
        private string UpdateTeam(Account a, SoilderTeam req, List<CS_PACKET> answer)
        {
            if (req.team_id < 0 || req.team_id > 2) return "refused: no team " + req.team_id;
            string[] parts = (req.soilderIds ?? "").Split(',');
            List<string> slots = new List<string>();
            for (int i = 0; i < 5; i++)
            {
                int id;
                bool ok = i < parts.Length && int.TryParse(parts[i].Trim(), out id) && a.Cards.ContainsKey(id) && !slots.Contains(id.ToString());
                slots.Add(ok ? parts[i].Trim() : "0");
            }
            SoilderTeam t = a.Teams[req.team_id];
            t.soilderIds = string.Join(",", slots);
            a.CurrentTeamId = req.team_id;
            Add(answer, Modules.SOILDER_TEAM, SoilderTeamDataPool.RES_UPDATE_TEAM, t);
            return null;
        }

        // ---- rank battle ----

        private string RankEnd(Account a, ReqRankBattleEndMessage req, List<CS_PACKET> answer)
        {
            if (a.Battle != (int)MapEnum.Zhandou) return "refused: no rank battle under way";
            a.Battle = 0;
            bool win = req.code == PlayerDataPool.BATTLE_WIN;
            int points = win ? 10 : Math.Min(5, a.Player.bonus_points);
            int coins = win ? 100 : Math.Min(20, a.Player.money1);
            a.Player.bonus_points += win ? points : -points;
            a.Player.money1 += win ? coins : -coins;
            if (win) a.RankWins++; else a.RankLosses++;
            UpdateRanks();
            Add(answer, Modules.RANK, zhandouDataPool.RES_RANK_BATTLE_END, new ResRankBattleEndMessage { code = win ? 1 : 0, bonus_points = points, money1 = coins });
            PushPlayer(a, answer);
            return null;
        }

        /// <summary>Ranks accounts that fought a rank battle by points (then id); the others get -1.</summary>
        private List<Account> UpdateRanks()
        {
            List<Account> ranked = accounts.Values.Where(x => x.RankWins + x.RankLosses > 0)
                .OrderByDescending(x => x.Player.bonus_points).ThenBy(x => x.Id).ToList();
            foreach (Account x in accounts.Values) x.Player.rank = ranked.IndexOf(x) < 0 ? -1 : ranked.IndexOf(x) + 1;
            return ranked;
        }

        private void CrossRank(Account a, List<CS_PACKET> answer)
        {
            List<Account> ranked = UpdateRanks();
            ResCrossBpRankMessage msg = new ResCrossBpRankMessage { player_cbr = RankRow(a) };
            msg.cbrs.AddRange(ranked.Take(50).Select(RankRow));
            Add(answer, Modules.CROSS_RANK, CrossRankDataPool.RES_CrossRank_BP, msg);
        }

        private static CrossBpRank RankRow(Account x)
        {
            return new CrossBpRank
            {
                serverId = ServerId, createTime = x.CreateTime, playerId = x.Id, rank = x.Player.rank,
                score = x.Player.bonus_points, aid = ServerId, name = x.Player.name,
            };
        }

        // ---- treasury ----

        /// <summary>Five boxes from the treasury level: later boxes are higher, hold more coins, gems and cards.</summary>
        private static Treasury MakeBoxes(Account a)
        {
            int lv = a.Player.treasuryLevel;
            Treasury t = new Treasury { player_id = a.Id, treasury_id = a.Id * 100 + lv, id = lv, treasuryLevel = lv };
            int[] level = new int[5], hp = new int[5], coin = new int[5], diamond = new int[5], card = new int[5];
            string[] pinzhi = new string[5];
            for (int i = 0; i < 5; i++)
            {
                level[i] = lv + i / 2;
                hp[i] = 150 * level[i] + 50 * (i + 1);
                coin[i] = 20 * level[i] * (i + 1);
                diamond[i] = i == 4 ? 2 * lv : i == 2 ? lv : 0;
                card[i] = i == 4 ? 1 + lv / 5 : i == 3 ? 1 : 0;
                pinzhi[i] = card[i] == 0 ? "" : Math.Min(4, 1 + (level[i] - 1) / 3) + ":" + card[i];
            }
            t.level1 = level[0]; t.level2 = level[1]; t.level3 = level[2]; t.level4 = level[3]; t.level5 = level[4];
            t.level1HP = hp[0]; t.level2HP = hp[1]; t.level3HP = hp[2]; t.level4HP = hp[3]; t.level5HP = hp[4];
            t.coin1 = coin[0]; t.coin2 = coin[1]; t.coin3 = coin[2]; t.coin4 = coin[3]; t.coin5 = coin[4];
            t.diamond1 = diamond[0]; t.diamond2 = diamond[1]; t.diamond3 = diamond[2]; t.diamond4 = diamond[3]; t.diamond5 = diamond[4];
            t.card1 = card[0]; t.card2 = card[1]; t.card3 = card[2]; t.card4 = card[3]; t.card5 = card[4];
            t.card1_pinzhi = pinzhi[0]; t.card2_pinzhi = pinzhi[1]; t.card3_pinzhi = pinzhi[2]; t.card4_pinzhi = pinzhi[3]; t.card5_pinzhi = pinzhi[4];
            return t;
        }

        /// <summary>Box index (1..5): hands over its coins, gems and cards; each box is 10% of treasury progress.</summary>
        private string DestroyBox(Account a, ReqDestroyBoxMessage req, List<CS_PACKET> answer)
        {
            TreasuryRun run = a.Treasury;
            if (a.Battle != (int)MapEnum.Baoku || run == null) return "refused: not in the treasury";
            if (req.index < 1 || req.index > 5 || run.Destroyed[req.index - 1])
            {
                Add(answer, Modules.BAOKU, BaokuDataPool.RES_TREASURY_DESTROY_BOX, new cs_empty { id = 0 });
                return "refused: no such box left";
            }
            int i = req.index - 1;
            Treasury t = run.Boxes;
            int coins = new[] { t.coin1, t.coin2, t.coin3, t.coin4, t.coin5 }[i];
            int gems = new[] { t.diamond1, t.diamond2, t.diamond3, t.diamond4, t.diamond5 }[i];
            string pinzhi = new[] { t.card1_pinzhi, t.card2_pinzhi, t.card3_pinzhi, t.card4_pinzhi, t.card5_pinzhi }[i];
            run.Destroyed[i] = true;
            List<CS_Kapai> won = new List<CS_Kapai>();
            foreach (string kv in pinzhi.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] qn = kv.Split(':');
                for (int n = 0; n < int.Parse(qn[1]); n++) won.Add(NewCard(a, RandomUnit(), int.Parse(qn[0]), 1));
            }
            run.Coins += coins;
            run.Diamonds += gems;
            run.Cards.AddRange(won);
            a.Player.money1 += coins;
            a.Player.money2 += gems;
            a.BoxesDestroyed++;
            Player p = a.Player;
            p.treasuryLevelProgress += 10;
            if (p.treasuryLevelProgress >= 100)
            {
                if (p.treasuryLevel < p.maxTreasuryLevel) { p.treasuryLevel++; p.treasuryLevelProgress = 0; }
                else p.treasuryLevelProgress = 100;
            }
            Add(answer, Modules.BAOKU, BaokuDataPool.RES_TREASURY_DESTROY_BOX, new cs_empty { id = req.index });
            if (won.Count > 0) Cards(answer, KapaiDataPool.RES_SELECT_PLAYER_KAPAI_LIST, won);
            PushPlayer(a, answer);
            return null;
        }

        private string TreasuryEnd(Account a, ReqRankBattleEndMessage req, List<CS_PACKET> answer)
        {
            TreasuryRun run = a.Treasury;
            if (a.Battle != (int)MapEnum.Baoku || run == null) return "refused: not in the treasury";
            a.Battle = 0;
            a.Treasury = null;
            ResTreasuryBattleEndMessage msg = new ResTreasuryBattleEndMessage { code = req.code == PlayerDataPool.BATTLE_WIN ? 1 : 0, coin = run.Coins, diamond = run.Diamonds };
            msg.kapais.AddRange(run.Cards);
            Add(answer, Modules.BAOKU, BaokuDataPool.RES_TREASURY_BATTLE_END, msg);
            return null;
        }

        /// <summary>A key every KeySeconds from Player.now; the timer restarts when a key is given.</summary>
        private string AddKey(Account a, List<CS_PACKET> answer)
        {
            long now = Now();
            bool due = a.Player.now + KeySeconds <= now;
            if (due)
            {
                a.Player.keyNum++;
                a.Player.now = now;
            }
            Add(answer, Modules.BAOKU, BaokuDataPool.RES_TREASURY_ADD_KEY, new cs_empty { id = due ? 1 : 0 });
            PushPlayer(a, answer);
            return due ? null : "refused: key not due for " + (a.Player.now + KeySeconds - now) + " s";
        }

        // ---- dungeon ----

        /// <summary>Win: the dungeon's bonus to the matching stat of each team card (capped at pinzhi*20+20 %), coins, level up. Loss: half the bonus off.</summary>
        private string FubenEnd(Account a, ReqRankBattleEndMessage req, List<CS_PACKET> answer)
        {
            if (a.Battle <= (int)MapEnum.Fuben_Zhandou) return "refused: no dungeon battle under way";
            int i = a.Battle - 1101;
            a.Battle = 0;
            FubenState f = a.Fubens[i];
            bool win = req.code == PlayerDataPool.BATTLE_WIN;
            int type = i + 1, value = win ? FubenReward(f) : Math.Max(1, FubenReward(f) / 2), coins = win ? 50 * f.Level : 0;
            foreach (int id in a.BattleTeam)
            {
                CS_Kapai k;
                if (id == 0 || !a.Cards.TryGetValue(id, out k) || (k.jiachengzhonglei != type && type != 3)) continue;
                // The client applies the same steps to its copies (FubenManager.call_ui_battle_end).
                int add = value;
                int max = k.pinzhi * 20 + 20;
                if (win && k.jiachengbi * 100f + add >= max) add = max - (int)(k.jiachengbi * 100f);
                k.jiachengbi = (k.jiachengbi * 100f + (win ? add : -add)) / 100f;
                if (k.jiachengbi <= 0) k.jiachengbi = 0f;
                SetStats(k);
            }
            if (win) { f.Wins++; f.Level++; a.FubenWins++; a.Player.money1 += coins; }
            else f.Losses++;
            f.ReadyAt = Now() + (win ? 1800 : 600);
            Add(answer, Modules.FUBEN, FubenDataPool.RES_BATTLE_END, new ResBattleEndMessage { code = win ? 1 : 0, money1 = coins, jiacheng_type = type, jiachengzhi = value });
            if (win) PushPlayer(a, answer);
            return null;
        }

        // ---- mall ----

        /// <summary>{id, price, amount}: three card packs (1, 3, 5 cards), six gem packs (in-app, price in yuan), a key.</summary>
        internal static readonly int[][] Goods =
        {
            new[] { (int)SHOP_INDEX.XIAO_KABAO, 500, 1 }, new[] { (int)SHOP_INDEX.DA_KABAO, 60, 3 }, new[] { (int)SHOP_INDEX.CHAOJI_KABAO, 180, 5 },
            new[] { (int)SHOP_INDEX.LV1, 6, 60 }, new[] { (int)SHOP_INDEX.LV2, 18, 190 }, new[] { (int)SHOP_INDEX.LV3, 60, 650 },
            new[] { (int)SHOP_INDEX.LV4, 128, 1400 }, new[] { (int)SHOP_INDEX.LV5, 328, 3700 }, new[] { (int)SHOP_INDEX.LV6, 648, 7500 },
            new[] { (int)SHOP_INDEX.YAOSHI, 30, 1 },
        };

        /// <summary>
        /// Card packs: the small one for coins (money1), the others for gems (money2). Gem packs are
        /// in-app purchases paid through the store, never granted here. The key costs gems. A refused
        /// purchase answers code 0 and tips.
        /// </summary>
        private string Buy(Account a, ReqBuyMessage req, List<CS_PACKET> answer)
        {
            int[] good = Goods.FirstOrDefault(g => g[0] == req.id);
            ResBuyMessage res = new ResBuyMessage { code = 0, tips = "", keyNum = a.Player.keyNum };
            string refused = null;
            if (good == null) refused = "没有这个商品";
            else if (good[0] >= (int)SHOP_INDEX.LV1 && good[0] <= (int)SHOP_INDEX.LV6) refused = "请通过应用商店购买";
            else
            {
                SHOP_INDEX kind = (SHOP_INDEX)good[0];
                COIN_INDEX coin = kind == SHOP_INDEX.XIAO_KABAO ? COIN_INDEX.MONEY1 : COIN_INDEX.MONEY2;
                int price = good[1];
                if ((coin == COIN_INDEX.MONEY1 ? a.Player.money1 : a.Player.money2) < price)
                    refused = coin == COIN_INDEX.MONEY1 ? "金币不足" : "宝石不足";
                else
                {
                    res.code = good[0];
                    if (coin == COIN_INDEX.MONEY1) a.Player.money1 -= price; else a.Player.money2 -= price;
                    res.deduct_type = (int)coin;
                    res.deduct_num = price;
                    if (kind == SHOP_INDEX.YAOSHI) { a.Player.keyNum += good[2]; res.diamond = good[1]; }
                    else
                    {
                        int best = kind == SHOP_INDEX.XIAO_KABAO ? 2 : kind == SHOP_INDEX.DA_KABAO ? 3 : 4;
                        for (int n = 0; n < good[2]; n++)
                            res.kapais.Add(NewCard(a, RandomUnit(), 1 + rng.Next(best), kind == SHOP_INDEX.CHAOJI_KABAO ? 2 : 1));
                    }
                    res.keyNum = a.Player.keyNum;
                    a.Purchases++;
                }
            }
            res.tips = refused ?? "";
            if (res.kapais.Count > 0) Cards(answer, KapaiDataPool.RES_SELECT_PLAYER_KAPAI_LIST, res.kapais);
            Add(answer, Modules.MALL, MallDataPool.RES_Mall_BUY, res);
            if (refused == null) PushPlayer(a, answer);
            return refused == null ? null : "refused: " + refused;
        }

        // ---- achievements ----

        /// <summary>Reward unit type (kapai_id in KapaiAchievement) of each achievement.</summary>
        private static readonly int[] AchievementRewards = { 1011, 1012, 1013, 1014, 1015, 1012, 1013, 1014, 1011, 1015 };

        private static bool Reached(Account a, int i)
        {
            switch (i)
            {
                case 0: return a.RankWins >= 1;
                case 1: return a.RankWins >= 10;
                case 2: return a.Cards.Count >= 10;
                case 3: return a.Fusions >= 1;
                case 4: return a.BoxesDestroyed >= 10;
                case 5: return a.Player.treasuryLevel >= 3;
                case 6: return a.FubenWins >= 1;
                case 7: return a.FubenWins >= 5;
                case 8: return a.Purchases >= 1;
                default: return a.Player.is_rename == PlayerDataPool.CANNOT_RENAME;
            }
        }

        /// <summary>Marks newly reached achievements and hands over their reward cards (pushed as (104,501)).</summary>
        private void CheckAchievements(Account a, List<CS_PACKET> answer)
        {
            List<CS_Kapai> rewards = new List<CS_Kapai>();
            for (int i = 0; i < AchievementCount; i++)
            {
                if (a.Achievements[i] != 0 || !Reached(a, i)) continue;
                a.Achievements[i] = 1;
                rewards.Add(NewCard(a, AchievementRewards[i], 2, 1));
            }
            if (rewards.Count > 0) Cards(answer, KapaiDataPool.RES_SELECT_PLAYER_KAPAI_LIST, rewards);
        }

        /// <summary>Lists all achievements; a reached one is reported once as 1 (the client shows its card), then as 2.</summary>
        private void AchievementList(Account a, List<CS_PACKET> answer)
        {
            ResAchieveListMessage msg = new ResAchieveListMessage();
            for (int i = 0; i < AchievementCount; i++)
            {
                msg.achieveList.Add(new KapaiAchievement { achieve_id = i + 1, player_id = a.Id, kapai_id = AchievementRewards[i], achieve_state = a.Achievements[i] });
                if (a.Achievements[i] == 1) a.Achievements[i] = 2;
            }
            Add(answer, Modules.ACHIEVE, AchievementDataPool.RES_ACHIEVE_LIST, msg);
        }
    }
}
