/*
 * Drives the scene's main screen as a scene-wide singleton component that PlayMaker FSMs and UI
 * buttons call into, passing soldier card ids and team slot objects through private fields.
 * Setters such as setSoildIdForTeam, setDanweiObject and setSoildStepForTeam record which card,
 * slot and step a drag or click refers to. Later calls such as createSoilder, teamInOrOut,
 * hideSoilder and showSoilder act on those recorded values, so the setters must run first. Most of
 * the actual data and UI work is handed to DatingManager, or posted as events through
 * ListenerManager and SocketManager. A one-second coroutine updates a countdown in the top bar,
 * and Update runs two alpha fades on a sprite named "huiduzhezhao".
 */
using gprotocol;
using game.baoku;
using UnityEngine;
using System.Collections;
using game.player;
using game.UI;
using listener;
using gprotocol.logic;
using game.team;
using game.dating;
using game.achievement;
using System;
using DG.Tweening;
using HutongGames.PlayMaker;

namespace game.dating
{
	class dating : MonoBehaviour
	{
		public GameObject card_list_Object = null;
		
		/// <summary>
		/// Cached by GetInstance on first use. Start does not assign it.
		/// </summary>
		private static dating instance;

	    private static readonly string instanceName = "dating";

		private bool bInit = false;

	    /// <summary>
	    /// Step_EnterTeam and Step_LeaveTeam are the only values compared against
	    /// soilderStep_for_team. init resets that field to 0, and 0 matches neither, so step-gated
	    /// methods do nothing until a step is set.
	    /// </summary>
	    public static readonly int Step_EnterTeam = 1;

	    public static readonly int Step_LeaveTeam = 2;

		/// <summary>
		/// Lazily looks up the component on the scene object named "dating". An active object with
		/// that name and this component must exist at the first call, otherwise GetComponent is
		/// called on a null result.
		/// </summary>
		public static dating GetInstance() {
			if (instance == null) {
				instance = GameObject.Find(instanceName).GetComponent<dating>();
			}
			return instance;
		}

	    /// <summary>
	    /// Current team number. It is overwritten in Start by DatingManager.createTeam, and later
	    /// by qiehuanTeam and setTeamId. It also builds the tag "duiwu_&lt;teamId&gt;_danwei" in
	    /// JudgeTeam.
	    /// </summary>
	    private int teamId =1;
	    private int danweiId;
        /// <summary>
        /// Slot object that createSoilder, destroySoilderInTeam and teamInOrOut build
        /// "duiwu/&lt;parent name&gt;/&lt;slot name&gt;/wanjia1_jiaose" paths from. setDanweiObject
        /// only accepts objects with a parent.
        /// </summary>
        private GameObject danweiObject;
        private GameObject wanjiajiaose_manager;
	    private int soilderStep_for_team;
	    private int soilderId_for_team;
        private int soilderId_for_ronghe;
        private int soilderId_for_xuanzhong;
        /// <summary>
        /// Card id whose list entry hideSoilder hides and destroySoilder destroys. It is set by
        /// createSoilder and init_xinxiUIData_ronghe_ensure.
        /// </summary>
        private int soilderId_for_destroy_in_kapai;
        private int soilderId_for_destroy_in_team;
	    private bool allow_createSoilder;

	    private int nextMap;

        /// <summary>
        /// Reacts to UpdateRongheXinxi only when the event id equals the currently selected card.
        /// It then reselects the first card in the list (its first FSM's "id"), or clears the
        /// selection to 0 when the list is empty, and refreshes the info panel.
        /// </summary>
        private void CallBack_UpdateRongheXinxi(object _eventParam)
	  	{
	  		int id = (int)_eventParam;
	  		if (soilderId_for_xuanzhong == id)
	  		{
                GameObject content = UnityEngine.GameObject.Find("dating_huabu/jiaoselan_UI/Viewport/Content");
                if (content.transform.childCount>0)
                {
                    // Assumes the first card has at least three PlayMakerFSM components: index 0
                    // holds "id" and index 2 drives the selection highlight.
                    PlayMakerFSM[] fsms = content.transform.GetChild(0).GetComponents<PlayMakerFSM>(); 
                    fsms[2].enabled = true;
                    fsms[2].SendEvent("event_xuanzhongka");

                    soilderId_for_xuanzhong=((HutongGames.PlayMaker.FsmInt)fsms[0].FsmVariables.GetVariable("id")).Value;
                    init_xinxiUIData();

                    DatingManager.GetInstance().ShowSoilderInTeam_sel(soilderId_for_xuanzhong);
                }
                else
                {
                    soilderId_for_xuanzhong=0;
                    init_xinxiUIData();
                }
            }
	  	}

	  	void OnDestroy()
	  	{
			// Removes the listener added in Start, so the message center no longer calls into a
			// destroyed component.
			SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.UpdateRongheXinxi, CallBack_UpdateRongheXinxi);

        }

		/// <summary>
		/// Order matters here. pm_shanglan_ui must be cached before the Timer coroutine starts,
		/// because Timer writes to it every second. InitCardList runs before createTeam, whose
		/// return value becomes teamId.
		/// </summary>
		void Start(){

	  		SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener (eGameLogicEventType.UpdateRongheXinxi, CallBack_UpdateRongheXinxi);

			UnityEngine.GameObject go = UnityEngine.GameObject.Find("dating_huabu/");
            go.transform.Find("zhezhao_dating").gameObject.SetActive(true);

            GameObject shanglan = UnityEngine.GameObject.Find("dating_huabu/shanglan_UI");
		    pm_shanglan_ui = shanglan.GetComponent<PlayMakerFSM>();
			
			DatingManager.GetInstance ().InitCardList ();

			teamId = DatingManager.GetInstance().createTeam();
			DatingManager.GetInstance().call_ui_dating_init();

			//刷新玩家头像信息.
			game.player.PlayerManager.GetInstance().updateUI();
		
			StartCoroutine (Timer());

		}

        private bool on_off_open = false;
        private bool on_off_close = false;

	    /// <summary>
	    /// While either flag is set, the matching fade advances one frame. Each fade clears its own
	    /// flag when it finishes or when "huiduzhezhao" is missing.
	    /// </summary>
	    void Update()
	    {

	        if (on_off_open)
	        {
	           
                // Fades alpha from 0 to 75/255 (about 0.294) over 0.25 seconds. The last argument
                // is not read by the fade methods, which always look up "huiduzhezhao" by name.
                ZheZhao_Open(0, 75f, 0.25f, "huiduzhezhao");
            }
	        if (on_off_close)
	        {
                ZheZhao_Close(75f, 0, 0.25f, "huiduzhezhao");
            }

	    }

		/// <summary>
		/// Only raises the flag; the fade itself happens over the following frames in Update.
		/// </summary>
		public void HuiduZheZhao_Open()
		{ 
            on_off_open = true;   
        }

	    public void HuiduZheZhao_Close()
	    {
            on_off_close = true;
        }

        private float timer = 0;
        private float timer_close = 0;
        /// <summary>
        /// Adds the frame time to timer and rounds it to two decimals, then lerps alpha between the
        /// two 0–255 values scaled to 0–1. For example, after 0.10 seconds of 0.25, alpha is 0.4 ×
        /// 75/255 ≈ 0.118. Only the alpha channel changes; RGB is kept.
        /// </summary>
        public void ZheZhao_Open(float _fromValue, float _toValue, float _time, string _renderer)
        {
            if (UnityEngine.GameObject.Find("huiduzhezhao") == null)
            {
                on_off_open = false;
                return;
            }
             
            SpriteRenderer sr = UnityEngine.GameObject.Find("huiduzhezhao").GetComponent<SpriteRenderer>();
            timer += Time.deltaTime;
            timer = (float)Math.Round(timer, 2);
            
            float alpha = Mathf.Lerp(_fromValue / 255f, _toValue / 255f, timer / _time);
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, alpha);
            // Once the elapsed time reaches _time, timer resets to 0 so the next open starts from
            // the beginning. Mathf.Lerp clamps t, so a final frame that overshoots still yields
            // exactly the target alpha.
            if (timer >= _time)
            {
                timer = 0;
                on_off_open = false;
            }
        }

	    /// <summary>
	    /// Mirrors ZheZhao_Open with its own timer_close. When the fade finishes, it broadcasts
	    /// "huiduzhezhaoguan" to all FSMs so they can react to the close.
	    /// </summary>
	    public void ZheZhao_Close(float _fromValue, float _toValue, float _time, string _renderer)
	    {
            if (UnityEngine.GameObject.Find("huiduzhezhao") == null)
            {
                on_off_close = false;
                return;
            }
             
            SpriteRenderer sr = UnityEngine.GameObject.Find("huiduzhezhao").GetComponent<SpriteRenderer>();
            timer_close += Time.deltaTime;
            timer_close = (float)Math.Round(timer_close, 2);
            float alpha = Mathf.Lerp(_fromValue / 255f, _toValue / 255f, timer_close / _time);
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, alpha);
            if (timer_close >= _time)
            {
                timer_close = 0;
                on_off_close = false;
                PlayMakerFSM.BroadcastEvent("huiduzhezhaoguan");
            }
	    }

        PlayMakerFSM pm_shanglan_ui;

        /// <summary>
        /// Ticks once per second for the lifetime of the component. The first tick also requests
        /// the achievement list, guarded by bInit so the request is made once.
        /// </summary>
        IEnumerator Timer() {
			while(true){
				yield return new WaitForSeconds(1);
                if (bInit == false)
                {
                    bInit = true;
                    Singleton<AchievementManager>.Instance.Get_Req_Achieve_List();
                }
				if(PlayerManager.GetInstance().time>0){
					// totalseconds is the current time as seconds since 1970-01-01, measured
					// against the local-time form of that date.
					TimeSpan ts = DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
					long totalseconds = (long)ts.TotalSeconds;
					// Countdown of 10800 seconds (3 hours) from the player's stored time. For
					// example, if time is 1000000 and totalseconds is 1005000, lefttime is 5800,
					// which shows as "1:36:40".
					int lefttime = PlayerManager.GetInstance().time+10800-((int)totalseconds);
					string c = getclock(lefttime);
					HutongGames.PlayMaker.FsmString time_var = (HutongGames.PlayMaker.FsmString)pm_shanglan_ui.FsmVariables.GetVariable("time_val");
                    time_var.Value = c;
					pm_shanglan_ui.SetState("update_time");

					// While the player time is positive and the countdown is at or below zero,
					// this request is sent again on every tick.
					if(lefttime<=0){
						ReqTreasuryaddkeyMessage ReqTreasuryaddkeyMessage = new ReqTreasuryaddkeyMessage();
						ReqTreasuryaddkeyMessage.code=1;
						SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.BAOKU, (short)BaokuDataPool.REQ_TREASURY_ADD_KEY), ReqTreasuryaddkeyMessage);
					}
				}
			}
		}

		/// <summary>
		/// Hours are not padded or wrapped, while minutes and seconds are padded to two digits by
		/// getnum. For example, 3725 gives "1:02:05".
		/// </summary>
		string getclock(int t){
			int h = t/3600;
			string m = getnum((t%3600)/60);
			string s = getnum((t%3600)%60);
			return string.Format("{0}:{1}:{2}",h,m,s);
		}

		string getnum(int t){
			if(t<10){
				return "0"+t;
			}
			return ""+t;
		}

		/**  当回到打开 玩家拥有卡牌界面时 调用 */
		public void init(){
			
			UnityEngine.Debug.Log("dating init()");
			//如果服务器玩家拥有卡牌队伍信息还没有接收到时，前端请求服务器发送队伍信息至前端
			int teams_count = SoilderTeamManager.GetInstance().soilderTeams.Count;
			// An empty team collection means the team data has not arrived yet, so a request for
			// it is posted with an empty message.
			if(teams_count==0){
				Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.SoilderTeamReqPlayerInfo, new gprotocol.cs_empty());
			}

            GameObject content = UnityEngine.GameObject.Find("dating_huabu/jiaoselan_UI/Viewport/Content");
            if (content.transform.childCount > 0)
            {
                PlayMakerFSM[] fsms = content.transform.GetChild(0).GetComponents<PlayMakerFSM>();
                fsms[2].enabled = true;
                fsms[2].SendEvent("event_xuanzhongka");
                soilderId_for_xuanzhong = ((HutongGames.PlayMaker.FsmInt)fsms[0].FsmVariables.GetVariable("id")).Value;
                init_xinxiUIData();

                DatingManager.GetInstance().ShowSoilderInTeam_sel(soilderId_for_xuanzhong);
            }
            else
            {
                soilderId_for_xuanzhong = 0;
                init_xinxiUIData();
            }


            danweiObject = null;
            soilderId_for_team = 0;
            
            soilderId_for_destroy_in_kapai = 0;
            soilderStep_for_team = 0;

        }

		/// <summary>
		/// Starts "zhandoukaishi_zhezhao" on layer 0 at normalized time 1 (its end) with the
		/// Animator float "direction" set to -1. playZhezhao does the same with a caller-chosen
		/// direction.
		/// </summary>
		public void UI_CALL_show_zhezhao (GameObject go) {
			Animator animator = go.GetComponent<Animator>();
			animator.SetFloat("direction", -1);
			animator.Play("zhandoukaishi_zhezhao",0,1);
		}

		public void playZhezhao(GameObject go,int direction){
			Animator animator = go.GetComponent<Animator>();
			animator.SetFloat("direction", direction);
			animator.Play("zhandoukaishi_zhezhao",0,1);
		}

		public void openZhezhao(){
			GameObject go = UnityEngine.GameObject.Find("dating_huabu");
			Transform zhezhao = go.transform.Find("zhezhao_dating");
			playZhezhao(zhezhao.gameObject,1);
		}

		public void resetZhandou(){
			DatingManager.GetInstance().resetZhandou();
		}

        /// <summary>
        /// int.Parse throws on text that is not an integer, so the FSM must pass the numeric map
        /// value as a string.
        /// </summary>
        public void UI_CALL_setNextMap(string map)
        {
	        nextMap = int.Parse(map);
        }

		/// <summary>
		/// A nextMap matching none of the five MapEnum values, including the default 0, does
		/// nothing.
		/// </summary>
		public void UI_CALL_toNextMap(){
			if (nextMap == (int)MapEnum.Zhandou)
			{
				toZhandou();
			}
			else if (nextMap == (int)MapEnum.Baoku) {
				toBaoKu();
			}
			else if (nextMap == (int)MapEnum.CrossRank) {
				toCrossRank();
			}
			else if (nextMap == (int)MapEnum.Mall) {
				toMall();
			}
			else if (nextMap == (int)MapEnum.Fuben_Level) {
				toFubenLevel();
			}
		}

		/// <summary>
		/// Resets the zhandou state in DatingManager before posting the scene change.
		/// </summary>
		public void toZhandou(){
			DatingManager.GetInstance().resetZhandou();
			Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.ScenePreEnter, MapEnum.Zhandou);
		}

		public void toBaoKu(){
			Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.ScenePreEnter, MapEnum.Baoku);
		}

		public void toCrossRank(){
			Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.ScenePreEnter, MapEnum.CrossRank);
		}

		public void toMall(){
			Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.ScenePreEnter, MapEnum.Mall);
		}

		public void toFubenLevel(){
			Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.ScenePreEnter, MapEnum.Fuben_Level);
		}

	    /// <summary>
	    /// Returns true when none of the first five objects tagged "duiwu_&lt;teamId&gt;_danwei"
	    /// has a "wanjia1_jiaose" child, which also covers finding no tagged objects at all. For
	    /// example, with teamId 2 it searches for "duiwu_2_danwei". The solder array has room for
	    /// five entries only.
	    /// </summary>
	    public bool JudgeTeam()
	    {
	        GameObject[] danweiObjects = GameObject.FindGameObjectsWithTag("duiwu_"+teamId+"_danwei");
	        GameObject[] solder=new GameObject[5];
	        for (int i = 0; i < danweiObjects.Length; i++)
	        {
	            if (danweiObjects[i] == null)
	            {
	                return true;
	            }
	            
	            if (danweiObjects[i].transform.Find("wanjia1_jiaose") == null)
	            {

	                solder[i] = null;

	            }
	            else
	            {
                    solder[i] = danweiObjects[i].transform.Find("wanjia1_jiaose").gameObject;
	            }
	            
	        }
	        if (solder[0] == null && solder[1] == null && solder[2] == null && solder[3] == null && solder[4] == null)
	        {
	            return true;
	        }
           
            return false;
	    }

        string newName;

        public void SetName(string name)
	    {
	        newName = name;
	    }

        /// <summary>
        /// Reads the name straight from the input field and overwrites newName before sending the
        /// rename request.
        /// </summary>
        public void toRename()//重命名
        {
            GameObject go = UnityEngine.GameObject.Find("dating_huabu");
            UnityEngine.UI.Text text =go.transform.Find("mingzi_zhiding/wanjiashurulan/mingzishurukuang/Text").gameObject.GetComponent<UnityEngine.UI.Text>();
            newName = text.text;

            ReqPlayerRenameMessage ReqPlayerRenameMessage = new ReqPlayerRenameMessage();
            ReqPlayerRenameMessage.name = newName;
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.PLAYER, (short)PlayerDataPool.REQ_PLAYER_RENAME), ReqPlayerRenameMessage);
        }

	    /// <summary>
	    /// Sends whatever newName holds, set by SetName or by an earlier toRename call.
	    /// </summary>
	    public void toRenameCheck()//重命名查找
	    {
	        ReqPlayerRenameCheckMessage ReqPlayerRenameCheckMessage = new ReqPlayerRenameCheckMessage();
            ReqPlayerRenameCheckMessage.name = newName;
	        SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.PLAYER, (short)PlayerDataPool.REQ_PLAYER_RENAME_CHECK), ReqPlayerRenameCheckMessage);
        }

        /// <summary>
        /// Compares the input text exactly against entries "NAME_1" to "NAME_n", where n is the
        /// dictionary's count; for a count of 3 it checks NAME_1, NAME_2 and NAME_3. The keys must
        /// therefore be numbered contiguously from 1. On a match it sets the button FSM's
        /// "isSensitive_name" to true, shows the localized message in red, stores the text in
        /// PlayerNameCheck and returns. Otherwise it sets the flag to false.
        /// </summary>
        public void SensitiveNameCheck()
        {
            GameObject go = UnityEngine.GameObject.Find("dating_huabu");
            UnityEngine.UI.Text text = go.transform.Find("mingzi_zhiding/wanjiashurulan/mingzishurukuang/Text").gameObject.GetComponent<UnityEngine.UI.Text>();
            GameObject button = go.transform.Find("mingzi_zhiding/wanjiashurulan/queding_anniu").gameObject;
            PlayMakerFSM pm_queding_anniu = button.GetComponent<PlayMakerFSM>();
            HutongGames.PlayMaker.FsmVariables fsmVariables = pm_queding_anniu.FsmVariables;
            HutongGames.PlayMaker.FsmBool value = (HutongGames.PlayMaker.FsmBool)fsmVariables.GetVariable("isSensitive_name");
            for (int i = 0; i < Global.GetInstance().d_sensitivename_infos.Count; i++)
            {
                if (text.text == Global.GetInstance().d_sensitivename_infos["NAME_" + (i + 1)].Sensitive_Name)
                {
                    value.Value = true;
                    UnityEngine.UI.Text name_exits_text = go.transform.Find("mingzi_zhiding/wanjiashurulan/Text_Name_Exists").gameObject.GetComponent<UnityEngine.UI.Text>();
                    name_exits_text.text = Global.GetInstance().getLocalInfo("SENSITIVE_NAME");
                    name_exits_text.color = Color.red;
                    go.transform.Find("mingzi_zhiding/wanjiashurulan/Text_Name_Exists").gameObject.SetActive(true);
                    SingletonMonoBehaviour<PlayerNameCheck>.Instance.temp_name = text.text;
                    return;
                }
            }
            value.Value = false;

        }

        public void setTeamId(int id)
        {
            teamId = id;
        }

	    public int getTeamId()
	    {
	        return teamId;
	    }

		public void setDanweiId(int id){
			danweiId = id;
		}

		/// <summary>
		/// Objects without a parent are ignored, because every later use builds a path from the
		/// parent's name.
		/// </summary>
		public void setDanweiObject(GameObject go){
		    if (go == null || go.transform.parent == null) return;
			danweiObject = go;
		}

        public void setWanjiajiaoseManager(GameObject manager)
        {
            if (manager == null || manager.transform.parent == null) return;
            wanjiajiaose_manager = manager;
        }

        /// <summary>
        /// Reads the card id from the "id" variable of the object's first PlayMakerFSM.
        /// setSoildIdForRonghe and setSoildForXuanzhong read it the same way into their own fields.
        /// </summary>
        public void setSoildIdForTeam(GameObject go){

			if (go == null)
				return;
			PlayMakerFSM[] fsms = go.GetComponents<PlayMakerFSM>();
			HutongGames.PlayMaker.FsmVariables fsmVariables = fsms[0].FsmVariables;
			HutongGames.PlayMaker.FsmInt value = (HutongGames.PlayMaker.FsmInt)fsmVariables.GetVariable("id");
			Debug.Log ("队伍操作的士兵编号:" + value);
			soilderId_for_team = value.Value;
		}

        public void setSoildStepForTeam(int step)
        {
            soilderStep_for_team = step;
        }

        public void setSoildIdForRonghe(GameObject go){

			if (go == null)
				return;
			PlayMakerFSM[] fsms = go.GetComponents<PlayMakerFSM>();
			HutongGames.PlayMaker.FsmVariables fsmVariables = fsms[0].FsmVariables;
			HutongGames.PlayMaker.FsmInt value = (HutongGames.PlayMaker.FsmInt)fsmVariables.GetVariable("id");
			Debug.Log ("融合操作的士兵编号:" + value);
			soilderId_for_ronghe = value.Value;

		}
        public void setSoildForXuanzhong(GameObject go)
        {
			if (go == null)
				return;
			PlayMakerFSM[] fsms = go.GetComponents<PlayMakerFSM>();
			HutongGames.PlayMaker.FsmVariables fsmVariables = fsms[0].FsmVariables;
			HutongGames.PlayMaker.FsmInt value = (HutongGames.PlayMaker.FsmInt)fsmVariables.GetVariable("id");
			Debug.Log ("选中的士兵编号:" + value);
            soilderId_for_xuanzhong = value.Value;

        }

		public void setAllow_createSoilder(bool allow){

			allow_createSoilder = allow;
		}

        /// <summary>
        /// Horizontal scrolling of the card list is re-enabled before the guards, so it happens
        /// even when nothing is placed. Placing a card needs the EnterTeam step, a nonzero
        /// soilderId_for_team and a slot already set through setDanweiObject.
        /// </summary>
        public void createSoilder(){
			UnityEngine.UI.ScrollRect scrollr = card_list_Object.GetComponent<UnityEngine.UI.ScrollRect>();
			scrollr.horizontal = true;

			if (soilderStep_for_team != Step_EnterTeam)
				return;
			if (soilderId_for_team == 0)
				return;

			Debug.Log ("createSoilder teamId=" + teamId + "; soildId=" + soilderId_for_team);
            // Remembered so that hideSoilder, which runs later, hides this card's list entry.
            soilderId_for_destroy_in_kapai = this.soilderId_for_team;
           GameObject danweiObjectLeave = UnityEngine.GameObject.Find("duiwu/" + danweiObject.transform.parent.gameObject.name
                                          + "/" + danweiObject.name + "/wanjia1_jiaose");
            // Substring(6) drops the first six characters of each name. Here the results only go
            // into the log line.
            string team_id = danweiObject.transform.parent.gameObject.name.Substring(6);
            string index_id = danweiObject.name.Substring(6);
            // If the slot is already occupied, the occupant is destroyed and its card is shown in
            // the list again. Any other child of the slot whose FSM "id" matches the occupant is
            // also removed before the new soldier is created.
            if (danweiObjectLeave != null)
            {
                PlayMakerFSM[] fsms = danweiObjectLeave.GetComponents<PlayMakerFSM>();
                FsmVariables fsmVariables = fsms[0].FsmVariables;
                FsmInt value = (FsmInt)fsmVariables.GetVariable("id");
                GameObject.DestroyImmediate(danweiObjectLeave, true);
                
                showSoilderReal(value.ToString());
                foreach (Transform t in danweiObject.transform)
                {
                    PlayMakerFSM playMakerFSM = t.gameObject.GetComponent<PlayMakerFSM>();
                    if (playMakerFSM != null)
                    {
                      FsmVariables fsmVariablesTmp= playMakerFSM.FsmVariables;
                        FsmInt id = (FsmInt) fsmVariablesTmp.GetVariable("id");
                        if (id != null && id.Value == value.Value)
                        {
                            GameObject.DestroyImmediate(t.gameObject, true);
                        }
                    }
                }
               
                Debug.Log("离开队伍；队伍编号：" + team_id + ";下标:" + index_id + ";soilderId:" + value);
            }
            // The new soldier becomes the global "xuanzhongka" object and the selected card, so
            // the info panel then shows it.
            GameObject go = SoilderManager.GetInstance().setSoilder("duiwu/" 
            +danweiObject.transform.parent.gameObject.name
            + "/" + danweiObject.name, this.soilderId_for_team);
            HutongGames.PlayMaker.FsmVariables globalVariables = PlayMakerGlobals.Instance.Variables;
            HutongGames.PlayMaker.FsmGameObject xuanzhongka =
                (HutongGames.PlayMaker.FsmGameObject) globalVariables.GetVariable("xuanzhongka");
            xuanzhongka.Value = go;
            soilderId_for_xuanzhong = soilderId_for_team;
            init_xinxiUIData();
		}
		
		/// <summary>
		/// Uses the id left by createSoilder, then clears it so a second call targets id 0.
		/// </summary>
		public void hideSoilder(){
			if (soilderStep_for_team != Step_EnterTeam)
				return;
			 DatingManager.GetInstance().hideSoilderReal(soilderId_for_destroy_in_kapai+"");
	         soilderId_for_destroy_in_kapai = 0;
		}

		
        public void destroySoilder(){
			DatingManager.GetInstance().DestroyKapai(soilderId_for_destroy_in_kapai+"");
		}
		
        /// <summary>
        /// Re-shows the team card in the list only during the LeaveTeam step.
        /// </summary>
        public void showSoilder(){
			if (soilderStep_for_team != Step_LeaveTeam)
				return;
			showSoilderReal (soilderId_for_team+"");
		}

		/// <summary>
		/// Looks up the list entry by name, so id_val must equal the entry's object name.
		/// soilderId_for_destroy_in_team is updated even when no entry is found.
		/// </summary>
		public void showSoilderReal(string id_val){
            GameObject go = UnityEngine.GameObject.Find("dating_huabu/jiaoselan_UI/Viewport/Content");
			Transform t = go.transform.Find(id_val);
            int id   = soilderId_for_team;
            soilderId_for_destroy_in_team = soilderId_for_team;
          
			if (t == null)
				return;
			GameObject element = t.gameObject;
			PlayMakerFSM[] fsms = element.GetComponents<PlayMakerFSM>();
			foreach(PlayMakerFSM fsm in fsms){
				fsm.enabled = true;
			}
            // The highlight state depends on whether soilderId_for_team, not id_val, is the
            // selected card.
            if (id != soilderId_for_xuanzhong)
            {
                
                Debug.Log("设置为未选中");
                fsms[2].SetState("gaibianyanse3");
            }
            else
            {
                
                Debug.Log("设置为选中");
                fsms[2].SetState("gaibianyanse");
            }
	        element.GetComponent<CanvasGroup>().alpha = 1;
			element.SetActive(true);
            DatingManager.GetInstance ().WhenCardChange(element);
        }

        /// <summary>
        /// Removes the soldier model from the slot only during the LeaveTeam step. A missing model
        /// is silently accepted.
        /// </summary>
        public void destroySoilderInTeam()
        {
			if (soilderStep_for_team != Step_LeaveTeam)
				return;
            //destroy character in team

			Debug.Log ("销毁队伍里的士兵实体 duiwu/" + danweiObject.transform.parent.gameObject.name
                                          + "/" + danweiObject.name + "/wanjia1_jiaose");

			GameObject go = UnityEngine.GameObject.Find("duiwu/" + danweiObject.transform.parent.gameObject.name
                                          + "/" + danweiObject.name+"/wanjia1_jiaose");
			if(go == null){
				return;
			}
			GameObject.DestroyImmediate(go, true);
        }
        //信息界面数据初始化
        public void init_xinxiUIData()
        {
            if (soilderId_for_xuanzhong <= 0)
            {
                return;
            }
            DatingManager.GetInstance().setXinxiUI(this.soilderId_for_xuanzhong);
        }

        //信息界面数据初始化
        public void init_xinxiUIData_ronghe()
        {
            // The three fusion methods need both a selected card and a fusion card, and the two
            // must differ.
            if (soilderId_for_xuanzhong <= 0 || soilderId_for_ronghe <= 0||this.soilderId_for_xuanzhong==this.soilderId_for_ronghe)
            {
                return;
            }
            DatingManager.GetInstance().setJingyanzhiAdd(soilderId_for_xuanzhong, this.soilderId_for_ronghe);
        }

        //信息界面数据初始化
        public void init_xinxiUIData_ronghe_leave()
        {
            if (soilderId_for_xuanzhong <= 0 || soilderId_for_ronghe <= 0 || this.soilderId_for_xuanzhong == this.soilderId_for_ronghe)
            {
                return;
            }
            DatingManager.GetInstance().setJingyanzhiAddFor_leave(soilderId_for_xuanzhong, this.soilderId_for_ronghe);
        }

        //信息界面数据初始化
        public void init_xinxiUIData_ronghe_ensure()
        {
            if (soilderId_for_xuanzhong <= 0 || soilderId_for_ronghe <= 0 || this.soilderId_for_xuanzhong == this.soilderId_for_ronghe)
            {
                return;
            }
            DatingManager.GetInstance().setJingyanzhiAdd_ensure(soilderId_for_xuanzhong, this.soilderId_for_ronghe, teamId);
            // After the fusion is confirmed, the fusion card's list entry is destroyed through
            // destroySoilder. Any "xunika" and "xunika2" objects under dating_huabu are removed,
            // and list scrolling is re-enabled.
            soilderId_for_destroy_in_kapai = soilderId_for_ronghe;
            destroySoilder();

            GameObject dating = UnityEngine.GameObject.Find("dating_huabu");
            Transform t = dating.transform.Find("xunika");
            Transform t1 = dating.transform.Find("xunika2");

            if (t != null)
            {
                UnityEngine.GameObject.DestroyImmediate(t.gameObject, true);
            }
          
            if (t1 != null)
            {
                UnityEngine.GameObject.DestroyImmediate(t1.gameObject, true);
            }

            UnityEngine.UI.ScrollRect scrollr = card_list_Object.GetComponent<UnityEngine.UI.ScrollRect>();
            scrollr.horizontal = true;
        }

        public void setPeiyangGold()
        {
            Debug.Log("设置培养金币和出售金币" + soilderId_for_team);
            DatingManager.GetInstance().setPeiyangGold(soilderId_for_team);
        }

        public void SetGoldBalance()
        {
            HutongGames.PlayMaker.FsmVariables globalVariables = PlayMakerGlobals.Instance.Variables;
            HutongGames.PlayMaker.FsmInt temp = (HutongGames.PlayMaker.FsmInt)globalVariables.GetVariable("gold_balance_world");
            temp.Value = player.PlayerManager.GetInstance().player.money1;
        }

        /// <summary>
        /// Finds the FSM named "xuanzhongxianshi" and moves it to "状态 2" with a pop-up when
        /// DatingManager refuses the card for the current team, or to "tongzhi_enterteam" when it
        /// is allowed. soilderId_for_team must be a key in d_kapai_infos.
        /// </summary>
        public void allowIn(GameObject go)
        {
            
            PlayMakerFSM pmf=null;
            PlayMakerFSM[] fsms = go.GetComponents<PlayMakerFSM>();
            foreach (PlayMakerFSM fsm in fsms)
            {
                if (fsm.FsmName.Equals("xuanzhongxianshi"))
                {
                    pmf = fsm;
                    break;
                }
            }
            CS_Kapai kapai_info = Global.GetInstance().d_kapai_infos[soilderId_for_team + ""];
			if(!DatingManager.GetInstance().isAllowIn(kapai_info, teamId)){
				Singleton<game.UI.pop>.Instance.initRoutishi(UnityEngine.GameObject.Find("dating_huabu").transform, "TOO_MANAY_SOILDER");
                pmf.SetState("状态 2");
                // 士兵太多，提醒界面
            }else{
                pmf.SetState("tongzhi_enterteam");
			}
        }

		/// <summary>
		/// Team and slot numbers come from the text after the first six characters of the parent
		/// and slot names. The slot number is made zero-based, so a slot name ending in "3" becomes
		/// index 2. soilderId_for_team is cleared after either branch.
		/// </summary>
		public void teamInOrOut(bool inOrOut){
            Debug.Log("teamInOrOut danweiObject=" + danweiObject + "; inOrOut=" + inOrOut);
			if (danweiObject != null) {
				GameObject go = UnityEngine.GameObject.Find("duiwu/" + danweiObject.transform.parent.gameObject.name
					+ "/" + danweiObject.name+"/wanjia1_jiaose");

                string team_id = danweiObject.transform.parent.gameObject.name.Substring(6);
                string index_id = danweiObject.name.Substring(6);
                if (inOrOut)
                {
                    Debug.Log("加入队伍" + "；队伍编号：" + teamId + ";下标:" + index_id + ";soilderId:" + soilderId_for_team);
                    DatingManager.GetInstance().inInfoIndex(int.Parse(team_id), int.Parse(index_id) - 1, soilderId_for_team);
                }
                else
                {
                    Debug.Log("离开队伍" + "；队伍编号：" + teamId + ";下标:" + index_id + ";soilderId:" + soilderId_for_team);
                    DatingManager.GetInstance().outInfoIndex(int.Parse(team_id), int.Parse(index_id) - 1);
                }
                this.soilderId_for_team = 0;
			}
            UnityEngine.UI.ScrollRect scrollr = card_list_Object.GetComponent<UnityEngine.UI.ScrollRect>();
            scrollr.horizontal = true;
		}

		/// <summary>
		/// Only acts when a manager was set. It moves to the EnterTeam step and tells the manager's
		/// FSM to go to "destroy_all", then drops the reference so the same manager is not used
		/// twice.
		/// </summary>
		public void exchangeIndexInTeam(){
			Debug.Log ("队伍里顶替逻辑");
			//销毁原有的士兵用于替换的灵灵
			if (wanjiajiaose_manager != null) {
                Debug.Log("队伍里顶替逻辑 leave_team " + wanjiajiaose_manager.transform.parent.gameObject.name);
                soilderStep_for_team = Step_EnterTeam;
				wanjiajiaose_manager.GetComponent<PlayMakerFSM>().SetState("destroy_all");
				wanjiajiaose_manager = null;

			}
        }

        //当队伍封面刷新时调用
        public void refreshTeam(){
			UnityEngine.UI.ScrollRect scrollr = card_list_Object.GetComponent<UnityEngine.UI.ScrollRect>();
			scrollr.horizontal = true;
            DatingManager.GetInstance().refreshTeam(this.teamId);
        }
        //队伍变化
		public void qiehuanTeam(GameObject go){
			Transform ito = go.transform.parent;
			for (int i = 1; i < 4; i++)
            {

            	GameObject teamGo = ito.GetChild(i).gameObject;
                if (teamGo.name.Equals(go.name))
                {
                    Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.SoilderTeamReqUpdateInfo, this.teamId);
					this.setTeamId(i);
                }
                teamGo.SetActive(teamGo.name.Equals(go.name));
            }
			refreshTeam();
		}

		public void back(){
			Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.SoilderTeamReqUpdateInfo, teamId);
		}

        public void jieguSoilder()
        {
            
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.KapaiSellInfo, this.soilderId_for_team);
        }

		/// <summary>
		/// Sets the global "kapaisuliang_bijiao" to true when there are 5 or fewer cards; for
		/// example, 5 gives true and 6 gives false.
		/// </summary>
		public void JudgeCardCount(){
			HutongGames.PlayMaker.FsmVariables globalVariables = PlayMakerGlobals.Instance.Variables;
			HutongGames.PlayMaker.FsmBool value = (HutongGames.PlayMaker.FsmBool)globalVariables.GetVariable("kapaisuliang_bijiao");
			value.Value = Global.GetInstance().d_kapai_infos.Count <= 5 ? true : false;
		}

		/// <summary>
		/// Creates the confirm pop-up under "huabu". If it is found, its OK and cancel buttons are
		/// stored in the first FSM of "jiegu_anniu". Otherwise that FSM is moved to
		/// "creat_ruotishi" and the method returns.
		/// </summary>
		public void CreatRuotishi_Jiegu(){
            Transform ito = UnityEngine.GameObject.Find("huabu").transform;
            Singleton<game.UI.pop>.Instance.initQueren_tishi(ito, "CARDLESS");
            GameObject go = UnityEngine.GameObject.Find("jiegu_anniu");
            PlayMakerFSM[] pmf = go.GetComponents<PlayMakerFSM>();
            HutongGames.PlayMaker.FsmVariables fsmVariables= pmf[0].FsmVariables;
            Transform queren_t = ito.Find("queren_tishi_UI");
            if (queren_t == null)
            {
                pmf[0].SetState("creat_ruotishi");
                return;
            }
            GameObject queren_go = queren_t.gameObject;
			GameObject queding_temp = queren_go.transform.Find("queren/ditu/queding_anniu").gameObject;
			GameObject quxiao_temp = queren_go.transform.Find("queren/ditu/quxiao_anniu").gameObject;
			HutongGames.PlayMaker.FsmGameObject queding_anniu = (HutongGames.PlayMaker.FsmGameObject)fsmVariables.GetVariable("queding_anniu");
			HutongGames.PlayMaker.FsmGameObject quxiao_anniu = (HutongGames.PlayMaker.FsmGameObject)fsmVariables.GetVariable("quxiao_anniu");
            queding_anniu.Value = queding_temp;
            quxiao_anniu.Value = quxiao_temp;

		}

		public void shaixuanKapai(int dalei)
	    {
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.DatingShaixuanKapaiInfo , dalei);
            
        }

	    public void setAllFalse()
	    {
	    }

	    public void setAllTrue()
	    {
	    }

        /** 刷新界面上玩家id 对应profile list PlayerInfo */
        public void SetPlayerIdOnShezhi()
        {
            // Does nothing when the settings object is absent, otherwise it writes "ID:" followed
            // by the player id into the FSM's "player_id".
            if (UnityEngine.GameObject.Find("dating_huabu/shanglan_UI/shezhi") == null)
                return;
            GameObject go = UnityEngine.GameObject.Find("dating_huabu/shanglan_UI/shezhi");
            PlayMakerFSM pm = go.GetComponent<PlayMakerFSM>();
            FsmVariables fsmVariables = pm.FsmVariables;
            FsmString playerId = (FsmString)fsmVariables.GetVariable("player_id");
            playerId.Value = "ID:" + game.player.PlayerManager.GetInstance().player.player_id;
        }
	}
}
