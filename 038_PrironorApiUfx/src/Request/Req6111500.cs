/*
 * Builds the request for function number 6111500. Callers set the public properties, and
 * InitParams then writes twelve typed field definitions into an IT2Packer, followed by the twelve
 * values in the same order. Most properties are plain get/set wrappers over private fields. Pwd is
 * the exception: it is computed from Password on every read, and FunctionID is a constant.
 * InitParams reads the properties at the moment it runs, so they must be set before it is called.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Implements IApiReq. Its state is one private field per settable property, and only
    /// InitParams moves that state into a packer.
    /// </summary>
    public class Req6111500 : IApiReq
    {
        #region 接口开发者可修改区域(基本上是建议开发者修改的区域)

        /// <summary>
        /// 成员函数: InitParams 
        /// 说明：请根据具体的通信函数所需的参数进行填充
        /// 入参：IT2Packer, IT2DataHandler 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The field layout is declared first, and the AddValue calls below must follow in the
            // same order with matching types. For example, the sixth field is declared TYPE_RAW
            // and receives the byte array from Pwd, while the others receive int, char or string
            // values. Adding or reordering a field here needs the same change in the value list,
            // or values land in the wrong fields.
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3198), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2106), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2544), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Values fill the declared fields by position: the first value goes to the first
            // field, and so on through the twelfth, PositionStr. Every settable property except
            // RequestID is read here, and Password is read only indirectly through Pwd.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            // The encoded bytes are packed, not the Password string, which matches the raw type
            // declared for this slot.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken); 
            packer.AddValue(PtinvestAccount);
            packer.AddValue(TradeUnit);
            packer.AddValue(MoneyType);
            packer.AddValue(RequestNum);    //处理的合同数
            packer.AddValue(PositionStr);    //持仓头寸

        }

        #endregion

        #region 接口开发者除特殊情况外，请不要修改如下代码。

        /// <summary>
        /// 子Request类构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public Req6111500()
        {
            // The constructor makes only this one static call. The fields stay at their defaults
            // (0, '\0' or null) until they are set.
            sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
        }


/// <summary>
/// Read-only, with no backing field: the value is rebuilt from Password on each read. The string is
/// turned into bytes by Extend.Tool.PwdString2Byte, and that result is passed through
/// Crypto.EncodeExCSharp. Changing Password after an earlier call therefore changes what the next
/// InitParams packs.
/// </summary>
public byte[] Pwd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
get
            {
                return Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password));        // 特殊处理密码域
            }

        }


        #endregion

        #region 开发者如果需要在二次开发中取或者赋值的变量，请增加如下get/set方法,字段名可以自定义

        // 请求号
public int RequestID
        {
            // InitParams adds no field for this value, so it is not part of the packed request
            // built here.
            [MethodImpl(MethodImplOptions.NoInlining)]
get
            {
                return this.requestId;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
set
            {
                this.requestId = value;
            }
        }
        // 操作分支机构
public int OpBranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
get
            {
                return this.opBranchNo;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
set
            {
                this.opBranchNo = value;
            }
        }
        // 操作方式
public char OpEntrustWay
        {
            // Packed as the second value, into the slot declared TYPE_CHAR.
            [MethodImpl(MethodImplOptions.NoInlining)]
get
            {
                return this.opEntrustWay;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
set
            {
                this.opEntrustWay = value;
            }
        }

        // 站点地址
public string OpStation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
get
            {
                return this.opStation;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
set
            {
                this.opStation = value;
            }
        }

        // 操作员代码
public string OperatorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
get
            {
                return this.operatorNo;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
set
            {
                this.operatorNo = value;
            }
        }

        // 操作密码
public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
get
            {
                return this.password;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
set
            {
                this.password = value;
            }
        }


        // 操作终端类别
public string UserToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
get
            {
                return this.userToken;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
set
            {
                this.userToken = value;
            }
        }


        /// <summary>
        /// 分支机构号
        /// </summary>
public int BranchNo
        {
            // Packed fourth, as an int, between OpStation and OperatorNo. Note that this order
            // differs from the order in which the properties are declared.
            [MethodImpl(MethodImplOptions.NoInlining)]
get
            {
                return this.branchNo;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
set
            {
                this.branchNo = value;
            }
        }


public string PtinvestAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
get
            {
                return this.ptinvestAccount;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
set
            {
                this.ptinvestAccount = value;
            }
        }


public string TradeUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
get
            {
                return this.tradeUnit;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
set
            {
                this.tradeUnit = value;
            }
        }


public string MoneyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
get
            {
                return this.moneyType;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
set
            {
                this.moneyType = value;
            }
        }

public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
get
            {
                return this.positionStr;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
set
            {
                this.positionStr = value;
            }
        }
        /// <summary>
        /// 请求记录数
        /// </summary>
public int RequestNum
        {
            // Packed as the eleventh value, an int placed just before PositionStr.
            [MethodImpl(MethodImplOptions.NoInlining)]
get
            {
                return this.requestNum;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
set
            {
                this.requestNum = value;
            }
        }


public int FunctionID
        {
            // Always returns 6111500, the same number as in the class name. There is no setter.
            [MethodImpl(MethodImplOptions.NoInlining)]
get
            {
                return 6111500;
            }
        }
        #endregion

        #region 当前自动生成的功能号接口的批量赋值区。
        /// <summary>
        /// Backing fields for the properties above. Each field holds the last value set through its
        /// property, and InitParams reads them only through those properties.
        /// </summary>
        private int requestId; // 请求号, type=integer, len=4, desc=请求序号  value range[0,2147483647]

        private int opBranchNo; // 操作分支机构, type=integer, len=4, desc=操作分支机构  value range[0,2147483647]

        private char opEntrustWay; // 委托方式, type=char, len=4, desc=委托方式  value range[0,127]

        private string opStation; // 站点地址, type=string, len=50, desc=站点地址

        private string operatorNo; // 操作员代码, type=string, len=8, desc=操作员代码

        /// <summary>
        /// This string is never packed directly. Pwd reads it through Password and packs the
        /// encoded bytes instead.
        /// </summary>
        private string password; // 密码（129byte）, type=string, len=11, desc=密码（129byte）

        private string userToken; // 操作终端类别, type=string, len=3, desc=操作终端类别

        private int branchNo; // 分支机构号, type=integer, len=4, desc=分支机构号  value range[0,2147483647]

        private string ptinvestAccount; // 投资人账户, type=string, len=18, desc=投资人账户

        private string tradeUnit; // 交易单元, type=string, len=18, desc=交易单元

        private string moneyType; // 币种, type=string, len=3, desc=币种

        /// <summary>
        /// The last value packed. It is read through PositionStr, just as the other fields are read
        /// through their properties.
        /// </summary>
        private string positionStr; // 持仓头寸, type=string, len=32766, desc=持仓头寸

        private int requestNum; // 请求记录数, type=int, len=4, desc=请求记录数  value range[0,2147483647]

        #endregion
    }
}
