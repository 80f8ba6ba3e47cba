/*
 * Command ids for the LOGIN module, and LOGIN_SUCC, the reply code that means success.
 */
namespace game.login
{
    class LoginDataPool
    {
        //------------------------ requriest
        public static int REQ_LOGIN = 1;

        //------------------------ response
        public static int RES_LOGIN = 501;

        public static int LOGIN_SUCC = 1; /** 登录成功, 其他为失败 */
    }
}
