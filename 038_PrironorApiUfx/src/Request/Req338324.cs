/*
 * Builds the parameter packet for request function 338324 from settable properties. InitParams
 * first declares eighteen fields on an IT2Packer, each with a tag and a type, and then appends one
 * value per field in the same order, so the two lists pair up by position. The Password property
 * is never packed as written: the Pwd getter turns it into bytes and encodes it each time it is
 * read. FunctionID is fixed, and RequestID is the only settable property that InitParams never
 * writes into the packet.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using System.Runtime.CompilerServices;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Instances are plain property bags, so every value must be set before InitParams is called,
    /// because the packer reads them only at that moment.
    /// </summary>
    public class Req338324 : IApiReq
    {
        public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public int OpBranchNo { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public char OpEntrustWay { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public string OpStation { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public int BranchNo { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public string ClientId { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public string FundAccount { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public string Password { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public char PasswordType { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public string UserToken { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public string FutuExchType { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public string ArbitCode { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public char EntrustBs { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public char Combdirection { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public string EnEntrustStatus { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public int EntrustNo { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public int RequestNum { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public char SortDirection { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public string PositionStr { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        /// <summary>
        /// Derived each time it is read, with no caching: Password goes through Tool.PwdString2Byte
        /// and then Crypto.EncodeExCSharp. Changing Password after a read changes the next result,
        /// and there is no setter.
        /// </summary>
        public byte[] Pwd { [MethodImpl(MethodImplOptions.NoInlining)]get { return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req338324() { }

        /// <summary>
        /// A constant that identifies which request this object packs, independent of any property
        /// value.
        /// </summary>
        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 338324; 
            }
        }
        /// <summary>
        /// Declaring all fields before adding any value is required, and the second block must
        /// follow the first field for field. For example, op_station is declared third as
        /// TYPE_STRING, so the third AddValue must pass the OpStation string. The t2 parameter is
        /// not used here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Each field is declared with the same two trailing arguments, so only the tag and the
            // type differ from one field to the next.
            packer.AddField(Tags.opbranch_no, T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(Tags.op_entrust_way, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(Tags.op_station, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Tags.branch_no, T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(Tags.client_id, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Tags.fund_account, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The password field uses TYPE_RAW rather than TYPE_STRING because its value is the
            // encoded byte array from Pwd, not the Password text.
            packer.AddField(Tags.password, T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(Tags.password_type, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(Tags.user_token, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Tags.futu_exch_type, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Tags.arbit_code, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Tags.entrust_bs, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(Tags.combdirection, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(Tags.en_entrust_status, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Tags.entrust_no, T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(Tags.request_num, T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(Tags.sort_direction, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(Tags.position_str, T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values go in the declaration order above, so inserting, removing or reordering a
            // field means making the same change here, or every later value will fill the wrong
            // field.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Reading Pwd here runs the encoding at packing time, so the packet carries whatever
            // Password holds at this moment.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(FutuExchType);
            packer.AddValue(ArbitCode);
            packer.AddValue(EntrustBs);
            packer.AddValue(Combdirection);
            packer.AddValue(EnEntrustStatus);
            packer.AddValue(EntrustNo);
            packer.AddValue(RequestNum);
            packer.AddValue(SortDirection);
            // PositionStr is the eighteenth and last value and matches the last declared field,
            // position_str, which closes the row.
            packer.AddValue(PositionStr);
        }
    }
}
