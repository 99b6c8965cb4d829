using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prironor.Common.Config;
using Xunit;

namespace Prironor.CustomControls.Tests
{
    public class ColumnSettingsTests
    {
        [Fact]
        public void AGridsColumnLayoutAndSortAreSavedWithTheSettingsAndReadBack()
        {
            ConfigManager cfg = ConfigManager.GetInstance();
            string owner = "Tests.OrdersVm." + Guid.NewGuid().ToString("N");
            cfg.SettingDataGridConfig.DataGridInfos.Add(new DataGridInfo
            {
                OwnerClass = owner,
                SourceName = "Orders",
                SortColumn = "价格",
                SortDirection = 1,
                Columns = new List<ColumnInfo>
                {
                    new ColumnInfo { ColumnName = "代码", ColumnWidth = 80, DisplayIndex = 1, IsShow = true },
                    new ColumnInfo { ColumnName = "价格", ColumnWidth = 62.5, DisplayIndex = 0, IsShow = false },
                }
            });

            cfg.Save();
            var read = SettingDataGridConfig.Load(cfg.GetAppConfigsFilePath(SettingDataGridConfig.FileName));

            DataGridInfo info = read.DataGridInfos.Single(d => d.OwnerClass == owner && d.SourceName == "Orders");
            Assert.Equal("价格", info.SortColumn);
            Assert.Equal(1, info.SortDirection);
            ColumnInfo price = info.Columns.Single(c => c.ColumnName == "价格");
            Assert.Equal(62.5, price.ColumnWidth);
            Assert.Equal(0, price.DisplayIndex);
            Assert.False(price.IsShow);
            cfg.SettingDataGridConfig.DataGridInfos.RemoveAll(d => d.OwnerClass == owner);
            cfg.Save();
        }

        [Fact]
        public void AnUnreadableSettingsFileGivesNoRecords()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.WriteAllText(file, "<SettingDataGridConfig><DataGridInfos>");

            Assert.Empty(SettingDataGridConfig.Load(file).DataGridInfos);
            File.Delete(file);
        }
    }
}
