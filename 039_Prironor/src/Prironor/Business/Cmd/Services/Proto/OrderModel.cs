/*
 * Defines a protobuf message that holds two ordered lists of orders, one of InsApiOrderModel and
 * one of UfxOrderModel, along with the reflection holder that builds its descriptor. The static
 * constructor of OrderModelReflection turns the embedded descriptor bytes into a FileDescriptor
 * that depends on the InsApi and HsUfx descriptors, and OrderModel.Descriptor takes its message
 * type from it. Parsing goes through Parser, which creates an empty message and fills it through
 * MergeFrom(CodedInputStream). WriteTo and CalculateSize walk the same two fields in field-number
 * order and then add any unknown fields kept from parsing.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Designer generated code

namespace Prironor.Business.Cmd.Services.Proto {

  /// <summary>Holder for reflection information generated from OrderModel.proto</summary>
  public static class OrderModelReflection {

    #region Descriptor
    /// <summary>
    /// Set by the static constructor below, which the runtime runs before the first read of this
    /// property, so readers never see it unset.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static OrderModelReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChBPcmRlck1vZGVsLnByb3RvEhFtdC5Qcm90by5PcmRlck1vZGVsGhJJbnNB",
            "cGlNb2RlbC5wcm90bxoRSHNVZnhNb2RlbC5wcm90byJaCgpPcmRlck1vZGVs",
            "EjIKC0luc0FwaU9yZGVyGAEgAygLMh0ubXQuUHJvdG8uSW5zQXBpTW9kZWwu",
            "T3JkZXJNb2RlbBIuCgpVZnhPcmRlchgCIAMoCzIaLm10LlByb3RvLlVmeE1v",
            "ZGVsLk9yZGVyTW9kZWxCI6oCIE10Lk9yZGVyLkNtZC5TZXJ2aWNlcy5Qcm90",
            "by5Qcm90b2J1ZmIGcHJvdG8z"));
      // Reading the two Descriptor properties in the dependency array forces those classes' static
      // constructors to run first. The type info maps this file's one message to OrderModel, its
      // parser and the property names InsApiOrder and UfxOrder, in field order.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Prironor.Business.Cmd.Services.Proto.InsApiReflection.Descriptor, global::Prironor.Business.Cmd.Services.Proto.HsUfxReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.OrderModel), global::Prironor.Business.Cmd.Services.Proto.OrderModel.Parser, new[]{ "InsApiOrder", "UfxOrder" }, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  /// <summary>
  /// 订单模型, 用以统一集合所有类型的订单
  /// </summary>
  public sealed class OrderModel : pb::IMessage<OrderModel> {
    private static readonly pb::MessageParser<OrderModel> _parser = new pb::MessageParser<OrderModel>(() => new OrderModel());
    /// <summary>
    /// Holds parsed fields whose tags this class does not handle. It stays null until the first
    /// such field, and every null check below treats null as having no unknown fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<OrderModel> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // MessageTypes[0] is the single message registered for this file by OrderModelReflection.
      get { return global::Prironor.Business.Cmd.Services.Proto.OrderModelReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public OrderModel() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public OrderModel(OrderModel other) : this() {
      // Each list is copied through its own Clone, so adding to or removing from the new message's
      // lists leaves the source's lists as they were.
      insApiOrder_ = other.insApiOrder_.Clone();
      ufxOrder_ = other.ufxOrder_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public OrderModel Clone() {
      return new OrderModel(this);
    }

    /// <summary>Field number for the "InsApiOrder" field.</summary>
    public const int InsApiOrderFieldNumber = 1;
    /// <summary>
    /// Tag 10 is (1 &lt;&lt; 3) | 2, meaning field 1 with wire type 2 (length-delimited). Each
    /// InsApiOrderModel is written as its own tagged, length-prefixed entry and is read back with
    /// that type's Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Prironor.Business.Cmd.Services.Proto.InsApiOrderModel> _repeated_insApiOrder_codec
        = pb::FieldCodec.ForMessage(10, global::Prironor.Business.Cmd.Services.Proto.InsApiOrderModel.Parser);
    /// <summary>
    /// Readonly and created with the instance, so the list is never null. Callers change its
    /// contents through the InsApiOrder getter, which has no setter.
    /// </summary>
    private readonly pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.InsApiOrderModel> insApiOrder_ = new pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.InsApiOrderModel>();
    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.InsApiOrderModel> InsApiOrder {
      get { return insApiOrder_; }
    }

    /// <summary>Field number for the "UfxOrder" field.</summary>
    public const int UfxOrderFieldNumber = 2;
    /// <summary>
    /// Tag 18 is (2 &lt;&lt; 3) | 2, meaning field 2, length-delimited, so each UfxOrderModel is
    /// framed like the entries of field 1.
    /// </summary>
    private static readonly pb::FieldCodec<global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel> _repeated_ufxOrder_codec
        = pb::FieldCodec.ForMessage(18, global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel.Parser);
    private readonly pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel> ufxOrder_ = new pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel>();
    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel> UfxOrder {
      get { return ufxOrder_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as OrderModel);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(OrderModel other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Lists are compared element by element in order, so the same orders in a different sequence
      // make two messages unequal.
      if(!insApiOrder_.Equals(other.insApiOrder_)) return false;
      if(!ufxOrder_.Equals(other.ufxOrder_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      // Each part XORed in mirrors one comparison in Equals, so messages that Equals accepts get
      // the same hash.
      int hash = 1;
      hash ^= insApiOrder_.GetHashCode();
      hash ^= ufxOrder_.GetHashCode();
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
      // All field 1 entries are written before any field 2 entry, whatever order the lists were
      // filled in. Unknown fields go last.
      insApiOrder_.WriteTo(output, _repeated_insApiOrder_codec);
      ufxOrder_.WriteTo(output, _repeated_ufxOrder_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      // Must equal the byte count WriteTo produces. For each list this is one tag byte, a length
      // prefix and the message bytes for every entry.
      size += insApiOrder_.CalculateSize(_repeated_insApiOrder_codec);
      size += ufxOrder_.CalculateSize(_repeated_ufxOrder_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(OrderModel other) {
      if (other == null) {
        return;
      }
      // Merging appends rather than replaces. A target with 2 InsApi orders merged with a source
      // holding 3 ends with 5, the target's first.
      insApiOrder_.Add(other.insApiOrder_);
      ufxOrder_.Add(other.ufxOrder_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. A repeated field may
      // appear several times, and each occurrence appends to its list.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not matched below is stored rather than dropped, so it survives a
            // parse-and-write round trip. This includes field 1 or 2 arriving with another wire
            // type, such as tag 8.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Appends the entries read under this tag to any already in the list. It does not
            // clear the list first.
            insApiOrder_.AddEntriesFrom(input, _repeated_insApiOrder_codec);
            break;
          }
          case 18: {
            ufxOrder_.AddEntriesFrom(input, _repeated_ufxOrder_codec);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
