/*
 * Serializable settings for one account, holding its credentials, server key, main-account flag
 * and entrust ratio.
 */
using System;
namespace Prironor.DataModel.Common
{
	[Serializable]
	public class LocalUserCfg
	{
		public string Account { get; set; }

		public string Password { get; set; }

		public string ServerKey { get; set; }

		public bool IsMainAccount { get; set; }

		public double EntrustRatio { get; set; }
	}
}
