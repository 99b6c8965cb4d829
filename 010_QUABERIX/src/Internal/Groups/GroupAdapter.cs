/*
 * Wraps a native repeating group and creates a Record wrapper for each record it returns. The
 * owning message is shared with every record so that the group and its records can report failures
 * in that message's context.
 */
using h5sdkCSharp;
using alnonex.h5.h5sdk;
using Alnonex.H5.SDK;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using Records;
namespace Internal.Groups
{
	internal class GroupAdapter : IGroup, IDisposable
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal GroupAdapter(CH5IGroup group, HsCommMessage message)
		{
			this.nativeGroup = group;
			this.message = message;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			// Disposes only the native group; the shared message is left to its owner.
			this.nativeGroup.Dispose();
		}

		public int RecordCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.nativeGroup.GetRecordCount();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete("建议使用RecordCount属性获得重复组内记录个数")]
		public int GetRecordCount()
		{
			return this.nativeGroup.GetRecordCount();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IRecord GetRecord(int i)
		{
			IRecord result;
			// Returns null rather than throwing when the native call yields no record.
			CH5IRecord record = this.nativeGroup.GetRecord(i);
			if (record != null)
			{
				result = new Record(record, this.message);
			}
			else
			{
				result = null;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IRecord AddRecord()
		{
			IRecord result;
			CH5IRecord cH5IRecord = this.nativeGroup.AddRecord();
			if (cH5IRecord != null)
			{
				result = new Record(cH5IRecord, this.message);
			}
			else
			{
				result = null;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddRecords(int recordCount)
		{
			int num = this.nativeGroup.AddRecords(recordCount);
			// A nonzero native result is treated as an error code. It is thrown together with the
			// message's last error text, business id and function id, with the group id passed as
			// 0.
			if (num != 0)
			{
				throw new H5MessageException(num, this.message.GetLastErrInfo(), this.message.BizID, this.message.FunctionID, 0u);
			}
		}

		private CH5IGroup nativeGroup;

		private HsCommMessage message;
	}
}
