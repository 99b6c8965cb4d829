using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary> 极速UI下V3版本 请求 出入金账户用户口令更改 </summary> 
    public class SpeedReqUserPasswordUpdateField : IRequest 
    {
        /* 新密码      */
        public string NewPassword
        { get; set; }

        /* 密码      */
        public string Password
        { get; set; }

        /* 口令类型      */
        public char PasswordType
        { get; set; }

        /* RequestID  */
        public int RequestID
        { get; set; }


    }
}
