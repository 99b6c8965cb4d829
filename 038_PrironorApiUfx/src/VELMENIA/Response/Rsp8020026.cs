/*
 * Fills one settings row from an IT2UnPacker: Parser reads seven columns by name in a fixed
 * sequence, four as single characters and three as strings, and writes each into its own property.
 * Parser does not touch RequestID, ErrorNo or ErrorInfo. Every accessor carries NoInlining, so the
 * JIT inlines none of them.
 */
using System.Runtime.CompilerServices;

using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 交易所类型设置
    /// </summary>
    public class Rsp8020026 : IApiRsp
    {
        #region IApiRsp 成员

        public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public int ErrorNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string ErrorInfo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ExchangeType = unPacker.GetStr("exchange_type", "");

            FutucodeType = unPacker.GetStr("futucode_type", "");

            // Flag columns go through GetChar with a space as the second argument, so these
            // properties are char rather than string; switching a column to GetStr means changing
            // its property type as well.
            EnableFlag = unPacker.GetChar("enable_flag", ' ');

            SpecialFutucodeFlag = unPacker.GetChar("special_futucode_flag", ' ');

            MoneyType = unPacker.GetStr("money_type", "");

            FutuProductType = unPacker.GetChar("futu_product_type", ' ');

            EntradeFlag = unPacker.GetChar("entrade_flag", ' ');
        }

        public string ExchangeType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string FutucodeType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// EnableFlag, SpecialFutucodeFlag, FutuProductType and EntradeFlag hold the char default
        /// '\0' until Parser assigns them.
        /// </summary>
        public char EnableFlag { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public char SpecialFutucodeFlag { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string MoneyType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public char FutuProductType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public char EntradeFlag { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
