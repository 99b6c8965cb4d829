/*
 * Pairs a response type with the handler for pushes of that type. GetNewObj creates a fresh
 * instance of the type on each call, for a caller to fill and pass to OnPushAction. A failed
 * creation is logged and returned as null.
 */
using System;

namespace Prironor.Api.Ufx.T2Conn
{
    /// <summary>
    /// 推送订阅者
    /// </summary>
    public class SubscriberInfo
    {

        /// <summary>
        /// 类型
        /// </summary>
        private Type _csType;


        public SubscriberInfo(Type type, Action<IApiRsp> ac)
        {
            OnPushAction = ac;
            this._csType = type;
        }

        /// <summary>
        /// 获取一个新写对象 如果创建失败 返回Null
        /// </summary>
        /// <returns></returns>
        public IApiRsp GetNewObj()
        {
            IApiRsp irsp = null;
            try
            {
                // CreateInstance needs a public parameterless constructor, and the cast throws if
                // the type does not implement IApiRsp. Both failures are caught below, so callers
                // must handle a null result.
                irsp = (IApiRsp)Activator.CreateInstance(_csType);
            }
            catch (Exception ex)
            {
                Prironor.Log.NLogger.LogSysError(ex, "检查推送注册、实体对象名称是否正确");
                irsp = null;
            }
            return irsp;
        }

        /// <summary>
        /// 业务处理
        /// </summary>
        public Action<IApiRsp> OnPushAction;
    }
}
