using System.Runtime.InteropServices;

namespace OBVITIX
{
    /// <summary>
    /// One exercise or assignment row. It keeps exercise and delivery volumes apart, plus funds
    /// frozen for exercise and the settlement reserve. PositionType echoes the query condition that
    /// selected the row.
    /// </summary>
    public class TALBERIARspQryExerciseAssignField
    {
        /// <summary>
        /// 交易账号
        /// </summary>
        public string AccountID { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 标的合约代码
        /// </summary>
        public string UnderlyingInstrID { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 持仓类型（持仓查询条件）
        /// </summary>
        public char PositionType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }

        /// <summary>
        /// 期权类型
        /// </summary>
        public char OptionsType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }

        /// <summary>
        /// 行权价
        /// </summary>
        public double ExercisePrice { get; set; }

        /// <summary>
        /// 行权量
        /// </summary>
        public double ExerciseVolume { get; set; }

        /// <summary>
        /// 交割量
        /// </summary>
        public double DeliveryVolume { get; set; }

        /// <summary>
        /// 行权冻结资金
        /// </summary>
        public double ExerciseFrozenBalance { get; set; }

        /// <summary>
        /// 结算准备金
        /// </summary>
        public double SettlementBalance { get; set; }
    }
}
