/*
 * Builds a card object through DatingManager.newKapai with no parent and rewrites its first FSM's
 * jiacheng_val label.
 */
using gprotocol.logic;
using HutongGames.PlayMaker;
using UnityEngine;

namespace game
{
    /// <summary>
    /// 卡牌对象: 与大厅卡牌列表 (DatingManager.newKapai) 同样构建, 不挂到任何列表下, 由调用方放置
    /// </summary>
    public class KapaiManager : Singleton<KapaiManager>
    {
        // add_value: 本次提升的加成 (百分点), 显示提升后的加成
        public GameObject initKapai(CS_Kapai cs_kapai, int add_value)
        {
            // The label is jiachengbi times 100 plus add_value, rounded to even: 0.25 and 10 give
            // "+35%", 0.125 and 0 give "+12%".
            GameObject kapai = DatingManager.GetInstance().newKapai(cs_kapai, null);
            ((FsmString)kapai.GetComponents<PlayMakerFSM>()[0].FsmVariables.GetVariable("jiacheng_val")).Value = "+" + (int)System.Math.Round(cs_kapai.jiachengbi * 100f + add_value) + "%";
            return kapai;
        }

        public GameObject initKapai2(CS_Kapai cs_kapai, int add_value)
        {
            return initKapai(cs_kapai, add_value);
        }
    }
}
