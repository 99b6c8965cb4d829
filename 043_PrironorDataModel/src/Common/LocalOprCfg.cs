/*
 * Serializable operator settings with an identifier, a secret key, a proxy flag and an observable
 * list of per-user settings.
 */
using System;
using System.Collections.ObjectModel;
namespace Prironor.DataModel.Common
{
	[Serializable]
	public class LocalOprCfg
	{
		public string LocalOpr { get; set; }

		public string SecretKey { get; set; }

		public bool IsProxy { get; set; }

		public ObservableCollection<LocalUserCfg> UserCfgs { get; set; }

		public LocalOprCfg()
		{
			// LocalOpr and UserCfgs start empty rather than null, while SecretKey stays null until
			// assigned.
			LocalOpr = string.Empty;
			UserCfgs = new ObservableCollection<LocalUserCfg>();
		}
	}
}
