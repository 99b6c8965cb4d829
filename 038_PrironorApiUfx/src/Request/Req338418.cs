/*
 * Holds the inputs of one request with function number 338418 and writes them into a T2 packer as
 * seven typed fields. Callers set the plain properties and then call InitParams, which declares
 * all seven fields first and then appends the seven values in the same order. The password is not
 * sent as the Password string but as the byte array that Pwd derives from it at packing time.
 * RequestID stays on the object and is not among the packed fields.
 */
namespace Prironor.Api.Ufx.Request
{
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;
    using Prironor.Api.Ufx.T2Conn;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Implements IApiReq: FunctionID selects the call and InitParams fills its body, while the
    /// other members are plain storage that InitParams reads; unset fields go out as their defaults
    /// (0, '\0' or null).
    /// </summary>
    public class Req338418 : IApiReq
    {
        /// <summary>
        /// InitParams never packs this value.
        /// </summary>
        private int requestID;
        private char opEntrustWay;
        private string opStation;
        private string fundAccount;
        /// <summary>
        /// Kept as entered; only the bytes derived from it through Pwd reach the packer.
        /// </summary>
        private string password;
        private string userToken;
        private char drawerDirection;
        private double occurBalance;

        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.requestID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.requestID = value;
            }
        }

        public char OpEntrustWay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.opEntrustWay;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.opEntrustWay = value;
            }
        }

        public string OpStation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.opStation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.opStation = value;
            }
        }

        public string FundAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.fundAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.fundAccount = value;
            }
        }

        public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.password;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.password = value;
            }
        }

        public string UserToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.userToken;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.userToken = value;
            }
        }

        public char DrawerDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.drawerDirection;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.drawerDirection = value;
            }
        }

        public double OccurBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.occurBalance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.occurBalance = value;
            }
        }

        /// <summary>
        /// Recomputed on every read and never stored: Tool.PwdString2Byte turns Password into bytes
        /// and Crypto.EncodeExCSharp converts those, so a changed Password shows up in the next
        /// read; there is no setter.
        /// </summary>
        public byte[] Pwd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        /// <summary>
        /// Constant 338418, independent of every property value.
        /// </summary>
        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 338418;
            }
        }

        /// <summary>
        /// Each AddValue lines up with the AddField at the same position, so adding, removing or
        /// moving a field means making the same change at the same position in both lists, and the
        /// declared TYPE_ must fit the C# type of the value (char with TYPE_CHAR, double with
        /// TYPE_DOUBLE).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
        {
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_entrust_way, Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_op_station, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_fund_account, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TYPE_RAW because the value added for this field is the byte[] from Pwd, not a
            // string.
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_password, Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_user_token, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_drawer_direction, Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_occur_balance, Comm.T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            // Seven values for the seven fields above; a wrong count or order would put values
            // under the wrong field constants.
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.FundAccount);
            // Reading Pwd here runs the password conversion at packing time, so Password has to be
            // set before InitParams is called.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.DrawerDirection);
            packer.AddValue(this.OccurBalance);
        }
    }
}
