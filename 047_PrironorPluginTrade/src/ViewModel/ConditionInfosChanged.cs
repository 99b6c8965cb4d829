/*
 * Callback carrying one added and one removed ConditionInfo plus a refresh flag.
 */
using System;

using Prironor.DataModel.Common;

namespace Prironor.Plugin.Trade.ViewModel
{
    public delegate void ConditionInfosChanged(ConditionInfo add, ConditionInfo del, Boolean NeedReferesh);
}
