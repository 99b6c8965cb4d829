using System;
using System.IO;
using System.Linq;
using Prironor.Log;
using Xunit;

namespace Prironor.Log.Tests
{
    public class NLoggerTests
    {
        [Fact]
        public void WritesEachTypeToItsFileAndLeavesOutLevelsAboveTheMaximum()
        {
            NLogger.MaxLevel = LogLevel.LOGINFO;
            NLogger.LogBusiError("order refused", "EntrustMgr");
            NLogger.LogSysDebug("left out");
            NLogger.LogSysInfo("connected");
            NLog.LogManager.Flush();

            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs");
            string date = DateTime.Now.ToString("yyyy-MM-dd");
            string busi = File.ReadAllText(Path.Combine(dir, "LOGBUSINESS_" + date + ".log"));
            string sys = File.ReadAllText(Path.Combine(dir, "LOGSYSTEM_" + date + ".log"));
            Assert.Contains("ERROR", busi);
            Assert.Contains("order refused | EntrustMgr", busi);
            Assert.Contains("connected", sys);
            Assert.DoesNotContain("left out", sys);
        }
    }
}
