/*
 * Holds the local player data and shows it in the lobby through PlayMaker variables and uGUI Text.
 * PlayerController calls updateData, updateCurTeamID and updateUI when a snapshot arrives.
 * updateUI opens the rename dialog while a rename is allowed, and checkname and updatename report
 * the server's rename replies inside that dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using HutongGames.PlayMaker;
using gprotocol;
using game.scene;


namespace game.player
{
    /// <summary>
    /// Plain lazy singleton, not a Unity object; player stays null until the first updateData call,
    /// and updateUI, updatename and the lobby display need it set.
    /// </summary>
    class PlayerManager
    {
        private static PlayerManager instance;

        /// <summary>
        /// 玩家
        /// </summary>
        public Player player;

        /// <summary>
        /// 当前编队ID
        /// </summary>
        public int cur_teamID;

        /// <summary>
        /// Set from player.now on each lobby refresh; the cast to int keeps only the integer part.
        /// </summary>
        public int time;

        public static PlayerManager GetInstance()
        {
            if (instance == null)
            {
                instance = new PlayerManager();
            }
            return instance;
        }

        /// <summary>
        /// 更新玩家数据
        /// </summary>
        /// <param name="player"></param>
        public void updateData(Player player)
        {
            this.player = player;
        }

        public void updateCurTeamID(int team_id)
        {
            this.cur_teamID = team_id;
        }
        
        /// <summary>
        /// Only works in the lobby scene while dating_huabu/shanglan_UI exists; in any other scene,
        /// or without FSM variables, it returns without changes.
        /// </summary>
        public void updateUI()
        {
            if (Global.GetInstance().loadName != SceneDataPool.DATING)
            {
                return;
            }
            GameObject gameObject = GameObject.Find("dating_huabu/shanglan_UI");
            if (gameObject == null)
            {
                return;
            }
            PlayMakerFSM pm = gameObject.GetComponent<PlayMakerFSM>();
            FsmVariables fsmVariables = pm.FsmVariables;
            if (fsmVariables == null)
            {
                return;
            }
            FsmString money1_val = (FsmString)fsmVariables.GetVariable("money1_val");
            money1_val.Value = this.player.money1.ToString();
            FsmString money2_val = (FsmString)fsmVariables.GetVariable("money2_val");
            money2_val.Value = this.player.money2.ToString();
            FsmString bonus_points = (FsmString)fsmVariables.GetVariable("bonus_points");
            bonus_points.Value = this.player.bonus_points.ToString();
            FsmString jinkudengji_val = (FsmString)fsmVariables.GetVariable("jinkudengji_val");
            // Treasury level is shown with a prefix: level 3 gives "Lv-3".
            jinkudengji_val.Value = "Lv-" + this.player.treasuryLevel.ToString();
            FsmString name_val = (FsmString)fsmVariables.GetVariable("name_val");
            name_val.Value = this.player.name;
            FsmString rank_val = (FsmString)fsmVariables.GetVariable("rank_val");
            int rank = this.player.rank;
            string ranknum = rank.ToString();
            // A rank of -1 is shown as the localized NOT_INTO_RANKINKS text instead of a number.
            if (rank == -1)
            {
                ranknum = Global.GetInstance().getLocalInfo("NOT_INTO_RANKINKS");
            }
            rank_val.Value = ranknum;
            FsmString keynum_val = (FsmString)fsmVariables.GetVariable("keynum_val");
            keynum_val.Value = this.player.keyNum.ToString();
            // Sent after every variable is written, so the FSM refreshes with the complete set.
            pm.SendEvent("Global_Update_money");
            time = (int)player.now;

            // A player still allowed to rename gets the rename dialog on every lobby refresh,
            // until the flag changes.
            if (player.is_rename == PlayerDataPool.CAN_RENAME)
            {
                show_rename_ui();
            }
        }
       
        // 创建 重编名UI
        public void show_rename_ui()
        {
            //创建 重编名UI
            if (GameObject.Find("mingzi_zhiding") == null)
            {
                // Guarded by the Find above, so repeated refreshes create at most one dialog.
                GameObject main = GameObject.Find("dating_huabu");

                Transform parent = main.transform;

                GameObject ui_rename = GameObject.Instantiate(LoadResourcesUtils.GetInstance().loadAssetBundlesUI("mingzi_zhiding"));
                ui_rename.transform.parent = parent;

                ui_rename.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                ui_rename.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                // The instance is renamed to its prefab name so the Find checks here and the
                // mingzi_zhiding paths in checkname and updatename match it.
                ui_rename.name = "mingzi_zhiding";
                
                Text text_name_exists = ui_rename.transform.Find("wanjiashurulan/Text_Name_Exists").gameObject.GetComponent<Text>();
                // Any earlier check message is cleared when the dialog opens.
                text_name_exists.text = string.Empty;
            }
        }

        // 重编名 校验返回
        public void checkname(int code)
        {
            // Needs the rename dialog under dating_huabu; code CAN_RENAME (0) shows green approval
            // text, and any other code shows red refusal text.
            GameObject main = GameObject.Find("dating_huabu");
            Text text_name_exists = main.transform.Find("mingzi_zhiding/wanjiashurulan/Text_Name_Exists").gameObject.GetComponent<Text>();
            if (code == PlayerDataPool.CAN_RENAME)
            {
                text_name_exists.text = Global.GetInstance().getLocalInfo("CAN_RENAME");
                text_name_exists.color = Color.green;
            }
            else
            {
                
                text_name_exists.text = Global.GetInstance().getLocalInfo("CANNOT_RENAME");
                text_name_exists.color = Color.red;
            }
        }

        /// <summary>
        /// 重编名 返回
        /// </summary>
        /// <param name="code"></param>
        public void updatename(int code, string name)
        {
            // On success, the name is stored locally and the dialog is closed. On failure, the
            // refusal is shown and the typed text is kept.
            GameObject main = GameObject.Find("dating_huabu");
            Text text_name_exists = main.transform.Find("mingzi_zhiding/wanjiashurulan/Text_Name_Exists").gameObject.GetComponent<Text>();
            Text text = main.transform.Find("mingzi_zhiding/wanjiashurulan/mingzishurukuang/Text").GetComponent<Text>();

            if (code == PlayerDataPool.CAN_RENAME)
            {
                player.name = name;
                // The flag is cleared before updateUI so the refresh does not open the rename
                // dialog again.
                player.is_rename = PlayerDataPool.CANNOT_RENAME;

                updateUI();

                //关闭 重编名UI
                GameObject gameObject = main.transform.Find("mingzi_zhiding").gameObject;
                PlayMakerFSM[] pms = gameObject.GetComponents<PlayMakerFSM>();
                PlayMakerFSM pm = null;
                // Only the FSM named kongzhi can close the dialog; without it the dialog stays
                // open.
                foreach (PlayMakerFSM temp in pms)
                {
                    if (temp.FsmName == "kongzhi")
                    {
                        pm = temp;
                    }
                }
                if (pm != null)
                {
                    pm.SendEvent("guanbi");
                }
            }
            else
            {
                text_name_exists.text = Global.GetInstance().getLocalInfo("CANNOT_RENAME");
                text_name_exists.color = Color.red;
                
                main.transform.Find("mingzi_zhiding/wanjiashurulan/Text_Name_Exists").gameObject.SetActive(true);

                // The text the player typed is passed to PlayerNameCheck's temp_name.
                SingletonMonoBehaviour<PlayerNameCheck>.Instance.temp_name = text.text;
            }
        }

    }
}
