using System;
using System.Threading.Tasks;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 布局文件所属应用
    /// </summary>
    public static class XMLHelper
    {
        /// <summary>
        /// 最外层应用名称；为空时不是最外层，不保存用户设置
        /// </summary>
        public static string AppName { get; set; }
    }

    /// <summary>
    /// 表格列排序
    /// </summary>
    public class GridSort
    {
        public string ColumnName { get; set; }

        /// <summary>
        /// ListSortDirection 的数值
        /// </summary>
        public int Direction { get; set; }
    }

    /// <summary>
    /// 组件数据：保存用户的列排序
    /// </summary>
    public interface IComponentData
    {
        Task SaveUserSetColumnOfSort(string accountName, string appName, string parentGuid, GridSort gridSort);
    }

    /// <summary>
    /// 当前账户
    /// </summary>
    public class QuoteAccount
    {
        public string AccountName { get; set; }
    }

    public static partial class UserContext
    {
        /// <summary>
        /// 当前账户，默认为系统登录用户
        /// </summary>
        public static QuoteAccount Account { get; set; } = new QuoteAccount { AccountName = Environment.UserName };
    }
}
