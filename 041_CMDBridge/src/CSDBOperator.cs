/*
 * Declares storage operations for trade commands and entrusts: a lookup and setup keyed by an int
 * date, a reset on restart, trade command insert, update and listing, and entrust insert and
 * listing. Every operation returns an int.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Common;
namespace CMDBridge
{
    public interface CSDBOperator
    {
        
        int GetLastCmdSequence(int initDate);
        int InitDate(int initDate);
        int RestartDataReset();
        //Insert
        int AddTradeCmd(string user, string cmdId, TALBERIATradeCmd csTradeCmd);
        //Update
        int UpdateTradeCmd(string user, string cmdId, TALBERIATradeCmd pTradeCmdParam, UpdateCmdAction UpdateType);
        /// <summary>
        /// Rows come back through the list the caller passes in, not through the int return value.
        /// </summary>
        int QryTradeCmdList(string user, string positionStr, int reqNum, List<TALBERIATradeCmd> tradeCmdList);
        
        int InsertEntrust(string user, string cmdId, TALBERIAEntrust csEntrust);
        int QueryLegEntrust(string user, string cmdId, string positionStr, int reqNum, List<TALBERIAEntrust> legEntrustList);
    }
}
