using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.Model;
using Xunit;

namespace Prironor.Plugin.Trade.Tests
{
    /// <summary>
    /// Copy trading: the position file (exchange, code, name, volume per line) read by SourceFile.
    /// </summary>
    public class AccountsTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), "trace_" + Guid.NewGuid().ToString("N") + ".txt");
        private readonly RspQryHQSnapshot futures;
        private readonly RspQryHQSnapshot rebar;
        private readonly List<string> changes = new List<string>();
        private readonly SourceFile source;
        private DateTime writeTime = new DateTime(2024, 6, 3, 9, 0, 0);

        /// <summary>
        /// The file is read on a task queue, which runs on the first known exchange clock.
        /// </summary>
        public AccountsTests()
        {
            var service = PublicDataService.GetInstance();
            lock (service)
            {
                if (service.ExchangeTimeInfoList.Count == 0)
                {
                    service.SetExchangeDiffTimeDict(new RspFutuExchangeTimeQry { FutuExchType = "F1", ExchangeTime = DateTime.Now, ServerTime = DateTime.Now });
                }
            }
            PublicDataService.GetInstance().SetMarket("CFF", new RspQryHQSnapshot { Code = "IF2406", ExchangeType = "CFF" });
            PublicDataService.GetInstance().SetMarket("SHF", new RspQryHQSnapshot { Code = "rb2410", ExchangeType = "SHF" });
            futures = PublicDataService.GetInstance().GetLastHQ("IF2406", "CFF");
            rebar = PublicDataService.GetInstance().GetLastHQ("rb2410", "SHF");
            Write("中金所,IF2406,沪深300,3", "SHFE,rb2410,螺纹钢,-2");
            source = new SourceFile(path);
            source.BaseVolumeChanged += (c, v) => changes.Add(c.Code + "=" + v);
            source.BaseVolumeRemoved += c => changes.Add(c.Code + " removed");
        }

        public void Dispose()
        {
            File.Delete(path);
        }

        private void Write(params string[] lines)
        {
            File.WriteAllLines(path, lines, Encoding.Default);
            File.SetLastWriteTime(path, writeTime);
            writeTime = writeTime.AddMinutes(1);
        }

        /// <summary>
        /// Every read, done or skipped, sets its status twice (reading, then finished).
        /// </summary>
        private void Read()
        {
            int statuses = 0;
            var done = new ManualResetEventSlim();
            source.PropertyChanged += (s, e) => { if (e.PropertyName == "ReadStatus" && ++statuses == 2) done.Set(); };
            source.StartReadCSV();
            Assert.True(done.Wait(5000));
        }

        private int Volume(RspQryHQSnapshot contract)
        {
            return source.PositionBases.Single(p => p.Contract == contract).BaseVolume;
        }

        [Fact]
        public void Each_contract_of_the_file_becomes_one_position_the_last_line_of_a_contract_winning()
        {
            Write("中金所,IF2406,沪深300,3", "SHFE,rb2410,螺纹钢,-2", "大商所,m9999,无行情,5", "中金所,IF2406,沪深300,4");
            Read();

            Assert.Equal(2, source.Count);
            Assert.Equal(4, Volume(futures));
            Assert.Equal(-2, Volume(rebar));
            Assert.Equal(new[] { "IF2406=4", "rb2410=-2" }, changes.OrderBy(c => c));
        }

        [Fact]
        public void A_reread_reports_changed_and_dropped_contracts_and_keeps_each_position()
        {
            Read();
            PositionBase before = source.GetBase(futures);
            changes.Clear();

            Write("中金所,IF2406,沪深300,5");
            Read();

            Assert.Equal(new[] { "IF2406=5", "rb2410 removed" }, changes);
            Assert.Same(before, source.PositionBases.Single());
            Assert.Equal(5, before.BaseVolume);
        }

        [Fact]
        public void A_line_without_a_volume_leaves_the_positions_read_before()
        {
            Read();
            changes.Clear();

            Write("中金所,IF2406,沪深300,", "SHFE,rb2410,螺纹钢,-2");
            Read();

            Assert.Empty(changes);
            Assert.Equal(3, Volume(futures));
            Assert.Equal(2, source.Count);
        }

        [Fact]
        public void A_file_whose_write_time_did_not_change_is_not_read_again()
        {
            Read();
            changes.Clear();

            File.WriteAllLines(path, new[] { "中金所,IF2406,沪深300,9" }, Encoding.Default);
            File.SetLastWriteTime(path, source.LastWriteTime);
            Read();

            Assert.Empty(changes);
            Assert.Equal(3, Volume(futures));
        }

        [Fact]
        public void Writing_a_volume_to_a_position_file_that_another_program_holds_gives_up_instead_of_hanging()
        {
            Write("中金所,IF2406,沪深300,3");

            using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Task write = Task.Run(() => source.ModifyPosition(futures, 7));

                Assert.True(((IAsyncResult)write).AsyncWaitHandle.WaitOne(10000));
                Assert.IsAssignableFrom<IOException>(write.Exception.InnerException);
            }
            Assert.EndsWith(",3", File.ReadAllLines(path, Encoding.Default).Single());
        }
    }
}
