/*
 * Holds the values carried by one response message and exposes them through IApiRsp. A caller
 * creates an instance, and the constructor runs the module loader's initialization. The caller
 * then hands an IT2UnPacker to Parser, which reads named fields out of it and stores them through
 * the property setters. Each field name is fetched from StringPool.Table by index instead of being
 * written inline. Values that Parser does not read, such as RequestID, keep their type defaults
 * until a caller assigns them through the public setters.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
  /// <summary>
  /// Every property is a plain get/set over one private field, with no validation or conversion.
  /// What an instance holds therefore depends only on the last Parser call or setter call made on
  /// it.
  /// </summary>
  public class Rsp338204 : IApiRsp
  {
    /// <summary>
    /// Parser never reads this field, so it stays 0 unless the code that sent or matched the
    /// request assigns RequestID.
    /// </summary>
    private int requestId;
    private int errorNo;
    private string errorInfo;
    private int directNo;
    private int entrustNo;
    private int batchNo;
    private string exchangeType;
    private string futuCode;
    /// <summary>
    /// Before Parser runs, char fields hold '\0'. Parser passes ' ' as the fallback for each char
    /// it reads, so a parsed instance can show a space where a fresh one shows '\0'.
    /// </summary>
    private char entrustBs;
    private char futuresDirection;
    private char hedgeType;
    private int entrustAmount;
    private double futuEntrustPrice;
    private string ptEntrustProp;
    private char entrustStatus;
    private int entrustTime;
    private char entrustType;
    private string tradeUnit;
    private string entrustRefenrence;
    private char weaveType;
    private string arbitCode;
    private string secondCode;
    private char timeCondition;
    private char volumeCondition;
    private int fexMinVolume;
    private int sessionNo;
    private string combiNo;
    private string entrustOccasion;
    private char withdrawReason;

    /// <summary>
    /// Each construction goes through ModuleSetup.Loader.Initialize, so creating many responses
    /// repeats that call once per instance.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Rsp338204()
    {
      // This runs before any field is assigned and before Parser can be called, so anything Parser
      // relies on from the loader is set up by the time a caller holds an instance.
      ModuleSetup.Loader.Initialize();
    }

    /// <summary>
    /// Parser overwrites the fields it reads and leaves the others alone. Calling it twice on one
    /// instance with different unpackers mixes nothing from the first call into the second for
    /// those fields, but RequestID, DirectNo, BatchNo, FexMinVolume and CombiNo carry over
    /// unchanged. The t2 argument may be omitted.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
    {
      // The error number and text are read first with 0 and "" as fallbacks, so a message without
      // them ends up with ErrorNo 0 and an empty ErrorInfo rather than null.
      this.ErrorNo = unPacker.GetInt(StringPool.Table.Get(832), 0);
      this.ErrorInfo = unPacker.GetStr(StringPool.Table.Get(852), "");
      // The integer reads pass 0 as the fallback value. A reply that lacks the entrust number
      // therefore yields EntrustNo 0, which a caller cannot tell apart from a real zero.
      this.EntrustNo = unPacker.GetInt(StringPool.Table.Get(1262), 0);
      this.EntrustRefenrence = unPacker.GetStr(StringPool.Table.Get(12952), "");
      this.SessionNo = unPacker.GetInt(StringPool.Table.Get(8662), 0);
      this.ExchangeType = unPacker.GetStr(StringPool.Table.Get(5820), "");
      this.FutuCode = unPacker.GetStr(StringPool.Table.Get(3234), "");
      // Direction, hedge and similar flags are single characters. The reads below use GetChar with
      // ' ' as the fallback, so an absent flag becomes a space.
      this.EntrustBs = unPacker.GetChar(StringPool.Table.Get(1206), ' ');
      this.FuturesDirection = unPacker.GetChar(StringPool.Table.Get(2568), ' ');
      this.HedgeType = unPacker.GetChar(StringPool.Table.Get(2606), ' ');
      this.EntrustAmount = unPacker.GetInt(StringPool.Table.Get(1460), 0);
      // This is the only double in the message. It is read with GetDouble and a fallback of 0.0.
      this.FutuEntrustPrice = unPacker.GetDouble(StringPool.Table.Get(3060), 0.0);
      this.PtEntrustProp = unPacker.GetStr(StringPool.Table.Get(1706), "");
      this.EntrustStatus = unPacker.GetChar(StringPool.Table.Get(1230), ' ');
      // EntrustTime is kept as a raw int exactly as the unpacker returns it. No conversion to a
      // date or time type happens here.
      this.EntrustTime = unPacker.GetInt(StringPool.Table.Get(2768), 0);
      this.EntrustType = unPacker.GetChar(StringPool.Table.Get(1542), ' ');
      this.TimeCondition = unPacker.GetChar(StringPool.Table.Get(2702), ' ');
      this.VolumeCondition = unPacker.GetChar(StringPool.Table.Get(2666), ' ');
      this.WeaveType = unPacker.GetChar(StringPool.Table.Get(3332), ' ');
      // SecondCode is read before ArbitCode, which is the reverse of their field order. Since each
      // setter only stores its value, the order of these reads does not change the result.
      this.SecondCode = unPacker.GetStr(StringPool.Table.Get(3386), "");
      this.ArbitCode = unPacker.GetStr(StringPool.Table.Get(3356), "");
      this.TradeUnit = unPacker.GetStr(StringPool.Table.Get(928), "");
      this.EntrustOccasion = unPacker.GetStr(StringPool.Table.Get(10824), "");
      // WithdrawReason is the last field Parser reads. After this line every field Parser touches
      // has been set through its setter.
      this.WithdrawReason = unPacker.GetChar(StringPool.Table.Get(12990), ' ');
    }

    /// <summary>
    /// RequestID is the one identifier here that Parser does not fill, so correlating a response
    /// with its request depends on a caller setting it.
    /// </summary>
    public int RequestID
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.requestId;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.requestId = value;
      }
    }

    public int ErrorNo
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.errorNo;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.errorNo = value;
      }
    }

    public string ErrorInfo
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.errorInfo;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.errorInfo = value;
      }
    }

    /// <summary>
    /// Parser does not read DirectNo, so its value is 0 unless assigned from outside.
    /// </summary>
    public int DirectNo
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.directNo;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.directNo = value;
      }
    }

    public int EntrustNo
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.entrustNo;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.entrustNo = value;
      }
    }

    /// <summary>
    /// Parser does not read BatchNo either, so it stays 0 unless a caller sets it.
    /// </summary>
    public int BatchNo
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.batchNo;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.batchNo = value;
      }
    }

    public string ExchangeType
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.exchangeType;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.exchangeType = value;
      }
    }

    public string FutuCode
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.futuCode;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.futuCode = value;
      }
    }

    public char EntrustBs
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.entrustBs;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.entrustBs = value;
      }
    }

    public char FuturesDirection
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.futuresDirection;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.futuresDirection = value;
      }
    }

    public char HedgeType
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.hedgeType;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.hedgeType = value;
      }
    }

    public int EntrustAmount
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.entrustAmount;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.entrustAmount = value;
      }
    }

    public double FutuEntrustPrice
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.futuEntrustPrice;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.futuEntrustPrice = value;
      }
    }

    public string PtEntrustProp
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.ptEntrustProp;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.ptEntrustProp = value;
      }
    }

    public char EntrustStatus
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.entrustStatus;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.entrustStatus = value;
      }
    }

    public int EntrustTime
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.entrustTime;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.entrustTime = value;
      }
    }

    public char EntrustType
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.entrustType;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.entrustType = value;
      }
    }

    public string TradeUnit
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.tradeUnit;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.tradeUnit = value;
      }
    }

    public string EntrustRefenrence
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.entrustRefenrence;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.entrustRefenrence = value;
      }
    }

    public char WeaveType
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.weaveType;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.weaveType = value;
      }
    }

    public string ArbitCode
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.arbitCode;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.arbitCode = value;
      }
    }

    public string SecondCode
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.secondCode;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.secondCode = value;
      }
    }

    public char TimeCondition
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.timeCondition;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.timeCondition = value;
      }
    }

    public char VolumeCondition
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.volumeCondition;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.volumeCondition = value;
      }
    }

    /// <summary>
    /// FexMinVolume is not read by Parser, so it stays 0 unless a caller assigns it.
    /// </summary>
    public int FexMinVolume
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.fexMinVolume;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.fexMinVolume = value;
      }
    }

    public int SessionNo
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.sessionNo;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.sessionNo = value;
      }
    }

    /// <summary>
    /// Parser does not read CombiNo, and unlike the parsed strings it starts as null rather than
    /// "". Callers should handle a null value here.
    /// </summary>
    public string CombiNo
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.combiNo;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.combiNo = value;
      }
    }

    public string EntrustOccasion
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.entrustOccasion;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.entrustOccasion = value;
      }
    }

    /// <summary>
    /// Read with ' ' as the fallback, so a reply that carries no withdraw reason shows a space
    /// rather than '\0'.
    /// </summary>
    public char WithdrawReason
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.withdrawReason;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.withdrawReason = value;
      }
    }
  }
}
