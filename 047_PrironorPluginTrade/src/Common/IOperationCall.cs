namespace Prironor.Plugin.Trade.Common
{
    /// <summary>
    /// 操作调用接口
    /// </summary>
    public interface IOperationCall
    {
        /// <summary>
        /// Abandons the pending operation this call represents.
        /// </summary>
        void Cancel();
    }
}
