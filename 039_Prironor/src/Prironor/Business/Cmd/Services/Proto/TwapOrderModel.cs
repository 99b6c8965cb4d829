/*
 * Defines the protobuf message TwapOrderModelProto, a flat set of seven scalar settings: Mode of
 * type OrderMode, the double OrderPercent and five longs (OrderAmount, OrderInterval,
 * RetryInterval, StartTime, EndTime). It also defines the reflection holder whose static
 * constructor builds the file descriptor and registers OrderMode alongside the message. Every
 * field has a default, Percent for Mode and zero for the rest, which the class treats as unset:
 * WriteTo, CalculateSize and GetHashCode skip it, and MergeFrom(other) never copies it. Parsing
 * runs through Parser into MergeFrom(CodedInputStream), which matches the fixed tags 8 to 56 and
 * keeps anything else as unknown fields.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Designer generated code

namespace Prironor.Business.Cmd.Services.Proto {

  /// <summary>Holder for reflection information generated from TwapOrderModel.proto</summary>
  public static class TwapOrderModelReflection {

    #region Descriptor
    /// <summary>
    /// Set once by the static constructor below, which runs before the first read of this property.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static TwapOrderModelReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChhUd2FwT3JkZXJNb2RlbC5wcm90bxoOSHNVZnhDb21tb24ucHJvdG8iswIK",
            "EFR3YXBPcmRlck1vZGVsUHJvdG8SJwoETW9kZRgBIAEoDjIZLm10LlByb3Rv",
            "LlVmeENvbW1vbi5Nb2RlEhQKDE9yZGVyUGVyY2VudBgCIAEoARIUCgxPcmRl",
            "ckFtb3VudBgDIAEoAxIWCg5PcmRlckludGVydmFsGAQgASgDEhYKDlJldHJ5",
            "SW50ZXJ2YWwYBSABKAMSFAoMU3RhcnRUaW1lR21UGAYgASgDEhIKCkVuZFRp",
            "bWVHbVQYByABKAMqUQoETW9kZRIOCgpBdXRvT3JkZXIQABIWChJBdXRvT3Jk",
            "ZXJXaXRoQ29uZhABEg0KCU1hbnVhbFR3YRACEhIKDk1hbnVhbE9yZGVyVHdh",
            "ELYCQi+qAixNdC5Ta3kuQmFja3VwLlJlcG9zaXRvcnkuU2VydmljZXMuVWZ4",
            "LlByb3RvYgZwcm90bzM="));
      // Registers OrderMode as the file's enum type. It maps the one message to
      // TwapOrderModelProto, its parser and the seven property names in field-number order.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Prironor.Business.Cmd.Services.Proto.OrderMode), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.TwapOrderModelProto), global::Prironor.Business.Cmd.Services.Proto.TwapOrderModelProto.Parser, new[]{ "Mode", "OrderPercent", "OrderAmount", "OrderInterval", "RetryInterval", "StartTime", "EndTime" }, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  /// <summary>
  /// 数据内容 TWAP订单模型
  /// </summary>
  public sealed class TwapOrderModelProto : pb::IMessage<TwapOrderModelProto> {
    private static readonly pb::MessageParser<TwapOrderModelProto> _parser = new pb::MessageParser<TwapOrderModelProto>(() => new TwapOrderModelProto());
    /// <summary>
    /// Null until parsing meets a tag the switch below does not handle. Each later null check
    /// treats null as having no unknown fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<TwapOrderModelProto> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // MessageTypes[0] is the only message registered for this file by TwapOrderModelReflection.
      get { return global::Prironor.Business.Cmd.Services.Proto.TwapOrderModelReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public TwapOrderModelProto() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public TwapOrderModelProto(TwapOrderModelProto other) : this() {
      // Every field is a value type (an enum, a double and longs), so plain assignment gives the
      // copy its own values. Only the unknown fields need an explicit Clone.
      mode_ = other.mode_;
      orderPercent_ = other.orderPercent_;
      orderAmount_ = other.orderAmount_;
      orderInterval_ = other.orderInterval_;
      retryInterval_ = other.retryInterval_;
      startTime_ = other.startTime_;
      endTime_ = other.endTime_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public TwapOrderModelProto Clone() {
      return new TwapOrderModelProto(this);
    }

    /// <summary>Field number for the "Mode" field.</summary>
    public const int ModeFieldNumber = 1;
    /// <summary>
    /// Percent is what a new message holds, and what a parsed one keeps when field 1 is absent. The
    /// write, size, hash and merge methods all treat it as unset.
    /// </summary>
    private global::Prironor.Business.Cmd.Services.Proto.OrderMode mode_ = global::Prironor.Business.Cmd.Services.Proto.OrderMode.Percent;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::Prironor.Business.Cmd.Services.Proto.OrderMode Mode {
      get { return mode_; }
      set {
        mode_ = value;
      }
    }

    /// <summary>Field number for the "OrderPercent" field.</summary>
    public const int OrderPercentFieldNumber = 2;
    /// <summary>
    /// Travels as a fixed 8-byte double under wire type 1, not as a varint like the long fields
    /// below.
    /// </summary>
    private double orderPercent_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public double OrderPercent {
      get { return orderPercent_; }
      set {
        orderPercent_ = value;
      }
    }

    /// <summary>Field number for the "OrderAmount" field.</summary>
    public const int OrderAmountFieldNumber = 3;
    private long orderAmount_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public long OrderAmount {
      get { return orderAmount_; }
      set {
        orderAmount_ = value;
      }
    }

    /// <summary>Field number for the "OrderInterval" field.</summary>
    public const int OrderIntervalFieldNumber = 4;
    private long orderInterval_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public long OrderInterval {
      get { return orderInterval_; }
      set {
        orderInterval_ = value;
      }
    }

    /// <summary>Field number for the "RetryInterval" field.</summary>
    public const int RetryIntervalFieldNumber = 5;
    private long retryInterval_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public long RetryInterval {
      get { return retryInterval_; }
      set {
        retryInterval_ = value;
      }
    }

    /// <summary>Field number for the "StartTime" field.</summary>
    public const int StartTimeFieldNumber = 6;
    /// <summary>
    /// This property and the parser accept any long, and this class does not check StartTime
    /// against EndTime.
    /// </summary>
    private long startTime_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public long StartTime {
      get { return startTime_; }
      set {
        startTime_ = value;
      }
    }

    /// <summary>Field number for the "EndTime" field.</summary>
    public const int EndTimeFieldNumber = 7;
    private long endTime_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public long EndTime {
      get { return endTime_; }
      set {
        endTime_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as TwapOrderModelProto);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(TwapOrderModelProto other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Mode != other.Mode) return false;
      // Compares the raw bits of the doubles. Two NaN values with the same bits count as equal
      // here, and 0.0 and -0.0 do not, unlike the == operator.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(OrderPercent, other.OrderPercent)) return false;
      if (OrderAmount != other.OrderAmount) return false;
      if (OrderInterval != other.OrderInterval) return false;
      if (RetryInterval != other.RetryInterval) return false;
      if (StartTime != other.StartTime) return false;
      if (EndTime != other.EndTime) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      // Because default fields are skipped, a message holding only defaults and no unknown fields
      // hashes to 1. The double is hashed by its bits to match the bitwise comparison in Equals.
      int hash = 1;
      if (Mode != global::Prironor.Business.Cmd.Services.Proto.OrderMode.Percent) hash ^= Mode.GetHashCode();
      if (OrderPercent != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(OrderPercent);
      if (OrderAmount != 0L) hash ^= OrderAmount.GetHashCode();
      if (OrderInterval != 0L) hash ^= OrderInterval.GetHashCode();
      if (RetryInterval != 0L) hash ^= RetryInterval.GetHashCode();
      if (StartTime != 0L) hash ^= StartTime.GetHashCode();
      if (EndTime != 0L) hash ^= EndTime.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag is (field number << 3) | wire type. Mode is (1 << 3) | 0 = 8 (varint),
      // OrderPercent is (2 << 3) | 1 = 17 (fixed 64-bit), and the longs use varint tags 24, 32,
      // 40, 48 and 56 for fields 3 to 7.
      if (Mode != global::Prironor.Business.Cmd.Services.Proto.OrderMode.Percent) {
        output.WriteRawTag(8);
        // The enum goes out as its integer value, so a value outside OrderMode's named members is
        // still written and read back as the same number.
        output.WriteEnum((int) Mode);
      }
      if (OrderPercent != 0D) {
        output.WriteRawTag(17);
        output.WriteDouble(OrderPercent);
      }
      if (OrderAmount != 0L) {
        output.WriteRawTag(24);
        // WriteInt64 uses a plain varint without zigzag. OrderAmount = 300 takes 2 bytes, while
        // any negative value such as -1 takes 10.
        output.WriteInt64(OrderAmount);
      }
      if (OrderInterval != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(OrderInterval);
      }
      if (RetryInterval != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(RetryInterval);
      }
      if (StartTime != 0L) {
        output.WriteRawTag(48);
        output.WriteInt64(StartTime);
      }
      if (EndTime != 0L) {
        output.WriteRawTag(56);
        output.WriteInt64(EndTime);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      // Each term is one tag byte (every tag here is below 128) plus the value's size. For
      // example, OrderAmount = 300 adds 1 + 2 = 3 bytes, and any non-zero OrderPercent adds 1 + 8
      // = 9.
      if (Mode != global::Prironor.Business.Cmd.Services.Proto.OrderMode.Percent) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Mode);
      }
      if (OrderPercent != 0D) {
        size += 1 + 8;
      }
      if (OrderAmount != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(OrderAmount);
      }
      if (OrderInterval != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(OrderInterval);
      }
      if (RetryInterval != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(RetryInterval);
      }
      if (StartTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(StartTime);
      }
      if (EndTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(EndTime);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(TwapOrderModelProto other) {
      if (other == null) {
        return;
      }
      // Only the source's non-default values overwrite this message, so a merge can set a field
      // but never reset it. Merging a source with OrderAmount 0 into a target holding 500 leaves
      // 500.
      if (other.Mode != global::Prironor.Business.Cmd.Services.Proto.OrderMode.Percent) {
        Mode = other.Mode;
      }
      if (other.OrderPercent != 0D) {
        OrderPercent = other.OrderPercent;
      }
      if (other.OrderAmount != 0L) {
        OrderAmount = other.OrderAmount;
      }
      if (other.OrderInterval != 0L) {
        OrderInterval = other.OrderInterval;
      }
      if (other.RetryInterval != 0L) {
        RetryInterval = other.RetryInterval;
      }
      if (other.StartTime != 0L) {
        StartTime = other.StartTime;
      }
      if (other.EndTime != 0L) {
        EndTime = other.EndTime;
      }
      // Unknown fields from both sides are combined rather than replaced, so fields this class
      // cannot read are kept from each message.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tags until ReadTag returns 0 at the end of the input. Fields may come in any order.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags outside the seven below, including a known field number sent with another wire
            // type, are kept so that WriteTo emits them again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // Sets the backing field directly from the raw integer. The cast does not check the
            // value against OrderMode's members.
            mode_ = (global::Prironor.Business.Cmd.Services.Proto.OrderMode) input.ReadEnum();
            break;
          }
          case 17: {
            // If the same field occurs more than once, each read overwrites the previous one, so
            // the last occurrence in the input wins.
            OrderPercent = input.ReadDouble();
            break;
          }
          case 24: {
            OrderAmount = input.ReadInt64();
            break;
          }
          case 32: {
            OrderInterval = input.ReadInt64();
            break;
          }
          case 40: {
            RetryInterval = input.ReadInt64();
            break;
          }
          case 48: {
            StartTime = input.ReadInt64();
            break;
          }
          case 56: {
            // A zero read here is stored as well, though WriteTo would not emit it again.
            EndTime = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
