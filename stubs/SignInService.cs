// Stand-in for the vendor's sign-in service, which is not part of this source and whose address
// the code does not name. It always refuses, so nobody becomes a member through it.
namespace allanor
{
    internal static class SignInService
    {
        public static string Login(string account, string password)
        {
            return "登录失败：账号或密码错误，或登录服务不可用。";
        }
    }
}
