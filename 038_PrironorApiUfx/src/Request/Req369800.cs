/*
 * Describes one request with function number 369800. The caller sets the public properties first.
 * InitParams then writes a schema of nine typed fields into the given packer, followed by one
 * value per field in the same order. The password is not packed as text: Pwd derives an encoded
 * byte array from Password when the values are added.
 */
namespace Prironor.Api.Ufx.Request
{
	
	
	public class Req369800 : Prironor.Api.Ufx.T2Conn.IApiReq
	{
		public int RequestID { get; set; }
		
		public int OpBranchNo { get; set; }
		
		public char OpEntrustWay { get; set; }
		
		public string OpStation { get; set; }
		
		public int BranchNo { get; set; }
		
		public string OperatorNo { get; set; }
		
		public string Password { get; set; }
		
		public char PasswordType { get; set; }
		
		public string UserToken { get; set; }
		
		/// <summary>
		/// Recomputed on every read from the current Password, so a change made before InitParams
		/// is picked up. It fills the RAW field.
		/// </summary>
		public byte[] Pwd
		{
			get
			{
				return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password));
			}
		}
		
		public Req369800()
		{
		}
		
		public int FunctionID
		{
			get
			{
				return 369800;
			}
		}
		
		public void InitParams(Prironor.Api.Ufx.Comm.IT2Packer packer, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
		{
			// Each AddField pairs by position with an AddValue below, so changing the order on one
			// side alone mismatches the types.
			packer.AddField(23780, Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(18858, Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(25810, Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(11078, Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(906, Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(2080, Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(23838, Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField(23808, Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(8502, Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(RequestID);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(OperatorNo);
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
		}
	}
}
