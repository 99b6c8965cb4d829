/*
 * Builds the request for function 338510, which carries only a user ID and a password. InitParams
 * declares two string fields and then appends UserID and Password in that same order. RequestID
 * and OpStation are held on the object but are not packed.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request.Cmd
{
    public class Req338510 : IApiReq
    {
		/// <summary>
		/// 请求ID
		/// </summary>
		private int _RequestID;
		public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this._RequestID; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this._RequestID = value; }
        }

		/// <summary>
		/// 操作站点
		/// </summary>
		private string _OpStation;
		public string OpStation
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this._OpStation; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this._OpStation = value; }
        }

		/// <summary>
		/// 用户名
		/// </summary>
		private string _UserID;
		public string UserID
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this._UserID; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this._UserID = value; }
        }

		/// <summary>
		/// 交易密码
		/// </summary>
		private string _Password;
		public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this._Password; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this._Password = value; }
        }

        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return 338510; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
			// The fields are declared in the same order the values are appended below, user_id
			// then password, so a change to one sequence needs the same change to the other.
			packer.AddField("user_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("password", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddValue(this.UserID);
			packer.AddValue(this.Password);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
        public Req338510()
        {
        }
    }
}
