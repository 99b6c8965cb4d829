/*
 * Holds one conditional-order record as a protobuf message with thirteen scalar fields (five byte
 * strings, two doubles and six 32-bit integers) and converts it to and from the protobuf wire
 * format. Parser builds each instance through the parameterless constructor and fills it with
 * MergeFrom(CodedInputStream), which reads tags until the input ends. WriteTo and CalculateSize
 * walk the same fields in field-number order with the same tags, so the reported size matches the
 * bytes written. Fields at their default (empty bytes or zero) are never written or hashed, and
 * MergeFrom(ContidionModel) skips them. Unrecognised input is kept in _unknownFields and written
 * back after the known fields.
 */
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Prironor.Business.Cmd.Services.Proto {

  #region Messages
  /// <summary>
  /// The field-number constants are not read by WriteTo or MergeFrom, which use literal tag values;
  /// renumbering a field means changing those literals along with its constant.
  /// </summary>
  public sealed class ContidionModel : pb::IMessage<ContidionModel> {
    /// <summary>
    /// Shared parser whose factory returns a fresh ContidionModel for every message parsed, so
    /// parsed instances never share field state.
    /// </summary>
    private static readonly pb::MessageParser<ContidionModel> _parser = new pb::MessageParser<ContidionModel>(() => new ContidionModel());
    /// <summary>
    /// Collects fields whose tags MergeFrom did not recognise; it stays null until one is read or
    /// merged in, which is why WriteTo, CalculateSize and GetHashCode test it for null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ContidionModel> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Takes the first entry of the file descriptor's message types, so this index must match the
      // message's position in that descriptor.
      get { return global::Prironor.Business.Cmd.Services.Proto.ContidionModelReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Lets code that holds only an IMessage reach the same static descriptor.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ContidionModel() {
      // Byte-string fields start as ByteString.Empty rather than null, so the Length checks
      // elsewhere work on a new instance without a null test; numeric fields already start at
      // zero.
      contingentConditionType_ = pb::ByteString.Empty;
      contingentPriceType_ = pb::ByteString.Empty;
      contingentType_ = pb::ByteString.Empty;
      futuEntrustPriceType_ = pb::ByteString.Empty;
      errorMsg_ = pb::ByteString.Empty;
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ContidionModel(ContidionModel other) : this() {
      // ByteString is immutable, so sharing the references still gives the copy values that cannot
      // change under it; numeric fields copy by value.
      contingentConditionType_ = other.contingentConditionType_;
      contingentPriceType_ = other.contingentPriceType_;
      contingentType_ = other.contingentType_;
      contingentPrice_ = other.contingentPrice_;
      contingentTimes_ = other.contingentTimes_;
      futuEntrustPriceType_ = other.futuEntrustPriceType_;
      pirceFloatTicks_ = other.pirceFloatTicks_;
      activeDate_ = other.activeDate_;
      strategyEntrustDate_ = other.strategyEntrustDate_;
      strategyEntrustTime_ = other.strategyEntrustTime_;
      contingentDate_ = other.contingentDate_;
      contingentTime_ = other.contingentTime_;
      errorMsg_ = other.errorMsg_;
      // Unknown fields are cloned rather than referenced, so the copy holds its own set.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ContidionModel Clone() {
      // Every field is either a value type or an immutable byte string and the unknown fields are
      // cloned, so the result is independent of this instance.
      return new ContidionModel(this);
    }

    /// <summary>Field number for the "ContingentConditionType" field.</summary>
    public const int ContingentConditionTypeFieldNumber = 1;
    private pb::ByteString contingentConditionType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString ContingentConditionType {
      get { return contingentConditionType_; }
      set {
        // Assigning null throws ArgumentNullException here, keeping every byte-string field
        // non-null; to clear a field assign ByteString.Empty, which WriteTo then omits.
        contingentConditionType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ContingentPriceType" field.</summary>
    public const int ContingentPriceTypeFieldNumber = 2;
    private pb::ByteString contingentPriceType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString ContingentPriceType {
      get { return contingentPriceType_; }
      set {
        contingentPriceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ContingentType" field.</summary>
    public const int ContingentTypeFieldNumber = 3;
    private pb::ByteString contingentType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString ContingentType {
      get { return contingentType_; }
      set {
        contingentType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ContingentPrice" field.</summary>
    public const int ContingentPriceFieldNumber = 4;
    /// <summary>
    /// A value of 0 cannot be told apart from unset: WriteTo omits it, and a reader then leaves its
    /// own default of 0.
    /// </summary>
    private double contingentPrice_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double ContingentPrice {
      get { return contingentPrice_; }
      set {
        contingentPrice_ = value;
      }
    }

    /// <summary>Field number for the "ContingentTimes" field.</summary>
    public const int ContingentTimesFieldNumber = 5;
    /// <summary>
    /// Written as a varint, so a negative value takes ten bytes on the wire, as ComputeInt32Size
    /// reports.
    /// </summary>
    private int contingentTimes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ContingentTimes {
      get { return contingentTimes_; }
      set {
        contingentTimes_ = value;
      }
    }

    /// <summary>Field number for the "FutuEntrustPriceType" field.</summary>
    public const int FutuEntrustPriceTypeFieldNumber = 6;
    private pb::ByteString futuEntrustPriceType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString FutuEntrustPriceType {
      get { return futuEntrustPriceType_; }
      set {
        futuEntrustPriceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PirceFloatTicks" field.</summary>
    public const int PirceFloatTicksFieldNumber = 7;
    private double pirceFloatTicks_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double PirceFloatTicks {
      get { return pirceFloatTicks_; }
      set {
        pirceFloatTicks_ = value;
      }
    }

    /// <summary>Field number for the "ActiveDate" field.</summary>
    public const int ActiveDateFieldNumber = 8;
    /// <summary>
    /// Integer fields 8 to 12 are stored as given with no range or format check, so any int
    /// round-trips; only 0 is left out when writing.
    /// </summary>
    private int activeDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ActiveDate {
      get { return activeDate_; }
      set {
        activeDate_ = value;
      }
    }

    /// <summary>Field number for the "StrategyEntrustDate" field.</summary>
    public const int StrategyEntrustDateFieldNumber = 9;
    private int strategyEntrustDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int StrategyEntrustDate {
      get { return strategyEntrustDate_; }
      set {
        strategyEntrustDate_ = value;
      }
    }

    /// <summary>Field number for the "StrategyEntrustTime" field.</summary>
    public const int StrategyEntrustTimeFieldNumber = 10;
    private int strategyEntrustTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int StrategyEntrustTime {
      get { return strategyEntrustTime_; }
      set {
        strategyEntrustTime_ = value;
      }
    }

    /// <summary>Field number for the "ContingentDate" field.</summary>
    public const int ContingentDateFieldNumber = 11;
    private int contingentDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ContingentDate {
      get { return contingentDate_; }
      set {
        contingentDate_ = value;
      }
    }

    /// <summary>Field number for the "ContingentTime" field.</summary>
    public const int ContingentTimeFieldNumber = 12;
    private int contingentTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ContingentTime {
      get { return contingentTime_; }
      set {
        contingentTime_ = value;
      }
    }

    /// <summary>Field number for the "ErrorMsg" field.</summary>
    public const int ErrorMsgFieldNumber = 13;
    private pb::ByteString errorMsg_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString ErrorMsg {
      get { return errorMsg_; }
      set {
        // Held as raw bytes rather than a string, so no text encoding is applied when reading or
        // writing; any decoding is left to the code that reads the property.
        errorMsg_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool Equals(object other) {
      // Casting with "as" turns any object that is not a ContidionModel into null, which the typed
      // overload answers with false.
      return Equals(other as ContidionModel);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool Equals(ContidionModel other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same instance returns true at once, before any of the thirteen fields is compared.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // ByteString overloads == to compare contents, so two separately read buffers holding the
      // same bytes count as equal.
      if (ContingentConditionType != other.ContingentConditionType) return false;
      if (ContingentPriceType != other.ContingentPriceType) return false;
      if (ContingentType != other.ContingentType) return false;
      // Doubles are compared by bit pattern rather than with ==, so NaN on both sides counts as
      // equal, while 0.0 and -0.0 differ.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(ContingentPrice, other.ContingentPrice)) return false;
      if (ContingentTimes != other.ContingentTimes) return false;
      if (FutuEntrustPriceType != other.FutuEntrustPriceType) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PirceFloatTicks, other.PirceFloatTicks)) return false;
      if (ActiveDate != other.ActiveDate) return false;
      if (StrategyEntrustDate != other.StrategyEntrustDate) return false;
      if (StrategyEntrustTime != other.StrategyEntrustTime) return false;
      if (ContingentDate != other.ContingentDate) return false;
      if (ContingentTime != other.ContingentTime) return false;
      if (ErrorMsg != other.ErrorMsg) return false;
      // Static object.Equals treats two null sets as equal and a single null as unequal; otherwise
      // it uses the set's own Equals.
      return Equals(_unknownFields, other._unknownFields);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override int GetHashCode() {
      // Starts from 1 and XORs in the hash of each non-default field, so messages that Equals
      // treats as the same get the same hash. A message with every field at its default and no
      // unknown fields hashes to 1.
      int hash = 1;
      if (ContingentConditionType.Length != 0) hash ^= ContingentConditionType.GetHashCode();
      if (ContingentPriceType.Length != 0) hash ^= ContingentPriceType.GetHashCode();
      if (ContingentType.Length != 0) hash ^= ContingentType.GetHashCode();
      // The double's hash comes from the same bitwise comparer Equals uses, which keeps hashing
      // consistent with equality.
      if (ContingentPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(ContingentPrice);
      if (ContingentTimes != 0) hash ^= ContingentTimes.GetHashCode();
      if (FutuEntrustPriceType.Length != 0) hash ^= FutuEntrustPriceType.GetHashCode();
      if (PirceFloatTicks != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PirceFloatTicks);
      if (ActiveDate != 0) hash ^= ActiveDate.GetHashCode();
      if (StrategyEntrustDate != 0) hash ^= StrategyEntrustDate.GetHashCode();
      if (StrategyEntrustTime != 0) hash ^= StrategyEntrustTime.GetHashCode();
      if (ContingentDate != 0) hash ^= ContingentDate.GetHashCode();
      if (ContingentTime != 0) hash ^= ContingentTime.GetHashCode();
      if (ErrorMsg.Length != 0) hash ^= ErrorMsg.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override string ToString() {
      // Produces JSON text through the library's diagnostic formatter, for logs and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each field is written only when non-default, as a one-byte tag followed by its payload.
      // The tag is the field number times 8 plus the wire type, so field 1 with length-delimited
      // type 2 gives 1*8+2 = 10.
      if (ContingentConditionType.Length != 0) {
        output.WriteRawTag(10);
        output.WriteBytes(ContingentConditionType);
      }
      if (ContingentPriceType.Length != 0) {
        output.WriteRawTag(18);
        output.WriteBytes(ContingentPriceType);
      }
      if (ContingentType.Length != 0) {
        output.WriteRawTag(26);
        output.WriteBytes(ContingentType);
      }
      if (ContingentPrice != 0D) {
        // Tag 33 is field 4 with wire type 1, fixed 64-bit (4*8+1 = 33), so the double follows as
        // eight bytes.
        output.WriteRawTag(33);
        output.WriteDouble(ContingentPrice);
      }
      if (ContingentTimes != 0) {
        // Tag 40 is field 5 with wire type 0, varint (5*8+0 = 40).
        output.WriteRawTag(40);
        output.WriteInt32(ContingentTimes);
      }
      if (FutuEntrustPriceType.Length != 0) {
        output.WriteRawTag(50);
        output.WriteBytes(FutuEntrustPriceType);
      }
      if (PirceFloatTicks != 0D) {
        output.WriteRawTag(57);
        output.WriteDouble(PirceFloatTicks);
      }
      if (ActiveDate != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(ActiveDate);
      }
      if (StrategyEntrustDate != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(StrategyEntrustDate);
      }
      if (StrategyEntrustTime != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(StrategyEntrustTime);
      }
      if (ContingentDate != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(ContingentDate);
      }
      if (ContingentTime != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(ContingentTime);
      }
      if (ErrorMsg.Length != 0) {
        // Field 13 as bytes gives 13*8+2 = 106, still below 128, so this tag fits in one byte like
        // every other tag here.
        output.WriteRawTag(106);
        output.WriteBytes(ErrorMsg);
      }
      if (_unknownFields != null) {
        // Unknown fields go out after the known ones, so a message that is parsed and rewritten
        // keeps data this class does not model.
        _unknownFields.WriteTo(output);
      }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int CalculateSize() {
      // Mirrors WriteTo field by field so the total equals what WriteTo emits; each present field
      // costs one tag byte plus its payload.
      int size = 0;
      if (ContingentConditionType.Length != 0) {
        // ComputeBytesSize includes the length prefix, so a 3-byte value costs 1 + (1 + 3) = 5
        // bytes.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(ContingentConditionType);
      }
      if (ContingentPriceType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(ContingentPriceType);
      }
      if (ContingentType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(ContingentType);
      }
      if (ContingentPrice != 0D) {
        // A double always takes eight bytes, so a present double adds 9 whatever its value.
        size += 1 + 8;
      }
      if (ContingentTimes != 0) {
        // Varint size grows with magnitude: 5 needs one byte (total 2), 300 needs two (total 3),
        // and any negative value needs ten (total 11).
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ContingentTimes);
      }
      if (FutuEntrustPriceType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(FutuEntrustPriceType);
      }
      if (PirceFloatTicks != 0D) {
        size += 1 + 8;
      }
      if (ActiveDate != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ActiveDate);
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
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(ErrorMsg);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MergeFrom(ContidionModel other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only the source's non-default fields overwrite this one, so merging can never reset a
      // field to empty or zero; set the property directly for that.
      if (other.ContingentConditionType.Length != 0) {
        ContingentConditionType = other.ContingentConditionType;
      }
      if (other.ContingentPriceType.Length != 0) {
        ContingentPriceType = other.ContingentPriceType;
      }
      if (other.ContingentType.Length != 0) {
        ContingentType = other.ContingentType;
      }
      if (other.ContingentPrice != 0D) {
        ContingentPrice = other.ContingentPrice;
      }
      if (other.ContingentTimes != 0) {
        ContingentTimes = other.ContingentTimes;
      }
      if (other.FutuEntrustPriceType.Length != 0) {
        FutuEntrustPriceType = other.FutuEntrustPriceType;
      }
      if (other.PirceFloatTicks != 0D) {
        PirceFloatTicks = other.PirceFloatTicks;
      }
      if (other.ActiveDate != 0) {
        ActiveDate = other.ActiveDate;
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
      // The source's unknown fields are combined with this message's own set rather than replacing
      // it.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop; each tag both selects the
      // field and carries its wire type.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed is stored as an unknown field instead of failing. This includes a
            // known field number with an unexpected wire type, such as 32 for field 4.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // A field number that appears more than once overwrites the earlier value, so the last
            // occurrence in the input wins.
            ContingentConditionType = input.ReadBytes();
            break;
          }
          case 18: {
            ContingentPriceType = input.ReadBytes();
            break;
          }
          case 26: {
            ContingentType = input.ReadBytes();
            break;
          }
          case 33: {
            ContingentPrice = input.ReadDouble();
            break;
          }
          case 40: {
            ContingentTimes = input.ReadInt32();
            break;
          }
          case 50: {
            FutuEntrustPriceType = input.ReadBytes();
            break;
          }
          case 57: {
            PirceFloatTicks = input.ReadDouble();
            break;
          }
          case 64: {
            ActiveDate = input.ReadInt32();
            break;
          }
          case 72: {
            StrategyEntrustDate = input.ReadInt32();
            break;
          }
          case 80: {
            StrategyEntrustTime = input.ReadInt32();
            break;
          }
          case 88: {
            ContingentDate = input.ReadInt32();
            break;
          }
          case 96: {
            ContingentTime = input.ReadInt32();
            break;
          }
          case 106: {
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
