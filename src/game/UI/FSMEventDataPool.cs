/*
 * Shared names of PlayMaker events used by the UI. It also holds CHECK_STATUS_TIME, which
 * ServerStatusUI writes into each FSM's StatusTime float.
 */
namespace game.UI
{
    class FSMEventDataPool
    {
       
        public static int CHECK_STATUS_TIME = 20;
        public static string EVENT_CALL_UI_CHECK_STATUS = "UI_CHECK_STATUS";
        public static string EVENT_CALL_UI_CHANGE_STATUS = "UI_CHANGE_STATUS";



        public static string EVENT_CALL_UI_REQUEST_TO_ZHANDOU = "UI_REQUEST_TO_ZHANDOU";

        //初始化当前的界面
        public static string EVENT_CALL_UI_INIT = "chushihua";

        public static string EVENT_CALL_UI_OPEN_JIESUAN = "jiesuan_tanchu";
    }
}
