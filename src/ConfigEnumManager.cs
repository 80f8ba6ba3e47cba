/*
 * Provides a fixed set of shared id/value instances used like an enum. There are four Pingzhi
 * entries with ids 1 to 4 and five soldier entries with ids 1011 to 1015, whose val is the soldier
 * name. The two getConfigEnumManager overloads map an id or a soldier name to one of these
 * instances, with a different fallback for unknown input.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;
using Type = System.Type;
using ProtoBuf;
using cylemex;
using gprotocol.logic;

/// <summary>
/// 配置枚举类控制类
/// </summary>
public class ConfigEnumManager
{
    private static ConfigEnumManager instance = null;

    public readonly int id;
    public readonly string val;

    public ConfigEnumManager()
    {

    }
    
    /// <summary>
    /// Sets the two readonly fields; the static entries at the end of the class are built through
    /// this constructor.
    /// </summary>
    public ConfigEnumManager(int id, string val)
    {
        this.id = id;
        this.val = val;
    }


    public static ConfigEnumManager GetInstance()
    {
        if (null == instance)
        {
            instance = new ConfigEnumManager();
        }
        return instance;
    }
    
    /// <summary>
    /// 获取配置枚举类
    /// </summary>
    public static ConfigEnumManager getConfigEnumManager(int id)
    {
        // Any id not listed, including 0 and negatives, falls back to Pingzhi_1, e.g. 1016 returns
        // the entry with id 1.
        switch (id)
        {
            case 1:
                return Pingzhi_1;
            case 2:
                return Pingzhi_2;
            case 3:
                return Pingzhi_3;
            case 4:
                return Pingzhi_4;
			case 1011:
				return Soilder_weibing;
			case 1012:
				return Soilder_gongjianshou;
			case 1013:
				return Soilder_mushi;
			case 1014:
				return Soilder_fashi;
			case 1015:
				return Soilder_dapao;
        }
        return Pingzhi_1;
    }
	/// <summary>
	/// 获取配置枚举类
	/// </summary>
	public static ConfigEnumManager getConfigEnumManager(string id)
	{
        Debug.Log("string id:" + id);
		// Matching is exact on the soldier name. An unknown name or null returns the GetInstance
		// singleton, whose id is 0 and val is null because the parameterless constructor sets
		// neither.
		switch (id)
		{
			case "卫兵":
				return Soilder_weibing;			
			case "弓箭手":
				return Soilder_gongjianshou;			
			case "牧师":
				return Soilder_mushi;			
			case "法师":
				return Soilder_fashi;	
			case "大炮":
				return Soilder_dapao;
		}
		return GetInstance();
	}
    
    /// <summary>
    /// Static readonly fields are initialized before any static member reads them, so both lookups
    /// see these entries.
    /// </summary>
    private static readonly ConfigEnumManager Pingzhi_1 = new ConfigEnumManager(1, "meihua");
    private static readonly ConfigEnumManager Pingzhi_2 = new ConfigEnumManager(2, "fangpian");
    private static readonly ConfigEnumManager Pingzhi_3 = new ConfigEnumManager(3, "hongtao");
    private static readonly ConfigEnumManager Pingzhi_4 = new ConfigEnumManager(4, "heitao");
	public static readonly ConfigEnumManager Soilder_weibing = new ConfigEnumManager(1011, "卫兵");
	public static readonly ConfigEnumManager Soilder_gongjianshou = new ConfigEnumManager(1012, "弓箭手");
	public static readonly ConfigEnumManager Soilder_mushi = new ConfigEnumManager(1013, "牧师");
	public static readonly ConfigEnumManager Soilder_fashi = new ConfigEnumManager(1014, "法师");
	public static readonly ConfigEnumManager Soilder_dapao = new ConfigEnumManager(1015, "大炮");
}
