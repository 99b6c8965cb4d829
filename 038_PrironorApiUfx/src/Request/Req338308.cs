/*
 * Builds request 338308, which packs only four fields into an IT2Packer: OpBranchNo, OpEntrustWay,
 * OpStation and BranchNo. Their string-table indexes and types are the same as those of the
 * matching four fields in Req338307.
 */
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
	public class Req338308 : IApiReq
	{
		private int requestId;
		public int RequestID
		{
			get
			{
				return requestId;
			}
			set
			{
				requestId = value;
			}
		}

		private int opBranchNo;
		public int OpBranchNo
		{
			get
			{
				return opBranchNo;
			}
			set
			{
				opBranchNo = value;
			}
		}

		private char opEntrustWay;
		public char OpEntrustWay
		{
			get
			{
				return opEntrustWay;
			}
			set
			{
				opEntrustWay = value;
			}
		}

		private string opStation;
		public string OpStation
		{
			get
			{
				return opStation;
			}
			set
			{
				opStation = value;
			}
		}

		private int branchNo;
		public int BranchNo
		{
			get
			{
				return branchNo;
			}
			set
			{
				branchNo = value;
			}
		}

		/// <summary>
		/// Calls Protection.Runtime.Initialize on every construction, as Req338307 does.
		/// </summary>
		public Req338308()
		{
			Protection.Runtime.Initialize();
		}

		public int FunctionID
		{
			get
			{
				return 338308;
			}
		}

		/// <summary>
		/// Declares int, char, string and int, then adds the values in that order. The t2 argument
		/// is not read, and RequestID is not packed.
		/// </summary>
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			packer.AddField(Protection.StringTable.Get(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(Protection.StringTable.Get(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(Protection.StringTable.Get(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(Protection.StringTable.Get(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
		}
	}
}
