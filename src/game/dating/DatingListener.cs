/*
 * Connects lobby card and team events from MessageCenter to DatingManager. registListener adds
 * five handlers and unregistListener removes the same five. Each handler casts its object
 * parameter, so posters must send a string card id for the add, refresh and both destroy events
 * and a boxed int for filtering. Destroying a card posts a follow-up event to clear it from its
 * team slot, or posts UpdateRongheXinxi when the card is in no team.
 */
using System;
using UnityEngine;
using gprotocol;
using listener;
using gprotocol.logic;

/// <summary>
/// 大厅监听
/// </summary>
namespace game.dating
{
    internal class DatingListener : Singleton<DatingListener>
    {

        public DatingListener()
        {
        }
       
        /// <summary>
        /// 注册监听
        /// </summary>
        public void registListener()
        {
            // Method groups on the same instance compare equal as delegates, so unregistListener
            // removes exactly these handlers; both lists must be kept in step.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.DatingAddKapaiInfo, CallBack_AddKapaieEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.DatingRefreshKapaiInfo, CallBack_RefreshKapaiEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.DatingDestroyKapaiInfo, CallBack_DestroyKapaiEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.DatingDestroySoilderInfo, CallBack_DestroySoilderEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.DatingShaixuanKapaiInfo, CallBack_shaixuanKapaiEvent);
        }


        /// <summary>
        /// 移除监听
        /// </summary>
        public void unregistListener()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.DatingAddKapaiInfo, CallBack_AddKapaieEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.DatingRefreshKapaiInfo, CallBack_RefreshKapaiEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.DatingDestroyKapaiInfo, CallBack_DestroyKapaiEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.DatingDestroySoilderInfo, CallBack_DestroySoilderEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.DatingShaixuanKapaiInfo, CallBack_shaixuanKapaiEvent);
        }

        /// <summary>
        /// 创建大厅卡牌实体事件
        /// </summary>
        private void CallBack_AddKapaieEvent(object _eventParam)
        {
            Debug.Log("CallBack_AddKapaieEvent 创建大厅卡牌实体事件 _eventParam=" + _eventParam);

            // A non-string parameter makes the cast throw, and an id missing from d_kapai_infos
            // throws KeyNotFoundException.
            string kapai_id = (string)_eventParam;
            CS_Kapai kapai = Global.GetInstance().d_kapai_infos[kapai_id];
            DatingManager.GetInstance().setDating(kapai);
        }


        /// <summary>
        /// 更新大厅卡牌实体事件
        /// </summary>
        private void CallBack_RefreshKapaiEvent(object _eventParam)
        {
            Debug.Log("CallBack_AddKapaieEvent 更新大厅卡牌实体事件 _eventParam=" + _eventParam);

            string kapai_id = (string)_eventParam;
            // Refresh goes through the same setDating call as add.
            CS_Kapai kapai = Global.GetInstance().d_kapai_infos[kapai_id];


            DatingManager.GetInstance().setDating(kapai);
        }

        /// <summary>
        /// 销毁大厅实体
        /// 1 销毁大厅卡牌实体事件
        /// 2 销毁大厅卡牌队伍实体事件
        /// </summary>
        private void CallBack_DestroyKapaiEvent(object _eventParam)
        {
            Debug.Log("CallBack_DestroyKapaiEvent 销毁大厅卡牌实体事件 _eventParam=" + _eventParam);

            string kapai_id = (string)_eventParam;
            // The card is destroyed first; then every team slot is scanned, comparing each
            // non-null card's kapai_id as text with the id.
            DatingManager.GetInstance().DestroyKapai(kapai_id);

            CS_Kapai[] kapais = DatingManager.GetInstance().getTeamALl();

            bool teamFlag = false;


            // Every team slot holding this card posts DatingDestroySoilderInfo with the string id.
            foreach (CS_Kapai kapai in kapais)
            {
                if (kapai != null)
                {
                    if (kapai.kapai_id.ToString().Equals(kapai_id))
                    {
                        Singleton<ListenerManager>.Instance.PostEvent(eGameLogicEventType.DatingDestroySoilderInfo, kapai_id);
                        teamFlag = true;
                    }
                }
               
            }

            // Only a card in no team triggers UpdateRongheXinxi, with the id parsed to int, so the
            // id must be numeric text.
            if (!teamFlag)
            {
                Singleton<ListenerManager>.Instance.PostEvent(eGameLogicEventType.UpdateRongheXinxi, int.Parse(kapai_id));
            }
            // Runs whether or not the card was in a team.
            DatingManager.GetInstance().jieguguanbi();
        }
        /// <summary>
        /// 销毁大厅队伍士兵实体
        /// </summary>
        private void CallBack_DestroySoilderEvent(object _eventParam)
        {
            Debug.Log("CallBack_DestroySoilderEvent 销毁大厅队伍士兵实体事件 _eventParam=" + _eventParam);

            string kapai_id = (string)_eventParam;

            // getTeamIdAndIndex gives {team, index}, or null when the card is in no team, in which
            // case nothing happens. outInfoIndex gets the index minus one, e.g. {2, 3} destroys at
            // (2, 3) and calls outInfoIndex(2, 2).
            int[] team_Index = DatingManager.GetInstance().getTeamIdAndIndex(int.Parse(kapai_id));
            if (team_Index != null)
            {
                DatingManager.GetInstance().destroySoilderInTeam(team_Index[0], team_Index[1], int.Parse(kapai_id));
                DatingManager.GetInstance().outInfoIndex(team_Index[0], team_Index[1] - 1);
            }

        }
        /// <summary>
        /// 筛选大厅卡牌的事件
        /// </summary>
        /// <param name="_eventParam"></param>
        private void CallBack_shaixuanKapaiEvent(object _eventParam)
        {
            Debug.Log("CallBack_shaixuanKapaiEvent 筛选卡牌事件 _eventParam=" + _eventParam);

            // Unboxes straight to int, so the event must carry a boxed int; a string or long
            // throws InvalidCastException.
            DatingManager.GetInstance().shaixuankapai2((int)_eventParam);
        }


    }
}
