/*
 * Holds one record as a protobuf message with fifteen scalar fields and a repeated list of
 * UserCombLegModelProto entries. WriteTo, CalculateSize and MergeFrom(CodedInputStream) share one
 * tag table, so changing a field means changing its write step, its size term and its read case
 * together. A field holding its default (0, empty string or false) is neither written nor counted
 * in the size. MergeFrom(other) copies only non-default values, so neither path can reset a field
 * back to its default. Input whose tag the reader does not recognise is kept in _unknownFields and
 * written back out after the known fields.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace Prironor.Business.Cmd.Services.Proto {

  /// <summary>
  /// 组合合约模型
  /// </summary>
  public sealed class UserCombContractModelProto : pb::IMessage<UserCombContractModelProto> {
    /// <summary>
    /// The shared parser's factory makes an empty instance and fills it through
    /// MergeFrom(CodedInputStream), so fields missing from the input keep the defaults the
    /// constructor sets.
    /// </summary>
    private static readonly pb::MessageParser<UserCombContractModelProto> _parser = new pb::MessageParser<UserCombContractModelProto>(() => new UserCombContractModelProto());
    /// <summary>
    /// Holds input whose tags match no case in MergeFrom(CodedInputStream). It stays null until
    /// such input arrives, and Equals, GetHashCode, WriteTo and CalculateSize each handle the null
    /// case.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<UserCombContractModelProto> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Takes the first message type in the file descriptor held by
      // UserCombContractModelReflection, so the index must follow this message's position in that
      // file.
      get { return global::Prironor.Business.Cmd.Services.Proto.UserCombContractModelReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UserCombContractModelProto() {
      // Strings start empty rather than null, and the setters refuse null. This is why the later
      // .Length checks in GetHashCode, WriteTo, CalculateSize and MergeFrom need no null test.
      exchangeType_ = "";
      name_ = "";
      productID_ = "";
      expireDate_ = "";
      spreadFormula_ = "";
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UserCombContractModelProto(UserCombContractModelProto other) : this() {
      // Strings are immutable and every other scalar is a value type, so copying these fields
      // leaves nothing mutable shared with other.
      localID_ = other.localID_;
      serverID_ = other.serverID_;
      exchangeType_ = other.exchangeType_;
      name_ = other.name_;
      productID_ = other.productID_;
      expireDate_ = other.expireDate_;
      spreadFormula_ = other.spreadFormula_;
      minPriceStep_ = other.minPriceStep_;
      minBatchNum_ = other.minBatchNum_;
      maxBatchNum_ = other.maxBatchNum_;
      improveMarketDataEFT_ = other.improveMarketDataEFT_;
      aggressiveBatchNum_ = other.aggressiveBatchNum_;
      improveAggressiveLeg_ = other.improveAggressiveLeg_;
      improveActionOrder_ = other.improveActionOrder_;
      isSplitOrder_ = other.isSplitOrder_;
      // The leg list is cloned instead of shared, so adding or removing legs on the copy leaves
      // the original's list unchanged. The clone replaces the empty list that the field
      // initializer made.
      combLegs_ = other.combLegs_.Clone();
      // Unknown fields are cloned as well, so the copy writes back the same unrecognised input as
      // the original.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UserCombContractModelProto Clone() {
      return new UserCombContractModelProto(this);
    }

    /// <summary>Field number for the "LocalID" field.</summary>
    public const int LocalIDFieldNumber = 1;
    /// <summary>
    /// Field 1 is encoded as a varint under tag 8 (1 &lt;&lt; 3 | 0), and a value of zero is not
    /// written.
    /// </summary>
    private long localID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long LocalID {
      get { return localID_; }
      set {
        localID_ = value;
      }
    }

    /// <summary>Field number for the "ServerID" field.</summary>
    public const int ServerIDFieldNumber = 2;
    /// <summary>
    /// Field 2 is a varint under tag 16. A negative value is sign-extended to 64 bits on the wire
    /// and takes ten bytes.
    /// </summary>
    private int serverID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ServerID {
      get { return serverID_; }
      set {
        serverID_ = value;
      }
    }

    /// <summary>Field number for the "ExchangeType" field.</summary>
    public const int ExchangeTypeFieldNumber = 3;
    /// <summary>
    /// Field 3 is a length-delimited string under tag 26 (3 &lt;&lt; 3 | 2).
    /// </summary>
    private string exchangeType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ExchangeType {
      get { return exchangeType_; }
      set {
        exchangeType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Name" field.</summary>
    public const int NameFieldNumber = 4;
    private string name_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ProductID" field.</summary>
    public const int ProductIDFieldNumber = 5;
    private string productID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ProductID {
      get { return productID_; }
      set {
        productID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ExpireDate" field.</summary>
    public const int ExpireDateFieldNumber = 6;
    private string expireDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ExpireDate {
      get { return expireDate_; }
      set {
        expireDate_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SpreadFormula" field.</summary>
    public const int SpreadFormulaFieldNumber = 7;
    private string spreadFormula_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SpreadFormula {
      get { return spreadFormula_; }
      set {
        spreadFormula_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MinPriceStep" field.</summary>
    public const int MinPriceStepFieldNumber = 8;
    /// <summary>
    /// Field 8 is a fixed 64-bit double under tag 65 (8 &lt;&lt; 3 | 1) and takes eight bytes
    /// whenever it is written.
    /// </summary>
    private double minPriceStep_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double MinPriceStep {
      get { return minPriceStep_; }
      set {
        minPriceStep_ = value;
      }
    }

    /// <summary>Field number for the "MinBatchNum" field.</summary>
    public const int MinBatchNumFieldNumber = 9;
    private double minBatchNum_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double MinBatchNum {
      get { return minBatchNum_; }
      set {
        minBatchNum_ = value;
      }
    }

    /// <summary>Field number for the "MaxBatchNum" field.</summary>
    public const int MaxBatchNumFieldNumber = 10;
    private double maxBatchNum_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double MaxBatchNum {
      get { return maxBatchNum_; }
      set {
        maxBatchNum_ = value;
      }
    }

    /// <summary>Field number for the "ImproveMarketDataEFT" field.</summary>
    public const int ImproveMarketDataEFTFieldNumber = 11;
    /// <summary>
    /// Field 11 is a bool sent as a one-byte varint under tag 88, and only true is written.
    /// </summary>
    private bool improveMarketDataEFT_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ImproveMarketDataEFT {
      get { return improveMarketDataEFT_; }
      set {
        improveMarketDataEFT_ = value;
      }
    }

    /// <summary>Field number for the "AggressiveBatchNum" field.</summary>
    public const int AggressiveBatchNumFieldNumber = 12;
    private double aggressiveBatchNum_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double AggressiveBatchNum {
      get { return aggressiveBatchNum_; }
      set {
        aggressiveBatchNum_ = value;
      }
    }

    /// <summary>Field number for the "ImproveAggressiveLeg" field.</summary>
    public const int ImproveAggressiveLegFieldNumber = 13;
    private bool improveAggressiveLeg_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ImproveAggressiveLeg {
      get { return improveAggressiveLeg_; }
      set {
        improveAggressiveLeg_ = value;
      }
    }

    /// <summary>Field number for the "ImproveActionOrder" field.</summary>
    public const int ImproveActionOrderFieldNumber = 14;
    private bool improveActionOrder_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ImproveActionOrder {
      get { return improveActionOrder_; }
      set {
        improveActionOrder_ = value;
      }
    }

    /// <summary>Field number for the "IsSplitOrder" field.</summary>
    public const int IsSplitOrderFieldNumber = 15;
    /// <summary>
    /// Field 15 uses tag 120 (15 &lt;&lt; 3 | 0), the highest field number whose tag still fits in
    /// one byte.
    /// </summary>
    private bool isSplitOrder_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsSplitOrder {
      get { return isSplitOrder_; }
      set {
        isSplitOrder_ = value;
      }
    }

    /// <summary>Field number for the "CombLegs" field.</summary>
    public const int CombLegsFieldNumber = 16;
    /// <summary>
    /// Codec for the entries of field 16. Tag 130 is 16 &lt;&lt; 3 | 2 (length-delimited), and
    /// because it exceeds 127 it takes two varint bytes, which the codec counts when sizing each
    /// entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::Prironor.Business.Cmd.Services.Proto.UserCombLegModelProto> _repeated_combLegs_codec
        = pb::FieldCodec.ForMessage(130, global::Prironor.Business.Cmd.Services.Proto.UserCombLegModelProto.Parser);
    /// <summary>
    /// The list is readonly and the property has no setter, so legs are changed by editing the
    /// returned list rather than by replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.UserCombLegModelProto> combLegs_ = new pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.UserCombLegModelProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.UserCombLegModelProto> CombLegs {
      get { return combLegs_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A null or differently typed argument becomes null through 'as', and the typed overload
      // then returns false.
      return Equals(other as UserCombContractModelProto);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(UserCombContractModelProto other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared in field-number order, and the first difference returns false. Strings
      // compare by value through !=.
      if (LocalID != other.LocalID) return false;
      if (ServerID != other.ServerID) return false;
      if (ExchangeType != other.ExchangeType) return false;
      if (Name != other.Name) return false;
      if (ProductID != other.ProductID) return false;
      if (ExpireDate != other.ExpireDate) return false;
      if (SpreadFormula != other.SpreadFormula) return false;
      // Doubles compare by bit pattern, so two NaNs with the same bits are equal while 0.0 and
      // -0.0 are not, unlike with ==.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(MinPriceStep, other.MinPriceStep)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(MinBatchNum, other.MinBatchNum)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(MaxBatchNum, other.MaxBatchNum)) return false;
      if (ImproveMarketDataEFT != other.ImproveMarketDataEFT) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(AggressiveBatchNum, other.AggressiveBatchNum)) return false;
      if (ImproveAggressiveLeg != other.ImproveAggressiveLeg) return false;
      if (ImproveActionOrder != other.ImproveActionOrder) return false;
      if (IsSplitOrder != other.IsSplitOrder) return false;
      // Legs are compared pairwise in order, so the same legs in a different order make the
      // messages unequal.
      if(!combLegs_.Equals(other.combLegs_)) return false;
      // Unknown fields also count, so two messages with the same known values but different
      // unrecognised input are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in only non-default fields. Equal values can cancel: with
      // LocalID 5 and ServerID 5 both hashing to 5, the result is 1 ^ 5 ^ 5 = 1.
      int hash = 1;
      if (LocalID != 0L) hash ^= LocalID.GetHashCode();
      if (ServerID != 0) hash ^= ServerID.GetHashCode();
      if (ExchangeType.Length != 0) hash ^= ExchangeType.GetHashCode();
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (ProductID.Length != 0) hash ^= ProductID.GetHashCode();
      if (ExpireDate.Length != 0) hash ^= ExpireDate.GetHashCode();
      if (SpreadFormula.Length != 0) hash ^= SpreadFormula.GetHashCode();
      // Double hashes come from the same bitwise comparer that Equals uses, which keeps the hash
      // consistent with equality.
      if (MinPriceStep != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(MinPriceStep);
      if (MinBatchNum != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(MinBatchNum);
      if (MaxBatchNum != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(MaxBatchNum);
      if (ImproveMarketDataEFT != false) hash ^= ImproveMarketDataEFT.GetHashCode();
      if (AggressiveBatchNum != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(AggressiveBatchNum);
      if (ImproveAggressiveLeg != false) hash ^= ImproveAggressiveLeg.GetHashCode();
      if (ImproveActionOrder != false) hash ^= ImproveActionOrder.GetHashCode();
      if (IsSplitOrder != false) hash ^= IsSplitOrder.GetHashCode();
      // The leg list's hash is always mixed in, even when the list is empty.
      hash ^= combLegs_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON for logs and debugging; this is not the binary form that
      // WriteTo produces.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field-number order, each as its one-byte raw tag followed
      // by the value, and a field at its default is skipped. CalculateSize must count exactly the
      // bytes written here.
      if (LocalID != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(LocalID);
      }
      if (ServerID != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ServerID);
      }
      if (ExchangeType.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ExchangeType);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(Name);
      }
      if (ProductID.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(ProductID);
      }
      if (ExpireDate.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(ExpireDate);
      }
      if (SpreadFormula.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(SpreadFormula);
      }
      if (MinPriceStep != 0D) {
        // Tag 65 marks a fixed64 value, so eight little-endian bytes follow. NaN passes the != 0D
        // test and is written.
        output.WriteRawTag(65);
        output.WriteDouble(MinPriceStep);
      }
      if (MinBatchNum != 0D) {
        output.WriteRawTag(73);
        output.WriteDouble(MinBatchNum);
      }
      if (MaxBatchNum != 0D) {
        output.WriteRawTag(81);
        output.WriteDouble(MaxBatchNum);
      }
      if (ImproveMarketDataEFT != false) {
        // Only true reaches this branch, so the varint value written after tag 88 is the single
        // byte 1.
        output.WriteRawTag(88);
        output.WriteBool(ImproveMarketDataEFT);
      }
      if (AggressiveBatchNum != 0D) {
        output.WriteRawTag(97);
        output.WriteDouble(AggressiveBatchNum);
      }
      if (ImproveAggressiveLeg != false) {
        output.WriteRawTag(104);
        output.WriteBool(ImproveAggressiveLeg);
      }
      if (ImproveActionOrder != false) {
        output.WriteRawTag(112);
        output.WriteBool(ImproveActionOrder);
      }
      if (IsSplitOrder != false) {
        output.WriteRawTag(120);
        output.WriteBool(IsSplitOrder);
      }
      // Each leg is written as tag 130, then its length, then its body. An empty list writes
      // nothing.
      combLegs_.WriteTo(output, _repeated_combLegs_codec);
      // Unrecognised fields go after all known ones, so input this type does not understand
      // survives a read and write round trip.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // The size is computed term by term to mirror WriteTo, and each leading 1 is the one-byte
      // tag of that field.
      int size = 0;
      if (LocalID != 0L) {
        // For example, LocalID = 300 needs a two-byte varint, so this adds 1 + 2 = 3.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(LocalID);
      }
      if (ServerID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ServerID);
      }
      if (ExchangeType.Length != 0) {
        // ComputeStringSize covers the length prefix plus the UTF-8 bytes. For "abc" that is 1 + 3
        // = 4, so this line adds 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ExchangeType);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (ProductID.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ProductID);
      }
      if (ExpireDate.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ExpireDate);
      }
      if (SpreadFormula.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SpreadFormula);
      }
      if (MinPriceStep != 0D) {
        // A double is fixed width, costing 1 tag byte plus 8 value bytes whatever its value.
        size += 1 + 8;
      }
      if (MinBatchNum != 0D) {
        size += 1 + 8;
      }
      if (MaxBatchNum != 0D) {
        size += 1 + 8;
      }
      if (ImproveMarketDataEFT != false) {
        // A true bool costs 1 tag byte plus 1 value byte.
        size += 1 + 1;
      }
      if (AggressiveBatchNum != 0D) {
        size += 1 + 8;
      }
      if (ImproveAggressiveLeg != false) {
        size += 1 + 1;
      }
      if (ImproveActionOrder != false) {
        size += 1 + 1;
      }
      if (IsSplitOrder != false) {
        size += 1 + 1;
      }
      // For each leg the codec adds the two-byte tag 130, the length varint and the leg's own
      // size.
      size += combLegs_.CalculateSize(_repeated_combLegs_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(UserCombContractModelProto other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Each scalar is copied only when other holds a non-default value, so other's zeros, empty
      // strings and false never overwrite values already here. For example, merging an other with
      // LocalID 0 into a message with LocalID 7 keeps 7.
      if (other.LocalID != 0L) {
        LocalID = other.LocalID;
      }
      if (other.ServerID != 0) {
        ServerID = other.ServerID;
      }
      // Assigning through the property applies the null check again. Other's strings cannot be
      // null, because its own setters refuse null.
      if (other.ExchangeType.Length != 0) {
        ExchangeType = other.ExchangeType;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.ProductID.Length != 0) {
        ProductID = other.ProductID;
      }
      if (other.ExpireDate.Length != 0) {
        ExpireDate = other.ExpireDate;
      }
      if (other.SpreadFormula.Length != 0) {
        SpreadFormula = other.SpreadFormula;
      }
      if (other.MinPriceStep != 0D) {
        MinPriceStep = other.MinPriceStep;
      }
      if (other.MinBatchNum != 0D) {
        MinBatchNum = other.MinBatchNum;
      }
      if (other.MaxBatchNum != 0D) {
        MaxBatchNum = other.MaxBatchNum;
      }
      if (other.ImproveMarketDataEFT != false) {
        ImproveMarketDataEFT = other.ImproveMarketDataEFT;
      }
      if (other.AggressiveBatchNum != 0D) {
        AggressiveBatchNum = other.AggressiveBatchNum;
      }
      if (other.ImproveAggressiveLeg != false) {
        ImproveAggressiveLeg = other.ImproveAggressiveLeg;
      }
      if (other.ImproveActionOrder != false) {
        ImproveActionOrder = other.ImproveActionOrder;
      }
      if (other.IsSplitOrder != false) {
        IsSplitOrder = other.IsSplitOrder;
      }
      // Legs are appended after the existing ones rather than replacing them, so merging twice
      // from the same source adds its legs twice.
      combLegs_.Add(other.combLegs_);
      // Unknown fields from both messages are combined into this message's set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Tags are read until ReadTag returns 0, which marks the end of the input. If a scalar field
      // appears more than once, each read overwrites the last, so the final value wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not matched below is kept in _unknownFields rather than dropped. This
            // includes a known field number arriving with another wire type, such as field 1 sent
            // as tag 9.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // Each case value is the field number shifted left three bits plus the wire type,
          // matching the raw tags used in WriteTo.
          case 8: {
            LocalID = input.ReadInt64();
            break;
          }
          case 16: {
            ServerID = input.ReadInt32();
            break;
          }
          case 26: {
            ExchangeType = input.ReadString();
            break;
          }
          case 34: {
            Name = input.ReadString();
            break;
          }
          case 42: {
            ProductID = input.ReadString();
            break;
          }
          case 50: {
            ExpireDate = input.ReadString();
            break;
          }
          case 58: {
            SpreadFormula = input.ReadString();
            break;
          }
          // Tag 65 is field 8 with wire type 1, so eight bytes are read as a double.
          case 65: {
            MinPriceStep = input.ReadDouble();
            break;
          }
          case 73: {
            MinBatchNum = input.ReadDouble();
            break;
          }
          case 81: {
            MaxBatchNum = input.ReadDouble();
            break;
          }
          case 88: {
            ImproveMarketDataEFT = input.ReadBool();
            break;
          }
          case 97: {
            AggressiveBatchNum = input.ReadDouble();
            break;
          }
          case 104: {
            ImproveAggressiveLeg = input.ReadBool();
            break;
          }
          case 112: {
            ImproveActionOrder = input.ReadBool();
            break;
          }
          case 120: {
            IsSplitOrder = input.ReadBool();
            break;
          }
          // Each occurrence of tag 130 parses one leg and appends it, so legs accumulate across
          // repeated tags and across calls.
          case 130: {
            combLegs_.AddEntriesFrom(input, _repeated_combLegs_codec);
            break;
          }
        }
      }
    }
  }

}

#endregion Designer generated code
