/*
 * Holds one protocol buffer message made of seven strings, an int32 volume, two doubles, a
 * ModeType and a repeated list of User messages, and moves it to and from the binary wire format.
 * Parser creates an empty instance and fills it through MergeFrom(CodedInputStream). CalculateSize
 * and WriteTo walk the fields in the same ascending field-number order and skip any field that
 * holds its default value. MergeFrom(GroupEntrustProto) and the copy constructor combine or
 * duplicate instances. Tags the reader does not recognise are kept in _unknownFields, so they are
 * written back out unchanged.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Google.Protobuf.Group {

  public sealed class GroupEntrustProto : pb::IMessage<GroupEntrustProto> {
    /// <summary>
    /// Shared by every caller; its factory returns a fresh instance that the parser then fills from
    /// the input stream.
    /// </summary>
    private static readonly pb::MessageParser<GroupEntrustProto> _parser = new pb::MessageParser<GroupEntrustProto>(() => new GroupEntrustProto());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public static pb::MessageParser<GroupEntrustProto> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public static pbr::MessageDescriptor Descriptor {
      // Reads the entry at index 1 of GroupReflection's message list, so reordering the messages
      // in that file descriptor would hand back the wrong descriptor here.
      get { return global::Google.Protobuf.Group.GroupReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public GroupEntrustProto() {
      // Strings start empty rather than null because the getters, WriteTo, CalculateSize and
      // GetHashCode all read .Length without a null check.
      exchange_ = "";
      code_ = "";
      direction_ = "";
      offset_ = "";
      hedge_ = "";
      weavetype_ = "";
      groupname_ = "";
      users_ = new pbc::RepeatedField<global::Google.Protobuf.Group.User>();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public GroupEntrustProto(GroupEntrustProto other) : this() {
      // Strings are immutable, so sharing the references with the source is enough.
      exchange_ = other.exchange_;
      code_ = other.code_;
      direction_ = other.direction_;
      offset_ = other.offset_;
      hedge_ = other.hedge_;
      weavetype_ = other.weavetype_;
      volume_ = other.volume_;
      price_ = other.price_;
      groupname_ = other.groupname_;
      mode_ = other.mode_;
      totalweight_ = other.totalweight_;
      // Clone gives the copy its own list, so adding or removing Users on one instance does not
      // change the other.
      users_ = other.users_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public GroupEntrustProto Clone() {
      return new GroupEntrustProto(this);
    }

    /// <summary>Field number for the "Exchange" field.</summary>
    public const int ExchangeFieldNumber = 1;
    private string exchange_;
    ///<summary>
    /// 交易所
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public string Exchange {
      get { return exchange_; }
      set {
        // Null is rejected here, which keeps the empty-string-not-null rule that the size, write
        // and hash code rely on.
        exchange_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Code" field.</summary>
    public const int CodeFieldNumber = 2;
    private string code_;
    ///<summary>
    /// 合约代码
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public string Code {
      get { return code_; }
      set {
        code_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Direction" field.</summary>
    public const int DirectionFieldNumber = 3;
    private string direction_;
    ///<summary>
    /// 多空方向
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public string Direction {
      get { return direction_; }
      set {
        direction_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Offset" field.</summary>
    public const int OffsetFieldNumber = 4;
    private string offset_;
    ///<summary>
    /// 开平方向
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public string Offset {
      get { return offset_; }
      set {
        offset_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Hedge" field.</summary>
    public const int HedgeFieldNumber = 5;
    private string hedge_;
    ///<summary>
    /// 投机套保标志
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public string Hedge {
      get { return hedge_; }
      set {
        hedge_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Weavetype" field.</summary>
    public const int WeavetypeFieldNumber = 6;
    private string weavetype_;
    ///<summary>
    /// 经济类型
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public string Weavetype {
      get { return weavetype_; }
      set {
        weavetype_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Volume" field.</summary>
    public const int VolumeFieldNumber = 7;
    private int volume_;
    ///<summary>
    /// 合并下单数量
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public int Volume {
      get { return volume_; }
      set {
        volume_ = value;
      }
    }

    /// <summary>Field number for the "Price" field.</summary>
    public const int PriceFieldNumber = 8;
    private double price_;
    ///<summary>
    /// 报单价格(成交均价)
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public double Price {
      get { return price_; }
      set {
        price_ = value;
      }
    }

    /// <summary>Field number for the "Groupname" field.</summary>
    public const int GroupnameFieldNumber = 9;
    private string groupname_;
    ///<summary>
    /// 组策略
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public string Groupname {
      get { return groupname_; }
      set {
        groupname_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Mode" field.</summary>
    public const int ModeFieldNumber = 10;
    /// <summary>
    /// Ratio is the value treated as "not set": WriteTo, CalculateSize, GetHashCode and MergeFrom
    /// all skip Mode when it equals Ratio.
    /// </summary>
    private global::Google.Protobuf.Group.ModeType mode_ = global::Google.Protobuf.Group.ModeType.Ratio;
    ///<summary>
    /// 模式
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public global::Google.Protobuf.Group.ModeType Mode {
      get { return mode_; }
      set {
        mode_ = value;
      }
    }

    /// <summary>Field number for the "Totalweight" field.</summary>
    public const int TotalweightFieldNumber = 11;
    private double totalweight_;
    ///<summary>
    /// 总权重
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public double Totalweight {
      get { return totalweight_; }
      set {
        totalweight_ = value;
      }
    }

    /// <summary>Field number for the "Users" field.</summary>
    public const int UsersFieldNumber = 12;
    /// <summary>
    /// Wire tag 98 is (12 &lt;&lt; 3) | 2, meaning field 12, length-delimited; each User is written
    /// as its own tagged, length-prefixed entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::Google.Protobuf.Group.User> _repeated_users_codec
        = pb::FieldCodec.ForMessage(98, global::Google.Protobuf.Group.User.Parser);
    /// <summary>
    /// Readonly and exposed only through a getter, so callers change the contents but can never
    /// replace the list itself.
    /// </summary>
    private readonly pbc::RepeatedField<global::Google.Protobuf.Group.User> users_ = new pbc::RepeatedField<global::Google.Protobuf.Group.User>();
    ///<summary>
    /// 策略用户
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public pbc::RepeatedField<global::Google.Protobuf.Group.User> Users {
      get { return users_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override bool Equals(object other) {
      // A null or other-typed argument becomes null after the cast and so compares unequal.
      return Equals(other as GroupEntrustProto);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public bool Equals(GroupEntrustProto other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Exchange != other.Exchange) return false;
      if (Code != other.Code) return false;
      if (Direction != other.Direction) return false;
      if (Offset != other.Offset) return false;
      if (Hedge != other.Hedge) return false;
      if (Weavetype != other.Weavetype) return false;
      if (Volume != other.Volume) return false;
      // Doubles are compared by bit pattern, so two NaN values with the same bits are equal, while
      // 0.0 and -0.0 are not.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Price, other.Price)) return false;
      if (Groupname != other.Groupname) return false;
      if (Mode != other.Mode) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Totalweight, other.Totalweight)) return false;
      // Compares the lists element by element in order, so the same Users in a different order
      // make the messages unequal.
      if(!users_.Equals(other.users_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override int GetHashCode() {
      // Defaults are left out of the XOR, so an instance with every field at its default hashes to
      // 1 ^ users_.GetHashCode(). This keeps the hash in step with Equals for fields that
      // serialize identically.
      int hash = 1;
      if (Exchange.Length != 0) hash ^= Exchange.GetHashCode();
      if (Code.Length != 0) hash ^= Code.GetHashCode();
      if (Direction.Length != 0) hash ^= Direction.GetHashCode();
      if (Offset.Length != 0) hash ^= Offset.GetHashCode();
      if (Hedge.Length != 0) hash ^= Hedge.GetHashCode();
      if (Weavetype.Length != 0) hash ^= Weavetype.GetHashCode();
      if (Volume != 0) hash ^= Volume.GetHashCode();
      if (Price != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Price);
      if (Groupname.Length != 0) hash ^= Groupname.GetHashCode();
      if (Mode != global::Google.Protobuf.Group.ModeType.Ratio) hash ^= Mode.GetHashCode();
      if (Totalweight != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Totalweight);
      // The list is always mixed in, even when empty, because it has no "unset" state to skip.
      hash ^= users_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag is (field number << 3) | wire type; for Exchange, (1 << 3) | 2 = 10 marks a
      // length-delimited string. The fields must stay in this order and match CalculateSize, or
      // the size prefix written by callers will not match the bytes.
      if (Exchange.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Exchange);
      }
      if (Code.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Code);
      }
      if (Direction.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Direction);
      }
      if (Offset.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(Offset);
      }
      if (Hedge.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(Hedge);
      }
      if (Weavetype.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(Weavetype);
      }
      // Tag 56 = (7 << 3) | 0, a varint; a negative Volume still takes the full 10-byte varint on
      // the wire.
      if (Volume != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(Volume);
      }
      // Tag 65 = (8 << 3) | 1, a fixed 64-bit value, so Price always costs 8 bytes after the tag.
      if (Price != 0D) {
        output.WriteRawTag(65);
        output.WriteDouble(Price);
      }
      if (Groupname.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(Groupname);
      }
      // Tag 80 = (10 << 3) | 0; the enum is written as its underlying int.
      if (Mode != global::Google.Protobuf.Group.ModeType.Ratio) {
        output.WriteRawTag(80);
        output.WriteEnum((int) Mode);
      }
      if (Totalweight != 0D) {
        output.WriteRawTag(89);
        output.WriteDouble(Totalweight);
      }
      // Writes each User with tag 98 and a length prefix; an empty list writes nothing.
      users_.WriteTo(output, _repeated_users_codec);
      // Re-emits fields that were read but not recognised, so a round trip does not drop them.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public int CalculateSize() {
      // The total is built in the same order and with the same skip rules as WriteTo.
      int size = 0;
      if (Exchange.Length != 0) {
        // One byte covers the tag because every field number here is 15 or less; ComputeStringSize
        // adds the length prefix to the UTF-8 bytes, so "ab" costs 1 + 1 + 2 = 4 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Exchange);
      }
      if (Code.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Code);
      }
      if (Direction.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Direction);
      }
      if (Offset.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Offset);
      }
      if (Hedge.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Hedge);
      }
      if (Weavetype.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Weavetype);
      }
      if (Volume != 0) {
        // A varint carries seven bits per byte, so Volume 300 needs 2 bytes and the field totals
        // 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Volume);
      }
      if (Price != 0D) {
        // One tag byte plus the fixed 8 bytes of a double, whatever the value.
        size += 1 + 8;
      }
      if (Groupname.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Groupname);
      }
      if (Mode != global::Google.Protobuf.Group.ModeType.Ratio) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Mode);
      }
      if (Totalweight != 0D) {
        size += 1 + 8;
      }
      // Includes the tag and length prefix for each User, not only the payload.
      size += users_.CalculateSize(_repeated_users_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public void MergeFrom(GroupEntrustProto other) {
      // A null source is ignored rather than rejected.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so merging cannot reset a field back to empty, zero or
      // Ratio.
      if (other.Exchange.Length != 0) {
        Exchange = other.Exchange;
      }
      if (other.Code.Length != 0) {
        Code = other.Code;
      }
      if (other.Direction.Length != 0) {
        Direction = other.Direction;
      }
      if (other.Offset.Length != 0) {
        Offset = other.Offset;
      }
      if (other.Hedge.Length != 0) {
        Hedge = other.Hedge;
      }
      if (other.Weavetype.Length != 0) {
        Weavetype = other.Weavetype;
      }
      if (other.Volume != 0) {
        Volume = other.Volume;
      }
      if (other.Price != 0D) {
        Price = other.Price;
      }
      if (other.Groupname.Length != 0) {
        Groupname = other.Groupname;
      }
      if (other.Mode != global::Google.Protobuf.Group.ModeType.Ratio) {
        Mode = other.Mode;
      }
      if (other.Totalweight != 0D) {
        Totalweight = other.Totalweight;
      }
      // Users are appended, not replaced, so merging the same source twice adds its Users twice.
      users_.Add(other.users_);
      // Combines both unknown-field sets; the result can be null when neither side has any.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. A field that appears more
      // than once overwrites the earlier scalar value, while Users keep accumulating.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag without a case, including a known field number sent with a different wire
            // type, is stored here instead of failing.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Goes through the setter, so the not-null rule still holds on parsed data.
            Exchange = input.ReadString();
            break;
          }
          case 18: {
            Code = input.ReadString();
            break;
          }
          case 26: {
            Direction = input.ReadString();
            break;
          }
          case 34: {
            Offset = input.ReadString();
            break;
          }
          case 42: {
            Hedge = input.ReadString();
            break;
          }
          case 50: {
            Weavetype = input.ReadString();
            break;
          }
          case 56: {
            Volume = input.ReadInt32();
            break;
          }
          case 65: {
            // ReadDouble reads 8 raw bytes, matching tag 65's fixed 64-bit wire type.
            Price = input.ReadDouble();
            break;
          }
          case 74: {
            Groupname = input.ReadString();
            break;
          }
          case 80: {
            // Assigns the backing field directly; the cast does not check the number, so an
            // unlisted enum value is kept as that number and written back later.
            mode_ = (global::Google.Protobuf.Group.ModeType) input.ReadEnum();
            break;
          }
          case 89: {
            Totalweight = input.ReadDouble();
            break;
          }
          case 98: {
            // Each occurrence of tag 98 parses one User through User.Parser and appends it to the
            // list.
            users_.AddEntriesFrom(input, _repeated_users_codec);
            break;
          }
        }
      }
    }
  }
}
