/*
 * Receives RspQryBusiness records, either as a whole list or one at a time.
 */
using System.Collections.Generic;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.Trade.Common
{
	internal interface IBusinessDataHandler
	{
		void ResetBusinessDatas(List<RspQryBusiness> businesses);

		void AddBusiness(RspQryBusiness business);
	}
}
