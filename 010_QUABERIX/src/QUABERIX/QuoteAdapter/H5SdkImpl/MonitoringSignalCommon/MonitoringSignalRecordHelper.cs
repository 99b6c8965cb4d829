/*
 * Extension method that reads one SDK record into a MonitoringSignal by fetching numbered items
 * and taking element 0 of each. It covers the product, market and name strings, price, change, the
 * stare field, value and user data, direction, and time.
 */
using System;
using System.Text;
using Alnonex.H5.SDK;
using QUABERIX.Common.Models;

namespace QUABERIX.QuoteAdapter.H5SdkImpl.MonitoringSignalCommon
{
    public static class MonitoringSignalRecordHelper
    {

        public static MonitoringSignal ParseMonitoringSignal(this IRecord record)
        {
            MonitoringSignal m = new MonitoringSignal{
                ProdCode = record.GetItem(48).GetString(0),
                MarketCode = record.GetItem(167).GetString(0),
                ProdName = record.GetItem(55).GetString(0),
                LastPrice = Convert.ToDecimal(record.GetItem(31).GetInt64(0)),
                ChangePct = Convert.ToDecimal((int)record.GetItem(20038).GetInt32(0)),
                StareField = (int)record.GetItem(55187).GetInt32(0),

                StareValue = (long)record.GetItem(55189).GetInt64(0),

                StareUserData = record.GetItem(55190).GetString(0),
                Direction = (StareDirection)record.GetItem(55188).GetInt16(0),
                Time = (int)record.GetItem(10178).GetInt32(0),
               
            };

            return m;
        }
    }
}
