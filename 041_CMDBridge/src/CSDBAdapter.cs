/*
 * Declares the storage contract for trade commands and their orders: sequence and serial lookups,
 * date setup, restart reset, writes and queries, with query results passed back through
 * caller-supplied lists.
 */
using System.Collections.Generic;


namespace CMDBridge
{
    public interface CSDBAdapter
    {
        int GetLastCmdSequence(int initDate);

        int GetLastCmdSerialID();

        int InitDate(int initDate);

        int RestartDataReset();

        int TradeCmdInsert(CSSTCmdDBField cmdDB, CSSTCmdField pCmd);

        int TradeCmdUpdate(CSSTCmdDBField cmdDB, CSSTCmdField pCmd);

        /// <summary>
        /// Results go into the list the caller passes in; the int return is not a list.
        /// </summary>
        int QryTradeCmd(CSSTCmdDBField cmdDB, int reqNum, List<CSSTCmdField> tradeCmdList);

        int TradeCmdOrderInsert(CSSTCmdDBField cmdDB, CSSTCmdOrderField csEntrust);

        int QryTradeCmdOrder(CSSTCmdDBField cmdDB, int reqNum, List<CSSTCmdOrderField> legEntrustList);
    }
}
