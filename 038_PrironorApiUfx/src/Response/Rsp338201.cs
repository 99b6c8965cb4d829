/*
 * Holds one reply to the query for the largest order quantity allowed at a quote. Parser reads
 * error_no, error_info, enable_amount and max_entrust_amount from an IT2UnPacker by name, with 0
 * or an empty string as the second argument. RequestID is left for code outside Parser to set.
 * Each property is a plain get/set wrapper over its private field.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using System;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{

    /// <summary>
    /// 获取某行情最大可委托量
    /// </summary>
    public class Rsp338201:IApiRsp
    {
		//----------------------------------------------------------------------
		//来自<IApiRsp>的成员
		//----------------------------------------------------------------------

        // 请求编号
        int _requestID;
        /// <summary>
        /// Parser does not assign this, so it stays 0 from construction until a caller sets it.
        /// </summary>
        public int RequestID { 
			get { return _requestID; }
			set { _requestID = value; } 
		}

		//----------------------------------------------------------------------
		//来自<IApiBizMsg>的成员
		//----------------------------------------------------------------------

        // 错误代码
        int _errorNo;
        /// <summary>
        /// Filled from error_no with GetInt, with 0 as the second argument.
        /// </summary>
        public int ErrorNo { 
			get { return _errorNo; }
			set { _errorNo = value; } 
		}

        // 错误信息
        String _errorInfo;
        /// <summary>
        /// Filled from error_info with GetStr, with an empty string as the second argument.
        /// </summary>
        public String ErrorInfo { 
			get { return _errorInfo; }
			set { _errorInfo = value; } 
		}

		//----------------------------------------------------------------------
		//应答字段
		//----------------------------------------------------------------------

        // 最大可委托量
        int _maxEntrustAmount;
        /// <summary>
        /// Read as int from max_entrust_amount after enable_amount; the two are stored separately,
        /// and nothing here checks how they compare.
        /// </summary>
        public int MaxEntrustAmount { 
			get { return _maxEntrustAmount; }
			set { _maxEntrustAmount = value; } 
		}

        // 可委托量
        int _enableAmount;
        /// <summary>
        /// Parser reads enable_amount first among the answer fields, with 0 as the second argument.
        /// </summary>
        public int EnableAmount { 
			get { return _enableAmount; }
			set { _enableAmount = value; } 
		}

        /// <summary>
		/// 解析数据
		/// </summary>
		/// <param name="unPacker"></param>
		/// <param name="t2"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker,IT2DataHandler t2=null)
		{
			 // 错误代码
			 ErrorNo = unPacker.GetInt("error_no",0);
			 // 错误信息
			 ErrorInfo = unPacker.GetStr("error_info","");
			 // Ｖ可委托量
			 EnableAmount = unPacker.GetInt("enable_amount",0);
			 // 最大可委托量
			 MaxEntrustAmount = unPacker.GetInt("max_entrust_amount",0);
        }

    }

}
