/*
 * Holds integer constants for building and reading messages: two protocol numbers, a business
 * type, a request marker, and numeric tag identifiers for fields such as login type, access token,
 * head error number, stocks and session id.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using System.Security.Permissions;
using System.Security;

namespace alnonex.h5.h5sdk
{
	public class H5SDKStaticData
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public H5SDKStaticData()
		{
		}

		public const int H5PROTO_LOGIN = 1001;

		public const int H5PROTO_REALTIME_TMP = 3901;

		public const int BIZ_H5PROTO = 3;

		public const int REQUEST = 0;

		public const int H5PROTO_TAG_LOGIN_TYPE = 4;

		public const int H5PROTO_TAG_ACCESS_TOKEN = 125;

		public const int H5PROTO_TAG_HEAD_ERROR_NO = 9;

		public const int H5SDK_TAG_STOCKS = 20030;

		public const int H5PROTO_TAG_SECURITY_ID = 36;

		public const int H5SDK_TAG_TYPE_CODE = 167;

		public const int H5PROTO_TAG_NB_STOCK = 35;

		public const int H5PROTO_TAG_SESSION_ID = 8;
	}
}
