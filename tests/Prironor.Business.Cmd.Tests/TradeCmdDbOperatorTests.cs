using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CMDBridge;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Tests;
using Xunit;

namespace Prironor.Business.Cmd.Tests
{
    /// <summary>
    /// The command frame's store: commands kept in the local database and listed again.
    /// </summary>
    [Collection("ClientService")]
    public class TradeCmdDbOperatorTests
    {
        private const int Day = 20250102;

        /// <summary>
        /// The fixture opens the local store, with the WPF type names its queue needs.
        /// </summary>
        public TradeCmdDbOperatorTests(TradeServerFixture trade)
        {
        }

        [Fact]
        public unsafe void AListedCommandKeepsItsExtraParameterAfterTheRowsReadAreCollected()
        {
            var db = (CSDBOperator)Activator.CreateInstance(typeof(CMDService).Assembly.GetType("TradeCmdPersistence.TradeCmdDbOperator"), true);
            db.InitDate(Day);
            byte[] extra = Enumerable.Range(1, 64).Select(i => (byte)i).ToArray();
            var cmd = new TALBERIATradeCmd { CmdId = "D1", InitDate = Day, ExchangeType = "SHF", EntrustCode = "ag2512", EntrustAmount = 2 };
            fixed (byte* p = extra)
            {
                cmd.SetExtraParam(extra.Length, p);
            }
            Assert.Equal(0, db.AddTradeCmd("dbcmd01", "D1", cmd));

            var listed = new List<TALBERIATradeCmd>();
            Assert.Equal(0, db.QryTradeCmdList("dbcmd01", "", 10, listed));
            // The rows read are gone after a collection, and new arrays take their room.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            var filler = Enumerable.Range(0, 200000).Select(i => Enumerable.Repeat((byte)0xEE, 64).ToArray()).ToList();

            TALBERIATradeCmd read = Assert.Single(listed);
            byte[] bytes = new byte[read.ExtraParamLen];
            Marshal.Copy((IntPtr)read.ExtraParam, bytes, 0, bytes.Length);
            Assert.Equal(extra, bytes);
            GC.KeepAlive(filler);
        }
    }
}
