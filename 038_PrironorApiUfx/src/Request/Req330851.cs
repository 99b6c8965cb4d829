/*
 * Builds one request message for function 330851 on a T2 packer. The caller sets the public
 * properties, then InitParams declares the message columns and adds one row of values taken from
 * those properties. Declarations and values pair up by position: the Nth AddValue fills the Nth
 * AddField column and has to match its type. The password is never packed as text; only the
 * encoded bytes from Pwd are sent.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
public class Req330851 : Prironor.Api.Ufx.T2Conn.IApiReq{
/// <summary>
/// 1 请求编号
/// </summary>
public int RequestID{ set;

get;

}
/// <summary>
/// 2 操作分支机构
/// </summary>
public int OpBranchNo{ set;

get;

}
/// <summary>
/// 3 操作用户
/// </summary>
public char OpEntrustWay{ set;

get;

}
/// <summary>
/// 4 操作站点
/// </summary>
public string OpStation{ set;

get;

}
/// <summary>
/// 5 分支机构
/// </summary>
public int BranchNo{ set;

get;

}
/// <summary>
/// 6 操作员代码
/// </summary>
public string OperatorNo{ set;

get;

}
/// <summary>
/// 7 密码
/// </summary>
public string Password{ set;

get;

}
/// <summary>
/// 8 用户口令串
/// </summary>
public string UserToken{ set;

get;

}
public string PtinvestAccount{ set;

get;

}
/// <summary>
/// 10 资金账号
/// </summary>
public string FundAccount{ set;

get;

}
/// <summary>
/// 11 商品代码
/// </summary>
public string FutuCode{ set;

get;

}
/// <summary>
/// 12 交易所类型
/// </summary>
public string ExchangeType{ set;

get;

}
/// <summary>
/// 13 申请仓位数
/// </summary>
public int RequestNum{ set;

get;

}
/// <summary>
/// 14 持仓代码串
/// </summary>
public string PositionStr{ set;

get;

}
/// <summary>
/// 15 持仓日期
/// </summary>
public int HoldDate{ set;

get;

}
/// <summary>
/// 16 商品交易类型
/// </summary>
public char FutuProductType{ set;

get;

}

/// <summary>
/// Recomputed on every read. Password is first turned into bytes by PwdString2Byte and then passed
/// through Crypto.EncodeExCSharp. The result is what InitParams puts in the RAW column.
/// </summary>
public byte[] Pwd{
get{
        return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password)); 
        }
 }

/// <summary>
/// 结算价询价
/// </summary>
public Req330851(){
}

/// <summary>
/// Fixed function number exposed through IApiReq; it does not depend on any property.
/// </summary>
public int FunctionID { get { return 330851; }}

/// <summary>
/// Declares all thirteen columns first and then adds exactly one value per column in the same
/// order, which builds a single row. The declared types, in order, are string, int, char, string,
/// int, string, raw, int, string, string, char, int, string.
/// </summary>
public void InitParams(IT2Packer packer, IT2DataHandler t2 = null){
 //request define
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502),T2PackerFieldType.TYPE_STRING,16000000,4);
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780),T2PackerFieldType.TYPE_INT,16000000,4);
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858),T2PackerFieldType.TYPE_CHAR,16000000,4);
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078),T2PackerFieldType.TYPE_STRING,16000000,4);
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906),T2PackerFieldType.TYPE_INT,16000000,4);
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928),T2PackerFieldType.TYPE_STRING,16000000,4);
 // The seventh column is RAW, matching the encoded byte array from Pwd that is added seventh
 // below.
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838),T2PackerFieldType.TYPE_RAW,16000000,4);
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24916),T2PackerFieldType.TYPE_INT,16000000,4);
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5820),T2PackerFieldType.TYPE_STRING,16000000,4);
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234),T2PackerFieldType.TYPE_STRING,16000000,4);
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5852),T2PackerFieldType.TYPE_CHAR,16000000,4);
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23956),T2PackerFieldType.TYPE_INT,16000000,4);
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758),T2PackerFieldType.TYPE_STRING,16000000,4);
//request request
 packer.AddValue(UserToken);
 // UserToken, just above, fills the first string column. Each later value keeps the
 // position-to-type pairing, for example OpBranchNo (int) goes into the second column, which is
 // declared TYPE_INT.
 packer.AddValue(OpBranchNo);
 packer.AddValue(OpEntrustWay);
 packer.AddValue(OpStation);
 packer.AddValue(BranchNo);
 packer.AddValue(FundAccount);
 // Reading Pwd here runs the encoding at pack time, so it uses whatever Password holds at that
 // moment.
 packer.AddValue(Pwd);
 packer.AddValue(HoldDate);
 packer.AddValue(ExchangeType);
 packer.AddValue(FutuCode);
 // FutuProductType is a char and lands in the eleventh column, which is declared TYPE_CHAR.
 // Swapping it with RequestNum would break the type pairing for both columns.
 packer.AddValue(FutuProductType);
 packer.AddValue(RequestNum);
 packer.AddValue(PositionStr);
}
}
}
