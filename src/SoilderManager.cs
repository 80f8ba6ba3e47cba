/*
 * Computes soldier stats and experience from the crazy_info rows indexed in Global.d_crazy_infos,
 * and spawns or configures soldier game objects driven by PlayMaker FSMs. The static methods are
 * arithmetic over table rows: experience per level grows by a factor of 1.1, and health, attack
 * and healing combine a base row, a per-level row and an optional quality bonus. The instance
 * methods push a card's stats and a table row into the variables of the object's first
 * PlayMakerFSM, loading models, effects and sounds through LoadResourcesUtils. Lookups use
 * dictionary indexers, so a missing key throws.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;
using Type = System.Type;
using ProtoBuf;
using cylemex;
using System.Collections.Generic;
using gprotocol.logic;
using game.kapai;

/// <summary>
/// 士兵管理
/// </summary>
public class SoilderManager
{
	private static SoilderManager instance = null;
    /// <summary>
    /// (近战)范围上限  范围伤害
    /// </summary>
    public double a_fanweishanghai;

    /// <summary>
    /// (卡牌)攻击浮动值
    /// </summary>
    public double a_gongjifudong;
    /// <summary>
    /// (防御塔)攻击间隔  
    /// </summary>
    public double a_gongjijiange;
    /// <summary>
    /// (卡牌)攻击间隔  间隔增量
    /// </summary>
    public double a_gongjijiange_huifuzhi;

    /// <summary>
    /// (攻击者)生命值  
    /// </summary>
    public double u_shengmingzhi;
    /// <summary>
    /// (攻击者)生命值 生命上限  
    /// </summary>
    public double u_shengmingzhi_max;
    /// <summary>
    /// (卡牌)攻击力 
    /// </summary>
    public double a_gongjili;
    /// <summary>
    /// (卡牌)攻击力  攻击力增量
    /// </summary>
    public double a_gongjili_huifuzhi;
    /// <summary>
    /// (防御者)攻击前摇 
    /// </summary>
    public double a_gongjiqianyao;
    /// <summary>
    /// (卡牌)攻击前摇  间隔增量
    /// </summary>
    public double a_gongjiqianyao_huifuzhi;

    /// <summary>
    /// (卡牌)灌穿数      (近战)攻击过程   0不可灌穿  1可模型穿透
    /// </summary>
    public int a_guanchuangesu;

    /// <summary>
    /// (防御塔)减速
    /// </summary>
    public double a_jiansu;
    /// <summary>
    /// (防御塔)减速时间
    /// </summary>
    public int a_jiansu_shijian;

    /// <summary>
    /// (卡牌)精准度  0.1-1
    /// </summary>
    public double a_jingzhundu;
    /// <summary>
    /// (近战)击退 
    /// </summary>
    public double a_jitui;
    /// <summary>
    /// (近战)击退  击退质量
    /// </summary>
    public double a_jitui_zhiliang;

    /// <summary>
    /// (卡牌)兵种类型  1近战2远程
    /// </summary>
    public double a_leixing;
    /// <summary>
    /// (卡牌)射程 0-8
    /// </summary>
    public double a_shecheng;

    public SoilderManager()
	{
		
	}
	public static SoilderManager GetInstance()
	{
		if(null == instance)
		{
			instance = new SoilderManager();
		}
		return instance;
	}

    /// <summary>
    /// 等级求经验 0    1-10
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static int getSumJinyanByLv(int lv)
    {
        double sum = 0;
        // Sums the requirement of every level from 1 to lv and rounds once at the end; lv 0 or
        // below returns 0. For lv 2: 55 + 60.5 = 115.5, which Math.Round takes to 116.
        for (int i = 1; i <= lv; i++)
        {
            sum += getCurJinyanByLv(i);
        }
        return (int)Math.Round(sum);
    }
    /// <summary>
    /// 经验求等级、总经验
    /// </summary>
    /// <param name="jinyan"></param>
    /// <param name="xingji"></param>
    /// <returns></returns>
    public static int[] getSumAndLvByJinyan(int jinyan, int xingji)
    {
        Dictionary<string, CRAZY_INFO> d_crazy_infos = Global.GetInstance().d_crazy_infos;
        // The star level selects a row keyed by 1010 plus xingji, e.g. xingji 2 reads "1012"; a
        // missing key throws KeyNotFoundException.
        CRAZY_INFO crazy_info = d_crazy_infos[(1010+xingji).ToString()];

        // Experience above the star's cap jingyan_shangxian is clamped to the cap before the level
        // search.
        if (jinyan >= crazy_info.jingyan_shangxian)
        {
            Debug.Log("经验到达当前星级上限:" + crazy_info.jingyan_shangxian);
            jinyan = crazy_info.jingyan_shangxian;
        }


        double t_jingyan_shangxian = 0;
        bool flag = true;
        int currlv = 0;
        int i = 1;
        // Adds per-level requirements from level 1 on until the running total reaches jinyan, and
        // that level is the result. For jinyan 100, level 1 totals 55 and level 2 totals 115.5, so
        // it returns {2, 116, 100}. Any jinyan of 55 or less, including 0, stops at level 1.
        while (flag)
        {
            currlv = i;
            t_jingyan_shangxian += getCurJinyanByLv(i);

            if (t_jingyan_shangxian >= jinyan)
            {

                flag = false;
                break;
            }

            i++;
        }



        // Returns {level, rounded total requirement up to that level, clamped experience}.
        return new int[] { currlv, (int)Math.Round(t_jingyan_shangxian), jinyan };

    }

    /// <summary>
    /// lv等级下需要几点经验
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static double getCurJinyanByLv(int lv)
    {
        // The requirement grows 10% per level: lv 1 needs 55 and lv 3 needs 66.55; it is not
        // rounded here.
        return 50 * Math.Pow(1.1, lv);
    }
	/// <summary>
	/// int[]{生命、攻击、治疗   , 加成种类 | 加成比例 /int , 等级  }
	/// </summary>
	public static int[] getShengming_Gongji_Zhiliao(int bingzhong, int jiachengzhonglei, float jiachengbi, int lv )
	{
		Dictionary<string, CRAZY_INFO> d_crazy_infos = Global.GetInstance().d_crazy_infos;
		Debug.Log("兵种：" + bingzhong);
		// Two rows are read. The base row is keyed by the bingzhong id, and the level row by that
		// row's UTF-8 bingzhong text followed by lv, the second key form built in
		// ConfigDataManager.loadAllConfig. A missing key for either throws.
		CRAZY_INFO crazy_info_bingzhong = d_crazy_infos[bingzhong.ToString()];
		CRAZY_INFO crazy_info_dengji = d_crazy_infos[System.Text.Encoding.UTF8.GetString(crazy_info_bingzhong.bingzhong) + "" + lv];
		
		int 	zhiliao_base	= crazy_info_bingzhong.zhiliao_base;
		int 	gongji_base		= crazy_info_bingzhong.gongji_base;
		
		int zhiliao_jiacheng_pinzhi_bi	= 0;
		int gongji_jiacheng_pinzhi_bi	= 0;
		int shengming_jiacheng_pinzhi_bi = 0;
		
		// At most one stat gets the quality bonus. An attack bonus goes to healing when the unit
		// has base healing, otherwise to attack when it has base attack; an HP bonus goes to
		// health; any other jiachengzhonglei gives none.
		if (jiachengzhonglei == KapaiDataPool.ADDITION_ATTACK)
		{
			if (zhiliao_base > 0)
			{
				zhiliao_jiacheng_pinzhi_bi = 1;
			}
			else if (gongji_base > 0)
			{
				gongji_jiacheng_pinzhi_bi = 1;
			}
		}
		else if (jiachengzhonglei == KapaiDataPool.ADDITION_HP)
		{
			shengming_jiacheng_pinzhi_bi = 1;			
		}
		// Each stat is round((base + level increment) * (1 + pinzhi * flag * jiachengbi / 100)).
		// Example: shengming_base 100, shengming_dengji 20, shengming_pinzhi 2 and an HP bonus
		// with jiachengbi 10 give 120 * 1.2 = 144; with the flag at 0 the factor is 1, giving 120.
		int zhiliao 	= (int)Math.Round((crazy_info_bingzhong.zhiliao_base + crazy_info_dengji.zhiliao_dengji) * (1+ crazy_info_dengji.zhiliao_pinzhi * zhiliao_jiacheng_pinzhi_bi*jiachengbi/100));
		int gongji 		= (int)Math.Round((crazy_info_bingzhong.gongji_base + crazy_info_dengji.gongjili_dengji) * (1+ crazy_info_dengji.gongjili_pinzhi * gongji_jiacheng_pinzhi_bi*jiachengbi/100));
		int shengming 	= (int)Math.Round((crazy_info_bingzhong.shengming_base + crazy_info_dengji.shengming_dengji) * (1+ crazy_info_dengji.shengming_pinzhi * shengming_jiacheng_pinzhi_bi*jiachengbi/100));
		
		// The order is health, attack, healing, and setSoilder unpacks it in that order.
		return new int[]{shengming, gongji, zhiliao};
	}
	/// <summary>
	/// Computes the card's stats for level lv from the card's own bingzhong and bonus settings;
	/// when set_to_soilder is true it also writes them back onto the card. The returned array has
	/// the same order either way.
	/// </summary>
	public static int[] setSoilder(CS_Kapai soilder, int lv, bool set_to_soilder)
	{
        int[] shengming_gongji_zhiliao = SoilderManager.getShengming_Gongji_Zhiliao(soilder.bingzhong, soilder.jiachengzhonglei, soilder.jiachengbi, lv);
		int shengming	= shengming_gongji_zhiliao[0];
		int gongji		= shengming_gongji_zhiliao[1];
		int zhiliao		= shengming_gongji_zhiliao[2];

        if (set_to_soilder)
        {
            soilder.shengming = shengming;
            soilder.gongji = gongji;
            soilder.zhiliao = zhiliao;
        }
		return new int[]{shengming, gongji, zhiliao};	
	}

	/// <summary>
	/// GameObject.Find returns null when no active object matches the path.
	/// </summary>
	public GameObject getSolderGameObject(string gameObjectPath)
	{
		return GameObject.Find(gameObjectPath);
	}

	/// <summary>
	/// Spawns the soldier prefab under the object at gameObjectPath, puts it at the parent's
	/// origin, and configures it from the card keyed by id in d_kapai_infos before activating it.
	/// The path must resolve to an active object and the id must be a card key, or the call throws.
	/// </summary>
	public GameObject setSoilder(string gameObjectPath, int id)
	{
        Debug.Log("gameObjectPath:" + gameObjectPath);
			GameObject parent = GameObject.Find(gameObjectPath);
            string bingzhong_prefab = "wanjia1_jiaose1";
            GameObject go = UnityEngine.Object.Instantiate(Resources.Load(bingzhong_prefab, typeof(GameObject)) as GameObject);
            go.name = "wanjia1_jiaose";
            go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(0, 0, 0);
            CS_Kapai cs_kapai = Global.GetInstance().d_kapai_infos[id+""];
            setSoilderForReal(go, id, cs_kapai);
            go.active = true;
            return go;
       

		
	}

    /// <summary>
    /// FsmObject数据转换
    /// </summary>
    /// <param name="gameObject">士兵实体</param>
    /// <param name="id">士兵单位id</param>
    /// <param name="cs_kapai">卡牌数据</param>
    public void setSoilderForReal(GameObject gameObject, int id, CS_Kapai cs_kapai)
    {
        // The object must carry at least one PlayMakerFSM, and only the first one is configured.
        PlayMakerFSM[] pms = gameObject.GetComponents<PlayMakerFSM>();
        FsmVariables vs = pms[0].FsmVariables;
        if (vs == null)
        {
            return;
        }

        Dictionary<string, CRAZY_INFO> d_crazy_infos = Global.GetInstance().d_crazy_infos;
        // The row is chosen by the card's bingzhong as text (the id-keyed form), and its stat
        // fields are overwritten with the card's health, attack, healing and speed, so the values
        // later copied into the FSM come from the card.
        CRAZY_INFO crazy_info = d_crazy_infos[cs_kapai.bingzhong + ""];

        crazy_info.u_shengmingzhi = cs_kapai.shengming;
        crazy_info.u_shengmingzhi_max = cs_kapai.shengming;
        crazy_info.a_gongjili = cs_kapai.gongji;
        crazy_info.a_gongjili_huifuzhi = cs_kapai.gongji;
        crazy_info.a_zilaoshuzi = cs_kapai.zhiliao;



        crazy_info.u_donghuasulv_huifuzhi = cs_kapai.speed;
        crazy_info.a_fanweishanghai = cs_kapai.fanwei;
        crazy_info.a_jingzhundu = cs_kapai.jingzun;
        crazy_info.u_donghuasulv = cs_kapai.speed;
        crazy_info.u_donghuasulv_huifuzhi = cs_kapai.speed;
        crazy_info.u_jihuo = true;

        string bingzhong_moxing = crazy_info.u_moxing;
        Debug.Log("u_moxing:" + bingzhong_moxing);
        // The model name is resolved by the character loader and stored in the FSM's u_moxing
        // object variable, which the FSM must declare.
        FsmGameObject fg = (FsmGameObject)vs.GetVariable("u_moxing");
        fg.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesJiaose(bingzhong_moxing);

        // Asset-name fields go into FsmGameObject variables through the helpers below. The same
        // names are excluded from the string copy in the loop, because those variables are not
        // FsmString and the cast would throw.
        setFsmObjectZidan(vs, crazy_info.a_zidanmoxing, "a_zidanmoxing");

        setFsmObjectJineng(vs, crazy_info.c_jineng, "c_jineng");

        setFsmObjectRenwuShengyin(vs, crazy_info.s_shengyin, "s_shengyin");

        setFsmObjectShengyin(vs, crazy_info.s_zidan_yinxiao, "s_zidan_yinxiao");

        setFsmObjectTexiao(vs, crazy_info.f_zidan_baozha, "f_zidan_baozha");
        setFsmObjectTexiao(vs, crazy_info.f_zidan_fashe, "f_zidan_fashe");

        // Copies each public property of the row into the FSM variable of the same name, if the
        // FSM has one, choosing the Fsm type by CLR type: Single to FsmFloat, Int32 to FsmInt,
        // String to FsmString, Boolean to FsmBool. Properties of other types are skipped. A
        // same-named variable of another kind makes the cast throw InvalidCastException.
        var properties = crazy_info.GetType().GetProperties();
        foreach (var property in properties)
        {

            NamedVariable nm_v = vs.GetVariable(property.Name);
            if (nm_v == null)
            {
                continue;
            }
            if (property.PropertyType.Name.Equals("Single"))
            {
                FsmFloat ff = (FsmFloat)nm_v;
                ff.Value = (float)(property.GetValue(crazy_info, null));
            }
            else if (property.PropertyType.Name.Equals("Int32"))
            {
                FsmInt f_int = (FsmInt)nm_v;
                f_int.Value = (int)(property.GetValue(crazy_info, null));

            }
            else if (property.PropertyType.Name.Equals("String")
                && !property.Name.Equals("u_moxing")
                && !property.Name.Equals("a_zidanmoxing")
                && !property.Name.Equals("a_shoujipandingmoxing")
                && !property.Name.Equals("c_jineng")
                && !property.Name.Equals("f_zidan_baozha")
                && !property.Name.Equals("f_zidan_fashe")
                && !property.Name.Equals("jineng")
                && !property.Name.Equals("moxing")
                && !property.Name.Equals("s_shengyin")
                && !property.Name.Equals("s_zidan_yinxiao"))
            {
                FsmString fs = (FsmString)nm_v;
                System.Object o = property.GetValue(crazy_info, null);
                fs.Value = (string)(property.GetValue(crazy_info, null));

            }
            else if (property.PropertyType.Name.Equals("Boolean"))
            {
                FsmBool f_bool = (FsmBool)nm_v;
                f_bool.Value = (bool)(property.GetValue(crazy_info, null));

            }

        }

        // Set after the loop so the FSM's id holds the caller's unit id, replacing anything the
        // loop copied from the row.
        FsmInt crazy_info_id = (FsmInt)(vs.GetVariable("id"));
        if (crazy_info_id != null)
        {
            crazy_info_id.Value = id;
        }
    }

    /// <summary>
    /// Clears the FSM flag u_jihuo on the first PlayMakerFSM; setSoilderForReal sets the row's
    /// u_jihuo to true before its copy.
    /// </summary>
    public void setSoilderForRealDestroy(GameObject gameObject)
    {
        PlayMakerFSM[] pms = gameObject.GetComponents<PlayMakerFSM>();
        FsmVariables vs = pms[0].FsmVariables;
        if (vs == null)
        {
            return;
        }

        FsmBool nv_u_jihuo = (FsmBool)vs.GetVariable("u_jihuo");
        nv_u_jihuo.Value = false;
    }

    public void setFight(int id)
    {
        Dictionary<string, CRAZY_INFO> d_crazy_infos = Global.GetInstance().d_crazy_infos;
        CRAZY_INFO crazy_info = d_crazy_infos[id + ""];

    }

    /// <summary>
    /// A null or empty bullet model name falls back to the asset named wumoxing, whereas the other
    /// helpers below clear their variable to null.
    /// </summary>
    private void setFsmObjectZidan(FsmVariables vs, string zidanmoxing, string var_name)
    {
        if (zidanmoxing != null && !zidanmoxing.Equals(string.Empty))
        {
            FsmGameObject fg = (FsmGameObject)vs.GetVariable(var_name);
            fg.Value = LoadResourcesUtils.GetInstance().loadAssetBundles(zidanmoxing);
        }
        else if (zidanmoxing == null || zidanmoxing.Equals(string.Empty))
        {
            FsmGameObject fg = (FsmGameObject)vs.GetVariable(var_name);
            fg.Value = LoadResourcesUtils.GetInstance().loadAssetBundles("wumoxing");
        }
    }
    /// <summary>
    /// Each of these helpers follows one pattern: a non-empty name is loaded by its category's
    /// loader into the named FsmGameObject, and null or an empty string sets it to null.
    /// </summary>
    private void setFsmObjectJineng(FsmVariables vs, string jineng, string var_name)
    {
        if (jineng != null && !jineng.Equals(string.Empty))
        {
            FsmGameObject fg = (FsmGameObject)vs.GetVariable(var_name);
            fg.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesJineng(jineng);
        }
        else if (jineng == null || jineng.Equals(string.Empty))
        {
            FsmGameObject fg = (FsmGameObject)vs.GetVariable(var_name);
            fg.Value = null;
        }
    }
    private void setFsmObjectShengyin(FsmVariables vs, string shengyin, string var_name)
    {
        if (shengyin != null && !shengyin.Equals(string.Empty))
        {
            FsmGameObject fg = (FsmGameObject)vs.GetVariable(var_name);
            fg.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesShengyin(shengyin);
        }
        else if (shengyin == null || shengyin.Equals(string.Empty))
        {
            FsmGameObject fg = (FsmGameObject)vs.GetVariable(var_name);
            fg.Value = null;
        }
    }
    private void setFsmObjectRenwuShengyin(FsmVariables vs, string shengyin, string var_name)
    {
        if (shengyin != null && !shengyin.Equals(string.Empty))
        {
            FsmGameObject fg = (FsmGameObject)vs.GetVariable(var_name);
            fg.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesRenwuShengyin(shengyin);
        }
        else if (shengyin == null || shengyin.Equals(string.Empty))
        {
            FsmGameObject fg = (FsmGameObject)vs.GetVariable(var_name);
            fg.Value = null;
        }
    }
    private void setFsmObjectTexiao(FsmVariables vs, string texiao, string var_name)
    {
        if (texiao != null && !texiao.Equals(string.Empty))
        {
            FsmGameObject fg = (FsmGameObject)vs.GetVariable(var_name);
            fg.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesTexiao(texiao);
        }
        else if (texiao == null || texiao.Equals(string.Empty))
        {
            FsmGameObject fg = (FsmGameObject)vs.GetVariable(var_name);
            fg.Value = null;
        }
    }
}
