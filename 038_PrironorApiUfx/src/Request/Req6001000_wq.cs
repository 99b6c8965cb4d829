/*
 * Builds the request for function number 6001000. InitParams declares eight typed fields on the
 * packer, then appends the values in matching order, ending with the encoded password bytes. The
 * caller sets the properties beforehand, and the packer reads them only when InitParams runs.
 */
namespace Prironor.Api.Ufx.Request
{
	
	
	public class Req6001000_wq : Prironor.Api.Ufx.T2Conn.IApiReq
	{
		public int RequestID { get; set; }
		
		public int OpBranchNo { get; set; }
		
		public char OpEntrustWay { get; set; }
		
		public string OpStation { get; set; }
		
		public int BranchNo { get; set; }
		
		public char InputContent { get; set; }
		
		public char PasswordType { get; set; }
		
		public string AuthKey { get; set; }
		
		public string AuthBindStation { get; set; }
		
		public char AuthProductType { get; set; }
		
		public string SystemName { get; set; }
		
		public string ContentType { get; set; }
		
		public string AssetProp { get; set; }
		
		public string AccountContent { get; set; }
		
		public string Password { get; set; }
		
		public string ServerKey { get; set; }
		
		/// <summary>
		/// Derived on each read by converting Password to bytes and encoding them, so it reflects
		/// whatever Password holds when InitParams runs.
		/// </summary>
		public byte[] Pwd
		{
			get
			{
				return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password));
			}
		}
		
		public Req6001000_wq()
		{
		}
		
		public int FunctionID
		{
			get
			{
				return 6001000;
			}
		}
		
		public void InitParams(Prironor.Api.Ufx.Comm.IT2Packer packer, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
		{
			// The layout differs from Req369800: a string, not an integer, follows the entrust-way
			// char, and the raw field comes last. The AddValue sequence below follows this layout,
			// not the other class's.
			packer.AddField(23780, Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(18858, Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(11078, Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(906, Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(24960, Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(2080, Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(23808, Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(25834, Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(InputContent);
			packer.AddValue(AccountContent);
			packer.AddValue(PasswordType);
			packer.AddValue(Pwd);
		}
	}
}
