using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Request;

/// <summary>
/// 委托单笔发送请求
/// </summary>
public class Req338208 : IApiReq
{
    /// <summary>
    /// 请求号
    /// 必须, Int
    /// </summary>
    public int RequestID { get; set; }
    /// <summary>
    /// UFX柜台操作员营业部
    /// 必须, Int
    /// </summary>
    public int OpBranchNo { get; set; }
    /// <summary>
    /// UFX柜台交易风格
    /// 必须, Char
    /// </summary>
    public char OpEntrustWay { get; set; }
    /// <summary>
    /// UFX柜台交易站点
    /// 必须, String
    /// </summary>
    public string OpStation { get; set; }
    /// <summary>
    /// 客户营业部
    /// 必须, Int
    /// </summary>
    public int BranchNo { get; set; }
    /// <summary>
    /// 客户编码
    /// 必须, String
    /// </summary>
    public string ClientId { get; set; }
    /// <summary>
    /// 登录操作员代码
    /// 必须, String
    /// </summary>
    public string OperatorNo { get; set; }
    /// <summary>
    /// 交易单元
    /// 必须, String
    /// </summary>
    public string TradeUnit { get; set; }
    /// <summary>
    /// 客户密码
    /// 必须, String
    /// </summary>
    public string Password { get; set; }
    /// <summary>
    /// 是否加密，0表示否，1de代表客户功能密码加密传输， 目前不用
    /// 1表示客户资金密码加密传输,2表示客户交易密码加密传输
    /// 否, Char
    /// </summary>
    public char PasswordType { get; set; }
    /// <summary>
    /// 用户令牌
    /// 否, String
    /// </summary>
    public string UserToken { get; set; }
    /// <summary>
    /// 交易所类型
    /// 必须, String
    /// </summary>
    public string ExchangeType { get; set; }
    /// <summary>
    /// 证券代码
    /// 必须, String
    /// </summary>
    public string EntrustCode { get; set; }
    /// <summary>
    /// 委托方向
    /// 必须, Char
    /// </summary>
    public char EntrustBs { get; set; }
    /// <summary>
    /// 开平仓,此功能暂无意义
    /// 必须, Char
    /// </summary>
    public char EntrustKp { get; set; }
    /// <summary>
    /// 备兑类别
    /// 必须, Char
    /// </summary>
    public char Hedge { get; set; }
    /// <summary>
    /// 委托价格
    /// 必须, Double
    /// </summary>
    public double EntrustPrice { get; set; }
    /// <summary>
    /// 委托数量
    /// 必须, Int
    /// </summary>
    public int EntrustAmount { get; set; }
    /// <summary>
    /// 投资者号
    /// 否, String
    /// </summary>
    public string TraderId { get; set; }
    /// <summary>
    /// 投资者种类
    /// 否, Char
    /// </summary>
    public char TraderKind { get; set; }
    /// <summary>
    /// 扩展字段
    /// 否, Int
    /// </summary>
    public int SerialNo { get; set; }

    /// <summary>
    /// 密码的字节数组
    /// </summary>
    public byte[] Pwd { get => Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }

    /// <summary>
    /// 构造方法
    /// </summary>
    public Req338208()
    {
        // Every string starts as "" and every char as '\0', so a request whose optional fields are
        // never set still hands the packer a value of the declared type instead of null.
        RequestID = 0;
        OpBranchNo = 0;
        OpEntrustWay = '\0';
        OpStation = "";
        BranchNo = 0;
        ClientId = "";
        OperatorNo = "";
        TradeUnit = "";
        Password = "";
        // With '\0', PasswordType is left unset, distinct from the documented values 0, 1 and 2.
        PasswordType = '\0';
        UserToken = "";
        ExchangeType = "";
        EntrustCode = "";
        EntrustBs = '\0';
        EntrustKp = '\0';
        Hedge = '\0';
        // A price of zero and an amount of zero are sent as they are, since nothing here checks
        // their values.
        EntrustPrice = 0.0;
        EntrustAmount = 0;
        TraderId = "";
        TraderKind = '\0';
        SerialNo = 0;
    }

    /// <summary>
    /// 功能号
    /// </summary>
    public int FunctionID { get => 338208; }

    /// <summary>
    /// 设置参数
    /// </summary>
    /// <param name="packer"></param>
    /// <param name="t2"></param>
    public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
    {
        // The packer pairs values with fields by position, so the AddValue calls below must follow
        // these declarations one for one and in the same order. Adding, removing or reordering a
        // field here without the matching change below shifts every later value into the wrong
        // field.
        packer.AddField("21", T2PackerFieldType.TYPE_INT, 16000000, 4);
        packer.AddField("15", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
        packer.AddField("22", T2PackerFieldType.TYPE_STRING, 16000000, 4);
        packer.AddField("1", T2PackerFieldType.TYPE_INT, 16000000, 4);
        packer.AddField("36", T2PackerFieldType.TYPE_STRING, 16000000, 4);
        packer.AddField("4", T2PackerFieldType.TYPE_STRING, 16000000, 4);
        packer.AddField("20", T2PackerFieldType.TYPE_RAW, 16000000, 4);
        packer.AddField("35", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
        packer.AddField("395", T2PackerFieldType.TYPE_STRING, 16000000, 4);
        packer.AddField("370", T2PackerFieldType.TYPE_STRING, 16000000, 4);
        packer.AddField("365", T2PackerFieldType.TYPE_STRING, 16000000, 4);
        packer.AddField("42", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
        packer.AddField("88", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
        packer.AddField("91", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
        packer.AddField("39", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
        packer.AddField("4006", T2PackerFieldType.TYPE_INT, 16000000, 4);
        packer.AddField("342", T2PackerFieldType.TYPE_STRING, 16000000, 4);
        packer.AddField("8257", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
        packer.AddField("2481", T2PackerFieldType.TYPE_INT, 16000000, 4);

        // There are nineteen values for nineteen fields. Each line maps to the declaration at the
        // same position above, starting with OpBranchNo under tag "21".
        packer.AddValue(OpBranchNo);
        packer.AddValue(OpEntrustWay);
        packer.AddValue(OpStation);
        packer.AddValue(BranchNo);
        packer.AddValue(ClientId);
        packer.AddValue(TradeUnit);
        // The password is packed as the encoded Pwd bytes under a raw field, not as the plain
        // Password string.
        packer.AddValue(Pwd);
        packer.AddValue(PasswordType);
        packer.AddValue(UserToken);
        packer.AddValue(ExchangeType);
        packer.AddValue(EntrustCode);
        packer.AddValue(EntrustBs);
        packer.AddValue(EntrustKp);
        packer.AddValue(Hedge);
        // The price is sent as a double in the field declared TYPE_DOUBLE. Changing the property's
        // type would also require changing that declaration.
        packer.AddValue(EntrustPrice);
        packer.AddValue(EntrustAmount);
        packer.AddValue(TraderId);
        packer.AddValue(TraderKind);
        packer.AddValue(SerialNo);
    }
}
