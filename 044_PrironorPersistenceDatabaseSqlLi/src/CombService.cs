/*
 * Saves and loads trade combinations in SQLite: one COMB row per combination, its buy legs in LEG,
 * its sale legs in LEGSALES, and its links to other combinations in COMBRELATRATION. Each public
 * method gets its connection from SqlService, keyed by the calling thread's managed id, and does
 * nothing when no connection exists. Saving goes through AddComboArbitrage, which checks COMBID
 * and then either inserts, or deletes everything for that id and inserts again.
 * SelectComboArbitrage loads an account's combinations in separate passes for scalars, legs and
 * links, follows links through getCombInfoByCombId, and finally hands every combination to the
 * service set by InitComb, so InitComb must run first.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Data;
using Prironor.Log;
using System.Data.SQLite;
using System.Threading;
using Prironor.DataModel.Common;
using Prironor.Persistence.Database;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// Holds no per-call state: the only fields are the shared instance and the service used at the
    /// end of SelectComboArbitrage.
    /// </summary>
    public class CombService
    {
        /// <summary>
        /// Created on the first call to GetLinqToSqlInstance and returned by every later call.
        /// </summary>
        private static CombService _instance;

        /// <summary>
        /// Set by InitComb and read only in SelectComboArbitrage, which calls it once for each
        /// combination it loads.
        /// </summary>
        private DataModel.Interface.IProtfTradDataService _service;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static CombService GetLinqToSqlInstance()
        {
            // The instance is created lazily, so the first caller creates it and every later
            // caller gets that same object.
            if (_instance == null)
                _instance = new CombService();

            return _instance;
        }



        /// <summary>
        /// 保存当前交易员的赋值
        /// </summary>
        /// <param name="service"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitComb(DataModel.Interface.IProtfTradDataService service)
        {
            // Replaces any earlier service; later loads report to whichever service was set last.
            _service = service;
        }



        /// <summary>
        /// 增加一条记录
        /// </summary>
        /// <param name="account"></param>
        /// <param name="comb"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddComboArbitrage(string account, DataModel.Common.CombInfo comb)
        {
            // A missing account, combination or id ends the call with nothing written and nothing
            // logged.
            if (string.IsNullOrEmpty(account) || comb == null || string.IsNullOrEmpty(comb.CombId))
                return;

            // The connection key is the thread id as text, for example thread 7 gives "7", so the
            // same call from another thread uses that thread's connection or none.
            string accountKey = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(accountKey);

            // With no connection for this thread the save is skipped silently.
            if (conn == null)
                return;

            bool bExist = false;

            SQLiteCommand command = new SQLiteCommand(conn);
            // Existence is decided by COMBID alone, so a combination with the same id stored under
            // another account counts as existing and is replaced with this account.
            command.CommandText = @"SELECT * FROM COMB WHERE COMBID = @combid";
            command.Parameters.AddWithValue("@combid", comb.CombId);
            var reader = command.ExecuteReader();
            if (reader.Read())
                bExist = true;
            // The reader is closed before the chosen branch runs its own commands on the same
            // connection.
            reader.Close();

            // An existing id goes through UpdateComboArbitrage, which deletes the rows and calls
            // back into this method; that second call finds no row and inserts, so every save ends
            // as a fresh insert.
            if(bExist)
                UpdateComboArbitrage(account, comb);
            else
                AddComboArbitrageNew(account, comb);
        }


        /// <summary>
        /// 增加组合关系
        /// </summary>
        /// <param name="comb"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddComboArbitrageNew(string account, DataModel.Common.CombInfo combInfo)
        {
            // Repeats the guard of AddComboArbitrage so a direct call with bad input also writes
            // nothing.
            if (combInfo == null || string.IsNullOrEmpty(account) || string.IsNullOrEmpty(combInfo.CombId))
                return;

            // Looks up the thread's connection again rather than taking it from the caller.
            string accountKey = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(accountKey);

            if (conn == null)
                return;

            SQLiteCommand command = new SQLiteCommand(conn);
            command.CommandText = @"SELECT * FROM COMB WHERE COMBID = @combid";
            command.Parameters.AddWithValue("@combid", combInfo.CombId);
            var reader = command.ExecuteReader();
            // Inserts only when no COMB row has this id; otherwise the else branch logs a warning
            // and writes nothing.
            if (!reader.Read())
            {
                // The reader must be closed before the same command object is reused for the
                // inserts.
                reader.Close();
                // Writes the combination's scalar fields only; links to other combinations are not
                // written here, so a saved combination has no COMBRELATRATION rows from this
                // method.
                command.CommandText = @"INSERT INTO COMB (ACCOUNT, COMBID, BASISTYPECODE, BUYMONEY, CHANGEFLAG, COMBNAME, ISBUYPROIORITY, ISSALEPROIORITY, OPRTYPE, PRODUCTACCOUNT, SALEMONEY, TOTALMONEY, PRODUCTNAME, OPENBASIS, CLOSEBASIS,PXTYPE,AUTOLIMIT,AUTODRAWLTIME,AUTODRAW,PRIORITYWAY,ALLOWSLIPPAGE,STOPLOSS,NOBUYCLOSECURRPOS,NOSALECLOSECURRPOS,TRIGGERTYPE,TICKOVERLIMIT)
VALUES (@ACCOUNT, @COMBID, @basistypecode, @buymoney, @changeflag, @combname, @isbuyproiority, @issaleproiority, @oprtype, @productaccount, @salemoney, @totalmoney, @productname, @openbasis, @closebasis,@pxType,@autoLimit,@autoDrawlTime,@autoDraw,@proiorityWay,@allowSlippage,@stoploss,@noBuyCloseCurrPos,@noSaleCloseCurrPos,@triggerType,@tickOverLimit)";
                command.Parameters.AddWithValue("@ACCOUNT", account);
                command.Parameters.AddWithValue("@COMBID", combInfo.CombId);
                command.Parameters.AddWithValue("@basistypecode", combInfo.BasisTypeCode);
                command.Parameters.AddWithValue("@buymoney", combInfo.BuyMoney);
                command.Parameters.AddWithValue("@changeflag", combInfo.ChangeFlag);
                command.Parameters.AddWithValue("@combname", combInfo.CombName);
                command.Parameters.AddWithValue("@isbuyproiority", combInfo.IsBuyProiority);
                command.Parameters.AddWithValue("@issaleproiority", combInfo.IsSaleProiority);
                command.Parameters.AddWithValue("@oprtype", combInfo.OprType);
                command.Parameters.AddWithValue("@productaccount", combInfo.ProductAccount);
                command.Parameters.AddWithValue("@salemoney", combInfo.SaleMoney);
                command.Parameters.AddWithValue("@totalmoney", combInfo.TotalMoney);
                command.Parameters.AddWithValue("@productname", combInfo.ProductName);
                command.Parameters.AddWithValue("@openbasis", combInfo.OpenBasis);
                command.Parameters.AddWithValue("@closebasis", combInfo.CloseBasis);
                command.Parameters.AddWithValue("@pxType", combInfo.PxType);
                command.Parameters.AddWithValue("@autoLimit", combInfo.AutoLimit);
                command.Parameters.AddWithValue("@autoDrawlTime", combInfo.AutoDrawlTime);
                command.Parameters.AddWithValue("@autoDraw", combInfo.AutoDraw);
                command.Parameters.AddWithValue("@proiorityWay", combInfo.PriorityWay);
                command.Parameters.AddWithValue("@allowSlippage", combInfo.AllowSlippage);
                command.Parameters.AddWithValue("@stoploss", combInfo.Stoploss);
                command.Parameters.AddWithValue("@noBuyCloseCurrPos", combInfo.NoBuyCloseCurrPos);
                command.Parameters.AddWithValue("@noSaleCloseCurrPos", combInfo.NoSaleCloseCurrPos);
                command.Parameters.AddWithValue("@triggerType", combInfo.TriggerType);
                command.Parameters.AddWithValue("@tickOverLimit", combInfo.TickOverLimit);
                // The leg inserts below run only after the COMB row is written.
                command.ExecuteNonQuery();

                // Each buy leg becomes one LEG row tagged with the combination's id; an empty
                // BuyDict writes no legs, and BuyDict and SaleDict must not be null for Values to
                // be read.
                List<CodeWeight> buyList = combInfo.BuyDict.Values.ToList();
                command.CommandText = @"INSERT INTO LEG (Amount, AmountCal, COMBID, AskPrice1, BidPrice1, CodeName, EntrustCode, ExchangeName, ExchangeType, LastPrice, Weight,LONGSHORT,ENTRUSTBS,STEPPRICE)
VALUES (@amount, @amountcal, @combid, @askprice1, @bidprice1, @codename, @entrustcode, @exchangename, @exchangetype, @lastprice, @weight,@longshort,@entrustbs,@stepprice)";
                foreach (CodeWeight item in buyList)
                {
                    command.Parameters.AddWithValue("@amount", item.Amount);
                    command.Parameters.AddWithValue("@amountcal", item.AmountCal);
                    command.Parameters.AddWithValue("@combid", combInfo.CombId);
                    command.Parameters.AddWithValue("@askprice1", item.AskPrice1);
                    command.Parameters.AddWithValue("@bidprice1", item.BidPrice1);
                    command.Parameters.AddWithValue("@codename", item.CodeName);
                    command.Parameters.AddWithValue("@entrustcode", item.EntrustCode);
                    command.Parameters.AddWithValue("@exchangename", item.ExchangeName);
                    command.Parameters.AddWithValue("@exchangetype", item.ExchangeType);
                    command.Parameters.AddWithValue("@lastprice", item.LastPrice);
                    command.Parameters.AddWithValue("@weight", item.Weight);
                    command.Parameters.AddWithValue("@longshort", 0);
                    // The buy or sell indicator is stored for buy legs as well as sale legs.
                    command.Parameters.AddWithValue("@entrustbs", item.EntrustBs);
                    command.Parameters.AddWithValue("@stepprice", item.StepPrice);
                    command.ExecuteNonQuery();
                }

                // Sale legs go to LEGSALES with the same column layout as LEG, one row per entry
                // in SaleDict.
                List<CodeWeight> saleList = combInfo.SaleDict.Values.ToList();
                command.CommandText = @"INSERT INTO LEGSALES (Amount, AmountCal, COMBID, AskPrice1, BidPrice1, CodeName, EntrustCode, ExchangeName, ExchangeType, LastPrice, Weight,LONGSHORT,ENTRUSTBS,STEPPRICE)
VALUES (@amount, @amountcal, @combid, @askprice1, @bidprice1, @codename, @entrustcode, @exchangename, @exchangetype, @lastprice, @weight,@longshort,@entrustbs,@stepprice)";
                foreach (CodeWeight item in saleList)
                {
                    command.Parameters.AddWithValue("@amount", item.Amount);
                    command.Parameters.AddWithValue("@amountcal", item.AmountCal);
                    command.Parameters.AddWithValue("@combid", combInfo.CombId);
                    command.Parameters.AddWithValue("@askprice1", item.AskPrice1);
                    command.Parameters.AddWithValue("@bidprice1", item.BidPrice1);
                    command.Parameters.AddWithValue("@codename", item.CodeName);
                    command.Parameters.AddWithValue("@entrustcode", item.EntrustCode);
                    command.Parameters.AddWithValue("@exchangename", item.ExchangeName);
                    command.Parameters.AddWithValue("@exchangetype", item.ExchangeType);
                    command.Parameters.AddWithValue("@lastprice", item.LastPrice);
                    command.Parameters.AddWithValue("@weight", item.Weight);
                    // LONGSHORT is written as 0 here too; the side is carried by ENTRUSTBS, which
                    // is turned back into a char on load.
                    command.Parameters.AddWithValue("@longshort", 0);
                    command.Parameters.AddWithValue("@entrustbs", item.EntrustBs);
                    command.Parameters.AddWithValue("@stepprice", item.StepPrice);
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                reader.Close();
                // Reached when the id already exists; the warning is the only effect and no leg
                // rows are written.
                NLogger.LogBusiWarn("已有组合ID, 如果要新建组合, 请更换组合ID.", "");
                return;
            }
            reader.Close();
        }


        /// <summary>
        /// 保存comb操作
        /// </summary>
        /// <param name="account"></param>
        /// <param name="comb"></param>
        /// <param name="commandValue"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateComboArbitrageNew(string account, DataModel.Common.CombInfo comb, string commandValue = "0")
        {
            // Null and empty account or id are rejected separately here, with the same effect as
            // string.IsNullOrEmpty.
            if (account == null || account == "" || comb == null || comb.CombId == null || comb.CombId == "")
                return;

            string accountKey = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(accountKey);

            if (conn == null)
                return;

            SQLiteCommand command = new SQLiteCommand(conn);
            // Each call appends a new COMBPOST row, so saving the same combination twice leaves
            // two rows; commandValue is "0" unless the caller passes another value.
            command.CommandText = @"INSERT INTO COMBPOST (ACCOUNT,COMBID,COMMAND) VALUES (@ACCOUNT, @COMBID, @commandv)";
            command.Parameters.AddWithValue("@ACCOUNT", account);
            command.Parameters.AddWithValue("@COMBID", comb.CombId);
            command.Parameters.AddWithValue("@commandv", commandValue);
            command.ExecuteNonQuery();

            command.Dispose();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DeleteCombPost(string account, CombInfo e)
        {
        }

        /// <summary>
        /// 删除一项组合记录
        /// </summary>
        /// <param name="account"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DeleteComboArbitrage(string account, DataModel.Common.CombInfo e)
        {
            // Only a null combination is rejected; the account argument plays no part in the
            // deletes, which match on COMBID alone.
            if (e == null)
                return;

            string accountKey = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(accountKey);

            if (conn == null)
                return;

            SQLiteCommand command = new SQLiteCommand(conn);
            // Removes the combination row first, then its buy legs, sale legs and links; each
            // statement deletes every row with this id, whatever account wrote it.
            command.CommandText = @"DELETE FROM COMB WHERE COMBID = @combid";
            command.Parameters.AddWithValue("@combid", e.CombId);
            command.ExecuteNonQuery();

            command.CommandText = @"DELETE FROM LEG WHERE COMBID = @combid";
            command.Parameters.AddWithValue("@combid", e.CombId);
            command.ExecuteNonQuery();

            command.CommandText = @"DELETE FROM LEGSALES WHERE COMBID = @combid";
            command.Parameters.AddWithValue("@combid", e.CombId);
            command.ExecuteNonQuery();

            // Removes only the links this combination owns; rows in which it appears as
            // RELATEDCOMBID of another combination are left in place.
            command.CommandText = @"DELETE FROM COMBRELATRATION WHERE COMBID = @combid";
            command.Parameters.AddWithValue("@combid", e.CombId);
            command.ExecuteNonQuery();

            command.Dispose();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateComboArbitrage(string account, DataModel.Common.CombInfo comb)
        {
            // Delete then add: the add finds the id gone and inserts fresh COMB, LEG and LEGSALES
            // rows, while the COMBRELATRATION rows removed by the delete are not written back.
            DeleteComboArbitrage(account, comb);
            AddComboArbitrage(account, comb);
        }

        /// <summary>
        /// 根据组合ID来获取comb信息
        /// </summary>
        /// <param name="COMBID"></param>
        /// <param name="loadingCombIds">Ids of the combinations whose links are being followed further up the chain.</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private CombInfo getCombInfoByCombId(string COMBID, SQLiteConnection conn, HashSet<string> loadingCombIds)
        {
            // If no COMB row matches, this object is returned with its default field values, and
            // the leg and link lookups below run with its default CombId.
            CombInfo comib = new CombInfo();
            SQLiteCommand command = new SQLiteCommand(conn);
            command.CommandText = @"SELECT * FROM COMB WHERE COMBID = @combid";
            command.Parameters.AddWithValue("@combid", COMBID);
            var reader = command.ExecuteReader();
            // COMBID is expected to match one row; if several match, each pass overwrites the
            // fields and the last row read wins.
            while (reader.Read())
            {
                // These locals are only out targets for the TryParse calls below and are reused
                // across fields.
                uint ux = 0;
                double doubleValue = 0;
                int ix = 0;
                bool bx = true;
                char charValue = ' ';
                int iValue = 0;

                // The indexer returns DBNull.Value for a SQL NULL, not null, so for text fields a
                // NULL becomes the empty string from DBNull's ToString.
                comib.CombId = reader["COMBID"] != null ? reader["COMBID"].ToString() : "";
                comib.BasisTypeCode = (BasisType)(reader["BASISTYPECODE"] != null ? (int)(BasisType)reader["BASISTYPECODE"] : 0);
                // Numeric fields are parsed from their text: a stored 12.5 gives 12.5, while NULL
                // or unparsable text fails TryParse and gives 0.
                comib.BuyMoney = reader["BUYMONEY"] != null && double.TryParse(reader["BUYMONEY"].ToString(), out doubleValue) ? doubleValue : 0d;
                // Parsed as uint and cast through int back to uint; the two casts cancel, so a
                // value such as 4000000000 survives unchanged.
                comib.ChangeFlag = (uint)(reader["CHANGEFLAG"] != null && uint.TryParse(reader["CHANGEFLAG"].ToString(), out ux) ? (int)ux : 0);
                comib.CombName = reader["COMBNAME"] != null ? reader["COMBNAME"].ToString() : "";
                // Boolean columns are cast directly, so they must hold a value the provider
                // returns as bool.
                comib.IsBuyProiority = reader["ISBUYPROIORITY"] != null ? (bool)reader["ISBUYPROIORITY"] : false;
                comib.IsSaleProiority = reader["ISSALEPROIORITY"] != null ? (bool)reader["ISSALEPROIORITY"] : false;
                comib.OprType = (OperateType)(reader["OPRTYPE"] != null ? (int)(OperateType)reader["OPRTYPE"] : 0);
                comib.ProductAccount = reader["PRODUCTACCOUNT"] != null ? reader["PRODUCTACCOUNT"].ToString() : "";
                comib.SaleMoney = reader["SALEMONEY"] != null && double.TryParse(reader["SALEMONEY"].ToString(), out doubleValue) ? doubleValue : 0d;
                comib.TotalMoney = reader["TOTALMONEY"] != null && double.TryParse(reader["TOTALMONEY"].ToString(), out doubleValue) ? doubleValue : 0d;
                comib.OpenBasis = reader["OPENBASIS"] != null && double.TryParse(reader["OPENBASIS"].ToString(), out doubleValue) ? doubleValue : 0d;
                comib.CloseBasis = reader["CLOSEBASIS"] != null && double.TryParse(reader["CLOSEBASIS"].ToString(), out doubleValue) ? doubleValue : 0d;
                // An unparsable PXTYPE gives 0, which is cast to PriceType whether or not that
                // enum defines 0.
                comib.PxType = (PriceType)(reader["PXTYPE"] != null && int.TryParse(reader["PXTYPE"].ToString(), out ix) ? ix : 0);

                // Only text bool.TryParse accepts, such as "True" or "False", is used; anything
                // else, including "1", leaves AutoDraw true.
                comib.AutoDraw = reader["AUTODRAW"] != null && bool.TryParse(reader["AUTODRAW"].ToString(), out bx) ? bx : true;
                // PRIORITYWAY is stored as a number and turned back into a character through its
                // ASCII byte: 49 gives byte 49, the string "1" and the char '1'. Values above 255
                // keep only their low byte, so 305 also gives '1', and bytes above 127 decode to
                // '?'.
                int.TryParse(reader["PRIORITYWAY"].ToString(), out iValue);
                ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                byte[] byteArray = new byte[] { (byte)iValue };
                string strCharacter = asciiEncoding.GetString(byteArray);

                // If the number fails to parse, iValue stays 0, the byte 0 decodes to a
                // one-character string that char.TryParse accepts, and PriorityWay becomes '\0'.
                comib.PriorityWay = reader["PRIORITYWAY"] != null && char.TryParse(strCharacter, out charValue) ? charValue : '1';
                // Timing and limit values are read as unsigned; negative or unparsable text gives
                // 0.
                comib.AutoDrawlTime = (uint)(reader["AUTODRAWLTIME"] != null && uint.TryParse(reader["AUTODRAWLTIME"].ToString(), out ux) ? (int)ux : 0);
                comib.AutoLimit = (uint)(reader["AUTOLIMIT"] != null && uint.TryParse(reader["AUTOLIMIT"].ToString(), out ux) ? (int)ux : 0);

                // TriggerType is parsed as an int and cast to MoniBasisType, falling back to 0 on
                // failure.
                comib.TriggerType = (MoniBasisType)(reader["TRIGGERTYPE"] != null && int.TryParse(reader["TRIGGERTYPE"].ToString(), out ix) ? ix : 0);
                comib.AllowSlippage = (uint)(reader["ALLOWSLIPPAGE"] != null && uint.TryParse(reader["ALLOWSLIPPAGE"].ToString(), out ux) ? (int)ux : 0);
                // Stoploss is read as a signed int, unlike the unsigned fields around it.
                comib.Stoploss = (reader["STOPLOSS"] != null && int.TryParse(reader["STOPLOSS"].ToString(), out ix) ? ix : 0);
                // These flags use a direct bool cast, unlike AutoDraw, which is parsed from text.
                comib.NoBuyCloseCurrPos = (reader["NOBUYCLOSECURRPOS"] != null ? (bool)reader["NOBUYCLOSECURRPOS"] : false);
                comib.NoSaleCloseCurrPos = (reader["NOSALECLOSECURRPOS"] != null ? (bool)reader["NOSALECLOSECURRPOS"] : false);
                comib.TickOverLimit = (reader["TICKOVERLIMIT"] != null ? (bool)reader["TICKOVERLIMIT"] : false);
            }
            reader.Close();
            // The legs are looked up by the id read from the COMB row, not by the COMBID argument.
            command.CommandText = @"SELECT * FROM LEG WHERE COMBID = @combid";
            command.Parameters.AddWithValue("@combid", comib.CombId);
            reader = command.ExecuteReader();

            // Buy legs are keyed by entrust code; when two LEG rows share a code, only the first
            // one read is kept.
            Dictionary<string, CodeWeight> dictBuy = new Dictionary<string, DataModel.Common.CodeWeight>();

            while (reader.Read())
            {
                if (!dictBuy.ContainsKey(reader["ENTRUSTCODE"] != null ? reader["ENTRUSTCODE"].ToString() : ""))
                {
                    double doubleValue = 0;
                    int ix = 0;
                    CodeWeight weight = new DataModel.Common.CodeWeight();
                    // Amounts are parsed as whole numbers, so text such as 10.5 fails int.TryParse
                    // and yields 0.
                    weight.Amount = reader["Amount"] != null && int.TryParse(reader["Amount"].ToString(), out ix) ? ix : 0;
                    weight.AmountCal = reader["AmountCal"] != null && int.TryParse(reader["AmountCal"].ToString(), out ix) ? ix : 0;
                    weight.AskPrice1 = reader["AskPrice1"] != null && double.TryParse(reader["AskPrice1"].ToString(), out doubleValue) ? doubleValue : 0d;
                    weight.EntrustCode = reader["ENTRUSTCODE"] != null ? reader["ENTRUSTCODE"].ToString() : "";
                    weight.ExchangeType = reader["ExchangeType"] != null ? reader["ExchangeType"].ToString() : "";
                    weight.ExchangeName = reader["ExchangeName"] != null ? reader["ExchangeName"].ToString() : "";
                    weight.CodeName = reader["CodeName"] != null ? reader["CodeName"].ToString() : "";
                    weight.LastPrice = reader["LastPrice"] != null && double.TryParse(reader["LastPrice"].ToString(), out doubleValue) ? doubleValue : 0d;
                    weight.BidPrice1 = reader["BidPrice1"] != null && double.TryParse(reader["BidPrice1"].ToString(), out doubleValue) ? doubleValue : 0d;
                    weight.Weight = reader["Weight"] != null && double.TryParse(reader["Weight"].ToString(), out doubleValue) ? doubleValue : 0d;
                    weight.StepPrice = reader["STEPPRICE"] != null && double.TryParse(reader["STEPPRICE"].ToString(), out doubleValue) ? doubleValue : 0d;

                    dictBuy.Add(weight.EntrustCode, weight);
                }
            }
            reader.Close();

            // Sale legs are read in the same way from LEGSALES into a separate dictionary.
            command.CommandText = @"SELECT * FROM LEGSALES WHERE COMBID = @combid";
            command.Parameters.AddWithValue("@combid", comib.CombId);
            Dictionary<string, CodeWeight> dictSale = new Dictionary<string, CodeWeight>();
            reader = command.ExecuteReader();
            while (reader.Read())
            {
                // As with buy legs, the first row for an entrust code wins and later duplicates
                // are skipped.
                if (!dictSale.ContainsKey(reader["ENTRUSTCODE"] != null ? reader["ENTRUSTCODE"].ToString() : ""))
                {
                    double doubleValue = 0;
                    int ix = 0;
                    int iLongShort = 0;
                    char charLongShort = ' ';
                    CodeWeight weight = new DataModel.Common.CodeWeight();
                    weight.Amount = reader["Amount"] != null && int.TryParse(reader["Amount"].ToString(), out ix) ? ix : 0;
                    weight.AmountCal = reader["AmountCal"] != null && int.TryParse(reader["AmountCal"].ToString(), out ix) ? ix : 0;
                    weight.AskPrice1 = reader["AskPrice1"] != null && double.TryParse(reader["AskPrice1"].ToString(), out doubleValue) ? doubleValue : 0d;
                    weight.EntrustCode = reader["ENTRUSTCODE"] != null ? reader["ENTRUSTCODE"].ToString() : "";
                    weight.ExchangeType = reader["ExchangeType"] != null ? reader["ExchangeType"].ToString() : "";
                    weight.ExchangeName = reader["ExchangeName"] != null ? reader["ExchangeName"].ToString() : "";
                    weight.CodeName = reader["CodeName"] != null ? reader["CodeName"].ToString() : "";
                    weight.LastPrice = reader["LastPrice"] != null && double.TryParse(reader["LastPrice"].ToString(), out doubleValue) ? doubleValue : 0d;
                    weight.BidPrice1 = reader["BidPrice1"] != null && double.TryParse(reader["BidPrice1"].ToString(), out doubleValue) ? doubleValue : 0d;
                    weight.Weight = reader["Weight"] != null && double.TryParse(reader["Weight"].ToString(), out doubleValue) ? doubleValue : 0d;

                    // ENTRUSTBS goes through the same number-to-character conversion as
                    // PRIORITYWAY, and the result becomes EntrustBs.
                    int.TryParse(reader["ENTRUSTBS"].ToString(), out iLongShort);
                    ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                    byte[] byteArray = new byte[] { (byte)iLongShort };
                    string strCharacter = asciiEncoding.GetString(byteArray);

                    weight.EntrustBs = reader["ENTRUSTBS"] != null && char.TryParse(strCharacter, out charLongShort) ? charLongShort : '1';
                    weight.StepPrice = reader["STEPPRICE"] != null && double.TryParse(reader["STEPPRICE"].ToString(), out doubleValue) ? doubleValue : 0d;

                    // The entrust code is the key, so an empty code is kept once like any other
                    // code.
                    dictSale.Add(weight.EntrustCode, weight);
                }
            }
            reader.Close();

            // FLAG "0" links the short change combination and "1" the long one. Other flags are
            // ignored, and with several rows of one flag the last row wins.
            // A combination already being loaded further up the chain is returned without
            // following its links again.
            if (loadingCombIds.Add(comib.CombId))
            {
                // The id is added to the set before its links are followed, which stops cycles:
                // loading A that links to B that links back to A gives A, then B, then an A whose
                // own links are not loaded.
                command.CommandText = @"SELECT RELATEDCOMBID,FLAG FROM COMBRELATRATION WHERE COMBID = @combid";
                command.Parameters.AddWithValue("@combid", comib.CombId);
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Linked combinations are loaded by calling this method again, so their own
                    // links are followed too.
                    CombInfo relatedComb = getCombInfoByCombId(reader["RELATEDCOMBID"].ToString(), conn, loadingCombIds);
                    // The related combination is loaded before FLAG is checked, so a row with
                    // another flag is still loaded and then dropped.
                    if (((reader["FLAG"] != null ? reader["FLAG"].ToString() : "") == "0"))
                    {
                        comib.ShortChgComb = relatedComb;
                    }
                    else if (((reader["FLAG"] != null ? reader["FLAG"].ToString() : "") == "1"))
                    {
                        comib.LongChgComb = relatedComb;
                    }
                }
                reader.Close();
                // Removing the id after its links are done means the set holds only the current
                // chain, so a combination reached through two separate branches is loaded fully
                // each time.
                loadingCombIds.Remove(comib.CombId);
            }
            // The legs are attached after the links are followed; each linked combination carries
            // its own separately loaded dictionaries.
            command.Dispose();

            comib.BuyDict = dictBuy;
            comib.SaleDict = dictSale;
            return comib;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ObservableCollection<CombInfo> SelectComboArbitrage(string account)
        {
            // With no connection an empty collection is returned and the service is not called.
            ObservableCollection<CombInfo> listComb = new ObservableCollection<CombInfo>();
            string accountKey = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(accountKey);
            if (conn == null)
                return listComb;

            SQLiteCommand command = new SQLiteCommand(conn);
            // Loads every combination stored for this account, in whatever order SQLite returns
            // the rows, since no ORDER BY is given.
            command.CommandText = @"SELECT * FROM COMB WHERE ACCOUNT = @account";
            command.Parameters.AddWithValue("@account", account);
            var reader = command.ExecuteReader();
            while (reader.Read())
            {
                uint ux = 0;
                double doubleValue = 0;
                int ix = 0;
                bool bx = true;
                char charValue = ' ';
                int iValue = 0;

                CombInfo comib = new CombInfo();

                comib.CombId = reader["COMBID"] != null ? reader["COMBID"].ToString() : "";
                comib.BasisTypeCode = (BasisType)(reader["BASISTYPECODE"] != null ? (int)(BasisType)reader["BASISTYPECODE"] : 0);
                comib.BuyMoney = reader["BUYMONEY"] != null && double.TryParse(reader["BUYMONEY"].ToString(), out doubleValue) ? doubleValue : 0d;
                comib.ChangeFlag = (uint)(reader["CHANGEFLAG"] != null && uint.TryParse(reader["CHANGEFLAG"].ToString(), out ux) ? (int)ux : 0);
                comib.CombName = reader["COMBNAME"] != null ? reader["COMBNAME"].ToString() : "";
                comib.IsBuyProiority = reader["ISBUYPROIORITY"] != null ? (bool)reader["ISBUYPROIORITY"] : false;
                comib.IsSaleProiority = reader["ISSALEPROIORITY"] != null ? (bool)reader["ISSALEPROIORITY"] : false;
                comib.OprType = (OperateType)(reader["OPRTYPE"] != null ? (int)(OperateType)reader["OPRTYPE"] : 0);
                comib.ProductAccount = reader["PRODUCTACCOUNT"] != null ? reader["PRODUCTACCOUNT"].ToString() : "";
                comib.SaleMoney = reader["SALEMONEY"] != null && double.TryParse(reader["SALEMONEY"].ToString(), out doubleValue) ? doubleValue : 0d;
                comib.TotalMoney = reader["TOTALMONEY"] != null && double.TryParse(reader["TOTALMONEY"].ToString(), out doubleValue) ? doubleValue : 0d;
                // ProductName is read here; getCombInfoByCombId does not read it, so linked
                // combinations keep the default value.
                comib.ProductName = reader["PRODUCTNAME"] != null ? reader["PRODUCTNAME"].ToString() : "";
                comib.OpenBasis = reader["OPENBASIS"] != null && double.TryParse(reader["OPENBASIS"].ToString(), out doubleValue) ? doubleValue : 0d;
                comib.CloseBasis = reader["CLOSEBASIS"] != null && double.TryParse(reader["CLOSEBASIS"].ToString(), out doubleValue) ? doubleValue : 0d;
                comib.PxType = (PriceType)(reader["PXTYPE"] != null && int.TryParse(reader["PXTYPE"].ToString(), out ix) ? ix : 0);
                comib.AutoDraw = reader["AUTODRAW"] != null && bool.TryParse(reader["AUTODRAW"].ToString(), out bx) ? bx : true;
                int.TryParse(reader["PRIORITYWAY"].ToString(), out iValue);
                ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                byte[] byteArray = new byte[] { (byte)iValue };
                string strCharacter = asciiEncoding.GetString(byteArray);

                comib.PriorityWay = reader["PRIORITYWAY"] != null && char.TryParse(strCharacter, out charValue) ? charValue : '1';

                comib.AutoDrawlTime = (uint)(reader["AUTODRAWLTIME"] != null && uint.TryParse(reader["AUTODRAWLTIME"].ToString(), out ux) ? (int)ux : 0);
                comib.AutoLimit = (uint)(reader["AUTOLIMIT"] != null && uint.TryParse(reader["AUTOLIMIT"].ToString(), out ux) ? (int)ux : 0);

                comib.TriggerType = (MoniBasisType)(reader["TRIGGERTYPE"] != null && int.TryParse(reader["TRIGGERTYPE"].ToString(), out ix) ? ix : 0);
                comib.AllowSlippage = (uint)(reader["ALLOWSLIPPAGE"] != null && uint.TryParse(reader["ALLOWSLIPPAGE"].ToString(), out ux) ? (int)ux : 0);
                comib.Stoploss = (reader["STOPLOSS"] != null && int.TryParse(reader["STOPLOSS"].ToString(), out ix) ? ix : 0);

                comib.NoBuyCloseCurrPos = (reader["NOBUYCLOSECURRPOS"] != null ? (bool)reader["NOBUYCLOSECURRPOS"] : false);
                comib.NoSaleCloseCurrPos = (reader["NOSALECLOSECURRPOS"] != null ? (bool)reader["NOSALECLOSECURRPOS"] : false);
                comib.TickOverLimit = (reader["TICKOVERLIMIT"] != null ? (bool)reader["TICKOVERLIMIT"] : false);

                listComb.Add(comib);
            }
            // All COMB rows are collected and the reader closed before the leg queries reuse the
            // command.
            reader.Close();

            // Second pass: one LEG query per combination, with the command text set once and only
            // the id parameter added per combination.
            command.CommandText = @"SELECT * FROM LEG WHERE COMBID = @combid";
            foreach (CombInfo item in listComb)
            {
                command.Parameters.AddWithValue("@combid", item.CombId);
                reader = command.ExecuteReader();
                // A new dictionary is built per combination; a combination with no LEG rows gets
                // an empty dictionary, not null.
                Dictionary<string, CodeWeight> dictBuy = new Dictionary<string, DataModel.Common.CodeWeight>();
                while (reader.Read())
                {
                    if (!dictBuy.ContainsKey(reader["ENTRUSTCODE"] != null ? reader["ENTRUSTCODE"].ToString() : ""))
                    {
                        double doubleValue = 0;
                        int ix = 0;
                        int iLongShort = 0;
                        char charLongShort = ' ';
                        CodeWeight weight = new DataModel.Common.CodeWeight();
                        weight.Amount = reader["Amount"] != null && int.TryParse(reader["Amount"].ToString(), out ix) ? ix : 0;
                        weight.AmountCal = reader["AmountCal"] != null && int.TryParse(reader["AmountCal"].ToString(), out ix) ? ix : 0;
                        weight.AskPrice1 = reader["AskPrice1"] != null && double.TryParse(reader["AskPrice1"].ToString(), out doubleValue) ? doubleValue : 0d;
                        weight.EntrustCode = reader["ENTRUSTCODE"] != null ? reader["ENTRUSTCODE"].ToString() : "";
                        weight.ExchangeType = reader["ExchangeType"] != null ? reader["ExchangeType"].ToString() : "";
                        weight.ExchangeName = reader["ExchangeName"] != null ? reader["ExchangeName"].ToString() : "";
                        weight.CodeName = reader["CodeName"] != null ? reader["CodeName"].ToString() : "";
                        weight.LastPrice = reader["LastPrice"] != null && double.TryParse(reader["LastPrice"].ToString(), out doubleValue) ? doubleValue : 0d;
                        weight.BidPrice1 = reader["BidPrice1"] != null && double.TryParse(reader["BidPrice1"].ToString(), out doubleValue) ? doubleValue : 0d;
                        weight.Weight = reader["Weight"] != null && double.TryParse(reader["Weight"].ToString(), out doubleValue) ? doubleValue : 0d;

                        // Unlike getCombInfoByCombId, buy legs loaded here also get EntrustBs,
                        // read from ENTRUSTBS.
                        int.TryParse(reader["ENTRUSTBS"].ToString(), out iLongShort);
                        ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                        byte[] byteArray = new byte[] { (byte)iLongShort };
                        string strCharacter = asciiEncoding.GetString(byteArray);

                        weight.EntrustBs = reader["ENTRUSTBS"] != null && char.TryParse(strCharacter, out charLongShort) ? charLongShort : '1';
                        weight.StepPrice = reader["STEPPRICE"] != null && double.TryParse(reader["STEPPRICE"].ToString(), out doubleValue) ? doubleValue : 0d;

                        dictBuy.Add(weight.EntrustCode, weight);
                    }
                }
                reader.Close();
                item.BuyDict = dictBuy;
            }

            // Third pass loads sale legs from LEGSALES the same way, again giving each combination
            // its own dictionary.
            command.CommandText = @"SELECT * FROM LEGSALES WHERE COMBID = @combid";
            foreach (CombInfo item in listComb)
            {
                command.Parameters.AddWithValue("@combid", item.CombId);
                reader = command.ExecuteReader();
                Dictionary<string, CodeWeight> dictSale = new Dictionary<string, CodeWeight>();
                while (reader.Read())
                {
                    if (!dictSale.ContainsKey(reader["ENTRUSTCODE"] != null ? reader["ENTRUSTCODE"].ToString() : ""))
                    {
                        double doubleValue = 0;
                        int ix = 0;
                        int iLongShort = 0;
                        char charLongShort = ' ';
                        CodeWeight weight = new DataModel.Common.CodeWeight();
                        weight.Amount = reader["Amount"] != null && int.TryParse(reader["Amount"].ToString(), out ix) ? ix : 0;
                        weight.AmountCal = reader["AmountCal"] != null && int.TryParse(reader["AmountCal"].ToString(), out ix) ? ix : 0;
                        weight.AskPrice1 = reader["AskPrice1"] != null && double.TryParse(reader["AskPrice1"].ToString(), out doubleValue) ? doubleValue : 0d;
                        weight.EntrustCode = reader["ENTRUSTCODE"] != null ? reader["ENTRUSTCODE"].ToString() : "";
                        weight.ExchangeType = reader["ExchangeType"] != null ? reader["ExchangeType"].ToString() : "";
                        weight.ExchangeName = reader["ExchangeName"] != null ? reader["ExchangeName"].ToString() : "";
                        weight.CodeName = reader["CodeName"] != null ? reader["CodeName"].ToString() : "";
                        weight.LastPrice = reader["LastPrice"] != null && double.TryParse(reader["LastPrice"].ToString(), out doubleValue) ? doubleValue : 0d;
                        weight.BidPrice1 = reader["BidPrice1"] != null && double.TryParse(reader["BidPrice1"].ToString(), out doubleValue) ? doubleValue : 0d;
                        weight.Weight = reader["Weight"] != null && double.TryParse(reader["Weight"].ToString(), out doubleValue) ? doubleValue : 0d;

                        int.TryParse(reader["ENTRUSTBS"].ToString(), out iLongShort);
                        ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                        byte[] byteArray = new byte[] { (byte)iLongShort };
                        string strCharacter = asciiEncoding.GetString(byteArray);

                        weight.EntrustBs = reader["ENTRUSTBS"] != null && char.TryParse(strCharacter, out charLongShort) ? charLongShort : '1';
                        weight.StepPrice = reader["STEPPRICE"] != null && double.TryParse(reader["STEPPRICE"].ToString(), out doubleValue) ? doubleValue : 0d;
                        dictSale.Add(weight.EntrustCode, weight);
                    }
                }
                reader.Close();
                item.SaleDict = dictSale;
            }

            // Fourth pass: for each combination, every COMBRELATRATION row it owns is loaded as a
            // full combination, including that combination's own links.
            command.CommandText = @"SELECT RELATEDCOMBID,FLAG FROM COMBRELATRATION WHERE COMBID = @combid";
            foreach (CombInfo item in listComb)
            {
                command.Parameters.AddWithValue("@combid", item.CombId);
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Each link starts with a fresh set that does not include the top-level id, so
                    // for A linked to B linked back to A the result is A, then B, then a copy of
                    // A, then B without links.
                    CombInfo relatedComb = getCombInfoByCombId(reader["RELATEDCOMBID"] != null ? reader["RELATEDCOMBID"].ToString() : "", conn, new HashSet<string>());
                    // Flag "0" sets the short change combination and "1" the long one; other flags
                    // are ignored, and with several rows of one flag the last row wins.
                    if (((reader["FLAG"] != null ? reader["FLAG"].ToString() : "") == "0"))
                    {
                        item.ShortChgComb = relatedComb;
                    }
                    else if (((reader["FLAG"] != null ? reader["FLAG"].ToString() : "") == "1"))
                    {
                        item.LongChgComb = relatedComb;
                    }
                }
                reader.Close();
            }
            command.Dispose();

            // The service from InitComb is used here for every loaded combination, so InitComb
            // must have run whenever the account has any combinations.
            foreach (CombInfo comb in listComb)
            {
                // Each combination, already filled with legs and links, is registered under the
                // account and then loaded under its own product account.
                _service.SetCombToMonitorInfo(account, comb);
                _service.LoadLocalComboArbitrage(comb.ProductAccount, comb);
            }

            // The same objects passed to the service are returned, so changes made to them by the
            // service show in the returned collection.
            return listComb;
        }
    }
}
