/*
 * Holds one position-sync record as a protobuf message with five fields: exchange, instrument,
 * hedge flag, net position and target position. It implements the wire encoding, parsing, merging,
 * cloning, equality and hashing against the Google.Protobuf runtime. The setters keep strings
 * non-null, so every serialising method can test Length without a null check. Fields at their
 * default (empty string or zero) are skipped when writing, sizing, hashing and merging, following
 * proto3 rules. Tags it does not recognise are kept in an unknown-field set that is written back
 * out, so such data survives a parse-and-write round trip.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {

  /// <summary>
  /// 持仓同步数据模型
  /// </summary>
  public sealed class UserPositionSyncModel : pb::IMessage<UserPositionSyncModel>
      , global::System.IEquatable<UserPositionSyncModel>, pb::IDeepCloneable<UserPositionSyncModel> {
      /// <summary>
      /// One shared parser whose factory yields a fresh empty message for each parse.
      /// </summary>
      private static readonly pb::MessageParser<UserPositionSyncModel> _parser = new pb::MessageParser<UserPositionSyncModel>(() => new UserPositionSyncModel());

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::MessageParser<UserPositionSyncModel> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pbr::MessageDescriptor Descriptor {
          // Index 0 selects the first message type in the file descriptor held by
          // UserPositionSyncModelReflection. If messages there were reordered, this index would
          // have to change.
          get { return UserPositionSyncModelReflection.Descriptor.MessageTypes[0]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
      }

      /// <summary>
      /// Stays null until an unrecognised tag is read or merged in. Every use either checks for
      /// null or goes through UnknownFieldSet helpers that take it as is.
      /// </summary>
      private pb::UnknownFieldSet _unknownFields;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public UserPositionSyncModel() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public UserPositionSyncModel(UserPositionSyncModel other) : this() {
          // Strings are immutable and the positions are ints, so plain assignment gives an
          // independent copy; only the unknown-field set goes through a Clone call.
          exchangeID_ = other.exchangeID_;
          instrumentID_ = other.instrumentID_;
          hedgeFlag_ = other.hedgeFlag_;
          netPosition_ = other.netPosition_;
          targetPosition_ = other.targetPosition_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public UserPositionSyncModel Clone() {
          return new UserPositionSyncModel(this);
      }

      /// <summary>Field number for the "ExchangeID" field.</summary>
      public const int ExchangeIDFieldNumber = 1;
      private string exchangeID_ = "";
      /// <summary>
      /// 交易所代码
      /// </summary>
      public string ExchangeID {
          get { return exchangeID_; }
          set {
              // CheckNotNull throws ArgumentNullException on null. This is what lets the Length
              // tests in WriteTo, CalculateSize, GetHashCode and MergeFrom run without null
              // checks.
              exchangeID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
      }

      /// <summary>Field number for the "InstrumentID" field.</summary>
      public const int InstrumentIDFieldNumber = 2;
      private string instrumentID_ = "";
      /// <summary>
      /// 合约代码
      /// </summary>
      public string InstrumentID {
          get { return instrumentID_; }
          set {
              instrumentID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
      }

      /// <summary>Field number for the "HedgeFlag" field.</summary>
      public const int HedgeFlagFieldNumber = 3;
      private string hedgeFlag_ = "";
      /// <summary>
      /// 投机套保标识
      /// </summary>
      public string HedgeFlag {
          get { return hedgeFlag_; }
          set {
              hedgeFlag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
      }

      /// <summary>Field number for the "NetPosition" field.</summary>
      public const int NetPositionFieldNumber = 4;
      /// <summary>
      /// Zero is the proto3 default, so a NetPosition of 0 is never written. After parsing, it
      /// cannot be told apart from an absent field.
      /// </summary>
      private int netPosition_;
      /// <summary>
      /// 净持仓
      /// </summary>
      public int NetPosition {
          get { return netPosition_; }
          set {
              netPosition_ = value;
          }
      }

      /// <summary>Field number for the "TargetPosition" field.</summary>
      public const int TargetPositionFieldNumber = 5;
      private int targetPosition_;
      /// <summary>
      /// 目标持仓
      /// </summary>
      public int TargetPosition {
          get { return targetPosition_; }
          set {
              targetPosition_ = value;
          }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override bool Equals(object other) {
          return Equals(other as UserPositionSyncModel);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool Equals(UserPositionSyncModel other) {
          if (ReferenceEquals(other, null)) {
              return false;
          }
          if (ReferenceEquals(other, this)) {
              return true;
          }
          // Fields are compared in declaration order, and the first difference returns false.
          // Strings are compared ordinally through the == operator.
          if (ExchangeID != other.ExchangeID) return false;
          if (InstrumentID != other.InstrumentID) return false;
          if (HedgeFlag != other.HedgeFlag) return false;
          if (NetPosition != other.NetPosition) return false;
          if (TargetPosition != other.TargetPosition) return false;
          // Two messages with identical fields still differ if only one of them carries unknown
          // fields.
          return object.Equals(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override int GetHashCode() {
          // Starts at 1 and XORs in the hash of each non-default field. A message with every field
          // at default and no unknown fields therefore hashes to 1.
          int hash = 1;
          if (ExchangeID.Length != 0) hash ^= ExchangeID.GetHashCode();
          if (InstrumentID.Length != 0) hash ^= InstrumentID.GetHashCode();
          if (HedgeFlag.Length != 0) hash ^= HedgeFlag.GetHashCode();
          if (NetPosition != 0) hash ^= NetPosition.GetHashCode();
          if (TargetPosition != 0) hash ^= TargetPosition.GetHashCode();
          if (_unknownFields != null) {
              hash ^= _unknownFields.GetHashCode();
          }
          return hash;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override string ToString() {
          // Returns the message in JSON form for logs and debugging.
          return pb::JsonFormatter.ToDiagnosticString(this);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void WriteTo(pb::CodedOutputStream output) {
          if (ExchangeID.Length != 0) {
              // Each raw tag is the field number shifted left three bits plus the wire type. So 10
              // = 1<<3|2, and 18 and 26 are the length-delimited strings of fields 2 and 3. 32 =
              // 4<<3|0 and 40 = 5<<3|0 are the varint ints of fields 4 and 5. These values must
              // match the cases in MergeFrom(CodedInputStream).
              output.WriteRawTag(10);
              output.WriteString(ExchangeID);
          }
          if (InstrumentID.Length != 0) {
              output.WriteRawTag(18);
              output.WriteString(InstrumentID);
          }
          if (HedgeFlag.Length != 0) {
              output.WriteRawTag(26);
              output.WriteString(HedgeFlag);
          }
          if (NetPosition != 0) {
              output.WriteRawTag(32);
              output.WriteInt32(NetPosition);
          }
          if (TargetPosition != 0) {
              output.WriteRawTag(40);
              output.WriteInt32(TargetPosition);
          }
          if (_unknownFields != null) {
              _unknownFields.WriteTo(output);
          }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int CalculateSize() {
          int size = 0;
          if (ExchangeID.Length != 0) {
              // Each present field costs one tag byte plus its payload. For example, ExchangeID
              // "AB" adds 1 + (1 length byte + 2 bytes) = 4, and NetPosition 3 adds 1 + 1 = 2. A
              // negative int32 is sign-extended to a 10-byte varint, so NetPosition -1 adds 11.
              size += 1 + pb::CodedOutputStream.ComputeStringSize(ExchangeID);
          }
          if (InstrumentID.Length != 0) {
              size += 1 + pb::CodedOutputStream.ComputeStringSize(InstrumentID);
          }
          if (HedgeFlag.Length != 0) {
              size += 1 + pb::CodedOutputStream.ComputeStringSize(HedgeFlag);
          }
          if (NetPosition != 0) {
              size += 1 + pb::CodedOutputStream.ComputeInt32Size(NetPosition);
          }
          if (TargetPosition != 0) {
              size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetPosition);
          }
          if (_unknownFields != null) {
              size += _unknownFields.CalculateSize();
          }
          return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(UserPositionSyncModel other) {
          if (other == null) {
              return;
          }
          // Only non-default values overwrite, so merging can never clear a field. If this
          // NetPosition is 5 and the other's is 0, the result keeps 5.
          if (other.ExchangeID.Length != 0) {
              ExchangeID = other.ExchangeID;
          }
          if (other.InstrumentID.Length != 0) {
              InstrumentID = other.InstrumentID;
          }
          if (other.HedgeFlag.Length != 0) {
              HedgeFlag = other.HedgeFlag;
          }
          if (other.NetPosition != 0) {
              NetPosition = other.NetPosition;
          }
          if (other.TargetPosition != 0) {
              TargetPosition = other.TargetPosition;
          }
          // Unknown fields from both messages are combined rather than replaced.
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // ReadTag returns 0 at the end of input, which ends the loop. If a field occurs more
          // than once, the last value read is kept.
          while ((tag = input.ReadTag()) != 0) {
              switch (tag) {
                  default:
                      // Unrecognised tags are stored rather than dropped, so WriteTo can write
                      // them out again. This includes a known field number arriving with an
                      // unexpected wire type, since its tag then matches none of the cases.
                      _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                      break;
                  case 10: {
                      ExchangeID = input.ReadString();
                      break;
                  }
                  case 18: {
                      InstrumentID = input.ReadString();
                      break;
                  }
                  case 26: {
                      HedgeFlag = input.ReadString();
                      break;
                  }
                  case 32: {
                      NetPosition = input.ReadInt32();
                      break;
                  }
                  case 40: {
                      TargetPosition = input.ReadInt32();
                      break;
                  }
              }
          }
      }

  }

}
