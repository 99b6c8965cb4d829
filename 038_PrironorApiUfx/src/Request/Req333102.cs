/*
 * Builds the parameter set for request 333102 on a caller-supplied packer. InitParams first
 * declares twenty-one named, typed fields, then appends one value for each field in the same
 * order. Each value is read from a property of this object, so callers set the properties before
 * calling InitParams. Fields and values are matched only by position, so the two lists must stay
 * aligned. The password is not sent as text: the Pwd getter converts and encodes Password each
 * time it is read, and the result goes into the raw pwd field.
 */
namespace Prironor.Api.Ufx.Request
{
  using Prironor.Api.Ufx.T2Conn;
  using Prironor.Api.Ufx.Comm;
  using System.Runtime.CompilerServices;
  using Prironor.Api.Ufx.Impl;
  using Prironor.Api.Ufx.Extend;

  /// <summary>
  /// Request object that implements IApiReq; its auto-properties hold plain state until InitParams
  /// copies a fixed subset of them into a packer.
  /// </summary>
  public class Req333102 : IApiReq
  {
    /// <summary>
    /// NoInlining stops the JIT from inlining this method into its callers; every accessor in this
    /// class carries the same attribute.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
    {
      // Every field is declared with the same two trailing arguments, and only the name and type
      // vary; a new field needs a matching AddValue at the same index further down.
      packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
      // TYPE_CHAR fields are paired with char properties (OpEntrustWay here), and TYPE_INT fields
      // are paired with int properties, so a property's C# type must match the declared field
      // type.
      packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
      packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
      packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      // pwd is the only TYPE_RAW field, and it carries the byte array produced by the Pwd getter.
      packer.AddField("pwd", T2PackerFieldType.TYPE_RAW, 16000000, 4);
      packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("ptinvest_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("serial_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
      packer.AddField("query_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
      packer.AddField("report_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
      packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
      packer.AddField("query_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
      packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
      packer.AddField("etf_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
      packer.AddField("order_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("orig_order_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("en_exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);

      // Values fill the declared fields by order. For example, the fifth AddValue (BranchNo) lands
      // in the fifth field, branch_no. Inserting or removing a call on only one side would shift
      // every later value into the wrong field.
      packer.AddValue(UserToken);
      packer.AddValue(OpBranchNo);
      packer.AddValue(OpEntrustWay);
      packer.AddValue(OpStation);
      packer.AddValue(BranchNo);
      packer.AddValue(TradeUnit);
      // Reading Pwd here runs the conversion and encoding of Password at pack time, so Password
      // must already be set.
      packer.AddValue(Pwd);
      packer.AddValue(ExchangeType);
      packer.AddValue(PtinvestAccount);
      packer.AddValue(StockCode);
      packer.AddValue(SerialNo);
      packer.AddValue(QueryDirection);
      packer.AddValue(ReportNo);
      packer.AddValue(QueryMode);
      packer.AddValue(QueryType);
      packer.AddValue(PositionStr);
      packer.AddValue(RequestNum);
      packer.AddValue(EtfFlag);
      packer.AddValue(OrderId);
      packer.AddValue(OrigOrderId);
      packer.AddValue(EnExchangeType);
    }

    /// <summary>
    /// Computed property with no backing field. It derives its bytes from Password on every read,
    /// so a change to Password shows up the next time Pwd is read.
    /// </summary>
    public byte[] Pwd
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // Runs two steps in fixed order: Tool.PwdString2Byte turns the text into bytes, then
        // Crypto.EncodeExCSharp encodes those bytes.
        return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
      }
    }

    public int RequestID
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public int OpBranchNo
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public char OpEntrustWay
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public string OpStation
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public string OperatorNo
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public char RoleType
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// Plain-text source for Pwd. This value is never packed directly; only its encoded form goes
    /// out, as the pwd field.
    /// </summary>
    public string Password
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public string UserToken
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public string PtinvestAccount
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public int BranchNo
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public string TradeUnit
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public string ExchangeType
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public string StockCode
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public int SerialNo
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public char QueryDirection
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public char QueryMode
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public char QueryType
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public char EtfFlag
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public int DirectNo
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public string PositionStr
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public int RequestNum
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public string EnPtEntrustProp
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public char OfFlag
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public char RetransType
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public string CombiNo
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public int BusinessSerialNo
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public int ReportNo
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public string OrderId
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public string OrigOrderId
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public string EnExchangeType
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// Read-only identifier with no setter. It always returns 333102, the same number used in the
    /// class name.
    /// </summary>
    public int FunctionID
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return 333102;
      }
    }
  }
}
