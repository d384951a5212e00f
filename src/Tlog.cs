/*
 * Holds user-entered text for login, registration, binding, recovery, top-up and account purchase
 * as static strings, so any code can read or overwrite them and values persist process-wide. Each
 * starts empty.
 */
namespace allanor
{
    public class Tlog
    {
        /// <summary>
        /// Instances carry no state of their own: all fields are static and shared.
        /// </summary>
        public Tlog()
        {
        }

        //登录
        public static string usr = "";
        public static string pas = "";

        //注册
        public static string zc_user = "";
        public static string zc_pas = "";
        public static string zc_pas_queren = "";

        //绑定
        public static string bd_user = "";
        public static string bd_pas = "";
        public static string bd_ma = "";
        public static string bd_newma = "";

        //找回
        public static string zc_qq = "";

        //充值
        public static string cz_user = "";
        public static string cz_key = "";

        //购买账号
        public static string gm_user = "";
        public static string gm_pas = "";
        public static string gm_newpas = "";
        public static string gm_quepas = "";

    }
}
