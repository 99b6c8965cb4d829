/*
 * Base types for strategies and trade commands. Each holds a type tag, a declared length and a
 * byte payload in public fields. TradeCmdBase adds nothing of its own and is the command type the
 * trade handler interface passes around.
 */
using System;
using Google.Protobuf;
using Prironor.DataModel.TradeCmd;
using System.Runtime.CompilerServices;

namespace Prironor.Business.Cmd.Services
{
    /// <summary>
    /// 交易策略基类
    /// </summary>
    public class StrategyBase
    {
        /// <summary>
        /// 类型
        /// </summary>
        public string Type;
        /// <summary>
        /// 长度
        /// </summary>
        public uint Length;
        /// <summary>
        /// 内容
        /// </summary>
        public byte[] Content;

        [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetContent(byte[] pContent, uint len)
        {
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
            public byte[] GetContent()
        {
            // The stored array itself is returned, not a copy, so a caller that changes it also
            // changes Content.
            return Content;
        }
            
    }

    /// <summary>
    /// 交易指令基类
    /// </summary>
    public class TradeCmdBase : StrategyBase
    {
    }
}
