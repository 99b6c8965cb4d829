/*
 * Serializable account entry holding the login account, account name, password, a server key, a
 * session ID and a checked flag.
 */
using System;

namespace Prironor.DataModel.Combine
{
    [Serializable]
    public class CAccount
    {
        public bool IsCheck { get; set; }
        public string Account { get; set; }
        //账号姓名
        public string AccountName { get; set; }

        public string ServerKey { get; set; }

        public int SessionID { get; set; }

        //密码
        public string PassWord { set; get; }
    }
}
