namespace Prironor.DataModel.BusinessFrame
{
    /// <summary>
    /// 业务功能号: the sender id a request is published under.
    /// </summary>
    public static class FuncCode
    {
        /// <summary>
        /// 交易指令
        /// </summary>
        public const string BusinessCodeType_InstructionQry = "BusinessCodeType_InstructionQry";
    }
}
