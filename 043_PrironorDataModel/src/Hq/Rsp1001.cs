using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 请求建立链接应答结构
    /// </summary>
    public class Rsp1001
    {
        /// <summary>
        /// 错误号
        /// </summary>
        public uint error_no;
        /// <summary>
        /// 错误信息
        /// </summary>
        public string error_info;
        /// <summary>
        /// 客户端信息
        /// </summary>
        public string user_info;
        /// <summary>
        /// 具有数据权限的财经物理市场组
        /// </summary>
        public List<Rsp1001_1> finance_mic_grp;
        /// <summary>
        /// 行情推送心跳时间间隔（单位：秒）
        /// 客户端连接成功后可利用该参数进行判断是否发生行情接口与服务器的故障
        /// 如果超过此时间间隔，客户端登录成功后没有收到任何服务器推送（包括心跳），则可认为业务代理侧到行情接口侧的连接断开，需要重新登录或者进行告警
        /// </summary>
        public uint heartbeat_interval;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp1001()
        {
            // On success error_info can stay empty; check error_no, not the text.
            this.error_info = "";
            this.user_info = "";
            // This holds the markets the login may see; an empty list means no market data rights
            // came back.
            this.finance_mic_grp=new List<Rsp1001_1>();
        }
    }

    /// <summary>
    /// One market the login has data rights to.
    /// </summary>
    public class Rsp1001_1
    {
        /// <summary>
        /// 某数据权限下具有的财经物理市场
        /// </summary>
        public string finance_mic;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp1001_1()
        {
            // An absent market code reads as an empty string.
            this.finance_mic = "";
        }
    }
}
