/*
 * Keeps the lobby's three five-slot team rosters in one shared array and drives the lobby scene
 * through fixed object paths and PlayMaker FSM variables, states and events. InitCardList and
 * newKapai build one list card per entry of d_kapai_infos and name each card by its kapai id; most
 * other methods find cards by that name, so the list must exist before createTeam, the filter or
 * the experience panels run. createTeam rebuilds the team slots from team_kapais and selects the
 * current team. inInfoIndex and outInfoIndex edit the roster, and refreshTeam pushes the team's
 * life and attack totals to the eventManager FSM. The xinxi panel methods show one card's details,
 * preview the experience gained by consuming another card, and then apply it.
 */
using System;
using System.Collections.Generic;
using game.kapai;
using game.player;
using game.team;
using gprotocol.logic;
using HutongGames.PlayMaker;
using listener;
using cylemex;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 大厅管理器
/// </summary>
public class DatingManager
{
	/// <summary>
	/// Event name that call_ui_dating_init broadcasts; FSMs with a transition on this exact string
	/// react to it.
	/// </summary>
	public static string EVENT_CALL_UI_INIT = "chushihua";

	/// <summary>
	/// Lazily created single instance; every caller shares it, so team_kapais holds one roster for
	/// the whole lobby.
	/// </summary>
	private static DatingManager instance;

	/// <summary>
	/// Creates the manager on the first call and returns the same object afterwards; several
	/// methods below call GetInstance() on themselves and so act on this same object.
	/// </summary>
	public static DatingManager GetInstance()
	{
		if (instance == null)
		{
			instance = new DatingManager();
		}
		
		return instance;
	}

	public void call_ui_dating_init()
	{
		Debug.LogFormat("DatingManager 通知 UI 初始化 事件");
		// BroadcastEvent delivers the event to every active PlayMaker FSM, not only to the lobby's
		// own.
		PlayMakerFSM.BroadcastEvent(EVENT_CALL_UI_INIT);
	}
	
	
	/*
	初始化队伍数据 
	*/
	public int createTeam()
	{
		// Rebuilds the team slots from team_kapais, marks the current team's button and container,
		// and returns the team number it settled on. Cards are looked up by id under the card
		// list's Content, and cards that are not found are skipped, so InitCardList should have
		// run first.
		Debug.LogFormat("DatingManager 实例化大厅队伍数据 createTeam ");
        //处理UI上的数据开始 select_duiwuanniu_change
        string duiwu_path = "duiwu";
        string dui1_anniu = "duiwu_1";
        string dui2_anniu = "duiwu_2";
        string dui3_anniu = "duiwu_3";
        // All three containers are activated first because GameObject.Find, used by createSoilder
        // and createXunika, only finds active objects; the branches below deactivate the two
        // containers that are not selected.
        GameObject duiwuObj = GameObject.Find(duiwu_path);
        duiwuObj.transform.Find(dui1_anniu).gameObject.SetActive(true);
        duiwuObj.transform.Find(dui2_anniu).gameObject.SetActive(true);
        duiwuObj.transform.Find(dui3_anniu).gameObject.SetActive(true);


        for (int index = 0; index < team_kapais.Length; index++)
		{
		    // Slot arithmetic, for example index 7: teamId 7/5+1 = 2 and position 7%5+1 = 3, which
		    // matches the 1-based danwei names in the scene.
		    int teamId = index / 5 + 1;
		    int teamIndex = index % 5 + 1;
			if (team_kapais[index] == null)
            {
                continue;
            }

		    Debug.LogFormat("DatingManager 实例化大厅队伍数据 createTeam teamId{0}, index{1}, kapai_id{2} ", teamId, teamIndex, team_kapais[index].kapai_id);
		    // For each filled slot: the soldier model is placed, a hidden copy of its card is
		    // added to the slot, and then the list card is hidden so it is not offered again.
		    createSoilder(teamId, teamIndex, team_kapais[index].kapai_id);
		    createXunika(teamId, teamIndex, team_kapais[index].kapai_id);
		    hideSoilderReal(team_kapais[index].kapai_id.ToString());


		}

		/**再次放置当前队伍的状态*/
		int _teamID = SoilderTeamManager.GetInstance().getTeamIndex(PlayerManager.GetInstance().cur_teamID);
		// Results above 3 or below 0 fall back to team 1. A result of 0 passes this check, matches
		// none of the branches below, hides no container and is passed as 0 to refreshTeam.
		if (_teamID < 0 || _teamID > 3)
		{
			_teamID = 1;
		}

        // In every branch the selected team's button FSM gets "duiwu_anniu_guan", the other two
        // get "duiwu_anniu_kai", and the other two containers are deactivated. Buttons that are
        // not found are skipped without error.
        if (_teamID == 1)
        {
            GameObject select_duiwuanniu_change_1 =
                GameObject.Find("dating_huabu/xialan_UI/duiwuanniu_UI/duiwu1_anniu");
            if (select_duiwuanniu_change_1 != null)
            {
                PlayMakerFSM[] playMakerFsm = select_duiwuanniu_change_1.GetComponents<PlayMakerFSM>();
                foreach (PlayMakerFSM my_playMakerFsm in playMakerFsm)
                {
                    if (my_playMakerFsm.FsmName.Equals("anniukaiguan"))
                    {
                        my_playMakerFsm.SendEvent("duiwu_anniu_guan");
                    }

                }
            }

            GameObject select_duiwuanniu_change_2 =
                GameObject.Find("dating_huabu/xialan_UI/duiwuanniu_UI/duiwu2_anniu");
            if (select_duiwuanniu_change_2 != null)
            {
                PlayMakerFSM[] playMakerFsm = select_duiwuanniu_change_2.GetComponents<PlayMakerFSM>();
                foreach (PlayMakerFSM my_playMakerFsm in playMakerFsm)
                {
                    if (my_playMakerFsm.FsmName.Equals("anniukaiguan"))
                    {
                        my_playMakerFsm.SendEvent("duiwu_anniu_kai");
                    }

                }
            }

            GameObject select_duiwuanniu_change_3 =
                GameObject.Find("dating_huabu/xialan_UI/duiwuanniu_UI/duiwu3_anniu");
            if (select_duiwuanniu_change_3 != null)
            {
                PlayMakerFSM[] playMakerFsm = select_duiwuanniu_change_3.GetComponents<PlayMakerFSM>();
                foreach (PlayMakerFSM my_playMakerFsm in playMakerFsm)
                {
                    if (my_playMakerFsm.FsmName.Equals("anniukaiguan"))
                    {
                        my_playMakerFsm.SendEvent("duiwu_anniu_kai");
                    }

                }
            }
            


            //处理UI上的数据结束
            duiwuObj.transform.Find(dui2_anniu).gameObject.SetActive(false);
            duiwuObj.transform.Find(dui3_anniu).gameObject.SetActive(false);

        }

        // Same pattern as team 1, with team 2 as the selected one.
        if (_teamID == 2)
        {
            GameObject select_duiwuanniu_change_1 =
                GameObject.Find("dating_huabu/xialan_UI/duiwuanniu_UI/duiwu1_anniu");
            if (select_duiwuanniu_change_1 != null)
            {
                PlayMakerFSM[] playMakerFsm = select_duiwuanniu_change_1.GetComponents<PlayMakerFSM>();
                foreach (PlayMakerFSM my_playMakerFsm in playMakerFsm)
                {
                    if (my_playMakerFsm.FsmName.Equals("anniukaiguan"))
                    {
                        my_playMakerFsm.SendEvent("duiwu_anniu_kai");
                    }

                }
            }

            GameObject select_duiwuanniu_change_2 =
                GameObject.Find("dating_huabu/xialan_UI/duiwuanniu_UI/duiwu2_anniu");
            if (select_duiwuanniu_change_2 != null)
            {
                PlayMakerFSM[] playMakerFsm = select_duiwuanniu_change_2.GetComponents<PlayMakerFSM>();
                foreach (PlayMakerFSM my_playMakerFsm in playMakerFsm)
                {
                    if (my_playMakerFsm.FsmName.Equals("anniukaiguan"))
                    {
                        my_playMakerFsm.SendEvent("duiwu_anniu_guan");
                    }

                }
            }

            GameObject select_duiwuanniu_change_3 =
                GameObject.Find("dating_huabu/xialan_UI/duiwuanniu_UI/duiwu3_anniu");
            if (select_duiwuanniu_change_3 != null)
            {
                PlayMakerFSM[] playMakerFsm = select_duiwuanniu_change_3.GetComponents<PlayMakerFSM>();
                foreach (PlayMakerFSM my_playMakerFsm in playMakerFsm)
                {
                    if (my_playMakerFsm.FsmName.Equals("anniukaiguan"))
                    {
                        my_playMakerFsm.SendEvent("duiwu_anniu_kai");
                    }

                }
            }
            
            //处理UI上的数据结束
            duiwuObj.transform.Find(dui1_anniu).gameObject.SetActive(false);
            duiwuObj.transform.Find(dui3_anniu).gameObject.SetActive(false);
		}

		// Same pattern as team 1, with team 3 as the selected one.
		if (_teamID == 3)
		{
		    GameObject select_duiwuanniu_change_1 =
		        GameObject.Find("dating_huabu/xialan_UI/duiwuanniu_UI/duiwu1_anniu");
		    if (select_duiwuanniu_change_1 != null)
		    {
		        PlayMakerFSM[] playMakerFsm = select_duiwuanniu_change_1.GetComponents<PlayMakerFSM>();
		        foreach (PlayMakerFSM my_playMakerFsm in playMakerFsm)
		        {
		            if (my_playMakerFsm.FsmName.Equals("anniukaiguan"))
		            {
		                my_playMakerFsm.SendEvent("duiwu_anniu_kai");
		            }

		        }
		    }

		    GameObject select_duiwuanniu_change_2 =
		        GameObject.Find("dating_huabu/xialan_UI/duiwuanniu_UI/duiwu2_anniu");
		    if (select_duiwuanniu_change_2 != null)
		    {
		        PlayMakerFSM[] playMakerFsm = select_duiwuanniu_change_2.GetComponents<PlayMakerFSM>();
		        foreach (PlayMakerFSM my_playMakerFsm in playMakerFsm)
		        {
		            if (my_playMakerFsm.FsmName.Equals("anniukaiguan"))
		            {
		                my_playMakerFsm.SendEvent("duiwu_anniu_kai");
		            }

		        }
		    }

		    GameObject select_duiwuanniu_change_3 =
		        GameObject.Find("dating_huabu/xialan_UI/duiwuanniu_UI/duiwu3_anniu");
		    if (select_duiwuanniu_change_3 != null)
		    {
		        PlayMakerFSM[] playMakerFsm = select_duiwuanniu_change_3.GetComponents<PlayMakerFSM>();
		        foreach (PlayMakerFSM my_playMakerFsm in playMakerFsm)
		        {
		            if (my_playMakerFsm.FsmName.Equals("anniukaiguan"))
		            {
		                my_playMakerFsm.SendEvent("duiwu_anniu_guan");
		            }

		        }
		    }
            

			//处理UI上的数据结束
            duiwuObj.transform.Find(dui2_anniu).gameObject.SetActive(false);
            duiwuObj.transform.Find(dui1_anniu).gameObject.SetActive(false);
		}
        // Pushes the selected team's totals to the UI before the team number is returned.
        refreshTeam(_teamID);
        return _teamID;
	}

	/*
	是否允许当前士兵放置入该队伍，不可重复兵种
	 */
	public bool isAllowIn(CS_Kapai cs_kapai, int teamId)
	{
		// Looking up a bingzhong id that is missing from d_crazy_infos throws
		// KeyNotFoundException, both here for the candidate and in the loop for each occupied
		// slot.
		Dictionary<string, CRAZY_INFO> crazyInfos = Global.GetInstance().d_crazy_infos;
		CRAZY_INFO crazyInfo = crazyInfos[cs_kapai.bingzhong.ToString()];

		//key为bingzhongID, value为存在数量
		Dictionary<int, int> dic = new Dictionary<int, int>();//bingzhongId, amount

		// Counts how many cards of each bingzhong sit in the team's five slots (base
		// 5*(teamId-1)). The candidate is counted too if it is already in the team.
		for (int offset = 0; offset < 5; offset++)
		{
			int index = 5 * (teamId - 1) + offset;
		    CS_Kapai slotKapai = team_kapais[index];
		    if (slotKapai != null)
			{
				int bzId = slotKapai.bingzhong;
				CRAZY_INFO slotCrazyInfo = crazyInfos[bzId.ToString()];
				// Types whose shangxian is 0 are never counted. Such a card is therefore never in
				// dic, and the method returns true for it.
				if (slotCrazyInfo.shangxian > 0)
				{
					if (!dic.ContainsKey(bzId))
					{
						dic.Add(bzId, 1);
					}
					else
					{
						int amount = dic[bzId];
						amount++;
						dic[bzId] = amount;
					}
				}
				
			}
		}

		// Example: shangxian 2 with two of that type already in the team gives 2 < 2, so the card
		// is refused; with one in the team it is allowed.
		if (dic.ContainsKey(cs_kapai.bingzhong))
		{
			return dic[cs_kapai.bingzhong] < (crazyInfo.shangxian == 0 ? 1 : crazyInfo.shangxian);
		}

		return true;
	}

	/// <summary>
	/// 放置士兵到队伍中的 编号为index的位置
	/// </summary>
	/// <param name="index"></param>
	/// <param name="soilderId"></param>
	/// <returns></returns>
	public bool inInfoIndex(int teamId, int index, int soilderId)
	{
	    // The source card comes from d_kapai_infos, not from the team array. A soilderId missing
	    // from the dictionary throws before any slot changes.
	    var kapai_infos = Global.GetInstance().d_kapai_infos;
		CS_Kapai source = kapai_infos[soilderId.ToString()];

		//1) 将目标位置的士兵先 取出来

		int targetIndex = 5 * (teamId - 1) + index;
		// The current occupant is captured before the loop because the loop may move it into the
		// source's old slot.
		CS_Kapai target = team_kapais[targetIndex];
		
		// Swap within this team only. Example: the slots are [A, B, …] and B goes to position 0,
		// so slot 1 receives A and slot 0 receives B. If the source was not in this team, the old
		// occupant is dropped from the array.
		for (int i = 0; i < 5; i++)
		{
			int slotIndex = 5 * (teamId - 1) + i;
			if (team_kapais[slotIndex] != null)
            {
                if (team_kapais[slotIndex].kapai_id == source.kapai_id)
                {
                    //位置互换
                    team_kapais[slotIndex] = target;
                }
            }
		}

		//2) 放置士兵到目标位置
		team_kapais[targetIndex] = source;

        // Recomputes the team's totals after the change; the scene objects are not touched here.
        refreshTeam(teamId);

        // Always reports success; none of the checks above can return false.
        return true;
	}


	/// <summary>
	/// Clears one slot and refreshes the totals. The slot is base 5*(teamId-1) plus index, with no
	/// range check, and the soldier objects in the scene are left as they are.
	/// </summary>
	public void outInfoIndex(int teamId, int index)
	{

		int soilderIndex = 5 * (teamId - 1) + index;
		team_kapais[soilderIndex] = null;
        refreshTeam(teamId);
        
	}

public void refreshTeam(int teamId)
    {
        // Team 2 covers slots 5 to 9 inclusive; team 3 covers slots 10 to 14.
        int starIndex = 5 * (teamId - 1);
        int endIndex = 5 * teamId - 1;
        float shengmingzhiNumber = 0.0f;
        float gongjinengliNumber = 0.0f;
        for (int i = starIndex; i <= endIndex; i++)
        {
            CS_Kapai soilder = team_kapais[i];
            if (soilder != null)
            {
                // Stats are read from the d_kapai_infos entry with the same id, not from the slot
                // object, so the totals follow the dictionary. An id missing from it throws.
                var kapai_infos = Global.GetInstance().d_kapai_infos;
                CS_Kapai cs_kapai = kapai_infos[soilder.kapai_id.ToString()];
                shengmingzhiNumber = shengmingzhiNumber + cs_kapai.shengming;
                gongjinengliNumber = gongjinengliNumber + cs_kapai.gongji;
            }
        }

        GameObject eventManager = GameObject.Find("eventManager");
        PlayMakerFSM[] playMakerFsm = eventManager.GetComponents<PlayMakerFSM>();
        // The first FSM on eventManager is expected to own team_shengmingzhi and team_gongjizhi as
        // string variables.
        FsmVariables fsmVariables = playMakerFsm[0].FsmVariables;
        FsmString nv_shengming = (FsmString)fsmVariables.GetVariable("team_shengmingzhi");
        FsmString nv_gongji = (FsmString)fsmVariables.GetVariable("team_gongjizhi");
        // The casts truncate, not round: a life total of 250.9 is shown as "250".
        nv_shengming.Value = ((int)shengmingzhiNumber).ToString();
        nv_gongji.Value = ((int)gongjinengliNumber).ToString();
        // Setting the state makes the FSM run init_team_data again so it reads the new strings.
        playMakerFsm[0].SetState("init_team_data");
              
    }

    /*
	根据队伍获取CS_Kapai 数组信息
	 */
	public CS_Kapai[] getTeam(int teamId)
	{
		// Accepts only team numbers 1 to 3 and returns null for anything else.
		if (teamId < 1 || teamId > 3)
		{
			Debug.Log("输入了错误的队伍编号");
			return null;
		}

		// New five-element array holding the same card references; replacing its elements does not
		// change the roster.
		CS_Kapai[] infos = new CS_Kapai[5];

		int starIndex = 5 * (teamId - 1);
		int endIndex = 5 * teamId - 1;

		int index = 0;
		for (int i = starIndex; i <= endIndex; i++)
		{
			CS_Kapai kapai = team_kapais[i];
			infos[index++] = kapai;
		}
		return infos;
	}

	/*
	获取大厅当前情况下的 士兵坐标信息
	 */
	public CS_Kapai[] getTeamALl()
	{
		// Returns the live array itself, so callers that write into it change the roster directly.
		return team_kapais;
	}

    public int[] getTeamIdAndIndex(int id)
	{
		// Returns the first match as {team, position}, both 1-based. Example: slot 14 gives {3,
		// 5}, matching the duiwu_3/danwei5 path.
		for (int i = 0; i < team_kapais.Length; i++)
		{
			if (team_kapais[i] != null && team_kapais[i].kapai_id == id)
			{
			    int teamId = i / 5 + 1;
			    int index = i % 5 + 1;
				return new int[] { teamId, index };
			}
		}
		// Null means the card is in no team.
		return null;
	}

	/// <summary>
	/// Roster of 15 slots, 5 per team in team order; null marks an empty slot. Every team
	/// calculation here assumes this layout.
	/// </summary>
	public CS_Kapai[] team_kapais = new CS_Kapai[15];
    

    //刷新
    public void CardGroupLvUpdate()
    {
	    // Refreshes the level label of every list card from d_kapai_infos.
	    foreach (var key in Global.GetInstance().d_kapai_infos.Keys)
	    {
		    CS_Kapai cs_kapai = Global.GetInstance().d_kapai_infos[key];
		    GetInstance().WhenCardChange(cs_kapai);
	    }
    }
    
    

    
    public void WhenCardChange(CS_Kapai cs_kapai)
    {
	    GameObject content = GameObject.Find("dating_huabu/jiaoselan_UI/Viewport/Content");

	    // Cards that have no list object yet are skipped; the Find result is checked before it is
	    // used.
	    if (content.transform.Find(cs_kapai.kapai_id.ToString()) == null)
	    {
		    return;
	    }
	    Transform cardTransform = content.transform.Find(cs_kapai.kapai_id.ToString());


	    //改变卡牌团队列表的信息
	    Text text = cardTransform.Find("ditu/dengji_wenzi").GetComponent<Text>();
	    // Label is the localized "LEVEL" text followed directly by the level number.
	    text.text = Global.GetInstance().getLocalInfo("LEVEL")+cs_kapai.s_dengji;
    }
    //卡牌信息修改
    public void WhenCardChange(GameObject go)
    {
	    //首先判断内存里是否有需要实例化的卡牌
	    if (go == null || go.activeSelf == false)
	    {
		    return;
	    }

	    // go.name must be a key of d_kapai_infos; newKapai names cards by kapai id for this
	    // reason.
	    var kapai_infos = Global.GetInstance().d_kapai_infos;
	    CS_Kapai cs_kapai = kapai_infos[go.name];

	    PlayMakerFSM[] playMakerFsms_new = go.GetComponents<PlayMakerFSM>();
	    FsmVariables fsmVariables_new = playMakerFsms_new[0].FsmVariables;
	    var nv_dengji_val_new = (FsmString) fsmVariables_new.GetVariable("dengji_val");

	    nv_dengji_val_new.Value = Global.GetInstance().getLocalInfo("LEVEL") + cs_kapai.s_dengji;

	    // Entering "State 1" makes the card's FSM redraw with the new dengji_val.
	    playMakerFsms_new[0].SetState("State 1"); //直接更新数据到渲染图
    }

    public void Rankshow()
    {
	    // Only acts while the player's rank is -1; any other rank leaves the label as it is.
	    if (PlayerManager.GetInstance().player.rank != -1)
	    {
		    return;
	    }

	    //如果还没有进入排位赛，就显示该UI
	    GameObject gameObject = GameObject.Find(
		    "dating_huabu/xialan_UI/wanjiaxinxi/paiming_wenzi");
	    // An inactive label is left unchanged.
	    if (!gameObject.activeSelf)
	    {
		    return;
	    }

	    Text text = gameObject.GetComponent<Text>();
	    text.text = Global.GetInstance().getLocalInfo("NOT_INTO_RANKINKS");    //没有进入排行榜



    }

    /*
	初始化数据的时候，切换场景重新进入后，遍历 kapai_infos 进行实例化
	 */
    public void InitCardList()
    {
	    //根据新的 cavans 创建 士兵卡牌

	    foreach (var key in Global.GetInstance().d_kapai_infos.Keys)
	    {
		    // Builds a list card for each entry; setDating skips ids that already have one, so
		    // this can run again after a scene change without duplicating cards.
		    CS_Kapai cs_kapai = Global.GetInstance().d_kapai_infos[key];
		    GetInstance().setDating(cs_kapai);

	    }
    }
    
    

    /*
    希望能有卡牌填满
	 */
    public void setDating(CS_Kapai cs_kapai)
    {
	    //根据我们id创建卡牌，卡名，等级，id，兵种，这里面有创建卡牌

	    GameObject content = GameObject.Find("dating_huabu/jiaoselan_UI/Viewport/Content");
	    // Unity's Transform converts to false when Find fails, so an existing card with this id
	    // stops the method here.
	    if (content.transform.Find(cs_kapai.kapai_id.ToString()))
	    {
		    return;
	    }


	    //将驻扎在给定位置的士兵用Team按钮显示出来，兵种列表
	    newKapai(cs_kapai, content.transform);
	    
    }
    
    

    public GameObject newKapai(CS_Kapai cs_kapai, Transform content)
    {


	    Dictionary<string, CRAZY_INFO> crazyInfos = Global.GetInstance().d_crazy_infos;
	    Debug.Log(crazyInfos.Count);
	    // The card's bingzhong must have an entry in d_crazy_infos; its yulantu supplies the
	    // character picture below.
	    CRAZY_INFO crazyInfo = crazyInfos[cs_kapai.bingzhong.ToString()];

	    string path = "kapai";
	    // Clones the "kapai" prefab from Resources; its first FSM carries the variables filled
	    // below.
	    GameObject kapai =
		    UnityEngine.Object.Instantiate(Resources.Load(path, typeof(GameObject)) as GameObject);

	    PlayMakerFSM[] playMakerFsms = kapai.GetComponents<PlayMakerFSM>();
	    FsmVariables fsmVariables = playMakerFsms[0].FsmVariables;
	    NamedVariable nv_xingji = fsmVariables.GetVariable("xingji");

	    Debug.Log("nv_xingji" + nv_xingji);
	    Debug.Log("crazy_info" + crazyInfo);
	    ((FsmInt) nv_xingji).Value = cs_kapai.xingji;

	    NamedVariable nv_configId = fsmVariables.GetVariable("configId");
	    Debug.Log("nv_configId" + nv_configId);
	    ((FsmInt) nv_configId).Value = cs_kapai.bingzhong;

	    ((FsmInt) fsmVariables.GetVariable("id")).Value = cs_kapai.kapai_id;

	    FsmObject nv_pingzhi_val = (FsmObject) fsmVariables.GetVariable("pingzhi_val");
	    // The quality frame sprite is chosen through the ConfigEnumManager entry for the card's
	    // pinzhi value.
	    nv_pingzhi_val.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesAsSpriteKpai(ConfigEnumManager.getConfigEnumManager(cs_kapai.pinzhi).val);

	    FsmObject nv_jiaosetu_val = (FsmObject) fsmVariables.GetVariable("jiaosetu_val");
	    nv_jiaosetu_val.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesAsSpriteJiaose(crazyInfo.yulantu);

	    // Only the HP addition type replaces the icon; other types keep the prefab's icon.
	    if (cs_kapai.jiachengzhonglei == KapaiDataPool.ADDITION_HP)
	    {
		    GameObject game_shengming = kapai.transform.Find("ditu/jiacheng/tubiao").gameObject;
		    if (game_shengming != null)
		    {
			    Image img = game_shengming.GetComponent<Image>();
			    img.sprite = LoadResourcesUtils.GetInstance().loadAssetBundlesAsSprite("tubiao/shengming_64");
		    }
	    }

	    FsmString nv_jiacheng_val = (FsmString) fsmVariables.GetVariable("jiacheng_val");
	    // Example: jiachengbi 0.125 gives 12.5, which Math.Round rounds to even, so the text is
	    // "+12%"; 0.135 gives "+14%".
	    nv_jiacheng_val.Value = "+" + (int) System.Math.Round(cs_kapai.jiachengbi * 100f) + "%";


	    var nv_dengji_val = (FsmString) fsmVariables.GetVariable("dengji_val");
	    FsmVariables globalVariables = PlayMakerGlobals.Instance.Variables;
	    FsmInt yuyan_value = (FsmInt) globalVariables.GetVariable("yuyan_kongzhi");
	    // The global yuyan_kongzhi chooses the label language: 0 uses the Chinese word for level,
	    // any other value uses "Level".
	    if (yuyan_value.Value == 0)
	    {
		    nv_dengji_val.Value = " 等级 " + cs_kapai.s_dengji;
	    }
	    else
	    {
		    nv_dengji_val.Value = " Level " + cs_kapai.s_dengji;
	    }

	    // Assigning transform.parent keeps world scale, which is why the local scale is reset to 1
	    // two lines below.
	    kapai.transform.parent = content;
	    // Naming the card by kapai id is what every Find by id and int.Parse(name) in this class
	    // relies on.
	    kapai.name = cs_kapai.kapai_id.ToString();
	    kapai.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

	    //部队中存在士兵，在卡牌列表中隐藏
	    foreach (var teamKapai in team_kapais)
	    {
		    if (teamKapai != null)
		    {
			    if (cs_kapai.kapai_id == teamKapai.kapai_id)
			    {
				    kapai.SetActive(false);
			    }
		    }
	    }

	    return kapai;
    }
    
    
    private void setXinxiUIHide()
    {
	    GameObject go = GameObject.Find("dating_huabu/xinxi_UI");
	    go.transform.Find("beijingkuang").gameObject.SetActive(false);
    }

    private PlayMakerFSM getXinxiUIChushihua()
    {
	    GameObject go = GameObject.Find("dating_huabu/xinxi_UI");
	    // Shows the panel's background and returns the first FSM on xinxi_UI, which holds the
	    // variables written by the panel methods below.
	    go.transform.Find("beijingkuang").gameObject.SetActive(true);
	    return go.GetComponents<PlayMakerFSM>()[0];
    }
    
    private PlayMakerFSM[] getBiaojiaUIChushihua()
    {
	    GameObject go = GameObject.Find("dating_huabu/biaojia_UI");
	    // All FSMs on biaojia_UI are returned, because setPeiyangGold writes the price into each
	    // one.
	    return go.GetComponents<PlayMakerFSM>();
    }

    /**
     * 用游戏逻辑的数据 设置界面信息
     */
    public void setXinxiUI(int id)
    {
	    // An id of 0 only hides the panel background and changes nothing else.
	    if (id == 0)
	    {
		    setXinxiUIHide();
		    return;
	    }

	    Debug.LogWarning("setXinxiUI id:"+id);
	    var bingzhongTable = Global.GetInstance().d_crazy_infos;
	    var kapaiTable = Global.GetInstance().d_kapai_infos;
	    CS_Kapai cs_kapai = kapaiTable[id.ToString()];

	    CRAZY_INFO ci = bingzhongTable[cs_kapai.bingzhong.ToString()];

	    PlayMakerFSM fsm = getXinxiUIChushihua();

	    //设置 名称 等级
	    FsmVariables fsmVariables = fsm.FsmVariables;
	    FsmString fs = (FsmString) fsmVariables.GetVariable("mingzi_dengji_val");
	    FsmVariables globalVariables = PlayMakerGlobals.Instance.Variables;
	    FsmInt yuyan_value = (FsmInt) globalVariables.GetVariable("yuyan_kongzhi");
	    if (yuyan_value.Value == 0)
	    {
		    fs.Value = ci.n_mingzi_zhcn +" - 等级 "+cs_kapai.s_dengji;
	    }
	    else
	    {
		    fs.Value = ci.n_mingzi_usen +" - Level "+cs_kapai.s_dengji;
	    }
	    
	    //设置等级
	    FsmInt level = (FsmInt) globalVariables.GetVariable("level_cur");
	    level.Value = cs_kapai.s_dengji;
	    
	    //设置等级上限
	    FsmInt level_max = (FsmInt) globalVariables.GetVariable("level_max");
	    // The level cap is ten per star: a 3-star card gets level_max 30.
	    level_max.Value = cs_kapai.xingji*10;

	    //星级
	    FsmInt fsm_xingji_val = (FsmInt) fsmVariables.GetVariable("xingji_val");
	    fsm_xingji_val.Value = cs_kapai.xingji;

	    //生命
	    FsmString fsm_shengming_val = (FsmString) fsmVariables.GetVariable("shengming_val");
	    fsm_shengming_val.Value = cs_kapai.shengming + "";

	    //攻击力
	    FsmString fsm_gongjili_val = (FsmString) fsmVariables.GetVariable("gongjili_val");
	    fsm_gongjili_val.Value = cs_kapai.gongji + "";

	    FsmObject fsm_tubiao_xia = (FsmObject) fsmVariables.GetVariable("tubiao_xia");
	    // For the mushi type the attack field shows zhiliao instead and uses the recovery icon.
	    if (cs_kapai.bingzhong == ConfigEnumManager.Soilder_mushi.id)
	    {
		    fsm_tubiao_xia.Value =  LoadResourcesUtils.GetInstance().loadAssetBundlesAsSpriteTubiao("huifumofa_64");
		    fsm_gongjili_val.Value = cs_kapai.zhiliao + "";
	    }else
	    {
		    fsm_tubiao_xia.Value =  LoadResourcesUtils.GetInstance().loadAssetBundlesAsSpriteTubiao("gongjili_64");
	    }

	    //加成信息
	    FsmObject fsm_jiachengtu_val = (FsmObject) fsmVariables.GetVariable("jiachengtu_val");
	    // For an addition type that is neither attack nor HP, jiachengtu_val keeps whatever it
	    // held before.
	    if (KapaiDataPool.ADDITION_ATTACK == cs_kapai.jiachengzhonglei)
	    {
		    //攻击力
		    fsm_jiachengtu_val.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesAsSpriteTubiao("gongjili_64");
	    }
	    else if (KapaiDataPool.ADDITION_HP == cs_kapai.jiachengzhonglei)
	    {
		    //生命
		    fsm_jiachengtu_val.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesAsSpriteTubiao("shengming_64");
	    }

	    FsmString fsm_jiacheng_val = (FsmString) fsmVariables.GetVariable("jiacheng_val");
	    fsm_jiacheng_val.Value = "+"+(int) System.Math.Round(cs_kapai.jiachengbi * 100f)+"%";

	    //界面 角色图
	    FsmObject fsm_jiaosetu_val = (FsmObject) fsmVariables.GetVariable("jiaosetu_val");
	    fsm_jiaosetu_val.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesAsSpriteJiaose(ci.yulantu);

	    //品质
	    FsmObject fsm_pingzhi_val = (FsmObject) fsmVariables.GetVariable("pingzhi_val");
	    fsm_pingzhi_val.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesAsSpriteKpai(ConfigEnumManager.getConfigEnumManager(cs_kapai.pinzhi).val);

	    FsmFloat jingyanzhiAdd = (FsmFloat) fsmVariables.GetVariable("jingyanzhiAdd");
	    jingyanzhiAdd.Value = 0;
	    FsmFloat jingyanzhiCur = (FsmFloat) fsmVariables.GetVariable("jingyanzhiCur");
	    Debug.Log("crazy_info.jingyan:"+cs_kapai.jingyan+"; getJinyanSum:"+getJinyanSum(cs_kapai.s_dengji));
	    int jingyanCur = (int) SoilderManager.getCurJinyanByLv(cs_kapai.s_dengji);
	    float beforeSum = SoilderManager.getSumJinyanByLv(cs_kapai.s_dengji - 1);
	    // Progress in percent within the current level. Example: total 400, sum up to the previous
	    // level 300, and 200 needed for this level give (400-300)/200*100 = 50.
	    jingyanzhiCur.Value = (cs_kapai.jingyan-beforeSum)/jingyanCur*100;
	    
	    // init_xingji makes the panel FSM read all the values written above.
	    fsm.SetState("init_xingji");
    }
    
    private void setTexiao(int level1, int level2)
    {
	    GameObject dating_xinxi = GameObject.Find("dating_huabu/xinxi_UI");
	    GameObject go;
	    // A level gain plays the "shnegji_xiaoguo" effect; no gain plays "jingyan_tisheng".
	    // Nothing is shown if the asset fails to load.
	    if (level1 < level2)
	    {
		    go = LoadResourcesUtils.GetInstance().loadAssetBundlesTexiao("shnegji_xiaoguo");
	    }else
	    {
		    go = LoadResourcesUtils.GetInstance().loadAssetBundlesTexiao("jingyan_tisheng");
	    }

	    if (go == null)
	    {
		    return;
	    }
	    GameObject texiao = UnityEngine.Object.Instantiate(go);
	    texiao.transform.parent = dating_xinxi.transform;
	    texiao.transform.localScale = new Vector3(1,1,1);
	    // The effect is placed at the centre of xinxi_UI with unit scale.
	    texiao.transform.localPosition = new Vector3(0,0,0);
    }
    
    
    
    /**吞噬的时候出来的经验加成显示
     */
    public void setJingyanzhiAdd(int soilderId_for_xuanzhong, int soilderId_for_ronghe)
    {
	    // Preview only: shows the level, stats and experience the selected card would have after
	    // consuming the other card, without changing either card.
	    PlayMakerFSM fsm = getXinxiUIChushihua();
	    FsmVariables fsmVariables = fsm.FsmVariables;

	    var kapaiTable = Global.GetInstance().d_kapai_infos;
	    CS_Kapai cs_kapai = kapaiTable[soilderId_for_xuanzhong.ToString()];

	    CS_Kapai kapai_ronghe = kapaiTable[soilderId_for_ronghe.ToString()];

	    var bingzhongTable = Global.GetInstance().d_crazy_infos;

	    CRAZY_INFO ci = bingzhongTable[cs_kapai.bingzhong.ToString()];

	    // The gained experience comes from the consumed card's base value plus 2% of the selected
	    // card's current level requirement, cut by 30% when the two cards differ in dalei.
	    int add_jingyan = getPeiyangJingyan(compareBingzhong(cs_kapai, kapai_ronghe),
		    getPeiyangJizhunJingyan(kapai_ronghe), cs_kapai);


	    FsmFloat fsm_jingyanzhiAdd = (FsmFloat) fsmVariables.GetVariable("jingyanzhiAdd");

	    int jingyan = cs_kapai.jingyan+add_jingyan;
	    // re[0] is the resulting level and re[2] the experience used for the progress bars; re[1]
	    // is not read here.
	    int[] re = SoilderManager.getSumAndLvByJinyan(cs_kapai.jingyan+add_jingyan,cs_kapai.xingji);		
	    int jingyanCur = (int) SoilderManager.getCurJinyanByLv(re[0]);
	    float beforeSum = SoilderManager.getSumJinyanByLv(re[0] - 1);
	    // The gain goes into the separate jingyanzhiAdd bar, in percent of the new level, computed
	    // the same way as in setXinxiUI.
	    fsm_jingyanzhiAdd.Value = (re[2]-beforeSum)/jingyanCur*100;

	    FsmString fs = (FsmString) fsmVariables.GetVariable("mingzi_dengji_val");
	    FsmVariables globalVariables = PlayMakerGlobals.Instance.Variables;
	    FsmInt yuyan_value = (FsmInt) globalVariables.GetVariable("yuyan_kongzhi");
	    if (yuyan_value.Value == 0)
	    {
		    fs.Value = ci.n_mingzi_zhcn +  " - 等级 " + re[0];
	    }
	    else
	    {
		    fs.Value = ci.n_mingzi_usen + " - Level " + re[0];
	    }

	    //升级时当前经验条清零
	    if (re[0] > cs_kapai.s_dengji)
	    {
		    // When the preview crosses a level, the current bar is cleared so that only the
		    // preview bar shows progress within the new level.
		    FsmFloat fsm_jingyanzhiCur = (FsmFloat) fsmVariables.GetVariable("jingyanzhiCur");
		    fsm_jingyanzhiCur.Value = 0;
	    }

	    // The preview passes false as the last argument; setJingyanzhiAdd_ensure passes true with
	    // the same level.
	    int[] shengming_gongji_zhiliao = SoilderManager.setSoilder(cs_kapai,re[0],false);
	    FsmString fsm_shengming_val = (FsmString) fsmVariables.GetVariable("shengming_val");
	    fsm_shengming_val.Value = shengming_gongji_zhiliao[0] + "";

	    FsmString fsm_gongjili_val = (FsmString) fsmVariables.GetVariable("gongjili_val");
	    fsm_gongjili_val.Value = shengming_gongji_zhiliao[1] + "";

	    //补充数据
	    if(cs_kapai.bingzhong==ConfigEnumManager.Soilder_mushi.id)
	    {
		    // For the mushi type the third value (zhiliao) replaces attack in the attack field.
		    fsm_gongjili_val.Value = shengming_gongji_zhiliao[2] + "";
	    }


	    fsm.SetState("init_jingyan");
    }
    
    
    
    //确认后的包含经验显示
    public void setJingyanzhiAdd_ensure(int soilderId_for_xuanzhong, int soilderId_for_ronghe, int _teamID)
    {
	    // Applies the consumption: the same calculation as the preview, then the new level and
	    // experience are stored on the selected card.
	    PlayMakerFSM fsm = getXinxiUIChushihua();
	    FsmVariables fsmVariables = fsm.FsmVariables;

	    var kapai_infos = Global.GetInstance().d_kapai_infos;
	    CS_Kapai cs_kapai = kapai_infos[soilderId_for_xuanzhong.ToString()];

	    CS_Kapai kapai_ronghe = kapai_infos[soilderId_for_ronghe.ToString()];


	    var d_crazy_infos = Global.GetInstance().d_crazy_infos;
	    CRAZY_INFO ci = d_crazy_infos[cs_kapai.bingzhong.ToString()];

	    int add_jingyan = getPeiyangJingyan(compareBingzhong(cs_kapai, kapai_ronghe),
		    getPeiyangJizhunJingyan(kapai_ronghe), cs_kapai);
	    FsmFloat fsm_jingyanzhiCur = (FsmFloat) fsmVariables.GetVariable("jingyanzhiCur");

	    int jingyan = cs_kapai.jingyan+add_jingyan;
	    int[] re = SoilderManager.getSumAndLvByJinyan(cs_kapai.jingyan+add_jingyan,cs_kapai.xingji);		
	    int jingyanCur = (int) SoilderManager.getCurJinyanByLv(re[0]);
	    float beforeSum = SoilderManager.getSumJinyanByLv(re[0] - 1);
	    // The result goes into the current bar, not the preview bar, because it is now the card's
	    // real progress.
	    fsm_jingyanzhiCur.Value = (re[2]-beforeSum)/jingyanCur*100;

	    FsmString fs = (FsmString) fsmVariables.GetVariable("mingzi_dengji_val");
	    FsmVariables globalVariables = PlayMakerGlobals.Instance.Variables;
	    FsmInt yuyan_value = (FsmInt) globalVariables.GetVariable("yuyan_kongzhi");
	    if (yuyan_value.Value == 0)
	    {
		    fs.Value = ci.n_mingzi_zhcn +  " - 等级 " + re[0];
	    }
	    else
	    {
		    fs.Value = ci.n_mingzi_usen + " - Level " + re[0];
	    }
	    
	    //开始设置玩家数据
	    int[] shengming_gongji_zhiliao = SoilderManager.setSoilder(cs_kapai,re[0],true);
	    // Life and attack come from setSoilder called with true, as returned for the new level.
	    FsmString fsm_shengming_val = (FsmString) fsmVariables.GetVariable("shengming_val");
	    fsm_shengming_val.Value = shengming_gongji_zhiliao[0] + "";

	    FsmString fsm_gongjili_val = (FsmString) fsmVariables.GetVariable("gongjili_val");
	    fsm_gongjili_val.Value = shengming_gongji_zhiliao[1] + "";

	    //补充数据
	    if(cs_kapai.bingzhong==ConfigEnumManager.Soilder_mushi.id)
	    {
		    fsm_gongjili_val.Value = shengming_gongji_zhiliao[2] + "";
	    }


	    // setTexiao must run before s_dengji is overwritten; otherwise both levels would be equal
	    // and the level-up effect would never be chosen.
	    setTexiao(cs_kapai.s_dengji, re[0]);
	    cs_kapai.s_dengji = re[0];
	    // Stores re[2], not the raw sum cs_kapai.jingyan + add_jingyan, as the card's experience.
	    cs_kapai.jingyan = re[2];
	    
	    fsm.SetState("init_jingyan");
	    
	    // Updates the card's level label in the list, then the team totals, which refreshTeam
	    // reads from d_kapai_infos again.
	    GetInstance().WhenCardChange(cs_kapai);
	    GetInstance().refreshTeam(_teamID);
	    
	    // level_cur is written from the updated level. The KapaiUpdateInfo event posted next
	    // carries {kept card id, consumed card id}.
	    FsmInt level = (FsmInt) globalVariables.GetVariable("level_cur");
	    level.Value = cs_kapai.s_dengji;
	    
	    //发送卡牌更新完毕消息
	    Singleton<ListenerManager>.Instance.PostEvent(eGameLogicEventType.KapaiUpdateInfo, new int[] { cs_kapai.kapai_id ,kapai_ronghe.kapai_id});
    }
    
    
    
    //绿色的吞噬激活
    public void setJingyanzhiAddFor_leave(int soilderId_for_xuanzhong, int soilderId_for_ronghe)
    {
	    // Shows the selected card's stored state with an empty preview. The panel background is
	    // already shown before the id checks, so an unknown id returns with the panel open.
	    PlayMakerFSM fsm = getXinxiUIChushihua();
	    FsmVariables fsmVariables = fsm.FsmVariables;

	    var kapai_infos = Global.GetInstance().d_kapai_infos;

	    if (!kapai_infos.ContainsKey(soilderId_for_xuanzhong.ToString()))
	    {
		    return;
	    }
	    CS_Kapai cs_kapai = kapai_infos[soilderId_for_xuanzhong.ToString()];


	    Dictionary<string, CRAZY_INFO> crazy_infos = Global.GetInstance().d_crazy_infos;

	    CRAZY_INFO ci = crazy_infos[cs_kapai.bingzhong.ToString()];


	    if (!kapai_infos.ContainsKey(soilderId_for_ronghe.ToString()))
	    {
		    return;
	    }
	    CS_Kapai kapai_ronghe = kapai_infos[soilderId_for_ronghe.ToString()];


	    FsmString fs = (FsmString) fsmVariables.GetVariable("mingzi_dengji_val");
	    FsmVariables globalVariables = PlayMakerGlobals.Instance.Variables;
	    FsmInt yuyan_value = (FsmInt) globalVariables.GetVariable("yuyan_kongzhi");
	    if (yuyan_value.Value == 0)
	    {
		    fs.Value = ci.n_mingzi_zhcn + " - 等级 " + cs_kapai.s_dengji;
	    }
	    else
	    {
		    fs.Value = ci.n_mingzi_usen + " - Level " + cs_kapai.s_dengji;
	    }
	    
	    //获取经验，只是显示，不做任何修改(显示进度条)
	    int jingyanCur = (int) SoilderManager.getCurJinyanByLv(cs_kapai.s_dengji);
	    float beforeSum = SoilderManager.getSumJinyanByLv(cs_kapai.s_dengji - 1);

	    FsmFloat fsm_jingyanzhiAdd = (FsmFloat) fsmVariables.GetVariable("jingyanzhiAdd");
	    // The expression gives 0 for a nonzero jingyan_shangxian, which clears the preview
	    // segment.
	    fsm_jingyanzhiAdd.Value = 0/ cs_kapai.jingyan_shangxian / 10f;
	    FsmFloat jingyanzhiCur = (FsmFloat) fsmVariables.GetVariable("jingyanzhiCur");
	    jingyanzhiCur.Value = (cs_kapai.jingyan-beforeSum)/jingyanCur*100;

	    // Stats are taken for the card's current level with false, the same mode the preview uses.
	    int[] re = SoilderManager.setSoilder(cs_kapai,cs_kapai.s_dengji, false);
	    FsmString fsm_shengming_val = (FsmString) fsmVariables.GetVariable("shengming_val");
	    fsm_shengming_val.Value = re[0] + "";

	    FsmString fsm_gongjili_val = (FsmString) fsmVariables.GetVariable("gongjili_val");
	    fsm_gongjili_val.Value = re[1] + "";
	    if(cs_kapai.bingzhong==ConfigEnumManager.Soilder_mushi.id)
	    {
		    fsm_gongjili_val.Value = re[2] + "";
	    }
	    fsm.SetState("init_jingyan");
    }


    /*
	    培养所需要的金钱
	     */
    public void setPeiyangGold(int soilderId_for_ronghe)
    {
	    // The price depends only on the consumed card, through its base experience value.
	    Dictionary<string, CS_Kapai> kapaiInfos = Global.GetInstance().d_kapai_infos;
	    CS_Kapai kapai_ronghe = kapaiInfos[soilderId_for_ronghe.ToString()];

	    // Example: a base value of 120 gives round(10*sqrt(120)) = round(109.54) = 110 gold.
	    int overall = getPeiyangGold(getPeiyangJizhunJingyan(kapai_ronghe));
	    FsmVariables globalVariables = PlayMakerGlobals.Instance.Variables;
	    FsmInt nv_overall = (FsmInt) globalVariables.GetVariable("gold_ronghe_overall");
	    nv_overall.Value = overall;

	    // Each FSM on biaojia_UI receives the same price as a string, and the global
	    // gold_ronghe_overall receives it as an int.
	    PlayMakerFSM[] fsms = getBiaojiaUIChushihua();
	    foreach (PlayMakerFSM fsm in fsms)
	    {
		    FsmVariables fsmVariables = fsm.FsmVariables;
		    FsmString fs_gold = (FsmString) fsmVariables.GetVariable("gold");
		    fs_gold.Value = overall + "";
	    }
    }

    
    
    
    //单位培养基准经验
    public float getPeiyangJizhunJingyan(CS_Kapai cs_kapai)
    {
	    // Base value = (jingyan*0.2 + xingji²*s_dengji*2 + 60) * (1 + jiachengbi^1.25). Example:
	    // jingyan 100, 2 stars, level 5, jiachengbi 0 give (20 + 40 + 60) * 1 = 120.
	    float jin = cs_kapai.jingyan * 0.2f + (float) System.Math.Pow(cs_kapai.xingji,2)*cs_kapai.s_dengji*2+(float) 60;
	    jin = jin * (1 + (float) System.Math.Pow(cs_kapai.jiachengbi, 1.25));
	    Debug.Log("单位经验" + cs_kapai.jingyan + ";获得单位培养基准经验 ：" + jin);
	    return jin;
    }

    public int getPeiyangGold(float input)
    {
	    Debug.Log("获得培养消耗金钱: 培养基准经验:" + input);
	    // A base value of 400 costs 10*20 = 200.
	    return (int) System.Math.Round(10 * System.Math.Sqrt(input));
    }

    /*
	       * 卖卡获得的金钱
	       */
    private int getSellGold(int input)
    {
	    return input;
    }

    /*
	     * 判断是否是同种大类，如果是返回true
	     */
    private bool compareBingzhong(CS_Kapai beiRonghe, CS_Kapai ronghe)
    {
	    // Compares dalei, the broad category, not bingzhong.
	    return beiRonghe.dalei == ronghe.dalei;
    }

    /*
	* 单位培养获得的经验
	*      (当前等级所需经验 * 0.02 + 基准值)，不同大类时 * 0.7
	 */
    private int getPeiyangJingyan(bool sameDalei, float jizhun_jingyan, CS_Kapai cs_kapai)
    {
	    // Example: 500 needed for the current level and a base value of 120 give 10 + 120 = 130
	    // for the same dalei, or 130*0.7 = 91 otherwise.
	    float jy = 0f;
	    float jingyanCur = (float)SoilderManager.getCurJinyanByLv(cs_kapai.s_dengji);
	    if (sameDalei)
	    {
		    jy = jingyanCur * 0.02f + jizhun_jingyan;
	    }
	    else
	    {
		    jy = (jingyanCur * 0.02f + jizhun_jingyan) * 0.7f;
	    }

	    Debug.Log("获得培养经验:" + jy);
	    // Rounds half to even before the cast, so 90.5 becomes 90.
	    return (int) System.Math.Round(jy);
    }

    /*
	     * 获得当前卡牌，做数据激活处理
	     */
    private CRAZY_INFO getCrazyInfoDating(CRAZY_INFO crazy_info)
    {
	    return crazy_info;
    }

    /*
	更新卡牌信息ci
	 */
    public void updateCrazyInfo()
    {
    }

    private int getJinyanSum(int lv)
    {
	    // Total experience through level lv, as given by SoilderManager.
	    return SoilderManager.getSumJinyanByLv(lv);
    }
    

    public void DestroyKapai(string name)
    {
	    // Removes the list card named by the id string. Only if it exists is the stray "xunika"
	    // under dating_huabu removed too.
	    GameObject content = GameObject.Find("dating_huabu/jiaoselan_UI/Viewport/Content");
	    Transform trans_dating_ka = content.transform.Find(name);
	    if (trans_dating_ka == null)
	    {
		    return;
	    }
	    // DestroyImmediate removes the object at once, so later Find calls in the same frame no
	    // longer see it.
	    UnityEngine.Object.DestroyImmediate(trans_dating_ka.gameObject, true);


	    GameObject dating_huabu = GameObject.Find("dating_huabu");
	    Transform dateing_xunika = dating_huabu.transform.Find("xunika");
	    if (dateing_xunika != null)
	    {
		    UnityEngine.Object.DestroyImmediate(dateing_xunika.gameObject, true);
	    }
    }

    /// <summary>
    /// 设置创建士兵
    /// </summary>
    /// <param name="index"></param>
    public void createSoilder(int teamId, int index, int soilderId)
    {
	    // Slot path built from the team number and the 1-based position, the same form
	    // createXunika and destroySoilderInTeam use.
	    string postion = "duiwu/duiwu_" + teamId + "/danwei" + index;
	    GameObject danwei_i_child1 = GameObject.Find(postion + "/wanjia1_jiaose");
	    if (danwei_i_child1 != null)
	    {
		    // Any model already in the slot is removed first, so each slot holds at most one
		    // wanjia1_jiaose.
		    UnityEngine.Object.DestroyImmediate(danwei_i_child1, true);
	    }

	    GameObject gameObject = GameObject.Find(postion);
	    // SoilderManager builds the soldier under the slot path; the slot's dashed frame is hidden
	    // afterwards.
	    SoilderManager.GetInstance().setSoilder(postion, soilderId);
	    hildeXuxiankuang(gameObject);
    }

    private void hildeXuxiankuang(GameObject content_obj)
    {
	    // Hides the slot's xuxiankuang child; destroySoilderInTeam shows it again.
	    content_obj.transform.Find("xuxiankuang").gameObject.SetActive(false);
    }
    
    
    //留一个虚拟板
    private void createXunika(int teamId, int index, int soilderId)
    {
	    //卡牌召唤士兵到点上
	    string postion = "duiwu/duiwu_" + teamId + "/danwei" + index;
	    GameObject gameObject = GameObject.Find(postion);

	    GameObject content = GameObject.Find("dating_huabu/jiaoselan_UI/Viewport/Content");
	    // Nothing is added when the card is not in the list; the clone needs an existing card to
	    // copy.
	    Transform trans_dating_ka = content.transform.Find(soilderId.ToString());
	    if (trans_dating_ka == null)
	    {
		    return;
	    }

	    GameObject dating_ka_child1 = trans_dating_ka.gameObject;
	    // The copy is named "xunika", placed under the slot and kept inactive.
	    GameObject paidui_dating_ka_child1 = UnityEngine.Object.Instantiate(dating_ka_child1);
	    paidui_dating_ka_child1.name = "xunika";
	    paidui_dating_ka_child1.transform.parent = gameObject.transform;
	    paidui_dating_ka_child1.SetActive(false);


	    PlayMakerFSM[] playMakerFsms = paidui_dating_ka_child1.GetComponents<PlayMakerFSM>();
	    // On the copy, only the "init" FSM stays enabled. The "xuanzhong" FSM gets the slot as
	    // from_pos and is disabled, like every other FSM.
	    foreach (PlayMakerFSM playMakerFsm in playMakerFsms)
	    {
		    if (playMakerFsm.FsmName == "init")
		    {
			    playMakerFsm.enabled = true;
		    }
		    else
		    {
			    if (playMakerFsm.FsmName == "xuanzhong")
			    {
				    FsmVariables fsmVariables = playMakerFsm.FsmVariables;
				    FsmGameObject fgo = fsmVariables.GetFsmGameObject("from_pos");
				    if (fgo != null)
				    {
					    fgo.Value = gameObject;
				    }

				    playMakerFsm.enabled = false;
			    }
			    else
			    {
				    playMakerFsm.enabled = false;
			    }
		    }
	    }
    }
    


    /**
     * 使得已经驻扎的被选中的时候，明青色的背光
     */
    public void ShowSoilderInTeam_sel(int ka_id)
    {
	    // getTeamIdAndIndex returns 1-based values, which match the duiwu_N/danweiN names
	    // directly.
	    int[] postion = GetInstance().getTeamIdAndIndex(ka_id);
	    if (postion != null)
	    {
		    GameObject objzm =
			    GameObject.Find("duiwu/duiwu_" + postion[0] + "/danwei" + postion[1]);
		    if (objzm != null)
		    {
			    GameObject picZmInTeam_xuanzhong =
				    objzm.transform.Find("beiguang4").gameObject;
			    if (picZmInTeam_xuanzhong != null)
			    {
				    picZmInTeam_xuanzhong.SetActive(true);
			    }
		    }
	    }
    }

    /**
     * 销毁队伍中该位置的士兵实体，恢复虚线框
     */
    public void destroySoilderInTeam(int teamId, int index, int ka_id)
    {
	    // Clears a slot in the scene only; team_kapais is not changed here and is cleared through
	    // outInfoIndex.
	    Debug.Log("销毁队伍里的士兵实体 duiwu / duiwu_" + teamId + " / danwei" + index + " / wanjia1_jiaose");
	    GameObject danwei_i_child1 =
		    GameObject.Find("duiwu/duiwu_"+teamId+"/danwei"+index+"/wanjia1_jiaose");
	    if (danwei_i_child1 == null)
	    {
		    // When the slot holds no model, the method returns before the UpdateRongheXinxi event,
		    // so no event is posted.
		    return;
	    }

	    UnityEngine.Object.DestroyImmediate(danwei_i_child1, true);


	    //销毁当前生成的虚拟
	    GameObject dating_huabu = GameObject.Find("dating_huabu");
	    // Both possible copies, "xunika" and "xunika2", are removed from directly under
	    // dating_huabu.
	    Transform dateing_xunika = dating_huabu.transform.Find("xunika");
	    if (dateing_xunika != null)
	    {
		    UnityEngine.Object.DestroyImmediate(dateing_xunika.gameObject, true);
	    }

	    Transform dateing_xunika2 = dating_huabu.transform.Find("xunika2");
	    if (dateing_xunika2 != null)
	    {
		    UnityEngine.Object.DestroyImmediate(dateing_xunika2.gameObject, true);
	    }

	    GameObject gclo =
		    GameObject.Find("duiwu/duiwu_"+teamId+"/danwei"+index);
	    if (gclo != null)
	    {
		    GameObject picZmInTeam_xuxiankuang =
			    gclo.transform.Find("xuxiankuang").gameObject;
		    if (picZmInTeam_xuxiankuang != null)
		    {
			    picZmInTeam_xuxiankuang.SetActive(true);
		    }

		    GameObject picZmInTeam_xuanzhong =
			    gclo.transform.Find("beiguang4").gameObject;
		    if (picZmInTeam_xuanzhong != null)
		    {
			    picZmInTeam_xuanzhong.SetActive(false);
		    }
	    }

	    // Listeners of UpdateRongheXinxi receive the id of the card that was removed.
	    Singleton<ListenerManager>.Instance.PostEvent(eGameLogicEventType.UpdateRongheXinxi, ka_id);
    }


    /**
     * 隐藏实体的存在，这里是将已经创建的对象选中，利用FSM关闭对象
     */
    public void hideSoilderReal(string id)
    {
	    GameObject content = GameObject.Find("dating_huabu/jiaoselan_UI/Viewport/Content");
	    Transform trans_dating_ka = content.transform.Find(id);
	    if (trans_dating_ka == null)
	    {
		    return;
	    }

	    GameObject dating_ka_child1 = trans_dating_ka.gameObject;

	    PlayMakerFSM[] playMakerFsms = dating_ka_child1.GetComponents<PlayMakerFSM>();
	    foreach (PlayMakerFSM playMakerFsm in playMakerFsms)
	    {
		    // Every FSM on the card is disabled before the card is deactivated.
		    playMakerFsm.enabled = false;
	    }

	    dating_ka_child1.SetActive(false);
    }
    
    
    


    public void shaixuankapai()
    {

		//获取 当前大类筛选的 id        
        
		
	    GameObject gameObject = GameObject.Find("dating_huabu/shanglan_UI/shaixuanqi_UI");
	    if (gameObject != null)
	    {
		    // GetComponentsInChildren skips inactive children by default, so hidden filter buttons
		    // are not considered.
		    PlayMakerFSM[] playMakerFsms = gameObject.transform.GetComponentsInChildren<PlayMakerFSM>();
		    foreach (PlayMakerFSM playMakerFsm in playMakerFsms)
		    {
			    if (playMakerFsm.FsmName == "anniukongzhi")
			    {
				    FsmVariables fsmVariables = playMakerFsm.FsmVariables;
				    FsmBool fs = (FsmBool) fsmVariables.GetVariable("isXuanzhong");
				    // The first anniukongzhi FSM whose isXuanzhong is false decides the category;
				    // if none qualifies, no filtering happens.
				    if (!fs.Value)
				    {
					    FsmInt fi = (FsmInt) fsmVariables.GetVariable("dalei");
					    shaixuankapai2(fi.Value);
					    break;
				    }
			    }
		    }
	    }

		
    }
    

    /*
	     * 根据大类id大类筛选卡牌
	     */
    public void shaixuankapai2(int dalei)
    {
        Debug.Log("shaixuankapai2 dalei=" + dalei);
	    
	    // The card list's Content; each card is found under it by its kapai id.
	    GameObject content = GameObject.Find("dating_huabu/jiaoselan_UI/Viewport/Content");

	    var kapaiTables = Global.GetInstance().d_kapai_infos;

	    foreach (string key in kapaiTables.Keys)
	    {
		    CS_Kapai item = kapaiTables[key];


		    Transform trans_dating_ka = content.transform.Find(item.kapai_id.ToString());
		    if (trans_dating_ka == null)
		    {
			    continue;
		    }

		    GameObject dating_ka_child1 = trans_dating_ka.gameObject;


		    // Category 0 shows every card that is not in a team. Cards that are in a team keep
		    // their current visibility.
		    if (dalei == 0)
		    {
			    bool inTeam = false;
			    foreach (CS_Kapai kapai in team_kapais)
			    {
				    if (kapai == null)
				    {
					    continue;
				    }

				    // int.Parse relies on the card being named by its kapai id; a non-numeric name
				    // would throw FormatException.
				    if (int.Parse(dating_ka_child1.name) == kapai.kapai_id) //如果已经招募，刷新的时候隐藏，不去招募
				    {
					    inTeam = true;
					    break;
				    }
			    }

			    if (!inTeam)
			    {
				    dating_ka_child1.SetActive(true);
			    }
		    }
		    else
		    {
			    // With a category given, matching cards outside a team are shown and all other
			    // cards are hidden, even cards in a team.
			    if (item.dalei == dalei)
			    {
				    bool inTeam = false;
				    foreach (CS_Kapai kapai in team_kapais)
				    {
					    if (kapai == null)
					    {
						    continue;
					    }

					    if (int.Parse(dating_ka_child1.name) == kapai.kapai_id) //如果已经招募，刷新的时候隐藏，不去招募
					    {
						    inTeam = true;
						    break;
					    }
				    }

				    if (!inTeam)
				    {
					    dating_ka_child1.SetActive(true);
				    }
			    }
			    else
			    {
				    dating_ka_child1.SetActive(false);
			    }
		    }
	    }
    }




    /**
	 * 界谷强制关闭，点击阵型
	 * 点击阵型的时候 界谷应该关闭
	 */
    public void jieguguanbi()
    {
	    // Every FSM named jiegu_kaiqi on jiegu_anniu is forced into its jiegu_guanbi state.
	    GameObject jiegu_anniu = GameObject.Find("jiegu_anniu");
	    PlayMakerFSM[] playMakerFsms = jiegu_anniu.GetComponents<PlayMakerFSM>();
	    foreach (PlayMakerFSM playMakerFsm in playMakerFsms)
	    {
		    if (playMakerFsm.FsmName.Equals("jiegu_kaiqi"))
		    {
			    playMakerFsm.SetState("jiegu_guanbi");
		    }
	    }
    }
    
    /**
     * 阵型重新设置
     */
    public void resetZhandou()
    {
	    // Resets the fight button: the kaizhan_anniu FSM goes back to Idle and the qiyong FSM
	    // receives the event "qiyong".
	    GameObject daz = GameObject.Find("zhandou_anniu");
	    PlayMakerFSM[] playMakerFsms = daz.GetComponents<PlayMakerFSM>();
	    foreach (PlayMakerFSM playMakerFsm in playMakerFsms)
	    {
		    if (playMakerFsm.FsmName.Equals("kaizhan_anniu"))
		    {
			    playMakerFsm.SetState("Idle");
		    }

		    if (playMakerFsm.FsmName.Equals("qiyong"))
		    {
			    playMakerFsm.SendEvent("qiyong");
		    }
	    }
    }
}
