/*
 * Declares a storage contract for strategy commands and their orders. Each insert, update and
 * query takes the empty, sequentially laid out CSSTCmdDBField as its first argument, and separate
 * calls cover sequence numbers, serial IDs, the init date and a restart reset.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CLRStrategyFrame
{
    [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class CSSTCmdDBField
    {

    }

    public interface CSDBAdapter
    {
        int GetLastCmdSequence(int initDate);

        int GetLastCmdSerialID();

        int InitDate(int initDate);

        int RestartDataReset();

        int TradeCmdInsert(CSSTCmdDBField cmdDB, CSSTCmdField pCmd);

        int TradeCmdUpdate(CSSTCmdDBField cmdDB, CSSTCmdField pCmd);

        /// <summary>
        /// Query methods return only an int and take a caller-supplied list, typed to the record
        /// kind, next to reqNum.
        /// </summary>
        int QryTradeCmd(CSSTCmdDBField cmdDB, int reqNum, List<CSSTCmdField> tradeCmdList);

        int TradeCmdOrderInsert(CSSTCmdDBField cmdDB, CSSTCmdOrderField csEntrust);

        int QryTradeCmdOrder(CSSTCmdDBField cmdDB, int reqNum, List<CSSTCmdOrderField> legEntrustList);
    }
}
