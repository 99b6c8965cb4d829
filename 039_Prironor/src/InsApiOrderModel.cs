/*
 * Holds one order request as a protobuf message of nineteen scalar fields and converts it to and
 * from the protobuf wire format. Text-like fields are kept as raw ByteString values, while prices
 * and indexes are doubles, volumes and commands are ints, and the two enable switches are bools.
 * WriteTo and CalculateSize must agree byte for byte, and both skip any field still at its
 * default. The two MergeFrom overloads fill an instance from another instance or from an input
 * stream. Tags this class does not recognise are kept in the unknown-field set so they survive a
 * read and re-write.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace Prironor.Business.Cmd.Services.Proto {
public sealed class InsApiOrderModel : IMessage<InsApiOrderModel>, IMessage, IEquatable<InsApiOrderModel>, IDeepCloneable<InsApiOrderModel> {
	/// <summary>
	/// One shared parser for every caller; its factory yields an empty instance that the parser
	/// then fills through MergeFrom(CodedInputStream).
	/// </summary>
	private static readonly MessageParser<InsApiOrderModel> _parser = new MessageParser<InsApiOrderModel>(() => new InsApiOrderModel());
	/// <summary>
	/// Stays null until an unrecognised tag is read or merged in, which is why every user checks it
	/// for null first.
	/// </summary>
	private UnknownFieldSet _unknownFields;

	/// <summary>
	/// Each constant is the protobuf field number; shifted left by three and combined with the wire
	/// type, it gives the tag used in WriteTo and MergeFrom, for example (1 &lt;&lt; 3) | 2 = 10
	/// for AccountID.
	/// </summary>
	public const int AccountIDFieldNumber = 1;
	private ByteString accountID_;
	public const int PassWordFieldNumber = 2;
	private ByteString passWord_;
	public const int ExchangeIDFieldNumber = 3;
	private ByteString exchangeID_;
	public const int InstrumentIDFieldNumber = 4;
	private ByteString instrumentID_;
	public const int OrderPriceFieldNumber = 5;
	private double orderPrice_;
	public const int OrderVolumeFieldNumber = 6;
	private int orderVolume_;
	public const int DirectionFieldNumber = 7;
	private ByteString direction_;
	public const int OffsetFlagFieldNumber = 8;
	private ByteString offsetFlag_;
	public const int HedgeTypeFieldNumber = 9;
	private ByteString hedgeType_;
	public const int OrderCommandFieldNumber = 10;
	private int orderCommand_;
	public const int MinVolumeFieldNumber = 11;
	private int minVolume_;
	public const int SpringPriceFieldNumber = 12;
	private double springPrice_;
	public const int SwapOrderFlagFieldNumber = 13;
	private ByteString swapOrderFlag_;
	public const int TolerAbilibyFieldNumber = 14;
	private double tolerAbiliby_;
	public const int PriceIndexFieldNumber = 15;
	private double priceIndex_;
	public const int IsEnablePriceIndexFieldNumber = 16;
	private bool isEnablePriceIndex_;
	public const int TimeIndexFieldNumber = 17;
	private int timeIndex_;
	public const int IsEnableTimeIndexFieldNumber = 18;
	private bool isEnableTimeIndex_;
	public const int TrackPriceTypeFieldNumber = 19;
	private ByteString trackPriceType_;

	[DebuggerNonUserCode]
	public static MessageParser<InsApiOrderModel> Parser {
		get { return _parser; }
	}

	[DebuggerNonUserCode]
	public static MessageDescriptor Descriptor {
		// Takes the first message type of the InsApiReflection file descriptor, so reordering
		// messages in that descriptor would change what this returns.
		get { return InsApiReflection.Descriptor.MessageTypes[0]; }
	}

	[DebuggerNonUserCode]
	MessageDescriptor IMessage.Descriptor {
		get { return Descriptor; }
	}

	/// <summary>
	/// Gives every ByteString field ByteString.Empty rather than null, so the Length checks
	/// elsewhere never meet null; numeric and bool fields keep their zero and false defaults.
	/// </summary>
	[DebuggerNonUserCode]
	public InsApiOrderModel() {
		accountID_ = ByteString.Empty;
		passWord_ = ByteString.Empty;
		exchangeID_ = ByteString.Empty;
		instrumentID_ = ByteString.Empty;
		direction_ = ByteString.Empty;
		offsetFlag_ = ByteString.Empty;
		hedgeType_ = ByteString.Empty;
		swapOrderFlag_ = ByteString.Empty;
		trackPriceType_ = ByteString.Empty;
	}

	/// <summary>
	/// ByteString values are immutable, so the copy shares them safely; only the unknown-field set
	/// is cloned, so a later merge into the copy leaves the source untouched.
	/// </summary>
	[DebuggerNonUserCode]
	public InsApiOrderModel(InsApiOrderModel other) : this() {
		accountID_ = other.accountID_;
		passWord_ = other.passWord_;
		exchangeID_ = other.exchangeID_;
		instrumentID_ = other.instrumentID_;
		orderPrice_ = other.orderPrice_;
		orderVolume_ = other.orderVolume_;
		direction_ = other.direction_;
		offsetFlag_ = other.offsetFlag_;
		hedgeType_ = other.hedgeType_;
		orderCommand_ = other.orderCommand_;
		minVolume_ = other.minVolume_;
		springPrice_ = other.springPrice_;
		swapOrderFlag_ = other.swapOrderFlag_;
		tolerAbiliby_ = other.tolerAbiliby_;
		priceIndex_ = other.priceIndex_;
		isEnablePriceIndex_ = other.isEnablePriceIndex_;
		timeIndex_ = other.timeIndex_;
		isEnableTimeIndex_ = other.isEnableTimeIndex_;
		trackPriceType_ = other.trackPriceType_;
		_unknownFields = UnknownFieldSet.Clone(other._unknownFields);
	}

	/// <summary>
	/// Builds an independent copy through the copy constructor above.
	/// </summary>
	[DebuggerNonUserCode]
	public InsApiOrderModel Clone() {
		return new InsApiOrderModel(this);
	}

	/// <summary>
	/// Each ByteString setter throws ArgumentNullException on null, which keeps the never-null rule
	/// the Length checks rely on; an empty value is allowed and means "not set" on the wire.
	/// </summary>
	[DebuggerNonUserCode]
	public ByteString AccountID {
		get { return accountID_; }
		set { accountID_ = ProtoPreconditions.CheckNotNull(value, "value"); }
	}

	[DebuggerNonUserCode]
	public ByteString PassWord {
		get { return passWord_; }
		set { passWord_ = ProtoPreconditions.CheckNotNull(value, "value"); }
	}

	[DebuggerNonUserCode]
	public ByteString ExchangeID {
		get { return exchangeID_; }
		set { exchangeID_ = ProtoPreconditions.CheckNotNull(value, "value"); }
	}

	[DebuggerNonUserCode]
	public ByteString InstrumentID {
		get { return instrumentID_; }
		set { instrumentID_ = ProtoPreconditions.CheckNotNull(value, "value"); }
	}

	/// <summary>
	/// Numeric and bool setters accept any value; zero or false is treated as absent, so it is
	/// neither written nor merged.
	/// </summary>
	[DebuggerNonUserCode]
	public double OrderPrice {
		get { return orderPrice_; }
		set { orderPrice_ = value; }
	}

	[DebuggerNonUserCode]
	public int OrderVolume {
		get { return orderVolume_; }
		set { orderVolume_ = value; }
	}

	[DebuggerNonUserCode]
	public ByteString Direction {
		get { return direction_; }
		set { direction_ = ProtoPreconditions.CheckNotNull(value, "value"); }
	}

	[DebuggerNonUserCode]
	public ByteString OffsetFlag {
		get { return offsetFlag_; }
		set { offsetFlag_ = ProtoPreconditions.CheckNotNull(value, "value"); }
	}

	[DebuggerNonUserCode]
	public ByteString HedgeType {
		get { return hedgeType_; }
		set { hedgeType_ = ProtoPreconditions.CheckNotNull(value, "value"); }
	}

	[DebuggerNonUserCode]
	public int OrderCommand {
		get { return orderCommand_; }
		set { orderCommand_ = value; }
	}

	[DebuggerNonUserCode]
	public int MinVolume {
		get { return minVolume_; }
		set { minVolume_ = value; }
	}

	[DebuggerNonUserCode]
	public double SpringPrice {
		get { return springPrice_; }
		set { springPrice_ = value; }
	}

	[DebuggerNonUserCode]
	public ByteString SwapOrderFlag {
		get { return swapOrderFlag_; }
		set { swapOrderFlag_ = ProtoPreconditions.CheckNotNull(value, "value"); }
	}

	[DebuggerNonUserCode]
	public double TolerAbiliby {
		get { return tolerAbiliby_; }
		set { tolerAbiliby_ = value; }
	}

	[DebuggerNonUserCode]
	public double PriceIndex {
		get { return priceIndex_; }
		set { priceIndex_ = value; }
	}

	[DebuggerNonUserCode]
	public bool IsEnablePriceIndex {
		get { return isEnablePriceIndex_; }
		set { isEnablePriceIndex_ = value; }
	}

	[DebuggerNonUserCode]
	public int TimeIndex {
		get { return timeIndex_; }
		set { timeIndex_ = value; }
	}

	[DebuggerNonUserCode]
	public bool IsEnableTimeIndex {
		get { return isEnableTimeIndex_; }
		set { isEnableTimeIndex_ = value; }
	}

	[DebuggerNonUserCode]
	public ByteString TrackPriceType {
		get { return trackPriceType_; }
		set { trackPriceType_ = ProtoPreconditions.CheckNotNull(value, "value"); }
	}

	/// <summary>
	/// Any object that is not an InsApiOrderModel becomes null through the "as" cast and so
	/// compares unequal.
	/// </summary>
	[DebuggerNonUserCode]
	public override bool Equals(object other) {
		return Equals(other as InsApiOrderModel);
	}

	/// <summary>
	/// Compares every field in field-number order and returns at the first mismatch; ByteString !=
	/// compares contents, not references.
	/// </summary>
	[DebuggerNonUserCode]
	public bool Equals(InsApiOrderModel other) {
		if (ReferenceEquals(other, null)) {
			return false;
		}
		if (ReferenceEquals(other, this)) {
			return true;
		}
		if (AccountID != other.AccountID) return false;
		if (PassWord != other.PassWord) return false;
		if (ExchangeID != other.ExchangeID) return false;
		if (InstrumentID != other.InstrumentID) return false;
		// Doubles are compared by bit pattern, so two NaN values with the same bits are equal,
		// while 0.0 and -0.0 are not.
		if (!ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(OrderPrice, other.OrderPrice)) return false;
		if (OrderVolume != other.OrderVolume) return false;
		if (Direction != other.Direction) return false;
		if (OffsetFlag != other.OffsetFlag) return false;
		if (HedgeType != other.HedgeType) return false;
		if (OrderCommand != other.OrderCommand) return false;
		if (MinVolume != other.MinVolume) return false;
		if (!ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(SpringPrice, other.SpringPrice)) return false;
		if (SwapOrderFlag != other.SwapOrderFlag) return false;
		if (!ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(TolerAbiliby, other.TolerAbiliby)) return false;
		if (!ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PriceIndex, other.PriceIndex)) return false;
		if (IsEnablePriceIndex != other.IsEnablePriceIndex) return false;
		if (TimeIndex != other.TimeIndex) return false;
		if (IsEnableTimeIndex != other.IsEnableTimeIndex) return false;
		if (TrackPriceType != other.TrackPriceType) return false;
		// Unknown fields take part too, so two messages differing only in unrecognised data are
		// unequal.
		return Equals(_unknownFields, other._unknownFields);
	}

	/// <summary>
	/// XORs in the hash of each field that is not at its default, starting from 1; a default field
	/// adds nothing, so two equal messages hash alike, and an all-default message with no unknown
	/// fields hashes to 1.
	/// </summary>
	[DebuggerNonUserCode]
	public override int GetHashCode() {
		int hash = 1;
		if (AccountID.Length != 0) hash ^= AccountID.GetHashCode();
		if (PassWord.Length != 0) hash ^= PassWord.GetHashCode();
		if (ExchangeID.Length != 0) hash ^= ExchangeID.GetHashCode();
		if (InstrumentID.Length != 0) hash ^= InstrumentID.GetHashCode();
		if (OrderPrice != 0D) hash ^= ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(OrderPrice);
		if (OrderVolume != 0) hash ^= OrderVolume.GetHashCode();
		if (Direction.Length != 0) hash ^= Direction.GetHashCode();
		if (OffsetFlag.Length != 0) hash ^= OffsetFlag.GetHashCode();
		if (HedgeType.Length != 0) hash ^= HedgeType.GetHashCode();
		if (OrderCommand != 0) hash ^= OrderCommand.GetHashCode();
		if (MinVolume != 0) hash ^= MinVolume.GetHashCode();
		if (SpringPrice != 0D) hash ^= ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(SpringPrice);
		if (SwapOrderFlag.Length != 0) hash ^= SwapOrderFlag.GetHashCode();
		if (TolerAbiliby != 0D) hash ^= ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(TolerAbiliby);
		if (PriceIndex != 0D) hash ^= ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PriceIndex);
		if (IsEnablePriceIndex) hash ^= IsEnablePriceIndex.GetHashCode();
		if (TimeIndex != 0) hash ^= TimeIndex.GetHashCode();
		if (IsEnableTimeIndex) hash ^= IsEnableTimeIndex.GetHashCode();
		if (TrackPriceType.Length != 0) hash ^= TrackPriceType.GetHashCode();
		if (_unknownFields != null) {
			hash ^= _unknownFields.GetHashCode();
		}
		return hash;
	}

	[DebuggerNonUserCode]
	public override string ToString() {
		// Renders the message as JSON text for logs and debugging; this is not the binary form
		// that WriteTo produces.
		return JsonFormatter.ToDiagnosticString(this);
	}

	/// <summary>
	/// Writes the fields in ascending field-number order, each as a tag followed by its value, and
	/// leaves out any field at zero, false or empty.
	/// </summary>
	[DebuggerNonUserCode]
	public void WriteTo(CodedOutputStream output) {
		if (AccountID.Length != 0) {
			// Tag 10 is field 1 with wire type 2 (length-delimited); WriteBytes then writes the
			// length followed by the bytes.
			output.WriteRawTag(10);
			output.WriteBytes(AccountID);
		}
		if (PassWord.Length != 0) {
			output.WriteRawTag(18);
			output.WriteBytes(PassWord);
		}
		if (ExchangeID.Length != 0) {
			output.WriteRawTag(26);
			output.WriteBytes(ExchangeID);
		}
		if (InstrumentID.Length != 0) {
			output.WriteRawTag(34);
			output.WriteBytes(InstrumentID);
		}
		if (OrderPrice != 0D) {
			// Tag 41 is (5 << 3) | 1, wire type 1 for a fixed 64-bit double, so the value always
			// takes eight bytes.
			output.WriteRawTag(41);
			output.WriteDouble(OrderPrice);
		}
		if (OrderVolume != 0) {
			// Tag 48 is (6 << 3) | 0, a varint; a negative int32 is sign-extended to ten bytes.
			output.WriteRawTag(48);
			output.WriteInt32(OrderVolume);
		}
		if (Direction.Length != 0) {
			output.WriteRawTag(58);
			output.WriteBytes(Direction);
		}
		if (OffsetFlag.Length != 0) {
			output.WriteRawTag(66);
			output.WriteBytes(OffsetFlag);
		}
		if (HedgeType.Length != 0) {
			output.WriteRawTag(74);
			output.WriteBytes(HedgeType);
		}
		if (OrderCommand != 0) {
			output.WriteRawTag(80);
			output.WriteInt32(OrderCommand);
		}
		if (MinVolume != 0) {
			output.WriteRawTag(88);
			output.WriteInt32(MinVolume);
		}
		if (SpringPrice != 0D) {
			output.WriteRawTag(97);
			output.WriteDouble(SpringPrice);
		}
		if (SwapOrderFlag.Length != 0) {
			output.WriteRawTag(106);
			output.WriteBytes(SwapOrderFlag);
		}
		if (TolerAbiliby != 0D) {
			output.WriteRawTag(113);
			output.WriteDouble(TolerAbiliby);
		}
		if (PriceIndex != 0D) {
			output.WriteRawTag(121);
			output.WriteDouble(PriceIndex);
		}
		if (IsEnablePriceIndex) {
			// Field 16 gives tag (16 << 3) | 0 = 128, which no longer fits in one varint byte, so
			// it is written as the two bytes 128 and 1.
			output.WriteRawTag(128, 1);
			output.WriteBool(IsEnablePriceIndex);
		}
		if (TimeIndex != 0) {
			output.WriteRawTag(136, 1);
			output.WriteInt32(TimeIndex);
		}
		if (IsEnableTimeIndex) {
			output.WriteRawTag(144, 1);
			output.WriteBool(IsEnableTimeIndex);
		}
		if (TrackPriceType.Length != 0) {
			output.WriteRawTag(154, 1);
			output.WriteBytes(TrackPriceType);
		}
		// Unknown fields go last, after all known fields, in the form they were read.
		if (_unknownFields != null) {
			_unknownFields.WriteTo(output);
		}
	}

	/// <summary>
	/// Returns the exact byte count WriteTo will produce, so any change to one method must be
	/// mirrored in the other.
	/// </summary>
	[DebuggerNonUserCode]
	public int CalculateSize() {
		int size = 0;
		// The 1 counts the one-byte tag; ComputeBytesSize already includes the length prefix, so a
		// three-byte AccountID adds 1 + 1 + 3 = 5.
		if (AccountID.Length != 0) size += 1 + CodedOutputStream.ComputeBytesSize(AccountID);
		if (PassWord.Length != 0) size += 1 + CodedOutputStream.ComputeBytesSize(PassWord);
		if (ExchangeID.Length != 0) size += 1 + CodedOutputStream.ComputeBytesSize(ExchangeID);
		if (InstrumentID.Length != 0) size += 1 + CodedOutputStream.ComputeBytesSize(InstrumentID);
		// A double needs one tag byte plus a fixed eight bytes, nine in all.
		if (OrderPrice != 0D) size += 1 + 8;
		if (OrderVolume != 0) size += 1 + CodedOutputStream.ComputeInt32Size(OrderVolume);
		if (Direction.Length != 0) size += 1 + CodedOutputStream.ComputeBytesSize(Direction);
		if (OffsetFlag.Length != 0) size += 1 + CodedOutputStream.ComputeBytesSize(OffsetFlag);
		if (HedgeType.Length != 0) size += 1 + CodedOutputStream.ComputeBytesSize(HedgeType);
		if (OrderCommand != 0) size += 1 + CodedOutputStream.ComputeInt32Size(OrderCommand);
		if (MinVolume != 0) size += 1 + CodedOutputStream.ComputeInt32Size(MinVolume);
		if (SpringPrice != 0D) size += 1 + 8;
		if (SwapOrderFlag.Length != 0) size += 1 + CodedOutputStream.ComputeBytesSize(SwapOrderFlag);
		if (TolerAbiliby != 0D) size += 1 + 8;
		if (PriceIndex != 0D) size += 1 + 8;
		// Fields 16 to 19 need two tag bytes, and a true bool is one varint byte, so each set flag
		// adds three.
		if (IsEnablePriceIndex) size += 2 + 1;
		if (TimeIndex != 0) size += 2 + CodedOutputStream.ComputeInt32Size(TimeIndex);
		if (IsEnableTimeIndex) size += 2 + 1;
		if (TrackPriceType.Length != 0) size += 2 + CodedOutputStream.ComputeBytesSize(TrackPriceType);
		if (_unknownFields != null) {
			size += _unknownFields.CalculateSize();
		}
		return size;
	}

	/// <summary>
	/// Only fields that are set in other overwrite this instance, so merging can never reset a
	/// field to zero, false or empty; a null argument does nothing.
	/// </summary>
	[DebuggerNonUserCode]
	public void MergeFrom(InsApiOrderModel other) {
		if (other == null) {
			return;
		}
		if (other.AccountID.Length != 0) AccountID = other.AccountID;
		if (other.PassWord.Length != 0) PassWord = other.PassWord;
		if (other.ExchangeID.Length != 0) ExchangeID = other.ExchangeID;
		if (other.InstrumentID.Length != 0) InstrumentID = other.InstrumentID;
		if (other.OrderPrice != 0D) OrderPrice = other.OrderPrice;
		if (other.OrderVolume != 0) OrderVolume = other.OrderVolume;
		if (other.Direction.Length != 0) Direction = other.Direction;
		if (other.OffsetFlag.Length != 0) OffsetFlag = other.OffsetFlag;
		if (other.HedgeType.Length != 0) HedgeType = other.HedgeType;
		if (other.OrderCommand != 0) OrderCommand = other.OrderCommand;
		if (other.MinVolume != 0) MinVolume = other.MinVolume;
		if (other.SpringPrice != 0D) SpringPrice = other.SpringPrice;
		if (other.SwapOrderFlag.Length != 0) SwapOrderFlag = other.SwapOrderFlag;
		if (other.TolerAbiliby != 0D) TolerAbiliby = other.TolerAbiliby;
		if (other.PriceIndex != 0D) PriceIndex = other.PriceIndex;
		if (other.IsEnablePriceIndex) IsEnablePriceIndex = other.IsEnablePriceIndex;
		if (other.TimeIndex != 0) TimeIndex = other.TimeIndex;
		if (other.IsEnableTimeIndex) IsEnableTimeIndex = other.IsEnableTimeIndex;
		if (other.TrackPriceType.Length != 0) TrackPriceType = other.TrackPriceType;
		// Combines both unknown-field sets instead of replacing this one.
		_unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
	}

	/// <summary>
	/// Reads tags until ReadTag returns 0 at the end of the input; when a field appears more than
	/// once, the last value wins.
	/// </summary>
	[DebuggerNonUserCode]
	public void MergeFrom(CodedInputStream input) {
		uint tag;
		while ((tag = input.ReadTag()) != 0) {
			switch (tag) {
				default:
					// Any tag not listed, including a known field number sent with an unexpected
					// wire type, is stored in the unknown-field set and skipped.
					_unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
					break;
				case 10:
					AccountID = input.ReadBytes();
					break;
				case 18:
					PassWord = input.ReadBytes();
					break;
				case 26:
					ExchangeID = input.ReadBytes();
					break;
				case 34:
					InstrumentID = input.ReadBytes();
					break;
				case 41:
					OrderPrice = input.ReadDouble();
					break;
				case 48:
					OrderVolume = input.ReadInt32();
					break;
				case 58:
					Direction = input.ReadBytes();
					break;
				case 66:
					OffsetFlag = input.ReadBytes();
					break;
				case 74:
					HedgeType = input.ReadBytes();
					break;
				case 80:
					OrderCommand = input.ReadInt32();
					break;
				case 88:
					MinVolume = input.ReadInt32();
					break;
				case 97:
					SpringPrice = input.ReadDouble();
					break;
				case 106:
					SwapOrderFlag = input.ReadBytes();
					break;
				case 113:
					TolerAbiliby = input.ReadDouble();
					break;
				case 121:
					PriceIndex = input.ReadDouble();
					break;
				// ReadTag returns the decoded varint, so the two-byte tag written as 128, 1
				// arrives here as the single value 128.
				case 128:
					IsEnablePriceIndex = input.ReadBool();
					break;
				case 136:
					TimeIndex = input.ReadInt32();
					break;
				case 144:
					IsEnableTimeIndex = input.ReadBool();
					break;
				// Tag 154 is (19 << 3) | 2, the two-byte length-delimited tag that WriteTo emits
				// as 154, 1.
				case 154:
					TrackPriceType = input.ReadBytes();
					break;
			}
		}
	}
}
}
