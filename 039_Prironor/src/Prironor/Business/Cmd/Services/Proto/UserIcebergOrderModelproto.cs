/*
 * Defines a protobuf message for one iceberg order request, holding fifteen fields: eleven
 * strings, one double price and three 64-bit quantities. Each field lives in a private backing
 * field that starts at the proto3 zero value. WriteTo, CalculateSize, GetHashCode and the message
 * overload of MergeFrom all treat that zero value as absent and skip it. WriteTo and CalculateSize
 * must agree field by field, and MergeFrom(CodedInputStream) must accept the same tags that
 * WriteTo emits. Tags the parser does not recognise are kept in _unknownFields and written back
 * out, so they survive a parse-and-reserialize round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {

  #region Messages
  /// <summary>
  /// 用户母单
  /// </summary>
  public sealed class UserIcebergOrderModelproto : pb::IMessage<UserIcebergOrderModelproto> {
    /// <summary>
    /// Shared parser whose factory builds an empty instance. The library fills that instance
    /// through MergeFrom(CodedInputStream) when it decodes bytes.
    /// </summary>
    private static readonly pb::MessageParser<UserIcebergOrderModelproto> _parser = new pb::MessageParser<UserIcebergOrderModelproto>(() => new UserIcebergOrderModelproto());
    /// <summary>
    /// Stays null until an unknown tag is read or merged in. Every method below either checks it
    /// for null or passes it to a static UnknownFieldSet helper or to object.Equals.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>Field number for the "MTSystemID" field.</summary>
    public const int MTSystemIDFieldNumber = 1;
    /// <summary>
    /// String fields start as "" rather than null, the proto3 default, so the getters never return
    /// null and the Length checks below cannot throw. As a result, an empty value cannot be told
    /// apart from a value that was never set.
    /// </summary>
    private string mTSystemID_ = "";
    /// <summary>Field number for the "MTBrokerID" field.</summary>
    public const int MTBrokerIDFieldNumber = 2;
    private string mTBrokerID_ = "";
    /// <summary>Field number for the "OperatorNo" field.</summary>
    public const int OperatorNoFieldNumber = 3;
    private string operatorNo_ = "";
    /// <summary>Field number for the "Password" field.</summary>
    public const int PasswordFieldNumber = 4;
    private string password_ = "";
    /// <summary>Field number for the "FundAccount" field.</summary>
    public const int FundAccountFieldNumber = 5;
    private string fundAccount_ = "";
    /// <summary>Field number for the "ExchangeType" field.</summary>
    public const int ExchangeTypeFieldNumber = 6;
    private string exchangeType_ = "";
    /// <summary>Field number for the "Contract" field.</summary>
    public const int ContractFieldNumber = 7;
    private string contract_ = "";
    /// <summary>Field number for the "HedgeFlag" field.</summary>
    public const int HedgeFlagFieldNumber = 8;
    private string hedgeFlag_ = "";
    /// <summary>Field number for the "OCFlag" field.</summary>
    public const int OCFlagFieldNumber = 9;
    private string oCFlag_ = "";
    /// <summary>Field number for the "EntrustPrice" field.</summary>
    public const int EntrustPriceFieldNumber = 10;
    /// <summary>
    /// Numeric fields default to zero, which the serialization code treats as unset. An explicit
    /// price or quantity of 0 is therefore never written to the wire.
    /// </summary>
    private double entrustPrice_;
    /// <summary>Field number for the "EntrustAmount" field.</summary>
    public const int EntrustAmountFieldNumber = 11;
    private long entrustAmount_;
    /// <summary>Field number for the "EntrustBs" field.</summary>
    public const int EntrustBsFieldNumber = 12;
    private string entrustBs_ = "";
    /// <summary>Field number for the "MinAmount" field.</summary>
    public const int MinAmountFieldNumber = 13;
    private long minAmount_;
    /// <summary>Field number for the "MaxAmount" field.</summary>
    public const int MaxAmountFieldNumber = 14;
    private long maxAmount_;
    /// <summary>Field number for the "SwapOrderFlag" field.</summary>
    public const int SwapOrderFlagFieldNumber = 15;
    private string swapOrderFlag_ = "";

    /// <summary>
    /// Static entry point for decoding, for example
    /// UserIcebergOrderModelproto.Parser.ParseFrom(bytes).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<UserIcebergOrderModelproto> Parser {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return _parser; }
    }

    /// <summary>
    /// Returns entry 0 of the reflection holder's message types, so this message must stay the
    /// first one declared in that descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return global::Prironor.Business.Cmd.Services.Proto.UserIcebergOrderModelReflection.Descriptor.MessageTypes[0]; }
    }

    /// <summary>
    /// Explicit interface implementation that forwards to the static descriptor, so code holding
    /// only an IMessage gets the same descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every field at its default. The parser's factory depends on this to start from an
    /// empty message.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UserIcebergOrderModelproto() {
    }

    /// <summary>
    /// Copy constructor used by Clone. Strings are immutable, so copying their references is
    /// enough.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UserIcebergOrderModelproto(UserIcebergOrderModelproto other) : this() {
      mTSystemID_ = other.mTSystemID_;
      mTBrokerID_ = other.mTBrokerID_;
      operatorNo_ = other.operatorNo_;
      password_ = other.password_;
      fundAccount_ = other.fundAccount_;
      exchangeType_ = other.exchangeType_;
      contract_ = other.contract_;
      hedgeFlag_ = other.hedgeFlag_;
      oCFlag_ = other.oCFlag_;
      entrustPrice_ = other.entrustPrice_;
      entrustAmount_ = other.entrustAmount_;
      entrustBs_ = other.entrustBs_;
      minAmount_ = other.minAmount_;
      maxAmount_ = other.maxAmount_;
      swapOrderFlag_ = other.swapOrderFlag_;
      // The unknown field set is cloned rather than shared, so merging into the copy later cannot
      // change the source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Returns an independent copy; later changes to either object do not affect the other.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UserIcebergOrderModelproto Clone() {
      return new UserIcebergOrderModelproto(this);
    }

    /// <summary>
    ///终端
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MTSystemID {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return mTSystemID_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps string fields non-null.
        // Every string setter below does the same, so neither MergeFrom overload can store null.
        mTSystemID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    ///经纪
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MTBrokerID {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return mTBrokerID_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        mTBrokerID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    ///操作员
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OperatorNo {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return operatorNo_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        operatorNo_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    ///密码
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Password {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return password_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        password_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    ///资金账户
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FundAccount {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return fundAccount_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        fundAccount_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    ///交易所
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ExchangeType {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return exchangeType_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        exchangeType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    ///合约编码
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Contract {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return contract_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        contract_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    ///投保标识
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string HedgeFlag {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return hedgeFlag_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        hedgeFlag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    ///平昨平今标识
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OCFlag {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return oCFlag_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        oCFlag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    ///委托价格
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double EntrustPrice {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return entrustPrice_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        // The numeric setters perform no check, so any value, including a negative quantity or
        // NaN, is stored as given.
        entrustPrice_ = value;
      }
    }

    /// <summary>
    ///委托总数量
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long EntrustAmount {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return entrustAmount_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        entrustAmount_ = value;
      }
    }

    /// <summary>
    ///买卖标志
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EntrustBs {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return entrustBs_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        entrustBs_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// 下单量下限
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long MinAmount {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return minAmount_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        minAmount_ = value;
      }
    }

    /// <summary>
    /// 下单量上限
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long MaxAmount {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return maxAmount_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        maxAmount_ = value;
      }
    }

    /// <summary>
    /// 换单标识
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SwapOrderFlag {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return swapOrderFlag_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        swapOrderFlag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Delegates to the typed overload. Any object that is not this message type becomes null
    /// through 'as' and compares unequal.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as UserIcebergOrderModelproto);
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(UserIcebergOrderModelproto other) {
      // A null argument is never equal, even to a message whose fields are all defaults.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same instance: skip the per-field comparison.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MTSystemID != other.MTSystemID) return false;
      if (MTBrokerID != other.MTBrokerID) return false;
      if (OperatorNo != other.OperatorNo) return false;
      if (Password != other.Password) return false;
      if (FundAccount != other.FundAccount) return false;
      if (ExchangeType != other.ExchangeType) return false;
      if (Contract != other.Contract) return false;
      if (HedgeFlag != other.HedgeFlag) return false;
      if (OCFlag != other.OCFlag) return false;
      // Compares bit patterns rather than using ==. An identical NaN price therefore counts as
      // equal, while 0.0 and -0.0 count as different.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(EntrustPrice, other.EntrustPrice)) return false;
      if (EntrustAmount != other.EntrustAmount) return false;
      if (EntrustBs != other.EntrustBs) return false;
      if (MinAmount != other.MinAmount) return false;
      if (MaxAmount != other.MaxAmount) return false;
      if (SwapOrderFlag != other.SwapOrderFlag) return false;
      // Unknown fields take part, so messages with matching known fields but different preserved
      // tags are unequal. Static object.Equals treats two null sets as equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Agrees with Equals: equal messages feed the same non-default values into the same XOR, so
    /// they produce the same hash.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, so a message with every field at its
      // default hashes to 1 when it has no unknown fields.
      int hash = 1;
      if (MTSystemID.Length != 0) hash ^= MTSystemID.GetHashCode();
      if (MTBrokerID.Length != 0) hash ^= MTBrokerID.GetHashCode();
      if (OperatorNo.Length != 0) hash ^= OperatorNo.GetHashCode();
      if (Password.Length != 0) hash ^= Password.GetHashCode();
      if (FundAccount.Length != 0) hash ^= FundAccount.GetHashCode();
      if (ExchangeType.Length != 0) hash ^= ExchangeType.GetHashCode();
      if (Contract.Length != 0) hash ^= Contract.GetHashCode();
      if (HedgeFlag.Length != 0) hash ^= HedgeFlag.GetHashCode();
      if (OCFlag.Length != 0) hash ^= OCFlag.GetHashCode();
      // Uses the same bitwise comparer as Equals, so two identical NaN prices also hash alike.
      if (EntrustPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(EntrustPrice);
      if (EntrustAmount != 0L) hash ^= EntrustAmount.GetHashCode();
      if (EntrustBs.Length != 0) hash ^= EntrustBs.GetHashCode();
      if (MinAmount != 0L) hash ^= MinAmount.GetHashCode();
      if (MaxAmount != 0L) hash ^= MaxAmount.GetHashCode();
      if (SwapOrderFlag.Length != 0) hash ^= SwapOrderFlag.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Returns the message as JSON text through the library's diagnostic formatter, which is handy
    /// for logging; the binary form is unaffected.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes the non-default fields in ascending field-number order, then any preserved unknown
    /// fields. Any change to a condition here must be mirrored in CalculateSize, or a length prefix
    /// computed from that size will not match the bytes written.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MTSystemID.Length != 0) {
        // Each raw tag is (field number << 3) | wire type, for example 10 = (1 << 3) | 2 for a
        // length-delimited string. The same rule gives 18, 26 and the other string tags up to 122
        // for field 15.
        output.WriteRawTag(10);
        output.WriteString(MTSystemID);
      }
      if (MTBrokerID.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(MTBrokerID);
      }
      if (OperatorNo.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(OperatorNo);
      }
      if (Password.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(Password);
      }
      if (FundAccount.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(FundAccount);
      }
      if (ExchangeType.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(ExchangeType);
      }
      if (Contract.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(Contract);
      }
      if (HedgeFlag.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(HedgeFlag);
      }
      if (OCFlag.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(OCFlag);
      }
      if (EntrustPrice != 0D) {
        // 81 = (10 << 3) | 1, the fixed 64-bit wire type, so a written price always takes eight
        // bytes. -0.0 compares equal to 0D and so is not written either.
        output.WriteRawTag(81);
        output.WriteDouble(EntrustPrice);
      }
      if (EntrustAmount != 0L) {
        // 88 = (11 << 3) | 0, the varint wire type. WriteInt64 encodes any negative value in ten
        // bytes.
        output.WriteRawTag(88);
        output.WriteInt64(EntrustAmount);
      }
      if (EntrustBs.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(EntrustBs);
      }
      if (MinAmount != 0L) {
        output.WriteRawTag(104);
        output.WriteInt64(MinAmount);
      }
      if (MaxAmount != 0L) {
        output.WriteRawTag(112);
        output.WriteInt64(MaxAmount);
      }
      if (SwapOrderFlag.Length != 0) {
        output.WriteRawTag(122);
        output.WriteString(SwapOrderFlag);
      }
      // Unknown fields captured during parsing are appended after the known ones, so a message
      // passed through this class keeps the tags it does not understand.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Returns the exact byte count WriteTo will produce. Every tag counts as one byte, because all
    /// field numbers are at most 15 and so every tag is below 128 and fits in a single varint byte.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MTSystemID.Length != 0) {
        // ComputeStringSize counts the UTF-8 bytes plus their length prefix. For example,
        // MTSystemID "AB" adds 1 + (1 + 2) = 4 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MTSystemID);
      }
      if (MTBrokerID.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MTBrokerID);
      }
      if (OperatorNo.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OperatorNo);
      }
      if (Password.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Password);
      }
      if (FundAccount.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FundAccount);
      }
      if (ExchangeType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ExchangeType);
      }
      if (Contract.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Contract);
      }
      if (HedgeFlag.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(HedgeFlag);
      }
      if (OCFlag.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OCFlag);
      }
      if (EntrustPrice != 0D) {
        // One tag byte plus the fixed eight bytes of a double, whatever the value.
        size += 1 + 8;
      }
      if (EntrustAmount != 0L) {
        // Varint size depends on magnitude. EntrustAmount 100 adds 1 + 1 = 2 bytes, 300 adds 1 + 2
        // = 3, and any negative value adds 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(EntrustAmount);
      }
      if (EntrustBs.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EntrustBs);
      }
      if (MinAmount != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(MinAmount);
      }
      if (MaxAmount != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(MaxAmount);
      }
      if (SwapOrderFlag.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SwapOrderFlag);
      }
      if (_unknownFields != null) {
        // Preserved unknown fields are counted so the total still matches what WriteTo appends.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Copies only the non-default fields of other, so an empty string or a zero in other cannot
    /// clear a value already set here. For example, merging a message whose Contract is "" leaves
    /// this Contract unchanged.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(UserIcebergOrderModelproto other) {
      // A null source is ignored rather than rejected.
      if (other == null) {
        return;
      }
      // Each assignment goes through the property setter, so the null check still applies.
      if (other.MTSystemID.Length != 0) {
        MTSystemID = other.MTSystemID;
      }
      if (other.MTBrokerID.Length != 0) {
        MTBrokerID = other.MTBrokerID;
      }
      if (other.OperatorNo.Length != 0) {
        OperatorNo = other.OperatorNo;
      }
      if (other.Password.Length != 0) {
        Password = other.Password;
      }
      if (other.FundAccount.Length != 0) {
        FundAccount = other.FundAccount;
      }
      if (other.ExchangeType.Length != 0) {
        ExchangeType = other.ExchangeType;
      }
      if (other.Contract.Length != 0) {
        Contract = other.Contract;
      }
      if (other.HedgeFlag.Length != 0) {
        HedgeFlag = other.HedgeFlag;
      }
      if (other.OCFlag.Length != 0) {
        OCFlag = other.OCFlag;
      }
      if (other.EntrustPrice != 0D) {
        EntrustPrice = other.EntrustPrice;
      }
      if (other.EntrustAmount != 0L) {
        EntrustAmount = other.EntrustAmount;
      }
      if (other.EntrustBs.Length != 0) {
        EntrustBs = other.EntrustBs;
      }
      if (other.MinAmount != 0L) {
        MinAmount = other.MinAmount;
      }
      if (other.MaxAmount != 0L) {
        MaxAmount = other.MaxAmount;
      }
      if (other.SwapOrderFlag.Length != 0) {
        SwapOrderFlag = other.SwapOrderFlag;
      }
      // Combines both unknown field sets, so tags preserved by either message survive the merge.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of the input, overwriting a field each time
    /// its tag appears, so for a repeated tag the last value wins. Unlike the message overload, an
    /// explicit empty string or zero on the wire does set the field.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Any tag not listed is stored in _unknownFields instead of failing, and it survives
          // re-serialization. This includes a known field number sent with an unexpected wire
          // type, such as field 1 sent as a varint (tag 8).
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            MTSystemID = input.ReadString();
            break;
          }
          case 18: {
            MTBrokerID = input.ReadString();
            break;
          }
          case 26: {
            OperatorNo = input.ReadString();
            break;
          }
          case 34: {
            Password = input.ReadString();
            break;
          }
          case 42: {
            FundAccount = input.ReadString();
            break;
          }
          case 50: {
            ExchangeType = input.ReadString();
            break;
          }
          case 58: {
            Contract = input.ReadString();
            break;
          }
          case 66: {
            HedgeFlag = input.ReadString();
            break;
          }
          case 74: {
            OCFlag = input.ReadString();
            break;
          }
          // 81 is field 10 with the fixed 64-bit wire type, matching WriteTo. A price sent with
          // any other wire type falls through to the default case.
          case 81: {
            EntrustPrice = input.ReadDouble();
            break;
          }
          case 88: {
            EntrustAmount = input.ReadInt64();
            break;
          }
          case 98: {
            EntrustBs = input.ReadString();
            break;
          }
          // No relation between MinAmount, MaxAmount and EntrustAmount is enforced here; each is
          // stored exactly as read.
          case 104: {
            MinAmount = input.ReadInt64();
            break;
          }
          case 112: {
            MaxAmount = input.ReadInt64();
            break;
          }
          case 122: {
            SwapOrderFlag = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
