/*
 * Builds the request message for function 330852 on a T2 packer. The caller fills the properties,
 * then InitParams declares eight columns and adds one row of values in the same order. Column
 * types and value types line up by position, and the password is sent only as the encoded bytes
 * from Pwd.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
public class Req330852 : Prironor.Api.Ufx.T2Conn.IApiReq{
/// <summary>
/// 1 请求编号
/// </summary>
public int RequestID{ set;

get;

}
/// <summary>
/// 2 用户口令串
/// </summary>
public string UserToken{ set;

get;

}
/// <summary>
/// 3 操作分支机构
/// </summary>
public int OpBranchNo{ set;

get;

}
/// <summary>
/// 4 操作用户
/// </summary>
public char OpEntrustWay{ set;

get;

}
/// <summary>
/// 5 操作站点
/// </summary>
public string OpStation{ set;

get;

}
/// <summary>
/// 6 分支机构
/// </summary>
public int BranchNo{ set;

get;

}
/// <summary>
/// 9 客户代码
/// </summary>
public string ClientId{ set;

get;

}
/// <summary>
/// 10 资金账号
/// </summary>
public string FundAccount{ set;

get;

}
/// <summary>
/// 13 密码
/// </summary>
public string Password{ set;

get;

}

/// <summary>
/// Recomputed on each read from Password through PwdString2Byte and Crypto.EncodeExCSharp. This
/// byte array is what fills the RAW column.
/// </summary>
public byte[] Pwd{
get{
        return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password)); 
        }
 }

/// <summary>
/// 客户查
/// </summary>
public Req330852(){
}

public int FunctionID { get { return 330852; }}

/// <summary>
/// Eight AddField calls define the types string, int, char, string, int, string, string, raw, and
/// the eight AddValue calls below follow that order exactly.
/// </summary>
public void InitParams(IT2Packer packer, IT2DataHandler t2 = null){
 //request define
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502),T2PackerFieldType.TYPE_STRING,16000000,4);
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780),T2PackerFieldType.TYPE_INT,16000000,4);
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858),T2PackerFieldType.TYPE_CHAR,16000000,4);
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078),T2PackerFieldType.TYPE_STRING,16000000,4);
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906),T2PackerFieldType.TYPE_INT,16000000,4);
 // The sixth column is a string, and it is filled by ClientId, the sixth value added.
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(9286),T2PackerFieldType.TYPE_STRING,16000000,4);
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928),T2PackerFieldType.TYPE_STRING,16000000,4);
 packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838),T2PackerFieldType.TYPE_RAW,16000000,4);
//request request
 packer.AddValue(UserToken);
 packer.AddValue(OpBranchNo);
 packer.AddValue(OpEntrustWay);
 packer.AddValue(OpStation);
 packer.AddValue(BranchNo);
 packer.AddValue(ClientId);
 packer.AddValue(FundAccount);
 // Pwd goes last to match the final RAW column, and it is encoded at this point from the current
 // Password.
 packer.AddValue(Pwd);
}
}
}
