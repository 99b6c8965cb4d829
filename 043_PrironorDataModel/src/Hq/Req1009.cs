/*
 * Carries a request with a list of market entries and an auth string. The constructor sets both to
 * empty values, so code that fills the request can add entries and read the string without first
 * checking for null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 请求修改请求权限结构
    /// </summary>
    public class Req1009
    {
        /// <summary>
        /// 财经物理市场
        /// </summary>
        public List<Req1009_1> finance_mic_grp;
        /// <summary>
        /// 加密串，用于使用较高的权限
        /// </summary>
        public string auth_string;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req1009()
        {
            this.auth_string = "";
            this.finance_mic_grp=new List<Req1009_1>();
        }
    }

    /// <summary>
    /// One entry of finance_mic_grp, holding a single market code string that starts out empty.
    /// </summary>
    public class Req1009_1
    {
        /// <summary>
        /// 行情市场
        /// </summary>
        public string finance_mic;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req1009_1()
        {
            this.finance_mic = "";
        }
    }
}
