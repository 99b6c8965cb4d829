/*
 * Holds the parameters for one request with the fixed function number 339852 and writes them into
 * a packer supplied by the caller. InitParams first declares 22 typed fields by numeric id, then
 * adds 22 values in the same order, so each value lands in the field at the same position. The
 * password is never packed as text: the Pwd property converts it to bytes each time it is read,
 * and that byte array fills the one raw-typed field. RequestID is kept on the object but is not
 * written by InitParams.
 */
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 期货委托查询 
    /// </summary>
    public class Req339852 : T2Conn.IApiReq
    {
        /// <summary>
        /// [RequestID]: 业务请求 ID
        /// </summary>
        public int RequestID
        {
            // Not passed to the packer by InitParams.
            get;
            set;
        }

        /// <summary>
        /// [UserToken]: 用户令牌
        /// </summary>
        public string UserToken
        {
            // First value packed, so it fills the first declared field, 8502 (TYPE_STRING).
            get;
            set;
        }

        /// <summary>
        /// [OpBranchNo]: 操作分支机构
        /// </summary>
        public int OpBranchNo
        {
            get;
            set;
        }

        /// <summary>
        /// [OpEntrustWay]: 委托方式
        /// </summary>
        public char OpEntrustWay
        {
            get;
            set;
        }

        /// <summary>
        /// [OpStation]: 操作站点
        /// </summary>
        public string OpStation
        {
            get;
            set;
        }

        /// <summary>
        /// [BranchNo]: 分支机构
        /// </summary>
        public int BranchNo
        {
            get;
            set;
        }

        /// <summary>
        /// [ClientId]: 客户代码
        /// </summary>
        public string ClientId
        {
            get;
            set;
        }

        /// <summary>
        /// [FundAccount]: 资金账号
        /// </summary>
        public string FundAccount
        {
            get;
            set;
        }

        /// <summary>
        /// [Password]: 密码
        /// </summary>
        public string Password
        {
            // Holds the plain password; InitParams packs only the converted bytes from Pwd, never
            // this string.
            get;
            set;
        }

        /// <summary>
        /// [FutuExchType]: 交易市场
        /// </summary>
        public string FutuExchType
        {
            get;
            set;
        }

        /// <summary>
        /// [FuturesAccount]: 期货资金账号
        /// </summary>
        public string FuturesAccount
        {
            get;
            set;
        }

        /// <summary>
        /// [FutuCode]: 期货代码
        /// </summary>
        public string FutuCode
        {
            get;
            set;
        }

        /// <summary>
        /// [BeginDate]: 开始日期
        /// </summary>
        public int BeginDate
        {
            // Packed as TYPE_INT into field 23858, so the date travels as a plain integer.
            get;
            set;
        }

        /// <summary>
        /// [EndDate]: 截至日期
        /// </summary>
        public int EndDate
        {
            get;
            set;
        }

        /// <summary>
        /// [EnEntrustStatus]: 委托状态
        /// </summary>
        public string EnEntrustStatus
        {
            get;
            set;
        }

        /// <summary>
        /// [QueryDirection]: 查询方向
        /// </summary>
        public char QueryDirection
        {
            get;
            set;
        }

        /// <summary>
        /// [SortDirection]: 排序方向
        /// </summary>
        public char SortDirection
        {
            get;
            set;
        }

        /// <summary>
        /// [BatchNo]: 委托批号
        /// </summary>
        public int BatchNo
        {
            get;
            set;
        }

        /// <summary>
        /// [EntrustNo]: 委托号
        /// </summary>
        public int EntrustNo
        {
            get;
            set;
        }

        /// <summary>
        /// [EntrustType]: 委托类别
        /// </summary>
        public char EntrustType
        {
            get;
            set;
        }

        /// <summary>
        /// [RequestNum]: 请求条数
        /// </summary>
        public int RequestNum
        {
            // Packed as TYPE_INT into field 23956, the twentieth field.
            get;
            set;
        }

        /// <summary>
        /// [PositionStr]: 定位串
        /// </summary>
        public string PositionStr
        {
            // Packed as TYPE_STRING into field 5758, the twenty-first field.
            get;
            set;
        }

        /// <summary>
        /// [FutuProductType]: 期权标识
        /// </summary>
        public char FutuProductType
        {
            get;
            set;
        }

        /// <summary>
        /// Fixed for this request type and independent of any property value.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 339852;
            }
        }

        /// <summary>
        /// Has no backing field, so it is recomputed on every read and reflects the current
        /// Password.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Converts Password to bytes with PwdString2Byte, then passes those bytes through
                // EncodeExCSharp; the result is what gets packed.
                return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password));
            }
        }

        public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
        {
            // Every field is declared before any value is added, and fields and values pair by
            // position alone, so both lists must keep the same order and length; moving or adding
            // a line in only one list shifts every later value into the wrong field and type.
            packer.AddField(8502, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(23780, Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(18858, Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(11078, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(906, Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(9286, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(928, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The only TYPE_RAW field; it sits eighth to match the eighth value, the byte array
            // from Pwd.
            packer.AddField(23838, Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(5820, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(10602, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(3234, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(23858, Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(23882, Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(24044, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(25174, Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(23982, Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(1492, Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(1262, Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            // Nineteenth field, TYPE_CHAR, filled by EntrustType.
            packer.AddField(1542, Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(23956, Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(5758, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(5852, Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // Values follow the field order above: for example, the third value, OpEntrustWay (a
            // char), goes into the third field, 18858, declared TYPE_CHAR, and the fifth, BranchNo
            // (an int), goes into 906, declared TYPE_INT.
            packer.AddValue(UserToken);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Reading Pwd here runs the password conversion at packing time, so a Password set
            // after this call is not packed.
            packer.AddValue(Pwd);
            packer.AddValue(FutuExchType);
            packer.AddValue(FuturesAccount);
            packer.AddValue(FutuCode);
            packer.AddValue(BeginDate);
            packer.AddValue(EndDate);
            packer.AddValue(EnEntrustStatus);
            // QueryDirection and SortDirection fill the two TYPE_CHAR fields 25174 and 23982, in
            // that order.
            packer.AddValue(QueryDirection);
            packer.AddValue(SortDirection);
            packer.AddValue(BatchNo);
            packer.AddValue(EntrustNo);
            packer.AddValue(EntrustType);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
            // Twenty-second and last value, matching the last declared field, 5852 (TYPE_CHAR),
            // which keeps the value count equal to the field count.
            packer.AddValue(FutuProductType);
        }
    }
}
