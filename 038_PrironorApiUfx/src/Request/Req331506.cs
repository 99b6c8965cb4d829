/*
 * Builds the outgoing parameter packet for function 331506, where two optional fields are sent as
 * raw byte blocks. InitParams first declares field names and types on the IT2Packer, then appends
 * values in the same positional order. A blank OperatorNo or FundAccount is left out of both
 * passes. Each byte block is declared and appended only when its paired length property is
 * positive. The declared width of each block comes from that length property.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Request
{
    public class Req331506 : IApiReq
    {
        private int requestId;
        private string sessionId;
        private string operatorNo;
        private string fundAccount;
        private string appId;
        private string appSysInfo;
        private string appSysInfoIntegrity;
        private char appAbnormalType;
        private string appLoginTime;
        private string appPublicAddr;
        /// <summary>
        /// Decides whether the raw field for key 24798 exists and sets its declared width. It is
        /// set on its own, separate from the ctpAppSysInfo array.
        /// </summary>
        private int ctpAppSysInfoLength;
        /// <summary>
        /// The bytes appended when ctpAppSysInfoLength is positive. Nothing here checks that the
        /// array length matches the declared width.
        /// </summary>
        private byte[] ctpAppSysInfo;
        /// <summary>
        /// Same role as ctpAppSysInfoLength, for the raw field for key 24834.
        /// </summary>
        private int ksAppSysInfoLength;
        private byte[] ksAppSysInfo;
        private string opStation;
        public int RequestID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return requestId;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                requestId = value;
            }
        }

        public string SessionId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return sessionId;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                sessionId = value;
            }
        }

        public string OperatorNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return operatorNo;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                operatorNo = value;
            }
        }

        public string FundAccount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return fundAccount;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                fundAccount = value;
            }
        }

        public string AppId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return appId;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                appId = value;
            }
        }

        public string AppSysInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return appSysInfo;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                appSysInfo = value;
            }
        }

        public string AppSysInfoIntegrity
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return appSysInfoIntegrity;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                appSysInfoIntegrity = value;
            }
        }

        public char AppAbnormalType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return appAbnormalType;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                appAbnormalType = value;
            }
        }

        public string AppLoginTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return appLoginTime;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                appLoginTime = value;
            }
        }

        public string AppPublicAddr
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return appPublicAddr;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                appPublicAddr = value;
            }
        }

        /// <summary>
        /// Zero or any negative value leaves the block out of the packet entirely, along with its
        /// column.
        /// </summary>
        public int CtpAppSysInfoLength
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ctpAppSysInfoLength;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                ctpAppSysInfoLength = value;
            }
        }

        /// <summary>
        /// The packer receives this array as it is when its length property is positive.
        /// </summary>
        public byte[] CtpAppSysInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ctpAppSysInfo;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                ctpAppSysInfo = value;
            }
        }

        public int KsAppSysInfoLength
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ksAppSysInfoLength;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                ksAppSysInfoLength = value;
            }
        }

        public byte[] KsAppSysInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ksAppSysInfo;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                ksAppSysInfo = value;
            }
        }

        public string OpStation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return opStation;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                opStation = value;
            }
        }

        /// <summary>
        /// Fixed at 331506 for every instance; there is no setter.
        /// </summary>
        public int FunctionID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return 331506;
            }
        }

        /// <summary>
        /// packer must not be null; t2 is not read. All AddField calls come first and all AddValue
        /// calls follow, so the conditions in the two passes must stay identical. A mismatch moves
        /// every later value into the wrong column.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // SessionId's column is declared first and always, so SessionId is always the first
            // value.
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10522), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Here OperatorNo comes before FundAccount. The value pass below keeps the same order,
            // and a null, empty or whitespace-only value removes its column too.
            if (!string.IsNullOrWhiteSpace(OperatorNo))
            {
                packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            }

            if (!string.IsNullOrWhiteSpace(FundAccount))
            {
                packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            }

            // These four names pair with AppId, AppSysInfo, AppSysInfoIntegrity and
            // AppAbnormalType. The last is TYPE_CHAR because AppAbnormalType is a char.
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24590), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24650), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24678), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24726), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // The width argument is the length property rather than a fixed size. Example:
            // CtpAppSysInfoLength 0 and KsAppSysInfoLength 128 declare only the key 24834 raw
            // column, 128 wide, and then append only KsAppSysInfo.
            if (CtpAppSysInfoLength > 0)
            {
                packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24798), T2PackerFieldType.TYPE_RAW, CtpAppSysInfoLength, 4);
            }

            // This check is independent of the one above, so either block, both or neither can be
            // present.
            if (KsAppSysInfoLength > 0)
            {
                packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24834), T2PackerFieldType.TYPE_RAW, KsAppSysInfoLength, 4);
            }

            // The value pass starts here, in the declaration order. SessionId is appended even
            // when null or blank.
            packer.AddValue(SessionId);
            // Same blank test as in the declaration pass, so OperatorNo's value goes in only when
            // its column exists.
            if (!string.IsNullOrWhiteSpace(OperatorNo))
            {
                packer.AddValue(OperatorNo);
            }

            if (!string.IsNullOrWhiteSpace(FundAccount))
            {
                packer.AddValue(FundAccount);
            }

            // Unconditional, matching the four unconditional declarations. AppAbnormalType is
            // appended as a char.
            packer.AddValue(AppId);
            packer.AddValue(AppSysInfo);
            packer.AddValue(AppSysInfoIntegrity);
            packer.AddValue(AppAbnormalType);
            // Gated on the same length test as the declaration, so the raw column and its bytes
            // appear together or not at all.
            if (CtpAppSysInfoLength > 0)
            {
                packer.AddValue(CtpAppSysInfo);
            }

            // Last value in the packet when present. The two length tests here must read the same
            // values as the declaration pass.
            if (KsAppSysInfoLength > 0)
            {
                packer.AddValue(KsAppSysInfo);
            }

            return;
        }
    }
}
