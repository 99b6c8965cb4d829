/*
 * Callback type that takes a list of business query responses and returns such a list.
 */
using System.Collections.Generic;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.TradeCmd.Model;

public delegate List<RspQryBusiness> OnGetBusinesses(List<RspQryBusiness> businesses);
