/*
 * Gathers the login request fields into settable properties, each stored as given without
 * validation. Two members go beyond plain storage: the constructor gives ServerKey an empty string
 * instead of null, and ServerMapKey is a read-only view that returns the current AccountContent.
 * Setting AccountContent therefore also changes ServerMapKey. All other fields keep their language
 * defaults until assigned.
 */
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Request
{
	/// <summary>
	/// Every accessor is marked NoInlining, so each get and set stays a separate method call.
	/// </summary>
	public class ReqLoginField
	{
		/// <summary>
		/// ServerKey of the default server (e.g. the command server used after a single login)
		/// </summary>
		public const string DEF_USER = "default";

		private int requestId;

		private char opEntrustWay;

		private char inputContent;

		private char passwordType;

		private string authKey;

		private string authBindStation;

		private char authProductType;

		private string contentType;

		private string assetProp;

		private string brokerId;

		private string accountContent;

		/// <summary>
		/// Password is kept as an ordinary string and is returned unchanged by its getter, since
		/// this class applies no transformation to it.
		/// </summary>
		private string password;

		/// <summary>
		/// Starts as string.Empty through the constructor, so code that compares it with DEF_USER
		/// or tests its length does not meet null on a fresh instance.
		/// </summary>
		private string serverKey;

		/// <summary>
		/// SessionID and RequestID default to 0, and the char fields default to '\0', until they
		/// are assigned.
		/// </summary>
		private int sessionId;

		private string appVersion;

		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.requestId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.requestId = value;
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

		public char InputContent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.inputContent;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.inputContent = value;
			}
		}

		public char PasswordType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.passwordType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.passwordType = value;
			}
		}

		public string AuthKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.authKey;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.authKey = value;
			}
		}

		public string AuthBindStation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.authBindStation;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.authBindStation = value;
			}
		}

		public char AuthProductType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.authProductType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.authProductType = value;
			}
		}

		public string ContentType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.contentType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.contentType = value;
			}
		}

		public string AssetProp
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.assetProp;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.assetProp = value;
			}
		}

		/// <summary>
		/// Has no field of its own and is computed on every read. It is null until AccountContent
		/// is set, and it follows later changes: setting AccountContent to "A1" and then "B2" makes
		/// ServerMapKey return "B2".
		/// </summary>
		public string ServerMapKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return AccountContent;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReqLoginField()
		{
			// Goes through the property setter. The other string fields, such as AccountContent
			// and therefore ServerMapKey, are still null at this point.
			ServerKey = string.Empty;
		}

		public string BrokerID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.brokerId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.brokerId = value;
			}
		}

		public string AccountContent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.accountContent;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.accountContent = value;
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

		public string ServerKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.serverKey;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.serverKey = value;
			}
		}

		public int SessionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.sessionId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.sessionId = value;
			}
		}

		public string AppVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.appVersion;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.appVersion = value;
			}
		}
	}
}
