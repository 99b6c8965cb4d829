/*
 * Builds the packed request for function 8106009, which carries three contract codes for one
 * arbitrage entrust. The caller fills the properties and then calls InitParams, which writes them
 * into a T2 packer as a single row of thirteen fields. FunctionID gives the number the row is sent
 * under. The password stays as text until Pwd is read while packing.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using System;

namespace Prironor.Api.Ufx.Request
{
  /// <summary>
  /// （普通保证金账户）组合意向套利委托提交
  /// </summary>
  public class Req8106009 : IApiReq
  {
    /// <summary>
    /// 0:请求次数标志无意义
    ///1:此请求只发起一次
    ///2:此请求是第一次发起
    ///3:此请求是第N次发起
    ///4:此请求是最后1次发起
    ///5:此请求是中间1次发起
    /// </summary>
    public int RequestID {set; get;}
    /// <summary>
    /// 营业部代码
    /// </summary>
    public int OpBranchNo { set; get; }
    /// <summary>
    /// ‘B’ -- 柜台委托 ‘W’ -- 网上委托 ‘P’ -- 电话委托 ‘I’ -- internet委托‘a’－－外部接口 ‘T’－ －柜面语音委托
    /// </summary>
    public char OpEntrustWay { set; get; }
    /// <summary>
    /// 委托站点
    /// </summary>
    public String OpStation { set; get; }
    /// <summary>
    /// 下单人
    /// </summary>
    public String OperatorNo { set; get; }
    /// <summary>
    /// 交易密码
    /// </summary>
    public String Password { set; get; }
    /// <summary>
    /// 密码类型
    /// </summary>
    public char PasswordType { set; get; }
    /// <summary>
    /// 资金账户
    /// </summary>
    public String UserToken { set; get; }
    /// <summary>
    /// 交易类别
    /// </summary>
    public String ExchangeType { set; get; }
    /// <summary>
    /// 近月.套利标的代码
    /// </summary>
    public String FutuCode { set; get; }
    /// <summary>
    /// 远月.低风险标的代码
    /// </summary>
    public String SecondCode { set; get; }
    /// <summary>
    /// 近月.高风险标的代码
    /// </summary>
    public String ArbitCode { set; get; }
    /// <summary>
    /// 请求返回数
    /// </summary>
    public int RequestNum { set; get; }
    /// <summary>
    /// 定位串
    /// </summary>
    public String PositionStr { set; get; }

    /// <summary>
    /// Pwd is rebuilt from Password on every read, through Tool.PwdString2Byte and then
    /// Crypto.EncodeExCSharp. A change to Password therefore shows up in the next InitParams call.
    /// </summary>
    public byte[] Pwd
    {
      get {
        return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
      }
      
    }

    /// <summary>
    /// The value is the constant 8106009, the same for every instance.
    /// </summary>
    public int FunctionID 
    {
      get {return 8106009;}
    }

    /// <summary>
    /// InitParams declares the field layout first and then supplies the values.
    /// </summary>
    public void InitParams(IT2Packer packer,IT2DataHandler t2 = null)
    {  
      packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
      packer.AddField("entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
      packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("op_user", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
      packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
      packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      // The second_code and arbit_code fields sit between futu_code and request_num, and the
      // AddValue calls below follow that same order.
      packer.AddField("second_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
      packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      
      // Values are matched to fields only by position, because AddValue names no field. Inserting,
      // dropping or swapping one of these calls without the matching AddField change shifts every
      // later value into the wrong field.
      packer.AddValue(OpBranchNo);
      packer.AddValue(OpEntrustWay);
      packer.AddValue(OpStation);
      packer.AddValue(OperatorNo);
      // The encoded bytes from Pwd are packed into the raw password field, not the Password
      // string.
      packer.AddValue(Pwd);
      packer.AddValue(PasswordType);
      packer.AddValue(UserToken);
      packer.AddValue(ExchangeType);
      packer.AddValue(FutuCode);
      packer.AddValue(SecondCode);
      packer.AddValue(ArbitCode);
      packer.AddValue(RequestNum);
      packer.AddValue(PositionStr);
      
    }

    public Req8106009()
    {
    }

    
  }
}
