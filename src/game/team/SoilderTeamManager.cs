/*
 * Keeps the player's teams in memory and copies their kapai into DatingManager's slots.
 * soilderTeams maps team_id to team, and ids maps a 0-based slot to a team_id; getTeam,
 * getTeamIndex and updateAllTeam work with 1-based indices and shift by one. refreshDatingTeam
 * resolves each team's comma-separated kapai ids against Global.d_kapai_infos. updateAllTeam posts
 * update events that SoilderTeamListener turns into server requests.
 */
using UnityEngine;
using System.Collections.Generic;
using game.login;
using gprotocol.logic;
using System.Linq;
using listener;

namespace game.team
{
    class SoilderTeamManager
    {
        private static SoilderTeamManager instance;
        /// <summary>
        /// 球员真实阵容信息
        /// key 阵容ID
        /// </summary>
        public Dictionary<int, gprotocol.logic.SoilderTeam> soilderTeams = new Dictionary<int, SoilderTeam>();
        /// <summary>
        /// Slot position (0-based, in the order the team list arrived) to team_id; getTeamIndex and
        /// updateAllTeam assume keys 0 to Count-1 with no gaps.
        /// </summary>
        public Dictionary<int, int> ids = new Dictionary<int, int>();


        public static SoilderTeamManager GetInstance()
        {
            if (instance == null)
                instance = new SoilderTeamManager();
            return instance;
        }

        /// <summary>
        /// Only replaces a team already present; an unknown team_id is ignored.
        /// </summary>
        public void updateTeam(gprotocol.logic.SoilderTeam soilderTeam)
        {
            if (soilderTeams.ContainsKey(soilderTeam.team_id))
            {
                soilderTeams[soilderTeam.team_id] = soilderTeam;
            }
            else
            {

            }
        }

        /// <summary>
        /// id is 1-based, so getTeam(1) returns the team in slot 0; a missing key throws
        /// KeyNotFoundException.
        /// </summary>
        public gprotocol.logic.SoilderTeam getTeam(int id)
        {
            return soilderTeams[ids[id - 1]];
        }

        public string[] getSoilderIds(int team_id)
        {
            SoilderTeam st = soilderTeams[team_id];
            return st.soilderIds.Split(',');
        }

        /// <summary>
        /// Returns the 1-based slot of team_id, or 1 when no slot holds it, so an unknown team
        /// gives the same result as the first slot.
        /// </summary>
        public int getTeamIndex(int team_id)
        {
            for (int i = 0; i < ids.Count(); i++)
            {
                if (ids[i] == team_id)
                {
                    return i + 1;
                }
            }
            return 1;
        }

        /// <summary>
        /// Posts one update event per slot with 1-based indices, skipping team_index and posting it
        /// last. Example: three slots and team_index 2 post 1, 3, then 2.
        /// </summary>
        public void updateAllTeam(int team_index)
        {
            for (int i = 1; i <= ids.Count(); i++)
            {
                if (i != team_index)
                    Singleton<ListenerManager>.Instance.PostEvent(eGameLogicEventType.SoilderTeamReqUpdateInfo, i);
            }
            Singleton<ListenerManager>.Instance.PostEvent(eGameLogicEventType.SoilderTeamReqUpdateInfo, team_index);
        }

        /// <summary>
        /// Refreshes slots begin to end-1. Kapai n of slot m goes to team_kapais[m * 5 + n], so
        /// slot 1, position 2 lands at 7. Ids of "0" are skipped, unknown ids only log a warning,
        /// and an exception on one entry is logged without stopping the rest.
        /// </summary>
        public void refreshDatingTeam(int begin, int end)
        {
            Dictionary<string, gprotocol.logic.CS_Kapai> allKaiCards = Global.GetInstance().d_kapai_infos;
            for (int m = begin; m < end; m++)
            {
                SoilderTeam st = soilderTeams[ids[m]];
                string[] soilderIds = st.soilderIds.Split(',');
                for (int n = 0; n < soilderIds.Length; n++)
                {
                    try
                    {
                        string kaiCardId = soilderIds[n];
                        if (!kaiCardId.Equals("0"))
                        {
                            if (Global.GetInstance().d_kapai_infos.ContainsKey(kaiCardId))
                            {
                                gprotocol.logic.CS_Kapai kapai = Global.GetInstance().d_kapai_infos[kaiCardId];
                                DatingManager.GetInstance().team_kapais[m * 5 + n] = kapai;
                            }
                            else
                            {
                                Debug.LogWarningFormat("卡牌成员ID {0} 找不到该数据", kaiCardId);
                            }
                        }
                    }
                    catch (System.Exception e)
                    {

                        Debug.LogError(e);
                    }
                }
            }
        }
    }
}
