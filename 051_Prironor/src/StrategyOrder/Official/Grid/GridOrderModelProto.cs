using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace Prironor.StrategyOrder.Official.Grid
{
    /// <summary>
    /// 网格订单模型: the grid strategy's parameters carried by a trade command
    /// (GridOrderModel.proto, fields numbered 1-26 in the order below).
    /// </summary>
    public sealed partial class GridOrderModelProto : pb::IMessage<GridOrderModelProto>
    {
        private static readonly pb::MessageParser<GridOrderModelProto> _parser = new pb::MessageParser<GridOrderModelProto>(() => new GridOrderModelProto());
        public static pb::MessageParser<GridOrderModelProto> Parser { get { return _parser; } }

        public static pbr::MessageDescriptor Descriptor { get { return GridOrderModelReflection.Descriptor.MessageTypes[0]; } }
        pbr::MessageDescriptor pb::IMessage.Descriptor { get { return Descriptor; } }

        private string mTSystemID_ = "", mTBrokerID_ = "", exchangeType_ = "", operatorNo_ = "", fundAccount_ = "", password_ = "", contract_ = "", hedgeFlag_ = "", oCFlag_ = "", entrustBs_ = "";

        public string MTSystemID { get { return mTSystemID_; } set { mTSystemID_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); } }
        public string MTBrokerID { get { return mTBrokerID_; } set { mTBrokerID_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); } }
        public string ExchangeType { get { return exchangeType_; } set { exchangeType_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); } }
        public string OperatorNo { get { return operatorNo_; } set { operatorNo_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); } }
        public string FundAccount { get { return fundAccount_; } set { fundAccount_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); } }
        public string Password { get { return password_; } set { password_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); } }
        public string Contract { get { return contract_; } set { contract_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); } }
        public string HedgeFlag { get { return hedgeFlag_; } set { hedgeFlag_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); } }
        public string OCFlag { get { return oCFlag_; } set { oCFlag_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); } }
        public double Price { get; set; }
        public long EntrustAmount { get; set; }
        public string EntrustBs { get { return entrustBs_; } set { entrustBs_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); } }
        public TriggerType Trigger { get; set; }
        public int GridCount { get; set; }
        public long LongTick { get; set; }
        public long ShortTick { get; set; }
        public long PreTick { get; set; }
        public double PriceStep { get; set; }
        public bool EnableLoss { get; set; }
        public double LossPrice { get; set; }
        public int LoopCount { get; set; }
        public double Interval { get; set; }
        public long StartTime { get; set; }
        public long EndTime { get; set; }
        public int MinLimitedAmount { get; set; }
        public bool EnableOnlyOne { get; set; }

        public void WriteTo(pb::CodedOutputStream output)
        {
            string[] texts = Texts();
            for (int i = 0; i < 9; i++)
            {
                if (texts[i].Length != 0) { output.WriteTag(i + 1, pb::WireFormat.WireType.LengthDelimited); output.WriteString(texts[i]); }
            }
            if (Price != 0D) { output.WriteTag(10, pb::WireFormat.WireType.Fixed64); output.WriteDouble(Price); }
            if (EntrustAmount != 0L) { output.WriteTag(11, pb::WireFormat.WireType.Varint); output.WriteInt64(EntrustAmount); }
            if (EntrustBs.Length != 0) { output.WriteTag(12, pb::WireFormat.WireType.LengthDelimited); output.WriteString(EntrustBs); }
            if (Trigger != 0) { output.WriteTag(13, pb::WireFormat.WireType.Varint); output.WriteEnum((int)Trigger); }
            if (GridCount != 0) { output.WriteTag(14, pb::WireFormat.WireType.Varint); output.WriteInt32(GridCount); }
            if (LongTick != 0L) { output.WriteTag(15, pb::WireFormat.WireType.Varint); output.WriteInt64(LongTick); }
            if (ShortTick != 0L) { output.WriteTag(16, pb::WireFormat.WireType.Varint); output.WriteInt64(ShortTick); }
            if (PreTick != 0L) { output.WriteTag(17, pb::WireFormat.WireType.Varint); output.WriteInt64(PreTick); }
            if (PriceStep != 0D) { output.WriteTag(18, pb::WireFormat.WireType.Fixed64); output.WriteDouble(PriceStep); }
            if (EnableLoss) { output.WriteTag(19, pb::WireFormat.WireType.Varint); output.WriteBool(EnableLoss); }
            if (LossPrice != 0D) { output.WriteTag(20, pb::WireFormat.WireType.Fixed64); output.WriteDouble(LossPrice); }
            if (LoopCount != 0) { output.WriteTag(21, pb::WireFormat.WireType.Varint); output.WriteInt32(LoopCount); }
            if (Interval != 0D) { output.WriteTag(22, pb::WireFormat.WireType.Fixed64); output.WriteDouble(Interval); }
            if (StartTime != 0L) { output.WriteTag(23, pb::WireFormat.WireType.Varint); output.WriteInt64(StartTime); }
            if (EndTime != 0L) { output.WriteTag(24, pb::WireFormat.WireType.Varint); output.WriteInt64(EndTime); }
            if (MinLimitedAmount != 0) { output.WriteTag(25, pb::WireFormat.WireType.Varint); output.WriteInt32(MinLimitedAmount); }
            if (EnableOnlyOne) { output.WriteTag(26, pb::WireFormat.WireType.Varint); output.WriteBool(EnableOnlyOne); }
        }

        public int CalculateSize()
        {
            int size = 0;
            string[] texts = Texts();
            for (int i = 0; i < 9; i++)
            {
                if (texts[i].Length != 0) size += 1 + pb::CodedOutputStream.ComputeStringSize(texts[i]);
            }
            if (Price != 0D) size += 1 + 8;
            if (EntrustAmount != 0L) size += 1 + pb::CodedOutputStream.ComputeInt64Size(EntrustAmount);
            if (EntrustBs.Length != 0) size += 1 + pb::CodedOutputStream.ComputeStringSize(EntrustBs);
            if (Trigger != 0) size += 1 + pb::CodedOutputStream.ComputeEnumSize((int)Trigger);
            if (GridCount != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(GridCount);
            if (LongTick != 0L) size += 1 + pb::CodedOutputStream.ComputeInt64Size(LongTick);
            // Fields 16 and up take a two-byte tag.
            if (ShortTick != 0L) size += 2 + pb::CodedOutputStream.ComputeInt64Size(ShortTick);
            if (PreTick != 0L) size += 2 + pb::CodedOutputStream.ComputeInt64Size(PreTick);
            if (PriceStep != 0D) size += 2 + 8;
            if (EnableLoss) size += 2 + 1;
            if (LossPrice != 0D) size += 2 + 8;
            if (LoopCount != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(LoopCount);
            if (Interval != 0D) size += 2 + 8;
            if (StartTime != 0L) size += 2 + pb::CodedOutputStream.ComputeInt64Size(StartTime);
            if (EndTime != 0L) size += 2 + pb::CodedOutputStream.ComputeInt64Size(EndTime);
            if (MinLimitedAmount != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(MinLimitedAmount);
            if (EnableOnlyOne) size += 2 + 1;
            return size;
        }

        public void MergeFrom(pb::CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (pb::WireFormat.GetTagFieldNumber(tag))
                {
                    case 1: MTSystemID = input.ReadString(); break;
                    case 2: MTBrokerID = input.ReadString(); break;
                    case 3: ExchangeType = input.ReadString(); break;
                    case 4: OperatorNo = input.ReadString(); break;
                    case 5: FundAccount = input.ReadString(); break;
                    case 6: Password = input.ReadString(); break;
                    case 7: Contract = input.ReadString(); break;
                    case 8: HedgeFlag = input.ReadString(); break;
                    case 9: OCFlag = input.ReadString(); break;
                    case 10: Price = input.ReadDouble(); break;
                    case 11: EntrustAmount = input.ReadInt64(); break;
                    case 12: EntrustBs = input.ReadString(); break;
                    case 13: Trigger = (TriggerType)input.ReadEnum(); break;
                    case 14: GridCount = input.ReadInt32(); break;
                    case 15: LongTick = input.ReadInt64(); break;
                    case 16: ShortTick = input.ReadInt64(); break;
                    case 17: PreTick = input.ReadInt64(); break;
                    case 18: PriceStep = input.ReadDouble(); break;
                    case 19: EnableLoss = input.ReadBool(); break;
                    case 20: LossPrice = input.ReadDouble(); break;
                    case 21: LoopCount = input.ReadInt32(); break;
                    case 22: Interval = input.ReadDouble(); break;
                    case 23: StartTime = input.ReadInt64(); break;
                    case 24: EndTime = input.ReadInt64(); break;
                    case 25: MinLimitedAmount = input.ReadInt32(); break;
                    case 26: EnableOnlyOne = input.ReadBool(); break;
                    default: input.SkipLastField(); break;
                }
            }
        }

        /// <summary>
        /// Proto3 merge: every field set (not default) in other replaces the one here.
        /// </summary>
        public void MergeFrom(GridOrderModelProto other)
        {
            if (other != null)
            {
                MergeFrom(new pb::CodedInputStream(pb::MessageExtensions.ToByteArray(other)));
            }
        }

        public GridOrderModelProto Clone()
        {
            GridOrderModelProto copy = new GridOrderModelProto();
            copy.MergeFrom(this);
            return copy;
        }

        public bool Equals(GridOrderModelProto other)
        {
            return other != null && pb::MessageExtensions.ToByteString(this).Equals(pb::MessageExtensions.ToByteString(other));
        }

        public override bool Equals(object other)
        {
            return Equals(other as GridOrderModelProto);
        }

        public override int GetHashCode()
        {
            return pb::MessageExtensions.ToByteString(this).GetHashCode();
        }

        private string[] Texts()
        {
            return new[] { MTSystemID, MTBrokerID, ExchangeType, OperatorNo, FundAccount, Password, Contract, HedgeFlag, OCFlag };
        }
    }
}
