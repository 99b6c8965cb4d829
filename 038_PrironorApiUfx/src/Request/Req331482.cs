/*
 * Builds the outgoing parameter packet for function 331482 from values set through the public
 * properties. InitParams works in two passes over one IT2Packer: it declares every field name and
 * type, then appends the values in the same order. The packer matches names to values by position,
 * so both passes run the same conditions. Blank FundAccount or OperatorNo values are left out.
 * FutuSysType decides whether the packet ends with one char field or with two string fields.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Request
{
    public class Req331482 : IApiReq
    {
        private int requestId;
        private string sessionId;
        private string operatorNo;
        private string fundAccount;
        private string appId;
        /// <summary>
        /// Picks the closing layout in InitParams. It is '0', '1' or '2' for the single char field;
        /// any other value, including the default '\0' when never set, gives the two-string layout.
        /// </summary>
        private char futuSysType;
        private string appSysInfo;
        /// <summary>
        /// Sent only when FutuSysType is outside '0'..'2', paired with the field looked up by key
        /// 24798.
        /// </summary>
        private string ctpAppSysInfo;
        /// <summary>
        /// Sent only when FutuSysType is outside '0'..'2', paired with the field looked up by key
        /// 24834.
        /// </summary>
        private string ksAppSysInfo;
        private string appSysInfoIntegrity;
        private char appAbnormalType;
        private string appLoginTime;
        private string appPublicAddr;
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

        /// <summary>
        /// Read twice by InitParams, once in each pass, so changing it between the two passes
        /// cannot happen within one call.
        /// </summary>
        public char FutuSysType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return futuSysType;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                futuSysType = value;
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

        public string CtpAppSysInfo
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

        public string KsAppSysInfo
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
        /// Fixed at 331482 for every instance, whatever the property values; there is no setter.
        /// </summary>
        public int FunctionID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return 331482;
            }
        }

        /// <summary>
        /// The packer parameter must not be null, because its members are called without a check.
        /// t2 is not read here. Each AddField call declares one column, and each later AddValue
        /// fills the matching column by position. A condition added to one pass and not the other
        /// shifts every later value into the wrong field.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The first two names pair with OpStation and SessionId, the first two values appended
            // below. Both are always declared, even when the value is null or blank.
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10522), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // A null, empty or whitespace-only FundAccount such as "  " leaves out both the field
            // name here and the value at the matching check below. Both checks must test the same
            // thing.
            if (!string.IsNullOrWhiteSpace(FundAccount))
            {
                packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            }

            // Same omission rule for OperatorNo. It comes after FundAccount in both passes.
            if (!string.IsNullOrWhiteSpace(OperatorNo))
            {
                packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            }

            // These five names pair in order with AppId, AppSysInfo, AppSysInfoIntegrity,
            // AppAbnormalType and AppPublicAddr. The fourth is TYPE_CHAR because AppAbnormalType
            // is a char.
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24590), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24650), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24678), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24726), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24764), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Example: FutuSysType '1', FundAccount "" and OperatorNo "8001" give nine fields
            // (keys 11078, 10522, 2080, 24590, 24650, 24678, 24726, 24764, 10572) and nine
            // matching values. FundAccount is left out and the packet ends with the char
            // FutuSysType.
            if (FutuSysType == '0' || FutuSysType == '1' || FutuSysType == '2')
            {
                packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10572), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            }
            else
            {
                // For any other FutuSysType, the packet ends with two string columns for
                // CtpAppSysInfo and KsAppSysInfo instead of the char column.
                packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24798), T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(24834), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            }

            // The value pass starts here and follows the declaration order exactly. OpStation
            // fills the first column and SessionId the second.
            packer.AddValue(OpStation);
            packer.AddValue(SessionId);
            if (!string.IsNullOrWhiteSpace(FundAccount))
            {
                packer.AddValue(FundAccount);
            }

            if (!string.IsNullOrWhiteSpace(OperatorNo))
            {
                packer.AddValue(OperatorNo);
            }

            // Written without blank checks, matching the unconditional declarations above. A null
            // here still takes its column's position.
            packer.AddValue(AppId);
            packer.AddValue(AppSysInfo);
            packer.AddValue(AppSysInfoIntegrity);
            // A char value, to match the TYPE_CHAR column declared for key 24726.
            packer.AddValue(AppAbnormalType);
            packer.AddValue(AppPublicAddr);
            // Repeats the earlier FutuSysType test so the value count matches the declared
            // columns. The return stops the two strings below from being appended after the char.
            if (FutuSysType == '0' || FutuSysType == '1' || FutuSysType == '2')
            {
                packer.AddValue(FutuSysType);
                return;
            }

            // Reached only in the two-string layout. CtpAppSysInfo comes before KsAppSysInfo, in
            // the order their columns were declared.
            packer.AddValue(CtpAppSysInfo);
            packer.AddValue(KsAppSysInfo);
            return;
        }
    }
}
