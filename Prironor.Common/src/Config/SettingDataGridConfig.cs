using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Prironor.Common.Config
{
    /// <summary>
    /// 数据格列设置: the column layout and sort of every settings grid, one record per owner class
    /// and items source.
    /// </summary>
    public class SettingDataGridConfig
    {
        public const string FileName = "SettingDataGridConfig";

        public List<DataGridInfo> DataGridInfos { get; set; } = new List<DataGridInfo>();

        /// <summary>
        /// Reads the records kept in the file; a missing or unreadable file gives none.
        /// </summary>
        public static SettingDataGridConfig Load(string file)
        {
            if (File.Exists(file))
            {
                try
                {
                    using (var stream = File.OpenRead(file))
                    {
                        var config = (SettingDataGridConfig)new XmlSerializer(typeof(SettingDataGridConfig)).Deserialize(stream);
                        if (config.DataGridInfos == null)
                        {
                            config.DataGridInfos = new List<DataGridInfo>();
                        }
                        return config;
                    }
                }
                catch (System.InvalidOperationException)
                {
                    // An unreadable file is replaced on the next save.
                }
            }
            return new SettingDataGridConfig();
        }

        public void Save(string file)
        {
            using (var stream = File.Create(file))
            {
                new XmlSerializer(typeof(SettingDataGridConfig)).Serialize(stream, this);
            }
        }
    }

    /// <summary>
    /// 数据格设置: columns and sort of one grid.
    /// </summary>
    public class DataGridInfo
    {
        /// <summary>
        /// Type name of the grid's DataContext (or the source name when it has none).
        /// </summary>
        public string OwnerClass { get; set; }

        /// <summary>
        /// Path of the ItemsSource binding (or the grid's name when it has none).
        /// </summary>
        public string SourceName { get; set; }

        public List<ColumnInfo> Columns { get; set; }

        /// <summary>
        /// Header of the sorted column.
        /// </summary>
        public string SortColumn { get; set; }

        /// <summary>
        /// ListSortDirection value of the sort, -1 for none.
        /// </summary>
        public int SortDirection { get; set; } = -1;
    }

    /// <summary>
    /// 列设置
    /// </summary>
    public class ColumnInfo
    {
        /// <summary>
        /// Column header text.
        /// </summary>
        public string ColumnName { get; set; }

        public double ColumnWidth { get; set; }

        public int DisplayIndex { get; set; }

        public bool IsShow { get; set; }
    }
}
