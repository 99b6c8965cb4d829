/*
 * Defines a protobuf message holding sixteen scalar fields: five doubles, six int32s and five byte
 * strings, each with a fixed field number. Reading from a coded stream turns wire tags into
 * property writes. WriteTo and CalculateSize walk the same fields in the same order and must agree
 * byte for byte. Fields left at zero or empty are skipped by writing, sizing, hashing and object
 * merging, which matches proto3 default semantics. Tags the class does not recognise are kept in
 * an unknown-field set so they survive a decode and re-encode round trip.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

#region Designer generated code
namespace Prironor.Business.Cmd.Services.Proto {
  #region Messages
  /// <summary>
  /// Message type whose content is the sixteen private backing fields plus the unknown-field set;
  /// every public operation below reads or copies exactly that state.
  /// </summary>
  public sealed class LossProfitModel : pb::IMessage<LossProfitModel> {
    /// <summary>
    /// Shared parser whose factory creates an empty instance for each parse, so parsed messages
    /// start from the defaults set in the parameterless constructor.
    /// </summary>
    private static readonly pb::MessageParser<LossProfitModel> _parser = new pb::MessageParser<LossProfitModel>(() => new LossProfitModel());
    /// <summary>
    /// Null until a tag outside the known set is read or merged in; the write, size and hash code
    /// all check for null before using it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<LossProfitModel> Parser { get { return _parser; } }

    /// <summary>
    /// Resolves to the first message type in the file descriptor of the companion reflection class,
    /// which the runtime uses for JSON formatting and reflection.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Prironor.Business.Cmd.Services.Proto.LossprofitModelReflection.Descriptor.MessageTypes[0]; }
    }

    /// <summary>
    /// Explicit interface member that forwards to the static descriptor, so instance and static
    /// lookups return the same object.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Byte-string fields start as ByteString.Empty rather than null, so the Length checks in
    /// hashing, writing, sizing and merging never see a null; numeric fields keep their default of
    /// zero.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public LossProfitModel() {
      lossPriceType_ = pb::ByteString.Empty;
      profitPriceType_ = pb::ByteString.Empty;
      closePriceType_ = pb::ByteString.Empty;
      stopEntrustFlag_ = pb::ByteString.Empty;
      errorMsg_ = pb::ByteString.Empty;
    }

    /// <summary>
    /// Copy constructor used by Clone; chaining to this() first means the byte-string fields are
    /// non-null even before they are overwritten.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public LossProfitModel(LossProfitModel other) : this() {
      stopLossPrice_ = other.stopLossPrice_;
      stopProfitPrice_ = other.stopProfitPrice_;
      lossBasePrice_ = other.lossBasePrice_;
      lossPriceFloatTicks_ = other.lossPriceFloatTicks_;
      // ByteString is immutable, so copying the reference shares content without letting either
      // copy change the other.
      lossPriceType_ = other.lossPriceType_;
      lossTimes_ = other.lossTimes_;
      profitPriceType_ = other.profitPriceType_;
      profitTimes_ = other.profitTimes_;
      closePriceType_ = other.closePriceType_;
      priceFloatTicks_ = other.priceFloatTicks_;
      stopEntrustFlag_ = other.stopEntrustFlag_;
      strategyEntrustDate_ = other.strategyEntrustDate_;
      strategyEntrustTime_ = other.strategyEntrustTime_;
      contingentDate_ = other.contingentDate_;
      contingentTime_ = other.contingentTime_;
      errorMsg_ = other.errorMsg_;
      // The unknown-field set is cloned rather than shared, so merging more unknown data into the
      // copy leaves the source untouched.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Produces an independent copy through the copy constructor; later setter calls on the clone
    /// do not affect this instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public LossProfitModel Clone() {
      return new LossProfitModel(this);
    }

    /// <summary>Field number for the "stop_loss_price" field.</summary>
    public const int StopLossPriceFieldNumber = 1;
    /// <summary>
    /// A value of 0 is treated as absent: it is not written, does not change the hash, and is not
    /// copied by MergeFrom.
    /// </summary>
    private double stopLossPrice_;
    /// <summary>
    /// 止损价格
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public double StopLossPrice {
      get { return stopLossPrice_; }
      set {
        stopLossPrice_ = value;
      }
    }

    /// <summary>Field number for the "stop_profit_price" field.</summary>
    public const int StopProfitPriceFieldNumber = 2;
    private double stopProfitPrice_;
    /// <summary>
    /// 止盈价格
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public double StopProfitPrice {
      get { return stopProfitPrice_; }
      set {
        stopProfitPrice_ = value;
      }
    }

    /// <summary>Field number for the "loss_base_price" field.</summary>
    public const int LossBasePriceFieldNumber = 3;
    private double lossBasePrice_;
    /// <summary>
    /// 止损参考价
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public double LossBasePrice {
      get { return lossBasePrice_; }
      set {
        lossBasePrice_ = value;
      }
    }

    /// <summary>Field number for the "loss_price_float_ticks" field.</summary>
    public const int LossPriceFloatTicksFieldNumber = 4;
    private double lossPriceFloatTicks_;
    /// <summary>
    /// 止损价格浮动最小跳数
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public double LossPriceFloatTicks {
      get { return lossPriceFloatTicks_; }
      set {
        lossPriceFloatTicks_ = value;
      }
    }

    /// <summary>Field number for the "loss_price_type" field.</summary>
    public const int LossPriceTypeFieldNumber = 5;
    /// <summary>
    /// Empty byte strings count as absent in the same way zero counts as absent for the numeric
    /// fields.
    /// </summary>
    private pb::ByteString lossPriceType_;
    /// <summary>
    /// 止损浮动价类型
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pb::ByteString LossPriceType {
      get { return lossPriceType_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, which keeps the non-null invariant
        // that the Length checks elsewhere rely on; the empty ByteString is the way to clear the
        // field.
        lossPriceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "loss_times" field.</summary>
    public const int LossTimesFieldNumber = 6;
    /// <summary>
    /// Encoded as a varint int32, so a negative value still takes ten bytes on the wire.
    /// </summary>
    private int lossTimes_;
    /// <summary>
    /// 止损倍数
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int LossTimes {
      get { return lossTimes_; }
      set {
        lossTimes_ = value;
      }
    }

    /// <summary>Field number for the "profit_price_type" field.</summary>
    public const int ProfitPriceTypeFieldNumber = 7;
    private pb::ByteString profitPriceType_;
    /// <summary>
    /// 止盈浮动价类型
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pb::ByteString ProfitPriceType {
      get { return profitPriceType_; }
      set {
        profitPriceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "profit_times" field.</summary>
    public const int ProfitTimesFieldNumber = 8;
    private int profitTimes_;
    /// <summary>
    /// 止盈倍数
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ProfitTimes {
      get { return profitTimes_; }
      set {
        profitTimes_ = value;
      }
    }

    /// <summary>Field number for the "close_price_type" field.</summary>
    public const int ClosePriceTypeFieldNumber = 9;
    private pb::ByteString closePriceType_;
    /// <summary>
    /// 收盘价浮动类型
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pb::ByteString ClosePriceType {
      get { return closePriceType_; }
      set {
        closePriceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "price_float_ticks" field.</summary>
    public const int PriceFloatTicksFieldNumber = 10;
    private double priceFloatTicks_;
    /// <summary>
    /// 收盘价浮动最小跳数
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public double PriceFloatTicks {
      get { return priceFloatTicks_; }
      set {
        priceFloatTicks_ = value;
      }
    }

    /// <summary>Field number for the "stop_entrust_flag" field.</summary>
    public const int StopEntrustFlagFieldNumber = 11;
    private pb::ByteString stopEntrustFlag_;
    /// <summary>
    /// 止损/止赢委托标志
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pb::ByteString StopEntrustFlag {
      get { return stopEntrustFlag_; }
      set {
        stopEntrustFlag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "strategy_entrust_date" field.</summary>
    public const int StrategyEntrustDateFieldNumber = 12;
    private int strategyEntrustDate_;
    /// <summary>
    /// 止损/止盈指令生成日期YYcnMMcnDDcn
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int StrategyEntrustDate {
      get { return strategyEntrustDate_; }
      set {
        strategyEntrustDate_ = value;
      }
    }

    /// <summary>Field number for the "strategy_entrust_time" field.</summary>
    public const int StrategyEntrustTimeFieldNumber = 13;
    private int strategyEntrustTime_;
    /// <summary>
    /// 止损/止盈指令生成时间HHccMMccSScc
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int StrategyEntrustTime {
      get { return strategyEntrustTime_; }
      set {
        strategyEntrustTime_ = value;
      }
    }

    /// <summary>Field number for the "contingent_date" field.</summary>
    public const int ContingentDateFieldNumber = 14;
    private int contingentDate_;
    /// <summary>
    /// 止损/止盈指令下单日期YYcnMMcnDDcn
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ContingentDate {
      get { return contingentDate_; }
      set {
        contingentDate_ = value;
      }
    }

    /// <summary>Field number for the "contingent_time" field.</summary>
    public const int ContingentTimeFieldNumber = 15;
    private int contingentTime_;
    /// <summary>
    /// 止损/止盈指令下单时间HHccMMccSScc
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ContingentTime {
      get { return contingentTime_; }
      set {
        contingentTime_ = value;
      }
    }

    /// <summary>Field number for the "error_msg" field.</summary>
    public const int ErrorMsgFieldNumber = 16;
    /// <summary>
    /// Field number 16 is the only field whose tag needs two bytes, which is why its write and size
    /// code differ from the others.
    /// </summary>
    private pb::ByteString errorMsg_;
    /// <summary>
    /// 错误信息
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pb::ByteString ErrorMsg {
      get { return errorMsg_; }
      set {
        errorMsg_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// A non-LossProfitModel argument becomes null through the as cast and so compares unequal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as LossProfitModel);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(LossProfitModel other) {
      // A null argument is never equal, even to a default-valued instance.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same reference short-circuits the field-by-field comparison.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Doubles are compared by bit pattern, so two NaNs with identical bits are equal while 0.0
      // and -0.0 are not, unlike the == operator.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(StopLossPrice, other.StopLossPrice)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(StopProfitPrice, other.StopProfitPrice)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LossBasePrice, other.LossBasePrice)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LossPriceFloatTicks, other.LossPriceFloatTicks)) return false;
      // ByteString equality compares content, not reference, so two separately decoded copies of
      // the same bytes match.
      if (LossPriceType != other.LossPriceType) return false;
      if (LossTimes != other.LossTimes) return false;
      if (ProfitPriceType != other.ProfitPriceType) return false;
      if (ProfitTimes != other.ProfitTimes) return false;
      if (ClosePriceType != other.ClosePriceType) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PriceFloatTicks, other.PriceFloatTicks)) return false;
      if (StopEntrustFlag != other.StopEntrustFlag) return false;
      if (StrategyEntrustDate != other.StrategyEntrustDate) return false;
      if (StrategyEntrustTime != other.StrategyEntrustTime) return false;
      if (ContingentDate != other.ContingentDate) return false;
      if (ContingentTime != other.ContingentTime) return false;
      if (ErrorMsg != other.ErrorMsg) return false;
      // Unknown fields also take part, so two messages with equal known fields but different
      // unrecognised data are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Combines the hashes of non-default fields with XOR starting from 1; a default-valued field
    /// adds nothing, so an empty message hashes to 1.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Uses the same bitwise comparer as Equals so that equal messages produce equal hashes for
      // double fields.
      if (StopLossPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(StopLossPrice);
      if (StopProfitPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(StopProfitPrice);
      if (LossBasePrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LossBasePrice);
      if (LossPriceFloatTicks != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LossPriceFloatTicks);
      if (LossPriceType.Length != 0) hash ^= LossPriceType.GetHashCode();
      if (LossTimes != 0) hash ^= LossTimes.GetHashCode();
      if (ProfitPriceType.Length != 0) hash ^= ProfitPriceType.GetHashCode();
      if (ProfitTimes != 0) hash ^= ProfitTimes.GetHashCode();
      if (ClosePriceType.Length != 0) hash ^= ClosePriceType.GetHashCode();
      if (PriceFloatTicks != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PriceFloatTicks);
      if (StopEntrustFlag.Length != 0) hash ^= StopEntrustFlag.GetHashCode();
      if (StrategyEntrustDate != 0) hash ^= StrategyEntrustDate.GetHashCode();
      if (StrategyEntrustTime != 0) hash ^= StrategyEntrustTime.GetHashCode();
      if (ContingentDate != 0) hash ^= ContingentDate.GetHashCode();
      if (ContingentTime != 0) hash ^= ContingentTime.GetHashCode();
      if (ErrorMsg.Length != 0) hash ^= ErrorMsg.GetHashCode();
      // Unknown data changes the hash only when some has been read or merged in.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Returns the JSON diagnostic form from the protobuf library, in which byte-string fields
    /// appear as base64 text rather than decoded characters.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Emits each non-default field as a wire tag followed by its value, in ascending field-number
    /// order, then any unknown fields; the tag is field number shifted left three bits plus the
    /// wire type.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (StopLossPrice != 0D) {
        // Tag 9 is field 1 with wire type 1, a fixed 64-bit value, followed by the eight bytes of
        // the double.
        output.WriteRawTag(9);
        output.WriteDouble(StopLossPrice);
      }
      if (StopProfitPrice != 0D) {
        output.WriteRawTag(17);
        output.WriteDouble(StopProfitPrice);
      }
      if (LossBasePrice != 0D) {
        output.WriteRawTag(25);
        output.WriteDouble(LossBasePrice);
      }
      if (LossPriceFloatTicks != 0D) {
        output.WriteRawTag(33);
        output.WriteDouble(LossPriceFloatTicks);
      }
      if (LossPriceType.Length != 0) {
        // Tag 42 is field 5 with wire type 2, so WriteBytes writes a varint length and then the
        // raw bytes.
        output.WriteRawTag(42);
        output.WriteBytes(LossPriceType);
      }
      if (LossTimes != 0) {
        // Tag 48 is field 6 with wire type 0, a varint.
        output.WriteRawTag(48);
        output.WriteInt32(LossTimes);
      }
      if (ProfitPriceType.Length != 0) {
        output.WriteRawTag(58);
        output.WriteBytes(ProfitPriceType);
      }
      if (ProfitTimes != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(ProfitTimes);
      }
      if (ClosePriceType.Length != 0) {
        output.WriteRawTag(74);
        output.WriteBytes(ClosePriceType);
      }
      if (PriceFloatTicks != 0D) {
        output.WriteRawTag(81);
        output.WriteDouble(PriceFloatTicks);
      }
      if (StopEntrustFlag.Length != 0) {
        output.WriteRawTag(90);
        output.WriteBytes(StopEntrustFlag);
      }
      if (StrategyEntrustDate != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(StrategyEntrustDate);
      }
      if (StrategyEntrustTime != 0) {
        output.WriteRawTag(104);
        output.WriteInt32(StrategyEntrustTime);
      }
      if (ContingentDate != 0) {
        output.WriteRawTag(112);
        output.WriteInt32(ContingentDate);
      }
      if (ContingentTime != 0) {
        output.WriteRawTag(120);
        output.WriteInt32(ContingentTime);
      }
      if (ErrorMsg.Length != 0) {
        // Field 16 with wire type 2 gives tag 130, which as a varint needs the two bytes 130 and
        // 1.
        output.WriteRawTag(130, 1);
        output.WriteBytes(ErrorMsg);
      }
      // Unknown fields go last, so re-encoding a decoded message can place them after known fields
      // even if they came earlier in the input.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Returns the exact byte count WriteTo will emit; any change to one method must be mirrored in
    /// the other or length-prefixed output will be corrupt.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (StopLossPrice != 0D) {
        // One tag byte plus eight bytes for the fixed-width double.
        size += 1 + 8;
      }
      if (StopProfitPrice != 0D) {
        size += 1 + 8;
      }
      if (LossBasePrice != 0D) {
        size += 1 + 8;
      }
      if (LossPriceFloatTicks != 0D) {
        size += 1 + 8;
      }
      if (LossPriceType.Length != 0) {
        // One tag byte plus the length prefix and content; for example a 3-byte value gives 1 + (1
        // + 3) = 5.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(LossPriceType);
      }
      if (LossTimes != 0) {
        // One tag byte plus the varint size; for example 300 gives 1 + 2 = 3, and a negative value
        // gives 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LossTimes);
      }
      if (ProfitPriceType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(ProfitPriceType);
      }
      if (ProfitTimes != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ProfitTimes);
      }
      if (ClosePriceType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(ClosePriceType);
      }
      if (PriceFloatTicks != 0D) {
        size += 1 + 8;
      }
      if (StopEntrustFlag.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(StopEntrustFlag);
      }
      if (StrategyEntrustDate != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(StrategyEntrustDate);
      }
      if (StrategyEntrustTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(StrategyEntrustTime);
      }
      if (ContingentDate != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ContingentDate);
      }
      if (ContingentTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ContingentTime);
      }
      if (ErrorMsg.Length != 0) {
        // Two tag bytes here because of field number 16; a 5-byte message gives 2 + (1 + 5) = 8.
        size += 2 + pb::CodedOutputStream.ComputeBytesSize(ErrorMsg);
      }
      // Adds the encoded size of preserved unrecognised fields so the total matches what WriteTo
      // appends.
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Copies only the non-default fields of other onto this instance, so a zero or empty field in
    /// other never clears a value here.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(LossProfitModel other) {
      // Merging null is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // For example, if other has StopLossPrice 0 and this has 12.5, this keeps 12.5.
      if (other.StopLossPrice != 0D) {
        StopLossPrice = other.StopLossPrice;
      }
      if (other.StopProfitPrice != 0D) {
        StopProfitPrice = other.StopProfitPrice;
      }
      if (other.LossBasePrice != 0D) {
        LossBasePrice = other.LossBasePrice;
      }
      if (other.LossPriceFloatTicks != 0D) {
        LossPriceFloatTicks = other.LossPriceFloatTicks;
      }
      // Assignment goes through the property setter, and the value is already non-null, so the
      // null check always passes.
      if (other.LossPriceType.Length != 0) {
        LossPriceType = other.LossPriceType;
      }
      if (other.LossTimes != 0) {
        LossTimes = other.LossTimes;
      }
      if (other.ProfitPriceType.Length != 0) {
        ProfitPriceType = other.ProfitPriceType;
      }
      if (other.ProfitTimes != 0) {
        ProfitTimes = other.ProfitTimes;
      }
      if (other.ClosePriceType.Length != 0) {
        ClosePriceType = other.ClosePriceType;
      }
      if (other.PriceFloatTicks != 0D) {
        PriceFloatTicks = other.PriceFloatTicks;
      }
      if (other.StopEntrustFlag.Length != 0) {
        StopEntrustFlag = other.StopEntrustFlag;
      }
      if (other.StrategyEntrustDate != 0) {
        StrategyEntrustDate = other.StrategyEntrustDate;
      }
      if (other.StrategyEntrustTime != 0) {
        StrategyEntrustTime = other.StrategyEntrustTime;
      }
      if (other.ContingentDate != 0) {
        ContingentDate = other.ContingentDate;
      }
      if (other.ContingentTime != 0) {
        ContingentTime = other.ContingentTime;
      }
      if (other.ErrorMsg.Length != 0) {
        ErrorMsg = other.ErrorMsg;
      }
      // Combines both unknown-field sets; the library call returns a set when either side has one,
      // and null when both are null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tags until the end of the input and assigns each recognised field; a field that
    /// appears more than once keeps its last value.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any other tag, including a known field number sent with a different wire type, is
            // stored as an unknown field instead of being dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // Cases match the full tag, field number and wire type together, exactly as WriteTo
          // produces them.
          case 9: {
            StopLossPrice = input.ReadDouble();
            break;
          }
          case 17: {
            StopProfitPrice = input.ReadDouble();
            break;
          }
          case 25: {
            LossBasePrice = input.ReadDouble();
            break;
          }
          case 33: {
            LossPriceFloatTicks = input.ReadDouble();
            break;
          }
          // ReadBytes returns a non-null ByteString, so the setter's null check does not throw
          // here.
          case 42: {
            LossPriceType = input.ReadBytes();
            break;
          }
          // ReadInt32 reads a varint and narrows it to 32 bits, the reverse of WriteInt32.
          case 48: {
            LossTimes = input.ReadInt32();
            break;
          }
          case 58: {
            ProfitPriceType = input.ReadBytes();
            break;
          }
          case 64: {
            ProfitTimes = input.ReadInt32();
            break;
          }
          case 74: {
            ClosePriceType = input.ReadBytes();
            break;
          }
          case 81: {
            PriceFloatTicks = input.ReadDouble();
            break;
          }
          case 90: {
            StopEntrustFlag = input.ReadBytes();
            break;
          }
          case 96: {
            StrategyEntrustDate = input.ReadInt32();
            break;
          }
          case 104: {
            StrategyEntrustTime = input.ReadInt32();
            break;
          }
          case 112: {
            ContingentDate = input.ReadInt32();
            break;
          }
          case 120: {
            ContingentTime = input.ReadInt32();
            break;
          }
          // ReadTag decodes the two-byte varint 130, 1 back into the single value 130, so one case
          // covers field 16.
          case 130: {
            ErrorMsg = input.ReadBytes();
            break;
          }
        }
      }
    }
  }
  #endregion
}
#endregion Designer generated code
