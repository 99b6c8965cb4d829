/*
 * Wraps a native result set behind IBizResultSet, turning integer flags from the native side into
 * bools and wrapping each returned native tag item in a TagItem. The adapter holds nothing but the
 * native reference, so Next, BeginTour and GetPureTag all act on state kept inside that one native
 * object.
 */
using h5sdkCSharp;
using alnonex.h5.h5sdk;
using Alnonex.H5.SDK;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using TagItems;

namespace Internal.BizResults
{
	internal class BizResultSetAdapter : IBizResultSet
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BizResultSetAdapter(CH5IBizResultSet resultSet)
		{
			this.nativeResultSet = resultSet;
		}

		public bool IsEmpty
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Only an exact 1 counts as true here and in IsEOF and Next, whereas IsExist
				// accepts any nonzero value.
				return this.nativeResultSet.IsEmpty() == 1;
			}
		}

		public bool IsEOF
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.nativeResultSet.IsEOF() == 1;
			}
		}

		public int Lines
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.nativeResultSet.GetLines();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IHsCommTagItem GetItem(int i)
		{
			IHsCommTagItem result;
			CH5IHsCommTagItem value = this.nativeResultSet.GetItem(i);
			if (value != null)
			{
				result = new TagItem(value);
			}
			else
			{
				result = null;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Next()
		{
			return this.nativeResultSet.Next() == 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsExist(int nTag)
		{
			return this.nativeResultSet.IsExist(nTag) != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BeginTour()
		{
			this.nativeResultSet.BeginTour();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public unsafe IHsCommTagItem GetPureTag(out ushort gloop_index)
		{
			// Zeroed first so callers get 0 when no tag is returned; otherwise the native call
			// writes the index into the local num through its address and that value is copied
			// out.
			gloop_index = 0;
			ushort num = 0;
			IHsCommTagItem result;
			CH5IHsCommTagItem pureTag = this.nativeResultSet.GetPureTag(&num);
			if (pureTag != null)
			{
				gloop_index = num;
				result = new TagItem(pureTag);
			}
			else
			{
				result = null;
			}
			return result;
		}

		private CH5IBizResultSet nativeResultSet;
	}
}
