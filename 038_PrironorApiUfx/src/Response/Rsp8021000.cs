/*
 * Carries one reply record of five values: EnOperatorNo, ModelCode, ModelName, PowerType and
 * Remark. Parser copies these from an IT2UnPacker using keys looked up in StringTable by index,
 * and leaves RequestID, ErrorNo and ErrorInfo alone. Strings start as "" and PowerType starts as a
 * space, the same fallbacks passed to the getters, so no property starts out null.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8021000 : IApiRsp
    {
        /// <summary>
        /// RequestID starts at 9999 and Parser does not set it. It holds any other value only after
        /// a caller assigns it.
        /// </summary>
        private int requestId = 9999;
        private int errorNo;
        private string errorInfo = "";
        private string enOperatorNo = "";
        private string modelCode = "";
        private string modelName = "";
        private char powerType = ' ';
        private string remark = "";

        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return requestId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                requestId = value;
            }
        }
        /// <summary>
        /// 错误代号
        /// </summary>
        public int ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return errorNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                errorNo = value;
            }
        }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return errorInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                errorInfo = value;
            }
        }
        /// <summary>
        /// 加密操作员代码
        /// </summary>
        public string EnOperatorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return enOperatorNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                enOperatorNo = value;
            }
        }
        /// <summary>
        /// 模块参数代码
        /// </summary>
        public string ModelCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return modelCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                modelCode = value;
            }
        }
        /// <summary>
        /// 模块参数名称
        /// </summary>
        public string ModelName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return modelName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                modelName = value;
            }
        }
        /// <summary>
        /// 权限类型
        /// </summary>
        public char PowerType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return powerType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                powerType = value;
            }
        }
        /// <summary>
        /// 备注说明
        /// </summary>
        public string Remark
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return remark;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                remark = value;
            }
        }

        /// <summary>
        /// Each of the five reads passes a fallback to its getter and stores the result through the
        /// property. Nothing is validated or converted, so an empty ModelCode or a space in
        /// PowerType arrives unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            EnOperatorNo = unPacker.GetStr(StringTable.Get(19998), "");
            // ModelCode is read with the same StringTable index (19934) as in Rsp8021001, so both
            // classes take this value from the same key.
            ModelCode = unPacker.GetStr(StringTable.Get(19934), "");
            ModelName = unPacker.GetStr(StringTable.Get(20030), "");
            // PowerType is the only char read here, and its ' ' fallback matches powerType's
            // initial value.
            PowerType = unPacker.GetChar(StringTable.Get(19974), ' ');
            Remark = unPacker.GetStr(StringTable.Get(11062), "");
        }
    }
}
