using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 请求修改请求权限结构
    /// </summary>
    public class Rsp1010
    {
        /// <summary>
        /// 加密串
        /// </summary>
        public string auth_string;
        /// <summary>
        /// 有权限的财经物理市场
        /// </summary>
        public List<Rsp1010_1> finance_mic_grp;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp1010()
        {
            // The auth string returned may be empty; the granted markets are in finance_mic_grp.
            this.auth_string = "";
            this.finance_mic_grp=new List<Rsp1010_1>();
        }
    }

    /// <summary>
    /// 有权限的财经物理市场
    /// </summary>
    public class Rsp1010_1
    {
        /// <summary>
        /// 行情市场
        /// </summary>
        public string finance_mic;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp1010_1()
        {
            // An absent market code reads as an empty string.
            this.finance_mic = "";
        }
    }
}
