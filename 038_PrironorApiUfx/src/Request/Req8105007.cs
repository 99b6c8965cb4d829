/*
 * Carries the parameters of request function 8105007 and writes them into a T2 packer. Callers set
 * the public properties, then call InitParams, which declares thirteen fields on the packer and
 * appends one value per field from the backing fields. The password is sent in encrypted binary
 * form through the computed Pwd property, while the Password string itself is only held on the
 * object. RequestID is kept on the object but is not among the packed fields, and FunctionID is a
 * fixed value that callers read rather than set.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 实时委托
    /// </summary>
    public class Req8105007 : IApiReq
    {
        #region IApiReq 成员

        /// <summary>
        /// Backing store for RequestID; InitParams never reads it, so changing it has no effect on
        /// the packed message.
        /// </summary>
        int _RequestID;
        /// <summary>
        /// 响应编号
        /// </summary>
        public int RequestID
        {
            get { return _RequestID; }
            set { _RequestID = value; }
        }

        int _OpBranchNo;
        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo
        {
            get { return _OpBranchNo; }
            set { _OpBranchNo = value; }
        }

        char _OpEntrustWay;
        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay
        {
            get { return _OpEntrustWay; }
            set { _OpEntrustWay = value; }
        }

        string _OpStation;
        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation
        {
            get { return _OpStation; }
            set { _OpStation = value; }
        }

        string _OperatorNo;
        /// <summary>
        /// 操作员代码
        /// </summary>
        public string OperatorNo
        {
            get { return _OperatorNo; }
            set { _OperatorNo = value; }
        }

        string _Password;
        /// <summary>
        /// 操作员密码
        /// </summary>
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        /// <summary>
        /// 操作员密码[二进制]
        /// </summary>
        public byte[] Pwd
        {
            // No bytes are cached: every read converts the current Password through
            // Tool.PwdString2Byte and then encrypts the result with Crypto.EncodeExCSharp, so
            // setting Password after an earlier read still changes what InitParams sends.
            get { return Crypto.EncodeExCSharp(Ufx.Extend.Tool.PwdString2Byte(Password)); }
        }

        char _PasswordType;
        /// <summary>
        /// 密码类别
        /// </summary>
        public char PasswordType
        {
            get { return _PasswordType; }
            set { _PasswordType = value; }
        }

        string _UserToken;
        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken
        {
            get { return _UserToken; }
            set { _UserToken = value; }
        }

        string _ExchangeType;
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeType
        {
            get { return _ExchangeType; }
            set { _ExchangeType = value; }
        }

        string _FutuCode;
        /// <summary>
        /// 合约代码
        /// </summary>
        public string FutuCode
        {
            get { return _FutuCode; }
            set { _FutuCode = value; }
        }

        string _SecondCode;
        /// <summary>
        /// 副合约
        /// </summary>
        public string SecondCode
        {
            get { return _SecondCode; }
            set { _SecondCode = value; }
        }

        string _ArbitCode;
        /// <summary>
        /// 套利合约
        /// </summary>
        public string ArbitCode
        {
            get { return _ArbitCode; }
            set { _ArbitCode = value; }
        }

        int _RequestNum;
        /// <summary>
        /// 请求条数
        /// </summary>
        public int RequestNum
        {
            get { return _RequestNum; }
            set { _RequestNum = value; }
        }

        string _PositionStr;
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr
        {
            get { return _PositionStr; }
            set { _PositionStr = value; }
        }

        public int FunctionID
        {
            // Fixed function number for this request type; it has no setter, so every instance
            // reports the same value.
            get { return 8105007; }
        }


        /// <summary>
        /// All properties should be set before this call, since each value is read from its backing
        /// field at the moment it is added to the packer.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {

            // Fields are declared first and values appended afterwards in the same sequence;
            // adding, removing or reordering a field here needs the matching change among the
            // AddValue calls below, or values would line up with the wrong field names.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("second_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("Arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values come straight from the backing fields with no defaulting, so an unset string
            // property is passed as null and an unset int or char as its zero default.
            packer.AddValue(_OpBranchNo);
            packer.AddValue(_OpEntrustWay);
            packer.AddValue(_OpStation);
            packer.AddValue(_OperatorNo);
            // The encrypted byte form of the password is sent, matching the TYPE_RAW declaration
            // for password, rather than the plain Password string.
            packer.AddValue(Pwd);
            packer.AddValue(_PasswordType);
            packer.AddValue(_UserToken);
            packer.AddValue(_ExchangeType);
            packer.AddValue(_FutuCode);
            packer.AddValue(_SecondCode);
            packer.AddValue(_ArbitCode);
            // RequestNum and PositionStr are appended last, matching the final two field
            // declarations above.
            packer.AddValue(_RequestNum);
            packer.AddValue(_PositionStr);
        }

        #endregion
    }
}
