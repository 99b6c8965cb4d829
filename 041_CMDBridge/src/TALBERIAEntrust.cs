/*
 * A data holder for one entrust under a command and child command. It carries exchange
 * identifiers, direction flags, price and amounts, status, date and time, and an error message.
 */
namespace CMDBridge
{
    public class TALBERIAEntrust
    {
        public string CmdId;
        public string ChildCmdId;
        public int EntrustNo;
        public int SessionNo;
        public string EntrustReference;
        public string ConfirmNo;
        public string FundAccount;
        public string ExchangeType;
        public string Code;
        public sbyte EntrustBs;

        public double EntrustPrice;
        public double EntrustAmount;
        public double BusinessAmount;
        public double WithdrawAmount;

        public sbyte FuturesDirection;
        public sbyte HedgeType;
        public sbyte EntrustStatus;
        public int InitDate;
        public int EntrustTime;
        public string ErrorMsg;

        /// <summary>
        /// Shares its name with the positionStr argument that QueryLegEntrust takes.
        /// </summary>
        public string PositionStr;
    }
}
