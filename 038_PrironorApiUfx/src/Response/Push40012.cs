/*
 * Parses a pushed message made of a few header fields plus an optional nested record set, and
 * turns each nested row into a UfxClob kept in the public clobs list. The constructor creates the
 * list so Parser can append to it at once. Parser reads the header from the outer unpacker. Only
 * when a data handler is supplied does it pull a raw byte field, open it as a second unpacker
 * through that handler, walk it row by row, and then hand it back to the handler.
 */
using System.Collections.Generic;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	public class Push40012 : IApiRsp
	{
		private string topicName;

		private int issueType;

		private string operatorNo;

		private int batchNo;

		private string combiNo;

		private int errorNo;

		private string errorInfo;

		private int requestID;

		/// <summary>
		/// Filled only by Parser and never cleared there, so parsing twice into one instance
		/// appends the second batch after the first; for example, 2 rows and then 3 rows leave 5
		/// entries.
		/// </summary>
		public List<UfxClob> clobs;

		public string TopicName
		{
			get
			{
				return topicName;
			}
			set
			{
				topicName = value;
			}
		}

		public int IssueType
		{
			get
			{
				return issueType;
			}
			set
			{
				issueType = value;
			}
		}

		public string OperatorNo
		{
			get
			{
				return operatorNo;
			}
			set
			{
				operatorNo = value;
			}
		}

		public int BatchNo
		{
			get
			{
				return batchNo;
			}
			set
			{
				batchNo = value;
			}
		}

		public string CombiNo
		{
			get
			{
				return combiNo;
			}
			set
			{
				combiNo = value;
			}
		}

		public int ErrorNo
		{
			get
			{
				return errorNo;
			}
			set
			{
				errorNo = value;
			}
		}

		public string ErrorInfo
		{
			get
			{
				return errorInfo;
			}
			set
			{
				errorInfo = value;
			}
		}

		public int RequestID
		{
			get
			{
				return requestID;
			}
			set
			{
				requestID = value;
			}
		}

		public Push40012()
		{
			clobs = new List<UfxClob>();
		}

		/// <summary>
		/// Without t2 only the five header fields are set and clobs is left unchanged, because the
		/// nested bytes can only be opened through the handler.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			TopicName = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2008), "");
			IssueType = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2032), 0);
			OperatorNo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), "");
			BatchNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1492), 0);
			CombiNo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2320), "");
			if (t2 != null)
			{
				byte[] raw = unPacker.GetRaw(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3850), null);
				// A missing field returns the null default and an empty one has zero length; both
				// skip the nested read, so clobs gets no entries.
				if (raw != null && raw.Length != 0)
				{
					IT2UnPacker iT2UnPacker = t2.GetT2UnPacker(raw);
					// Rows are read in order until IsEOF; a raw block holding three rows adds
					// three UfxClob items in that same sequence.
					while (iT2UnPacker != null && !iT2UnPacker.IsEOF)
					{
						UfxClob ufxClob = new UfxClob();
						ufxClob.OperatorNo = iT2UnPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), "");
						ufxClob.TradeUnit = iT2UnPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2106), "");
						ufxClob.PtinvestAccount = iT2UnPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3198), "");
						// Inside rows, ProdAccount and CombiNo are read as integers with default
						// 0, while the header reads its CombiNo as a string.
						ufxClob.ProdAccount = iT2UnPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2458), 0);
						ufxClob.BatchNo = iT2UnPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1492), 0);
						ufxClob.CombiNo = iT2UnPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2320), 0);
						ufxClob.ExchangeType = iT2UnPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1004), "");
						ufxClob.StockCodeReset = iT2UnPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3888), "");
						ufxClob.StockName = iT2UnPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1682), "");
						// A missing side field yields a space character rather than an empty
						// value.
						ufxClob.EntrustBs = iT2UnPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1206), ' ');
						ufxClob.TargetAmount = iT2UnPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3924), 0);
						ufxClob.EntrustAmount = iT2UnPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1460), 0);
						ufxClob.ShortAmount = iT2UnPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3954), 0);
						ufxClob.FrozenAmount = iT2UnPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3982), 0);
						ufxClob.BusinessAmount = iT2UnPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1312), 0);
						ufxClob.BusinessBalance = iT2UnPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1646), 0.0);
						ufxClob.CostPrice = iT2UnPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(4012), 0.0);
						clobs.Add(ufxClob);
						// Advancing here is what lets the loop reach IsEOF; without it the same
						// row would be rebuilt forever.
						iT2UnPacker.Next();
					}
					// The nested unpacker came from t2, so it is returned to t2 after the loop;
					// the outer unPacker is not released here.
					t2.ReleaseT2UnPacker(iT2UnPacker);
				}
			}
		}
	}
}
