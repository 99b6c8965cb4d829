/*
 * Holds one connection's state as public fields: user, API session object, system effect, API
 * status and message.
 */
namespace Prironor.DataModel.Common

{
    public class ConnectStatus

    {

        public UserBase User;



        /// <summary>

        /// 当前会话 0：服务编程API 1：策略编程API LoginApi

        /// </summary>

        public object api;



        public ConstDefine.SystemEffect SysEffect;



        public ApiStatus ApiStatus;



        public string Message;

    }

}
