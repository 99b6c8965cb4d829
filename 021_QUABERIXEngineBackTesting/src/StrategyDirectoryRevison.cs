/*
 * Revision record for a strategy folder: it holds the folder's id and name, its parent folder's id
 * and a read-only flag. The parameterless constructor stamps it with the current local time.
 */
using LiteDB;
using System;

namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// 策略文件夹变更
    /// </summary>
    public class StrategyDirectoryRevison:AbstractRevison,IStrategyDirectory
    {
        public StrategyDirectoryRevison() : base(DateTime.Now)
        {
        }

        public StrategyDirectoryRevison(DateTime time) : base(time)
        {
        }

        public string ParentDirectoryId { get; set; }


        public string DirectoryId { get; set; }

        public string DirectoryName { get; set; }

        /// <summary>
        /// 是否只读
        /// </summary>
        public bool Readonly { get; set; }
    }
}
