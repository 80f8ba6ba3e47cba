/*
 * A single shared Global object holds the player id and the scene names. Loading reads loadName
 * from it. It also holds string-keyed tables of CRAZY_INFO, LOCAL_INFO, CS_Kapai and
 * SENSITIVENAME_INFO rows. getLocalInfo reads the PlayMaker global yuyan_kongzhi on every call, so
 * a language change takes effect on the next lookup without reloading any table.
 */
using game.login;
using HutongGames.PlayMaker;
using System.Collections.Generic;
using cylemex;
using UnityEngine;

public class Global
{
    public long player_id;
    public Dictionary<string, cylemex.CRAZY_INFO> d_crazy_infos = new Dictionary<string, cylemex.CRAZY_INFO>();
    public Dictionary<string, cylemex.LOCAL_INFO> d_local_infos = new Dictionary<string, cylemex.LOCAL_INFO>();
    public Dictionary<string, gprotocol.logic.CS_Kapai> d_kapai_infos = new Dictionary<string, gprotocol.logic.CS_Kapai>();

    public Dictionary<string, cylemex.SENSITIVENAME_INFO> d_sensitivename_infos = new Dictionary<string, cylemex.SENSITIVENAME_INFO>();

    //初始化切换场景中添加方法
    public bool b_init = false;

    public string loadName;

    public string curSceneName;

    public CRAZY_INFO_ARRAY crazy_infos;

    public LOCAL_INFO_ARRAY local_infos;

    public SENSITIVENAME_INFO_ARRAY sensitivename_infos;

    private static Global instance;
    /// <summary>
    /// The instance is created on the first call, and every later call returns that same object.
    /// </summary>
    public static Global GetInstance()
    {
        if (instance == null)
            instance = new Global();
        return instance;
    }

    //本地化处理
    public string getLocalInfo(string key)
    {
        FsmVariables gvs = PlayMakerGlobals.Instance.Variables;
        FsmInt yuyan_value = (FsmInt)gvs.GetVariable("yuyan_kongzhi");

        // A value of 0 selects CH_Simp and any other value selects EN. A key with no row is
        // returned as it is, so missing entries show their key instead of failing.
        if (d_local_infos.ContainsKey(key))
        {
            LOCAL_INFO local_info = d_local_infos[key];
            if (yuyan_value.Value == 0)
                return local_info.CH_Simp;
            else
                return local_info.EN;
        }
        return key;
    }

}
