using System;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 列表显示项
    /// </summary>
    public class ListDisplayItem
    {
        /// <summary>
        /// 字符键
        /// </summary>
        public char CharKey { get; set; }

        /// <summary>
        /// 显示文本
        /// </summary>
        public String StringValue { get; set; }
    }
}
