using System.IO;
using System.Linq;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Xunit;

namespace Prironor.Common.Tests
{
    public class ConfigManagerTests
    {
        [Fact]
        public void ReadsTheShippedServerListAndTradingTimes()
        {
            ConfigManager cfg = ConfigManager.GetInstance();

            ServerConfig futu = cfg.ServerXmlConfig.TradeServer.First(s => s.ServerKey == "futu");
            Assert.Equal("127.0.0.1:9003", futu.IP);
            Assert.Equal(SystemType.SysVelmeNia, futu.GetSystemType());
            Assert.Contains(cfg.ServerXmlConfig.QuoteServer, s => s.ServerKey == futu.QuoteKey);
            Assert.Contains(cfg.ServerXmlConfig.CmdServer, s => s.ServerKey == ReqLoginField.DEF_USER);
            Assert.Equal("all", cfg.ServerXmlConfig.LocalCmd.Version);
            Assert.Contains(cfg.TradingTimeConfig.TradingTimeConfigInfos, t => t.BeginTime == 90000 && t.EndTime == 101500);
        }

        [Fact]
        public void BusinessSettingsReadWhatParsesAndSaveKeepsTheRestOfTheFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.WriteAllText(file, "<root><Flag IsCombin=\"true\" /><Biz NewOrderPrompt=\"False\" TradeAtOnceTick=\"abc\" AutoKpTypeInHold=\"Current\" /></root>");
            var biz = new BizConfig();

            biz.Load(file, "Biz");
            biz.CancelOrderPrompt = false;
            biz.Save(file, "Biz");

            Assert.False(biz.NewOrderPrompt);
            Assert.Equal(0, biz.TradeAtOnceTick);
            Assert.Equal(AutoKpTypeInHold.Current, biz.AutoKpTypeInHold);
            string saved = File.ReadAllText(file);
            Assert.Contains("IsCombin=\"true\"", saved);
            Assert.Contains("CancelOrderPrompt=\"False\"", saved);
            File.Delete(file);
        }

        [Fact]
        public void AMissingServerFileGivesEmptyLists()
        {
            ServerXmlConfig cfg = ServerXmlConfig.Load("no-such-dir/Server.xml");

            Assert.Empty(cfg.TradeServer);
            Assert.Empty(cfg.CmdServer);
        }
    }
}
