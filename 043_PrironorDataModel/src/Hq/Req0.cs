using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 通用报文头结构
    /// </summary>
    public class Req0
    {
        /// <summary>
        /// 业务代理端快照数据业务序号
        /// </summary>
        public uint busi_no;
        /// <summary>
        /// 产品号
        /// </summary>
        public uint function_prod_code;
        /// <summary>
        /// 通讯包类型
        /// </summary>
        public uint packet_type;
        /// <summary>
        /// 产品代码
        /// </summary>
        public string session_prod_code;
        /// <summary>
        /// 错误号
        /// </summary>
        public uint error_no;
        /// <summary>
        /// 错误信息
        /// </summary>
        public string error_info;
        /// <summary>
        /// 用户关键字
        /// </summary>
        public string user_key;
        /// <summary>
        /// 发送端信息
        /// </summary>
        public string send_info_array;
        /// <summary>
        /// 控制时间戳
        /// </summary>
        public string timestamp_array;
        /// <summary>
        /// 消息批次号
        /// </summary>
        public uint msg_batch_no;
        /// <summary>
        /// 同步序号
        /// </summary>
        public uint sync_no;
        /// <summary>
        /// The serial info follows sync_no in the header and starts empty like the other header
        /// strings.
        /// </summary>
        public string serial_info;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req0()
        {
            // All header strings start empty, so a header with only some fields set never holds
            // null.
            this.session_prod_code = "";
            this.error_info = "";
            this.user_key = "";
            this.send_info_array = "";
            this.timestamp_array = "";
            this.serial_info = "";
        }
    }
}
